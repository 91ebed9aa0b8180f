/*
 * Holds a link to one signature generator, a slot for the original bitmap and a file-name helper,
 * for code that needs all three.
 */
namespace Peldador.TransApplet80.ImageSignatureFilterDL
{
    class ImageSignatureFilterLayerData_IxmeTor
    {
        internal ImageSignatureGeneratorDL_IxmeTor a;
        internal System.Drawing.Bitmap imageOriginal;
        internal BasicFunction_IxmeTor basic = new BasicFunction_IxmeTor();
        public ImageSignatureFilterLayerData_IxmeTor(ImageSignatureGeneratorDL_IxmeTor a1)
        {
            a = a1;
        }
    }
}
