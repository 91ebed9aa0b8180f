using System;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.ImageSignaturList80;

namespace Peldador.TransApplet80.ImageLibrary80
{
    /// <summary>
    /// An image library loaded from signature files: one signature a line, tab-separated: ID,
    /// ImagePath, X, Y, W, H, then for signature type 1 ten keywords, then the attribute values.
    /// </summary>
    public class ImageLibrary
    {
        private RichTextBox display;
        private int signatureType = 0;
        private ImageSignatureList list = null;

        public ImageLibrary()
        {
        }

        public ImageLibrary(RichTextBox display1)
        {
            display = display1;
        }

        public void setSignatureType(int x)
        {
            signatureType = x;
        }

        /// <summary>
        /// Loads the signatures of all files as one library; false (and no library) on a missing
        /// file or a malformed line.
        /// </summary>
        public bool loadLibraryList(string[] files)
        {
            list = null;
            try
            {
                ImageSignatureList newList = new ImageSignatureList();
                int nKeys = signatureType == 1 ? 10 : 0;
                foreach (string file in files)
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        if (line.Trim().Length == 0) continue;
                        string[] v = line.Split('\t');
                        int m = v.Length - 6 - nKeys;
                        if (m < 1)
                        {
                            appendText(file + ": too few fields: " + line + "\n");
                            return false;
                        }
                        ImageSignature80.ImageSignature80 s = new ImageSignature80.ImageSignature80(m);
                        s.setID(v[0]);
                        s.setImagePath(v[1]);
                        s.setImageBox(v[2], v[3], v[4], v[5]);
                        for (int k = 0; k < nKeys; k++)
                            s.setKeyWords(k, v[6 + k]);
                        for (int i = 0; i < m; i++)
                            s.setSignature_Element_Index(int.Parse(v[6 + nKeys + i]), i);
                        s.setStatus(1);
                        newList.add(s);
                    }
                }
                list = newList;
                return true;
            }
            catch (Exception e)
            {
                appendText(e.Message + "\n");
                return false;
            }
        }

        /// <summary>
        /// null while nothing is loaded.
        /// </summary>
        public ImageSignatureList getList()
        {
            return list;
        }

        private void appendText(string s)
        {
            if (display != null) display.AppendText(s);
        }
    }
}
