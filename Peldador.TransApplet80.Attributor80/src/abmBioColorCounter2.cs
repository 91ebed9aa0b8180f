/*
 * Takes three parallel channel arrays, where one index is one pixel, and works out each public
 * measure in a single pass over every pixel. That pass goes through percent or mean, each with a
 * predicate choosing which pixels count. Every result is truncated to an int. Empty input, or no
 * pixel matching, gives 0 instead of a division by zero. The length of r sets the number of
 * pixels, so g and b must be at least that long.
 */
using System;

namespace Peldador.TransApplet80.Attributor80
{
    /// <summary>
    /// Colour statistics of an image's pixels. A pixel is grey when its largest and smallest
    /// channel differ by less than 30; a coloured pixel is red, green or blue by its largest
    /// channel, and two-colour when its two largest channels differ by less than 30 (yellow =
    /// red and green). Populations are percent of all pixels; light colours have the mean of the
    /// other two channels at 128 or more. Distances are RGB distances to the grey point (v, v, v),
    /// over all three channels (_3) or over the pixel's two largest channels (_2), scaled to 0..255.
    /// </summary>
    public class abmBioColorCounter2
    {
        /// <summary>
        /// One threshold serves two tests: whether a pixel counts as grey, and whether its two
        /// largest channels count as equal.
        /// </summary>
        private const int greyLimit = 30;
        private int[] r;
        private int[] g;
        private int[] b;

        /// <summary>
        /// The arrays are kept by reference, so any later change to them changes the results.
        /// </summary>
        public abmBioColorCounter2(int[] red, int[] green, int[] blue)
        {
            r = red;
            g = green;
            b = blue;
        }

        private int max(int i) { return Math.Max(r[i], Math.Max(g[i], b[i])); }
        private int min(int i) { return Math.Min(r[i], Math.Min(g[i], b[i])); }
        /// <summary>
        /// Subtracting the largest and smallest channels from their sum leaves the middle one. For
        /// (200, 120, 40) that is 360 - 200 - 40 = 120.
        /// </summary>
        private int middle(int i) { return r[i] + g[i] + b[i] - max(i) - min(i); }
        private bool grey(int i) { return max(i) - min(i) < greyLimit; }
        /// <summary>
        /// Example (200, 180, 40): 200 - 40 = 160 is not grey, and 200 - 180 = 20 is under 30, so
        /// the pixel is two-colour.
        /// </summary>
        private bool twoColor(int i) { return !grey(i) && max(i) - middle(i) < greyLimit; }
        private bool nonGrey(int i) { return !grey(i); }
        private bool nonGreyNon2(int i) { return !grey(i) && !twoColor(i); }
        /// <summary>
        /// Ties are settled in the order red, green, blue. So (100, 200, 200) is green, and it is
        /// two-colour as well. The red, green and blue populations therefore overlap the two-colour
        /// one.
        /// </summary>
        private bool isRed(int i) { return nonGrey(i) && r[i] == max(i); }
        private bool isGreen(int i) { return nonGrey(i) && r[i] != max(i) && g[i] == max(i); }
        private bool isBlue(int i) { return nonGrey(i) && r[i] != max(i) && g[i] != max(i); }

        private int percent(Func<int, bool> f)
        {
            int n = 0;
            for (int i = 0; i < r.Length; i++) if (f(i)) n++;
            // The percentage is truncated by integer division: 2 matching pixels out of 3 give 66.
            return r.Length > 0 ? n * 100 / r.Length : 0;
        }

        private double mean(Func<int, double> v, Func<int, bool> f)
        {
            double sum = 0;
            int n = 0;
            for (int i = 0; i < r.Length; i++)
                if (f(i))
                {
                    sum += v(i);
                    n++;
                }
            // With no matching pixel the mean is 0, which cannot be told apart from a true average
            // of 0.
            return n > 0 ? sum / n : 0;
        }

        private int deviation(int[] c, Func<int, bool> f)
        {
            double m = mean(i => c[i], f);
            // This is the population standard deviation, dividing by the number of selected pixels
            // and not one less, and it is truncated.
            return (int)Math.Sqrt(mean(i => (c[i] - m) * (c[i] - m), f));
        }

