using System;

namespace Peldador.TransApplet80.Matching2Classifier
{
    /// <summary>
    /// This class generates classifier for two vectors to be matched, in order to match them.
    /// </summary>
    class Matching2ClassifierLayerData
    {
        /// <summary>
        /// Array a, integers only.
        /// </summary>
        internal int[] a = null;
        /// <summary>
        /// Array b, integers only.
        /// </summary>
        internal int[] b = null;
        /// <summary>
        /// Converted array a.
        /// </summary>
        internal int[] aa = null;
        /// <summary>
        /// Converted array b.
        /// </summary>
        internal int[] bb = null;

        /// <summary>
        /// Converted array a.
        /// </summary>
        internal int[] aaa = null;
        /// <summary>
        /// Converted array b.
        /// </summary>
        internal int[] bbb = null;

        /// <summary>
        /// Converted array a.
        /// </summary>
        internal int[] a4 = null;
        /// <summary>
        /// Converted array b.
        /// </summary>
        internal int[] b4 = null;



        /// <summary>
        /// used for calulating values during the class operations.
        /// </summary>
        int[] tempArray = null;

        /// <summary>
        /// Cutoffs are percentages of each array's own maximum. 10 is used for aa/bb and a4/b4, and
        /// 20 for aaa/bbb.
        /// </summary>
        internal int ArrayValue_DotDiscriminator1 = 10;
        internal int ArrayValue_DotDiscriminator2 = 20;
        /// <summary>
        /// This function sets the array information. It 0-converts the arrays.
        /// </summary>
        /// <param name="a1"></param>
        /// <param name="b1"></param>
        /// <returns></returns>
        internal bool setData(int[] a1, int[] b1)
        {
            if (a1 == null)
            {
                return false;
            }
            if (b1 == null)
            {
                return false;
            }
            // Equal lengths are required because every measure walks both arrays with one shared
            // index.
            if (a1.Length != b1.Length)
            {
                return false;
            }
            // The derived arrays are percentages of each array's maximum, so a maximum of 0
            // cannot be scaled.
            if (getMax(a1) == 0 || getMax(b1) == 0)
            {
                return false;
            }
            a = null;
            b = null;
            // Stores the caller's references. A later change to a1 or b1 shows up in a and b, but
            // not in the derived arrays computed below.
            a = a1;
            b = b1;


            aa = null;
            bb = null;
            // Each array is scaled against its own maximum, so the cutoff keeps a different set of
            // positions in a and b.
            aa = getArray_Discriminator(a, this.ArrayValue_DotDiscriminator1);
            bb = getArray_Discriminator(b, this.ArrayValue_DotDiscriminator1);

            aaa = null;
            bbb = null;
            aaa = getArray_Discriminator(a, this.ArrayValue_DotDiscriminator2);
            bbb = getArray_Discriminator(b, this.ArrayValue_DotDiscriminator2);

            a4 = null;
            b4 = null;
            a4 = getBinaryArray_Discriminator(a, this.ArrayValue_DotDiscriminator1);
            b4 = getBinaryArray_Discriminator(b, this.ArrayValue_DotDiscriminator1);



            return true;
        }

        /// <summary>
        /// Obtain the maximum value of the given array.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        internal int getMax(int[] a)
        {
            if (a == null) return 0;
            // A null or empty array yields 0.
            if (a.Length == 0) return 0;

            // Starting from the first element rather than 0 means an all-negative array returns
            // its largest negative value.
            int max = a[0];
            for (int i = 0; i < a.Length; i++)
            {
                if (max < a[i]) max = a[i];
            }
            return max;
        }

        /// <summary>
        /// This function return the norm of the given vector.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        internal int getNorm(int[] a)
        {
            long ans = 0;
            for (int i = 0; i < a.Length; i++)
            {
                ans = ans + (long)a[i] * a[i];
            }
            // The root is truncated to an integer. For example, squares summing to 50 give 7.
            ans = (int)System.Math.Sqrt(ans);
            return (int)ans;
        }

        /// <summary>
        /// This function 0-converts the given array and discreminates some value.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        internal int[] getArray_Discriminator(int[] a, int cutOff)
        {
            int max = getMax(a);
            // tempArray is a shared field, but each call allocates a fresh array, so arrays
            // returned earlier are not overwritten.
            tempArray = null;
            tempArray = new int[a.Length];
            for (int i = 0; i < (tempArray.Length); i++)
            {
                // The integer percentage truncates. With a maximum of 30, the value 2 gives 6 and
                // is zeroed at cutoff 10, while 3 gives 10 and is kept.
                int percentage = a[i] * 100 / max;
                if (percentage >= cutOff)
                {
                    // Kept values retain their original magnitude, so aa stays on the same scale
                    // as a.
                    tempArray[i] = a[i];
                }
                else
                {
                    tempArray[i] = 0;
                }
            }
            return tempArray;
        }

        /// <summary>
        /// This function 0-converts the given array and discreminates some value.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        internal int[] getBinaryArray_Discriminator(int[] a, int cutOff)
        {
            int max = getMax(a);
            tempArray = null;
            tempArray = new int[a.Length];
            for (int i = 0; i < (tempArray.Length); i++)
            {
                int percentage = a[i] * 100 / max;
                if (percentage >= cutOff)
                {
                    // The binary form records only whether a value reaches the cutoff, not its
                    // size.
                    tempArray[i] = 1;
                }
                else
                {
                    tempArray[i] = 0;
                }
            }
            return tempArray;
        }
    }
}
