using System;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.TransApplet80.BungyNorthSegment1
{
    /// <summary>
    /// Segments an image to the content box that BungyNorthFilter finds.
    /// </summary>
    public class BungyNorthSegment1
    {
        private Peldador.TransApplet80.BungyNorthFilter.BungyNorthFilter bungyNorthFilter
            = new Peldador.TransApplet80.BungyNorthFilter.BungyNorthFilter(new RichTextBox());

        /// <summary>
        /// The content box of the image, or null when none is found.
        /// </summary>
        public Bitmap getImageSegment(Bitmap b)
        {
            try
            {
                if (!bungyNorthFilter.setImage(b)) return null;
                if (!bungyNorthFilter.process()) return null;
                return bungyNorthFilter.getImage();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
