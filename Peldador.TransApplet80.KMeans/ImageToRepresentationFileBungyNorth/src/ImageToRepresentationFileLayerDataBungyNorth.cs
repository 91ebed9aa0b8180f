/*
 * Holds state shared by the conversion layers. This covers an optional helper and picture box for
 * progress and preview, the input module that lists images for the binary folder export, and the
 * last error text.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.ImageToNormalRepresentation;

using Peldador.TransApplet80.BungyNorthSegment1;
using Peldador.TransApplet80.InputModule80;

namespace Peldador.TransApplet80.KMeans
{
    class ImageToRepresentationFileLayerDataBungyNorth
    {
        public Helper80.Helper80 h80;
        public PictureBox pictureBox1;
        internal InputModule inputModuleFeatures;
        internal string message = "";

        internal ImageToRepresentationFileLayerDataBungyNorth()
        {
            inputModuleFeatures = new InputModule(new RichTextBox());
        }
    }
}
