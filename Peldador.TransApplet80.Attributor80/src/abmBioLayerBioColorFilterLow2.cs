using System;
using System.Drawing;

using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.Attributor80
{
    /// <summary>
    /// The pixel data and measures behind abmBioLayerBioColorFilter2's feature codes. Channels:
    /// 1 = red, 2 = green, 3 = blue, any other = grey level (mean of the three). Blocks k = 0..8
    /// are the cells of a 3 x 3 grid (row by row), 9..12 the quarters (top left, top right, bottom
    /// left, bottom right), -1 the whole image; regions are given in percent of width and height.
    /// Every block or region average leaves its pixel sum in currentSum.
    /// </summary>
    public class abmBioLayerBioColorFilterLow2
    {
        private MessageWindow msg;
        protected Bitmap img;
        protected int width;
        protected int height;
        protected int currentSum;
        protected abmBioColorCounter2 cc;
        protected abmBioColorGrid8by8 colorGrid8by8;

        private int[] pixels;
        private int[] red;
        private int[] green;
        private int[] blue;

        public abmBioLayerBioColorFilterLow2(MessageWindow msg1)
        {
            msg = msg1;
        }

        protected void appendText(string s)
        {
            msg.appendText(s);
        }

        /// <summary>
        /// Reads the w x h pixels from (x, y) as ARGB values, row by row.
        /// </summary>
        protected void GetPixelsOriginal(Bitmap b, int x, int y, int w, int h)
        {
            pixels = new int[w * h];
            for (int j = 0; j < h; j++)
                for (int i = 0; i < w; i++)
                    pixels[j * w + i] = b.GetPixel(x + i, y + j).ToArgb();
        }

        /// <summary>
        /// Splits the pixels into the three channels and sets up the colour statistics over them.
        /// </summary>
        protected void colorToRGB()
        {
            red = new int[pixels.Length];
            green = new int[pixels.Length];
            blue = new int[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                red[i] = (pixels[i] >> 16) & 0xFF;
                green[i] = (pixels[i] >> 8) & 0xFF;
                blue[i] = pixels[i] & 0xFF;
            }
            cc = new abmBioColorCounter2(red, green, blue);
        }

        protected void fillColorGrid8by8()
        {
            colorGrid8by8 = new abmBioColorGrid8by8();
            for (int cell = 0; cell < 64; cell++)
            {
                int col = cell % 8;
                int row = cell / 8;
                colorGrid8by8.setColorGrid8by8(cell, getAreaAvg(0, col * width / 8, (col + 1) * width / 8, row * height / 8, (row + 1) * height / 8));
            }
        }

        private int value(int channel, int i)
        {
            if (channel == 1) return red[i];
            if (channel == 2) return green[i];
            if (channel == 3) return blue[i];
            return (red[i] + green[i] + blue[i]) / 3;
        }

        /// <summary>
        /// Average of the channel over the pixels x1 &lt;= x &lt; x2, y1 &lt;= y &lt; y2, leaving their sum in
        /// currentSum; 0 for an empty area.
        /// </summary>
        private int getAreaAvg(int channel, int x1, int x2, int y1, int y2)
        {
            long sum = 0;
            int n = 0;
            for (int y = y1; y < y2; y++)
                for (int x = x1; x < x2; x++)
                {
                    sum += value(channel, y * width + x);
                    n++;
                }
            currentSum = (int)sum;
            return n > 0 ? (int)(sum / n) : 0;
        }

        protected int getAvg(int channel)
        {
            long sum = 0;
            for (int i = 0; i < red.Length; i++) sum += value(channel, i);
            return (int)(sum / red.Length);
        }

        protected int getBlockAvg(int channel, int k)
        {
            if (k < 0) return getAreaAvg(channel, 0, width, 0, height);
            if (k < 9) return getAreaAvg(channel, (k % 3) * width / 3, (k % 3 + 1) * width / 3, (k / 3) * height / 3, (k / 3 + 1) * height / 3);
            int q = k - 9;
            return getAreaAvg(channel, (q % 2) * width / 2, (q % 2 + 1) * width / 2, (q / 2) * height / 2, (q / 2 + 1) * height / 2);
        }

        protected int getBlockAvg2(int channel, int k)
        {
            return getBlockAvg(channel, k);
        }

        protected int getBlockAvg3(int channel, int k)
        {
            return getBlockAvg(channel, k);
        }

        /// <summary>
        /// Average of the channel over x from a to b percent of the width and y from c to d percent
        /// of the height.
        /// </summary>
        protected int getRegionAvg(int channel, int a, int b, int c, int d)
        {
            return getAreaAvg(channel, a * width / 100, b * width / 100, c * height / 100, d * height / 100);
        }

        /// <summary>
        /// Position 1, 2 or 3 of the largest value (the first on a tie).
        /// </summary>
        protected int getMaxPosition(int a, int b, int c)
        {
            if (a >= b && a >= c) return 1;
            return b >= c ? 2 : 3;
        }

        protected int getMinPosition(int a, int b, int c)
        {
            if (a <= b && a <= c) return 1;
            return b <= c ? 2 : 3;
        }

        /// <summary>
        /// Width over height, whole part.
        /// </summary>
        protected int W_L_ratio1()
        {
            return width / height;
        }

        /// <summary>
        /// Width over height in percent.
        /// </summary>
        protected int W_L_ratio2()
        {
            return width * 100 / height;
        }

        /// <summary>
        /// Height over width in percent.
        /// </summary>
        protected int L_W_ratio2()
        {
            return height * 100 / width;
        }
    }
}
