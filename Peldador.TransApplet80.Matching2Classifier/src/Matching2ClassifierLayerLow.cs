using System;

namespace Peldador.TransApplet80.Matching2Classifier
{
    /// <summary>
    /// This class has all calculation functions, assuming everything is fine.
    /// </summary>
    class Matching2ClassifierLayerLow : Matching2ClassifierLayerData
    {
        /// <summary>
        /// Calculates dot product between two vectors.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        internal int getDot(int[] a, int[] b)
        {
            long ans = 0;
            // Assumes that the vectors are valid.
            int i;
            for (i = 0; i < a.Length; i++)
            {
                ans = ans + (long)a[i] * b[i];
            }
            int norma = getNorm(a);
            int normb = getNorm(b);
            // Normalize
            ans = (int)((ans * 100.0) / ((double)norma * normb));
            return (int)ans;
        }

        /// <summary>
        /// Calculates Linf distance between two vectors.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        internal int Linf_distance(int[] a, int[] b)
        {
            int norma = getNorm(a);
            int normb = getNorm(b);
            int[] aa = new int[a.Length];
            int[] bb = new int[b.Length];
            int i;
            for (i = 0; i < a.Length; i++)
            {
                // Each element becomes a percentage of its vector's norm, so vectors of different
                // magnitude are compared by shape. For example, 30 with norm 50 gives 60.
                aa[i] = a[i]*100 / norma;
                bb[i] = b[i]*100 / normb;
            }

            int ans = 0;
            for (i = 0; i < a.Length; i++)
            {
                int r = System.Math.Abs(aa[i] - bb[i]);
                // Only the largest single-element difference is kept.
                if (ans < r) ans = r;
            }
            return ans;
        }

        /// <summary>
        /// Calculates L1 distance between two vectors.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        internal int L1_distance(int[] a, int[] b)
        {
            int norma = getNorm(a);
            int normb = getNorm(b);
            int[] aa = new int[a.Length];
            int[] bb = new int[b.Length];
            int i;
            for (i = 0; i < a.Length; i++)
            {
                aa[i] = a[i] * 100 / norma;
                bb[i] = b[i] * 100 / normb;
            }

            int ans = 0;
            for (i = 0; i < a.Length; i++)
            {
                int r = System.Math.Abs(aa[i] - bb[i]);
                ans = ans + r;
            }
            return ans;
        }

        /// <summary>
        /// Calculates L2 distance between two vectors.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        internal int L2_distance(int[] a, int[] b)
        {
            int norma = getNorm(a);
            int normb = getNorm(b);
            int[] aa = new int[a.Length];
            int[] bb = new int[b.Length];
            int i;
            for (i = 0; i < a.Length; i++)
            {
                aa[i] = a[i] * 100 / norma;
                bb[i] = b[i] * 100 / normb;
            }

            int ans = 0;
            for (i = 0; i < a.Length; i++)
            {
                // Squared differences are summed without taking a root.
                int r = System.Math.Abs(aa[i] - bb[i]) * System.Math.Abs(aa[i] - bb[i]);
                ans = ans + r;
            }
            // The divisor is the truncated square root of the length. For example, length 10
            // divides by 3.
            return ans / (int)System.Math.Sqrt(a.Length);
        }
    }
}
