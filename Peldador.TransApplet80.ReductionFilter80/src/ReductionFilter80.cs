/*
 * Counts the dark pixels of a bitmap into a fixed 100 x 100 grid, plus per-column and per-row
 * totals and an overall count, all rebuilt on each setImage call. Callers should read the arrays
 * only while getReductionFilterStatus is true.
 */
using System;
using System.Drawing;

namespace Peldador.TransApplet80.ReductionFilter80
{
    /// <summary>
    /// Reduces a bitmap to a 100 x 100 grid of ink counts: every dark pixel (grey under 128) adds
    /// one to the cell its position falls in.
    /// </summary>
    public class ReductionFilter80
    {
        private int arrayWidth = 100;
        private int arrayHeight = 100;
        private int[] array = null;
        private int[] arrayX = null;
        private int[] arrayY = null;
        private int sum = 0;
        private bool status = false;

        /// <summary>
        /// All counts are reset first, so a call that throws midway leaves partial counts with
        /// status false.
        /// </summary>
        public void setImage(Bitmap b)
        {
            status = false;
            array = new int[arrayWidth * arrayHeight];
            arrayX = new int[arrayWidth];
            arrayY = new int[arrayHeight];
            sum = 0;
            try
            {
                for (int y = 0; y < b.Height; y++)
                    for (int x = 0; x < b.Width; x++)
                    {
                        Color c = b.GetPixel(x, y);
                        // Grey is the integer mean of R, G and B, so (127, 128, 128) gives 383 / 3
                        // = 127 and counts as ink.
                        if ((c.R + c.G + c.B) / 3 >= 128) continue;
                        // Scales the position down to a cell. With width 250, x 249 gives 24900 /
                        // 250 = 99, so indexes stay in 0..99. Images narrower than 100 pixels
                        // leave some columns empty.
                        int i = x * arrayWidth / b.Width;
                        int j = y * arrayHeight / b.Height;
                        array[j * arrayWidth + i]++;
                        arrayX[i]++;
                        arrayY[j]++;
                        sum++;
                    }
                status = true;
            }
            catch (Exception)
            {
                status = false;
            }
        }

        public bool getReductionFilterStatus()
        {
            return status;
        }

        /// <summary>
        /// The grid, row-major.
        /// </summary>
        public int[] getArray()
        {
            // Returns the internal array itself, so a caller's changes show here. It is null
            // before the first setImage.
            return array;
        }

        /// <summary>
        /// Column sums.
        /// </summary>
        public int[] getArrayX()
        {
            return arrayX;
        }

        /// <summary>
        /// Row sums.
        /// </summary>
        public int[] getArrayY()
        {
            return arrayY;
        }

        public int getArrayWidth()
        {
            return arrayWidth;
        }

        public int getArrayHeight()
        {
            return arrayHeight;
        }

        public int getS()
        {
            return sum;
        }
    }
}
