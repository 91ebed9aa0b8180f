/*
 * Maps an attribute index onto one measure over an array pair stored by setData, which must have
 * succeeded first. Indices form four groups of four, and each group applies normalized dot
 * product, Linf, L1 and L2 distance in that order. The groups differ only in which pair they use.
 */
namespace Peldador.TransApplet80.Matching2Classifier
{
    /// <summary>
    /// This class implements each attributes of the classifier.
    /// </summary>
    class Matching2ClassifierLayer : Matching2ClassifierLayerLow
    {
        /// <summary>
        /// This function returns the i-th attribute of the classifier.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public int getAttribute(int i)
        {
            // Raw inputs; e.g. a = b = {3,4} gives dot 25 over norms 5·5, so 25*100/25 = 100.
            if (i == 0)
            {
                return getDot(a, b);
            }
            if (i == 1)
            {
                return Linf_distance(a, b);
            }
            if (i == 2)
            {
                return L1_distance(a, b);
            }
            if (i == 3)
            {
                return L2_distance(a, b);
            }

            // Inputs with entries under 10 percent of their array's maximum zeroed.
            if (i == 4)
            {
                return getDot(aa, bb);
            }
            if (i == 5)
            {
                return Linf_distance(aa, bb);
            }
            if (i == 6)
            {
                return L1_distance(aa, bb);
            }
            if (i == 7)
            {
                return L2_distance(aa, bb);
            }

            // Same as above, with the cutoff at 20 percent.
            if (i == 8)
            {
                return getDot(aaa, bbb);
            }
            if (i == 9)
            {
                return Linf_distance(aaa, bbb);
            }
            if (i == 10)
            {
                return L1_distance(aaa, bbb);
            }
            if (i == 11)
            {
                return L2_distance(aaa, bbb);
            }

            // 0/1 masks marking entries at or above 10 percent of the maximum.
            if (i == 12)
            {
                return getDot(a4, b4);
            }
            if (i == 13)
            {
                return Linf_distance(a4, b4);
            }
            if (i == 14)
            {
                return L1_distance(a4, b4);
            }
            if (i == 15)
            {
                return L2_distance(a4, b4);
            }

            // Any index outside 0 to 15 yields 0.
            return 0;
        }
    }
}
