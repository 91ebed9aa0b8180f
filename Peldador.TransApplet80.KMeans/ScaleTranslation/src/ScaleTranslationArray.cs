using System;
using System.Drawing;

namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// Cuts a rectangle out of a row-major array and resamples it (nearest value) to a new
    /// toW x toH array.
    /// </summary>
    public class ScaleTranslationArray
    {
        private string message = "";

        public string getMessage()
        {
            return message;
        }

        /// <summary>
        /// null with the reason in getMessage when the source or the rectangle does not fit.
        /// </summary>
        public int[] getArray(int[] source, Rectangle r, int fromW, int fromH, int toW, int toH)
        {
            try
            {
                if (source == null || source.Length < fromW * fromH)
                {
                    message = "Source array does not hold " + fromW + " x " + fromH + " values!";
                    return null;
                }
                if (r.Width <= 0 || r.Height <= 0 || r.X < 0 || r.Y < 0 || r.Right > fromW || r.Bottom > fromH)
                {
                    message = "Rectangle " + r + " outside " + fromW + " x " + fromH + "!";
                    return null;
                }
                int[] a = new int[toW * toH];
                for (int j = 0; j < toH; j++)
                    for (int i = 0; i < toW; i++)
                        a[j * toW + i] = source[(r.Y + j * r.Height / toH) * fromW + r.X + i * r.Width / toW];
                return a;
            }
            catch (Exception e)
            {
                message = e.Message;
                return null;
            }
        }
    }
}
