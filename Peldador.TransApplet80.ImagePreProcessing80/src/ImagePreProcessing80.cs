/*
 * Turns any bitmap into a black/white copy of a fixed size. The whole input frame is stretched
 * onto a white 24-bit canvas, then ImageProcessing80 thresholds that canvas in place. Failures go
 * to the log box and give null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.TransApplet80.ImagePreProcessing80
{
    /// <summary>
    /// Scales an image to the fixed pixel size and turns it black/white.
    /// </summary>
    public class ImagePreProcessing80
    {
        private Peldador.TransApplet80.Helper80.Helper80 h80;
        private int fixedPixelSizeW = 200;
        private int fixedPixelSizeH = 200;

        public ImagePreProcessing80(RichTextBox r)
        {
            this.h80 = new Peldador.TransApplet80.Helper80.Helper80(r);
        }

        public void setFixedPixelSizeW(int w)
        {
            fixedPixelSizeW = w;
        }

        public void setFixedPixelSizeH(int h)
        {
            fixedPixelSizeH = h;
        }

        /// <summary>
        /// A new black/white bitmap of the fixed size showing the whole input frame; null on
        /// failure.
        /// </summary>
        public Bitmap getPreProcessingImageBW(Bitmap bInput)
        {
            try
            {
                Bitmap bOut = new Bitmap(fixedPixelSizeW, fixedPixelSizeH, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(bOut))
                {
                    g.Clear(Color.White);
                    // The input is stretched to fill the canvas without keeping its aspect ratio:
                    // a 400 x 100 input is scaled by 0.5 across and by 2 down to 200 x 200.
                    g.DrawImage(bInput, new Rectangle(0, 0, fixedPixelSizeW, fixedPixelSizeH));
                }
                Peldador.TransApplet80.ImageProcessing80.ImageProcessing80 ip = new Peldador.TransApplet80.ImageProcessing80.ImageProcessing80();
                // Code 4 gives a cut-off of 108 + 5 * 4 = 128, so grey values under 128 become
                // black.
                ip.setThresholdFilter(4);
                ip.setImage(bOut);
                // The filter rewrites bOut itself, so on success the same bitmap is returned,
                // already black/white.
                if (ip.imageProcess() == false)
                {
                    h80.appendText(ip.getMessage() + "\n");
                    return null;
                }
                return bOut;
            }
            catch (Exception e)
            {
                h80.appendText(e.ToString() + "\n");
                return null;
            }
        }
    }
}
