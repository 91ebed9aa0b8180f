using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.InputList80;

namespace Peldador.TransApplet80.InputModule80
{
    /// <summary>
    /// Collects the image files of a folder and its subfolders.
    /// </summary>
    public class InputModule
    {
        private static readonly String[] imageExtensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };

        private InputList inputList = new InputList();

        /// <summary>
        /// The callers hand in their log box; failures reach them as exceptions, so nothing is
        /// written to it.
        /// </summary>
        public InputModule(RichTextBox r)
        {
        }

        /// <summary>
        /// Replaces the list with the images (bmp, gif, jpg, jpeg, png, tif, tiff, any case) of the
        /// folder and its subfolders, sorted by path. A missing folder throws to the caller and leaves
        /// the list empty.
        /// </summary>
        public void setSubDirList(String folder)
        {
            inputList = new InputList();
            List<String> list = new List<String>();
            foreach (String file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                if (Array.IndexOf(imageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    list.Add(Path.GetFullPath(file));
            }
            list.Sort(StringComparer.Ordinal);
            inputList.imageAbsoultePath = list.ToArray();
        }

        public InputList getList()
        {
            return inputList;
        }
    }
}
