using System;
using System.Drawing;

namespace Peldador.TransApplet80.ImageProcessing80
{
    /// <summary>
    /// Filters the bitmap given to setImage in place: the threshold filter turns it black/white,
    /// the clean-up filter removes isolated black pixels, the edge filter keeps only the black
    /// pixels that touch a white one.
    /// </summary>
    public class ImageProcessing80
    {
        private Bitmap bImage = null;
        private int thresholdFilter = 5;
        private int edgeFilter = 0;
        private int cleanUpFilter = 0;
        private string message = "";

        public void setThresholdFilter(int x)
        {
            thresholdFilter = x;
        }

        public int getThresholdFilter()
        {
            return thresholdFilter;
        }

        /// <summary>
        /// 0 = off.
        /// </summary>
        public void setEdgeFilter(int x)
        {
            edgeFilter = x;
        }

        public int getEdgeFilter()
        {
            return edgeFilter;
        }

        /// <summary>
        /// 0 = off.
        /// </summary>
        public void setCleanUpFilter(int x)
        {
            cleanUpFilter = x;
        }

        public int getCleanUpFilter()
        {
            return cleanUpFilter;
        }

        public string getMessage()
        {
            return message;
        }

        public void setImage(Bitmap b)
        {
            bImage = b;
        }

        /// <summary>
        /// A pixel is black when its grey value is under 108 + 5 * threshold code, so the cut-off
        /// rises with the code (code 4 cuts at 128) and stays under white up to code 29.
        /// </summary>
        public bool imageProcess()
        {
            try
            {
                if (bImage == null)
                {
                    message = "ImageProcessing80: no image!";
                    return false;
                }
                int w = bImage.Width;
                int h = bImage.Height;
                int cutOff = 108 + 5 * thresholdFilter;
                bool[,] black = new bool[w, h];
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        Color c = bImage.GetPixel(x, y);
                        black[x, y] = (c.R + c.G + c.B) / 3 < cutOff;
                    }

                // Clean-up drops isolated black pixels, the edge filter the ones inside a shape.
                if (cleanUpFilter != 0) black = removeBlack(black, w, h, 0);
                if (edgeFilter != 0) black = removeBlack(black, w, h, 8);

                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                        bImage.SetPixel(x, y, black[x, y] ? Color.Black : Color.White);
                return true;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// A copy without the black pixels that have exactly n black neighbours.
        /// </summary>
        private bool[,] removeBlack(bool[,] black, int w, int h, int n)
        {
            bool[,] kept = (bool[,])black.Clone();
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    if (black[x, y] && countBlackNeighbours(black, x, y, w, h) == n)
                        kept[x, y] = false;
            return kept;
        }

        /// <summary>
        /// Black pixels among the 8 neighbours; outside the image counts as white.
        /// </summary>
        private int countBlackNeighbours(bool[,] black, int x, int y, int w, int h)
        {
            int n = 0;
            for (int j = y - 1; j <= y + 1; j++)
                for (int i = x - 1; i <= x + 1; i++)
                    if ((i != x || j != y) && i >= 0 && j >= 0 && i < w && j < h && black[i, j])
                        n++;
            return n;
        }
    }
}
