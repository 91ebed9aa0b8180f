/*
 * Computes feature scores for one 100 by 100 binary image through a shared KAttributor, either in
 * one pass or as a search over shifted placements. For a search, the image is placed in a
 * zero-padded expansion array. Each 100 by 100 window on the step grid is then copied into
 * b1ArrayRunner and scored, and the window with the best scores is kept in
 * singleAttributeVectorMax. kAttributor and dotProductCode must be set before any scoring call.
 * Text output, including a log line for each window, is collected in message instead of being
 * thrown, and failures come back as false or -1.
 */
using System;
using System.Text;
using Peldador.TransApplet80.KMeans;

namespace Peldador.TransApplet80.ImageSignatureFilterDL
{
    class GetFeatures
    {
        bool canPrint;
        /// <summary>
        /// Inputs and windows are taken as 100 by 100 and stored row by row, so pixel (x, y) sits
        /// at index x + y * W.
        /// </summary>
        int W = 100;
        int H = 100;
        internal string message = "";
        internal int[] singleAttributeVector;
        /// <summary>
        /// Holds the scores of the window being tried now, replaced for each window.
        /// </summary>
        internal int[] singleAttributeVectorRunner;
        /// <summary>
        /// Holds the best window's scores so far as its own copy, except on the 1 by 1 path, where
        /// it is the same array as singleAttributeVector.
        /// </summary>
        internal int[] singleAttributeVectorMax;
        /// <summary>
        /// The padded image, (100 + (NX - 1) * step) wide and (100 + (NY - 1) * step) high.
        /// </summary>
        internal int[] b1ArrayExpansion;
        internal int[] b1ArrayRunner;
        public KMeans.KAttributor kAttributor;
        public int dotProductCode;
        /// <summary>
        /// Scores b1Array in one pass. message is appended to and not cleared here, so text piles
        /// up across calls until a multi-window search clears it.
        /// </summary>
        internal bool getFeatures(int[] b1Array)
        {
            try
            {
                singleAttributeVector = null;
                singleAttributeVector = kAttributor.getKAttributesBinary(b1Array, dotProductCode);
                if (singleAttributeVector == null)
                {
                    message += "Error: " + kAttributor.getMessage();
                    return false;
                }
                // Scores are written ten to a line, each followed by a tab.
                if (canPrint)
                {
                    message = message ?? "";
                    for (int i = 0; i < singleAttributeVector.Length; i++)
                    {
                        message = message + singleAttributeVector[i] + "\t";
                        if (i % 10 == 9) message += "\n";
                    }
                }
                message += kAttributor.getMessage();
                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Scores a single shifted placement into singleAttributeVectorRunner and adds to message
        /// rather than replacing it. Failure is reported through message only, because the caller
        /// ignores the return value.
        /// </summary>
        internal bool getFeaturesBestFit(int[] b1Array)
        {
            try
            {
                singleAttributeVectorRunner = null;
                singleAttributeVectorRunner = kAttributor.getKAttributesBinary(b1Array, dotProductCode);
                if (singleAttributeVectorRunner == null)
                {
                    message += "Error: " + kAttributor.getMessage() + "\n";
                    return false;
                }
                if (canPrint)
                {
                    message = message ?? "";
                    for (int i = 0; i < singleAttributeVectorRunner.Length; i++)
                    {
                        message = message + singleAttributeVectorRunner[i] + "\t";
                        if (i % 10 == 9) message += "\n";
                    }
                }
                message += kAttributor.getMessage();
                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// With a 1 by 1 grid, no shifting is done and the result is in singleAttributeVector and
        /// singleAttributeVectorMax. The image is padded by step * (NX - 1) by step * (NY - 1)
        /// pixels, and every 100 by 100 window on the step grid is scored.
        /// </summary>
        internal bool getFeaturesBestFit(int[] b1Array, int NX, int NY, int step)
        {
            // The returned array is the same object as singleAttributeVector, so a change to one
            // shows in the other.
            if (NX == 1 && NY == 1)
            {
                bool one = getFeatures(b1Array);
                singleAttributeVectorMax = singleAttributeVector;
                return one;
            }
            try
            {
                // Only the multi-window path starts from an empty message, so its log covers this
                // search alone.
                message = "";
                bool tf;
                tf = initExpansionArray(NX, NY, step);
                if (tf == false) return false;

                tf = FillExpansionArray(b1Array, NX, NY, step);
                if (tf == false) return false;

                if (canPrint)
                {
                    int W1 = 100 + (NX - 1) * step;
                    int H1 = 100 + (NY - 1) * step;
                    printArrayBinary(b1ArrayExpansion, W1, H1);
                }

                tf = getArrayList(NX, NY, step);
                if (tf == false) return false;

                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Allocates the zero-filled expansion array. Example: NX = 3, NY = 3 and step = 5 give 110
        /// by 110, which is 12100 entries.
        /// </summary>
        private bool initExpansionArray(int NX, int NY, int step)
        {
            try
            {
                int W1 = 100 + (NX - 1) * step;
                int H1 = 100 + (NY - 1) * step;
                b1ArrayExpansion = null;
                b1ArrayExpansion = new int[W1 * H1];
                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Copies b1Array into the expansion array with its top-left corner at (step * (NX / 2),
        /// step * (NY / 2)) and zeros around it. For even NX, integer division makes the left
        /// margin one step wider than the right. Example: NX = 4 and step = 5 give width 115 and
        /// offset 10, so columns 10 to 109 hold the image, with 10 zero columns on the left and 5
        /// on the right. b1Array must hold at least 100 * 100 values.
        /// </summary>
        private bool FillExpansionArray(int[] b1Array, int NX, int NY, int step)
        {
            int xFrom = 0;
            int yFrom = 0;
            try
            {
                int W1 = W + (NX - 1) * step;
                int H1 = H + (NY - 1) * step;
                for (int y0 = 0; y0 < H1; y0++)
                    for (int x0 = 0; x0 < W1; x0++)
                    {
                        // Anything outside the image's 100 by 100 area is zero padding.
                        if (x0 < step * (NX / 2)
                            || x0 >= (100 + step * (NX / 2))
                            || y0 < step * (NY / 2)
                            || y0 >= (100 + step * (NY / 2)))
                            b1ArrayExpansion[x0 + y0 * W1] = 0;
                        else
                        {
                            xFrom = x0 - step * (NX / 2);
                            yFrom = y0 - step * (NY / 2);

                            int indexFrom = b1Array[xFrom + yFrom * W];
                            b1ArrayExpansion[x0 + y0 * W1] = indexFrom;
                        }
                    }
                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Picks the window whose largest single score is highest. Ties go to the window with the
        /// larger score sum; the first window scoring 0 is kept when none scores more.
        /// </summary>
        private bool getArrayList(int NX, int NY, int step)
        {
            int Max;
            try
            {
                // Max starts at 0, so a window scoring below 0 is never kept, including a failed
                // window that returns -1.
                Max = 0;
                singleAttributeVectorMax = null;
                int m;
                // nx is the outer loop, and replacement needs a strictly larger max or sum, so the
                // earliest window in this order wins a full tie.
                for (int nx = 0; nx < NX; nx++) for (int ny = 0; ny < NY; ny++)
                    {
                        m = getArray1(nx, ny, NX, NY, step);
                        message = message + Max + "\t" + m + "\n";
                        if (Max < m)
                        {
                            Max = m;
                            bool tf = copyArray();
                            if (tf == false)
                            {
                                message += "CopyArray fails!\n";
                                return false;
                            }
                            printSingleAttribute(singleAttributeVectorMax);
                        }
                        else if (Max == m)
                        {
                            // The null check lets the first window be kept when its max equals the
                            // starting Max of 0.
                            if (singleAttributeVectorMax == null || sum(singleAttributeVectorMax) < sum(singleAttributeVectorRunner))
                            {
                                Max = m;
                                bool tf = copyArray();
                                if (tf == false)
                                {
                                    message += "CopyArray fails!\n";
                                    return false;
                                }
                                printSingleAttribute(singleAttributeVectorMax);
                            }
                        }
                    }
                // If no window was kept, singleAttributeVectorMax is null here, the print throws,
                // and the catch turns that into false.
                printSingleAttribute(singleAttributeVectorMax);
                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Copies the window whose top-left corner is (ix * step, jy * step) into b1ArrayRunner,
        /// scores it, and returns its largest score, or -1 on any exception. Example: with NX = 3
        /// and step = 5, ix = 1 starts at column 5, the image's own offset, so the middle window is
        /// the unshifted image.
        /// </summary>
        private int getArray1(int ix, int jy, int NX, int NY, int step)
        {
            int W1, xFrom, yFrom, indexFrom, Max;
            try
            {
                W1 = W + (NX - 1) * step;
                message = message + " ix = " + ix + "\tiy = " + jy + "\n";
                b1ArrayRunner = null;
                b1ArrayRunner = new int[100 * 100];
                for (int y0 = 0; y0 < H; y0++)
                    for (int x0 = 0; x0 < W; x0++)
                    {
                        xFrom = x0 + ix * step;
                        yFrom = y0 + jy * step;
                        indexFrom = b1ArrayExpansion[xFrom + yFrom * W1];
                        b1ArrayRunner[x0 + y0 * W] = indexFrom;
                    }
                if (canPrint) printArrayBinary(b1ArrayRunner, W, H);
                // The bool result is dropped. A failed score leaves singleAttributeVectorRunner
                // null, the print below throws, and the method returns -1.
                getFeaturesBestFit(b1ArrayRunner);
                // This runs whether or not canPrint is set, so every window's scores reach
                // message.
                printSingleAttribute(singleAttributeVectorRunner);

                Max = max(singleAttributeVectorRunner);
                message = message + "Max = " + Max + "\n";
                return Max;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return -1;
            }
        }
        /// <summary>
        /// A null array throws here, and the calling method's catch block reports it.
        /// </summary>
        void printSingleAttribute(int[] a)
        {
            for (int i = 0; i < a.Length; i++) message = message + a[i] + "\t";
            message += "\n";
        }
        /// <summary>
        /// Writes W and H, then each row with its values run together and no separator, one row per
        /// line. aImg must hold at least W * H values.
        /// </summary>
        void printArrayBinary(int[] aImg, int W, int H)
        {
            try
            {
                System.Text.StringBuilder aStr = new System.Text.StringBuilder();
                aStr.Append("W= " + W + "\n" + "H=" + H + "\n");
                for (int j = 0; j < H; j++)
                {
                    for (int i = 0; i < W; i++)
                    {
                        int p = aImg[i + j * W];
                        aStr.Append("" + p);
                    }
                    aStr.Append("\n");
                }
                message += aStr.ToString();
            }
            catch (Exception ex)
            {
                message += ex.ToString();
            }
        }
        /// <summary>
        /// Starts from a[0], so an empty array throws instead of returning a value.
        /// </summary>
        int max(int[] a)
        {
            int m = a[0];
            for (int i = 0; i < a.Length; i++) if (m < a[i]) m = a[i];
            return m;
        }
        /// <summary>
        /// Copies the runner's values into a new array, so the kept best scores stay fixed when the
        /// next window is scored.
        /// </summary>
        bool copyArray()
        {
            try
            {
                singleAttributeVectorMax = null;
                singleAttributeVectorMax = new int[singleAttributeVectorRunner.Length];
                for (int i = 0; i < singleAttributeVectorRunner.Length; i++)
                    singleAttributeVectorMax[i] = singleAttributeVectorRunner[i];
                
                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// The sum is unchecked by default, so a total past int.MaxValue wraps.
        /// </summary>
        int sum(int[] a)
        {
            int s = 0;
            for (int i = 0; i < a.Length; i++) s += a[i];
            return s;
        }


    }
}
