namespace Peldador.TransApplet80.Matching2Classifier
{
    /// <summary>
    /// This is the main Matching2Classifier class interface
    /// </summary>
    public class Matching2Classifier : I_Matching2Classifier
    {
        /// <summary>
        /// This function just passes the two arrays to the classifier layer.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool setData(int[] a, int[] b)
        {
            // Returns false and keeps the previously stored arrays when either array is null, the
            // lengths differ or an array's maximum is 0, so attributes still describe the last
            // accepted pair.
            return myLayer.setData(a, b);
        }

        /// <summary>
        /// This function return the result of i-th discriminator.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public int getAttribute(int i)
        {
            return myLayer.getAttribute(i);
        }

     
        /// <summary>
        /// Obtain the discretized array.
        /// </summary>
        /// <returns></returns>
        public int[] getArray2()
        {
            // Returns the layer's own array, not a copy; a successful setData replaces it with a
            // new array.
            return myLayer.aa;
        }

        /// <summary>
        /// Obtain the discretized array.
        /// </summary>
        /// <returns></returns>
        public int[] getArray3()
        {
            return myLayer.aaa;
        }

        /// <summary>
        /// Obtain the discretized array.
        /// </summary>
        /// <returns></returns>
        public int[] getArray4()
        {
            return myLayer.a4;
        }


        /// <summary>
        /// One layer per instance holds the pair set last; every getAttribute call reads from it.
        /// </summary>
        Matching2ClassifierLayer myLayer = new Matching2ClassifierLayer();


        /// <summary>
        /// Default thresholds, four per array pair, in the same order as the attributes: dot, Linf,
        /// L1, L2. This group belongs to the raw pair (attributes 0-3).
        /// </summary>
        public int threshold_DotProduct_ab = 20;
        public int threshold_LinfDistance_ab = 84;
        public int threshold_L1Distance_ab = 1041;
        public int threshold_L2Distance_ab = 685;

        /// <summary>
        /// Thresholds for attributes 4-7, the pair zeroed below a 10 percent cutoff.
        /// </summary>
        public int threshold_DotProduct_aabb = 1;
        public int threshold_LinfDistance_aabb = 95;
        public int threshold_L1Distance_aabb = 818;
        public int threshold_L2Distance_aabb = 844;

        /// <summary>
        /// Thresholds for attributes 8-11, the pair zeroed below a 20 percent cutoff.
        /// </summary>
        public int threshold_DotProduct_aaabbb = 1;
        public int threshold_LinfDistance_aaabbb = 99;
        public int threshold_L1Distance_aaabbb = 523;
        public int threshold_L2Distance_aaabbb = 862;

        /// <summary>
        /// Thresholds for attributes 12-15, the pair binarized at a 10 percent cutoff.
        /// </summary>
        public int threshold_DotProduct_a4b4 = 1;
        public int threshold_LinfDistance_a4b4 = 92;
        public int threshold_L1Distance_a4b4 = 1147;
        public int threshold_L2Distance_a4b4 = 1269;

    }
}
