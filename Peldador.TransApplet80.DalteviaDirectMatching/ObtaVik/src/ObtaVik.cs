/*
 * Compares a binary sample pattern with a window of the same size in a larger test image. The
 * sample is first turned into index lists of its 1-pixels and 0-pixels. For each offset, a window
 * is copied out row by row; match11 then adds the window values found at those indices, and getSum
 * gives the window total. Each getter stores its result in a field, which the next call
 * overwrites.
 */
using Peldador.TransApplet80.Helper80;
using PixelDataStructure_Local = Peldador.TransApplet80.DalteviaDirectMatching.PixelDataStructure;

namespace Peldador.TransApplet80.DalteviaDirectMatching
{
    /**
     * this class will perform the direct match to a reference image and the corresponding segment in the test
     * image
     */
    public class ObtaVik
    {
        /// <summary>
        /// Only used to log in the catch blocks.
        /// </summary>
        private Helper80.Helper80 h80;
        private int[] theSampleBlock1 = null;
        private int[] theSampleBlock0 = null;
        private int[] theCurrentBlock = null;

        public ObtaVik(Helper80.Helper80 h80a)
        {
            h80 = h80a;
        }

        public ObtaVik()
        {
            // Builds its own Helper80 over a new RichTextBox so that the catch blocks still have
            // somewhere to log.
            h80 = new Helper80.Helper80(new System.Windows.Forms.RichTextBox());
        }

        public int[] getSampleBlockOne(PixelDataStructure_Local sample)
        {
            int i,j;

            if (sample == null) return null;
            if (sample.data == null) return null;

            theSampleBlock1 = null;
            // Sized by S, not by the real count of ones: if fewer than S ones exist, the last
            // slots keep 0, and any ones past S are dropped by the j < sample.S check.
            theSampleBlock1 = new int[sample.S];
            j = 0;
            try
            {
                i = 0;
                j = 0;
                for (; i < sample.data.Length; i++)
                {
                    if (sample.data[i] == 1)
                    {
                        if (j < sample.S)
                        {
                            theSampleBlock1[j] = i;
                            j++;
                        }
                    }
                }
            }
            catch
            {
                // Joined as text, so S = 12 and j = 5 log "125".
                h80.appendLine("" + sample.S + j);
            }
            return theSampleBlock1;
        }

        public int[] getSampleBlockZero(PixelDataStructure_Local sample)
        {
            int i, j;
            if (sample == null) return null;
            if (sample.data == null) return null;

            theSampleBlock0 = null;
            // Sized for the W*H - S pixels that S does not count, in scan order.
            theSampleBlock0 = new int[sample.W * sample.H - sample.S];
            j = 0;
            try
            {
                i = 0;
                j = 0;
                for (; i < sample.data.Length; i++)
                {
                    if (sample.data[i] == 0)
                    {
                        if (j < theSampleBlock0.Length)
                        {
                            theSampleBlock0[j] = i;
                            j++;
                        }
                    }
                }
            }
            catch
            {
                h80.appendLine("" + sample.S + j);
            }
            return theSampleBlock0;
        }

        public int[] getCurrentBlock(PixelDataStructure_Local sample, int i, int j, PixelDataStructure_Local unknown)
        {
            int k, l, currentPosInBlock, currentPosInImage;
            // Only unknown.data is checked, so a null sample throws here. The window must lie
            // fully inside unknown: i + W <= unknown.W and j + H rows must exist.
            if (unknown.data == null) return null;

            theCurrentBlock = null;
            theCurrentBlock = new int[sample.W * sample.H];
            for (k = 0; k < sample.H; k++)
            {
                for (l = 0; l < sample.W; l++)
                {
                    currentPosInBlock = l + k * sample.W;
                    // For sample.W = 3, unknown.W = 10, i = 2, j = 1, k = 1, l = 2: block index 2
                    // + 3 = 5 reads image index 2 + 2 + 2*10 = 24.
                    currentPosInImage = i + l + (j + k) * unknown.W;
                    theCurrentBlock[currentPosInBlock] = unknown.data[currentPosInImage];
                }
            }
            return theCurrentBlock;
        }

        public int getSum(int[] currentBlock)
        {
            int i, s;
            // Returns -1 for null, so callers can tell a missing block from a real sum.
            if (currentBlock == null) return -1;

            s = 0;
            for (i = 0; i < currentBlock.Length; i++)
            {
                s += currentBlock[i];
            }
            return s;
        }

        public int match11(int[] sampleBlock, int[] currentBlock)
        {
            int j;
            int s, ss;
            if (sampleBlock == null) return -1;
            if (currentBlock == null) return -1;
            // assume the same length
            s = 0;
            for (j = 0; j < sampleBlock.Length; j++)
            {
                ss = sampleBlock[j];
                // Indices past the end of currentBlock are skipped instead of throwing.
                if (ss < currentBlock.Length)
                    s += currentBlock[ss];
            }
            // For sampleBlock {0, 4} and currentBlock {1, 0, 0, 0, 1}, this returns 2.
            return s;
        }
    }
}
