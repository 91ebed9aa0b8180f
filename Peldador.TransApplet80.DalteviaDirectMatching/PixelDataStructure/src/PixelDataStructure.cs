/*
 * Plain public fields with defaults and no methods; nothing here checks or derives a value.
 */
namespace Peldador.TransApplet80.DalteviaDirectMatching
{

    public class PixelDataStructure
    {
        public int W = 0;
        public int H = 0;
        public int[] data = null;
        public int S = 0;
        /// <summary>
        /// Only this weight defaults to 1; the other three start at 0.
        /// </summary>
        public double weight_sample1_current1 = 1;
        public double weight_sample0_current1 = 0;
        public double weight_sample1_current0 = 0;
        public double weight_sample0_current0 = 0;
        public int threshold = 80;
        public int NumberOfbadSpots = 7;

        public string message = "NA";
    }
}
