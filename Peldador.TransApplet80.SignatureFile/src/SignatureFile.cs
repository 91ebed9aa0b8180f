using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignaturList80;

namespace Peldador.TransApplet80.SignatureFile
{
    /// <summary>
    /// A template file of signatures for training, in the signature file format with keywords
    /// (signature type 1, as the matching engines use).
    /// </summary>
    public class SignatureFile
    {
        private RichTextBox display;
        private ImageSignatureList list = null;

        public SignatureFile(RichTextBox display1)
        {
            display = display1;
        }

        /// <summary>
        /// Replaces the signatures with those of the file; false on a missing or malformed file.
        /// </summary>
        public bool readFile(string fileName)
        {
            ImageLibrary library = new ImageLibrary(display);
            library.setSignatureType(1);
            bool ok = library.loadLibraryList(new string[] { fileName });
            list = library.getList();
            return ok;
        }

        public ImageSignatureList getList()
        {
            return list;
        }

        public void printArray()
        {
            if (list == null) return;
            for (list.Reset(); !list.EndOfList(); list.Advance())
                display.AppendText(list.CurrentItem().getID() + "\t" + string.Join("\t", list.CurrentItem().getSignatureAttributes()) + "\n");
            list.Reset();
        }
    }
}
