using System;
using System.IO;

namespace Peldador.TransApplet80.ImageSignature80
{
    /// <summary>
    /// One image signature: its attribute values and, for a library entry, the ID, image path,
    /// box and keywords.
    /// </summary>
    public class ImageSignature80
    {
        private int[] signatureAttributes;
        private int status = 0;
        private string id;
        private string imagePath;
        private string imageX, imageY, imageW, imageH;
        private string[] keyWords = new string[10];

        public ImageSignature80(int numberOfElements)
        {
            signatureAttributes = new int[numberOfElements];
        }

        public void setSignature_Element_Index(int value, int index)
        {
            signatureAttributes[index] = value;
        }

        /// <summary>
        /// 1 once every element is set.
        /// </summary>
        public void setStatus(int s)
        {
            status = s;
        }

        /// <summary>
        /// The signature's own array, not a copy.
        /// </summary>
        public int[] getSignatureAttributes()
        {
            return signatureAttributes;
        }

        public string getID()
        {
            return id;
        }

        public void setID(string s)
        {
            id = s;
        }

        public string getImagePath()
        {
            return imagePath;
        }

        public void setImagePath(string s)
        {
            imagePath = s;
        }

        /// <summary>
        /// The file name of the image path.
        /// </summary>
        public string getImageName()
        {
            return imagePath == null ? null : Path.GetFileName(imagePath.Replace('\\', '/'));
        }

        public string getImageX()
        {
            return imageX;
        }

        public string getImageY()
        {
            return imageY;
        }

        public string getImageW()
        {
            return imageW;
        }

        public string getImageH()
        {
            return imageH;
        }

        public void setImageBox(string x, string y, string w, string h)
        {
            imageX = x;
            imageY = y;
            imageW = w;
            imageH = h;
        }

        public string getKeyWords(int k)
        {
            return keyWords[k];
        }

        public void setKeyWords(int k, string s)
        {
            keyWords[k] = s;
        }
    }
}
