/*
 * Small array utilities over int and float arrays: sums, counts, maxima, the index of the maximum
 * and a space-separated text form. The max, sum and count methods return -9999 for a null array
 * and -9998 for an empty one instead of throwing. The maxIndex methods return 0 for both cases.
 */
using System;
using System.Linq;

namespace Peldador.TransApplet80.KMeans
{
    internal class Helper
    {
        public int sum(int[] a)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;
            int sum = 0;
            for (int k = 0; k < a.Length; k++)
                sum += a[k];
            return sum;

        }
        /// <summary>
        /// Adds only the entries at or above threshold (&gt;=), while sumWithThreshold needs
        /// strictly greater; [10, 40, 50] with threshold 40 gives 90 here.
        /// </summary>
        public int sum(int[] a, int threshold)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;
            int sum = 0;
            for (int k = 0; k < a.Length; k++)
                if (a[k] >= threshold)
                {
                    sum += a[k];
                }
            return sum;

        }
        /// <summary>
        /// Each value is followed by a space and the string ends in a newline, so [1.5, 2] becomes
        /// "1.5 2 " plus a newline; null or empty gives an empty string.
        /// </summary>
        internal string toString(float[] a)
        {
            if (a == null) return "";
            if (a.Length == 0) return "";

            string str = "";
            for (int k = 0; k < a.Length; k++)
                str += a[k] + " ";
            str += "\n";
            return str;
        }
        /// <summary>
        /// Counts entries strictly above threshold: [5, 10, 15] with threshold 10 gives 1.
        /// </summary>
        internal int countWithThreshold(int[] a, int threshold)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;
            int count1 = 0;
            for (int k = 0; k < a.Length; k++)
                if (a[k] > threshold) count1++;
            return count1;

        }
        internal int max(int[] a)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;
            int max = a[0];
            for (int k = 0; k < a.Length; k++)
                max = Math.Max(max, a[k]);
            return max;

        }
        /// <summary>
        /// The strict comparison keeps the first position on ties, so [3, 7, 7] gives 1; null and
        /// empty input also give 0, the same as a real answer of index 0.
        /// </summary>
        internal int maxIndex(int[] a)
        {
            if (a == null) return 0;
            if (a.Length == 0) return 0;
            int max = a[0];
            int index = 0;
            for (int k = 0; k < a.Length; k++)
                if (max < a[k])
                {
                    max = a[k];
                    index = k;
                }
            return index;

        }
        internal int maxIndex(float[] a)
        {
            if (a == null) return 0;
            if (a.Length == 0) return 0;
            float max = a[0];
            int index = 0;
            for (int k = 0; k < a.Length; k++)
                if (max < a[k])
                {
                    max = a[k];
                    index = k;
                }
            return index;
        }

        internal float max(float[] a)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;
            float max = a[0];
            for (int k = 0; k < a.Length; k++)
                max = Math.Max(max, a[k]);
            return max;
        }
        /// <summary>
        /// Strictly greater than threshold, so [10, 40, 50] with threshold 40 gives 50.
        /// </summary>
        internal int sumWithThreshold(int[] a, int threshold)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;
            int sum = 0;
            for (int k = 0; k < a.Length; k++)
                if (a[k] > threshold) sum += a[k];
            return sum;
        }

    }
}