        private double distance3(int i, int v)
        {
            // Dividing by 3 inside the root keeps the result within 0..255. White measured from v
            // = 0 gives sqrt(3 * 65025 / 3) = 255.
            return Math.Sqrt(((r[i] - v) * (r[i] - v) + (g[i] - v) * (g[i] - v) + (b[i] - v) * (b[i] - v)) / 3.0);
        }

        private double distance2(int i, int v)
        {
            // Only the largest and middle channels are used, and the smallest is ignored.
            return Math.Sqrt(((max(i) - v) * (max(i) - v) + (middle(i) - v) * (middle(i) - v)) / 2.0);
        }

        private static bool all(int i) { return true; }

        public int colorDeviationFromGray() { return (int)mean(i => max(i) - min(i), all); }
        /// <summary>
        /// Because percent truncates, 949 grey pixels out of 1000 give 94, and the image does not
        /// count as grey.
        /// </summary>
        public int isGrayImage() { return percent(grey) >= 95 ? 1 : 0; }
        public int getAvgDistanceFrom0_2() { return (int)mean(i => distance2(i, 0), all); }
        public int getAvgDistanceFrom255_2() { return (int)mean(i => distance2(i, 255), all); }
        public int getAvgDistanceFrom128_3() { return (int)mean(i => distance3(i, 128), all); }
        public int getAvgDistanceFrom0_3() { return (int)mean(i => distance3(i, 0), all); }
        public int getAvgDistanceFrom255_3() { return (int)mean(i => distance3(i, 255), all); }
        public int getAvgDistanceFrom0_2Color() { return (int)mean(i => distance2(i, 0), twoColor); }
        public int getAvgDistanceFrom255_2Color() { return (int)mean(i => distance2(i, 255), twoColor); }
        public int getRedPopulation() { return percent(isRed); }
        public int getGreenPopulation() { return percent(isGreen); }
        public int getBluePopulation() { return percent(isBlue); }
        public int getGreyPopulation() { return percent(grey); }
        /// <summary>
        /// Blue must equal the smallest channel, which leaves red and green as the two close, large
        /// channels.
        /// </summary>
        public int getYellowPopulation() { return percent(i => twoColor(i) && b[i] == min(i)); }
        public int redNonGreyAvg() { return (int)mean(i => r[i], nonGrey); }
        public int greenNonGreyAvg() { return (int)mean(i => g[i], nonGrey); }
        public int blueNonGreyAvg() { return (int)mean(i => b[i], nonGrey); }
        public int get2ColorPopulation() { return percent(twoColor); }
        /// <summary>
        /// Counts the union of two-colour and grey pixels.
        /// </summary>
        public int get2ColorGreyPopulation() { return percent(i => twoColor(i) || grey(i)); }
        public int get2ColorNo2Population() { return percent(nonGreyNon2); }
        /// <summary>
        /// g + b &gt;= 256 is the same as their mean being at least 128. For example, g = b = 128
        /// passes.
        /// </summary>
        public int getLightRedPopulation() { return percent(i => isRed(i) && g[i] + b[i] >= 256); }
        public int getLightGreenPopulation() { return percent(i => isGreen(i) && r[i] + b[i] >= 256); }
        public int getLightBluePopulation() { return percent(i => isBlue(i) && r[i] + g[i] >= 256); }
        public int getRedNongreyDeviation() { return deviation(r, nonGrey); }
        public int getGreenNongreyDeviation() { return deviation(g, nonGrey); }
        public int getBlueNongreyDeviation() { return deviation(b, nonGrey); }
        public int redNonGreyNon2Avg() { return (int)mean(i => r[i], nonGreyNon2); }
        public int greenNonGreyNon2Avg() { return (int)mean(i => g[i], nonGreyNon2); }
        public int blueNonGreyNon2Avg() { return (int)mean(i => b[i], nonGreyNon2); }
        public int getRedNongreyNon2Deviation() { return deviation(r, nonGreyNon2); }
        public int getGreenNongreyNon2Deviation() { return deviation(g, nonGreyNon2); }
        public int getBlueNongreyNon2Deviation() { return deviation(b, nonGreyNon2); }
    }
}
