/*
 * Holds two parallel sets of the same public fields and defaults, the second's names suffixed 1,
 * with no methods linking them.
 */
namespace Peldador.TransApplet80.DalteviaDirectMatching
{

    public class PixelDataStructure2
    {
        public int N = 2;
        public int W = 0;
        public int H = 0;
        public int[] data = null;
        public int S = 0;
        public double weight_sample1_current1 = 1;
        public double weight_sample0_current1 = 0;
        public double weight_sample1_current0 = 0;
        public double weight_sample0_current0 = 0;
        public int threshold = 80;
        public int NumberOfbadSpots = 7;

        /// <summary>
        /// The second set defaults exactly like the first; nothing copies values between the two
        /// sets.
        /// </summary>
        public int W1 = 0;
        public int H1 = 0;
        public int[] data1 = null;
        public int S1 = 0;
        public double weight1_sample1_current1 = 1;
        public double weight1_sample0_current1 = 0;
        public double weight1_sample1_current0 = 0;
        public double weight1_sample0_current0 = 0;
        public int threshold1 = 80;
        public int NumberOfbadSpots1 = 7;

        /// <summary>
        /// There is one message field for the whole object, not one per set.
        /// </summary>
        public string message = "NA";
    }
}
