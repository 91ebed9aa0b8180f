using System;
using System.Collections.Generic;

namespace Peldador.TransApplet80.ImageSignaturList80
{
    /// <summary>
    /// The signatures of a library with one shared cursor: Reset to the head, Advance, EndOfList
    /// past the last item, CurrentItem under the cursor.
    /// </summary>
    public class ImageSignatureList
    {
        private List<ImageSignature80.ImageSignature80> list = new List<ImageSignature80.ImageSignature80>();
        private int cursor = 0;

        public void add(ImageSignature80.ImageSignature80 s)
        {
            list.Add(s);
        }

        /// <summary>
        /// Number of attributes of a signature (of the first), 0 when empty.
        /// </summary>
        public int getM()
        {
            return list.Count == 0 ? 0 : list[0].getSignatureAttributes().Length;
        }

        public int getN()
        {
            return list.Count;
        }

        public int getNUsed()
        {
            return list.Count;
        }

        public void Reset()
        {
            cursor = 0;
        }

        public bool EndOfList()
        {
            return cursor >= list.Count;
        }

        public ImageSignature80.ImageSignature80 CurrentItem()
        {
            return list[cursor];
        }

        public void Advance()
        {
            cursor++;
        }
    }
}
