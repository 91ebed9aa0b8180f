using System;
using System.Drawing;

namespace Peldador.TransApplet80.ImageToNormalRepresentation
{
    /// <summary>
    /// The normal representation of an image: the image sampled onto a 100 x 100 grid (nearest
    /// pixel), row-major. getSignature gives 48 plus an ink level 0..9 per cell, getSignatureBinary
    /// 1 where the ink level is above 0.
    /// </summary>
    public class ImageToNormalRepresentation
    {
        private Peldador.TransApplet80.EntryPoint80.EntryPoint80 script;
        private int W = 100;
        private int H = 100;
        private string message = "";

        public ImageToNormalRepresentation()
        {
        }

        public ImageToNormalRepresentation(Peldador.TransApplet80.EntryPoint80.EntryPoint80 script1)
        {
            script = script1;
        }

        public int getW()
        {
            return W;
        }

        public int getH()
        {
            return H;
        }

        public string getMessage()
        {
            return message;
        }

        /// <summary>
        /// 48 where the grey value is 128 or more, else 48 + 1 + (127 - grey) * 9 / 128; null with
        /// the reason in getMessage on failure.
        /// </summary>
        public int[] getSignature(Bitmap b)
        {
            try
            {
                int[] a = new int[W * H];
                for (int y = 0; y < H; y++)
                    for (int x = 0; x < W; x++)
                    {
                        Color c = b.GetPixel(x * b.Width / W, y * b.Height / H);
                        int grey = (c.R + c.G + c.B) / 3;
                        a[y * W + x] = grey >= 128 ? 48 : 48 + 1 + (127 - grey) * 9 / 128;
                    }
                message = "";
                return a;
            }
            catch (Exception e)
            {
                message = "ImageToNormalRepresentation: " + e.Message;
                return null;
            }
        }

        public int[] getSignatureBinary(Bitmap b)
        {
            int[] a = getSignature(b);
            if (a == null) return null;
            for (int i = 0; i < a.Length; i++)
                a[i] = a[i] > 48 ? 1 : 0;
            return a;
        }
    }
}
