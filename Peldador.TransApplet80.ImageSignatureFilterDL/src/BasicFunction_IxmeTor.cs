using System;

namespace Peldador.TransApplet80.ImageSignatureFilterDL
{
    public class BasicFunction_IxmeTor
    {
        public BasicFunction_IxmeTor()
        {}
        /// <summary>
        /// Drops the last extension only. A dot at the start of the file name leaves the name
        /// unchanged, so ".txt" stays ".txt". Folder parts are kept.
        /// </summary>
        internal String getIDFromFileName(String fn)
        {
            int i = fn.LastIndexOf('.');
            String s;
            if (i > fn.LastIndexOfAny(new char[] { '\\', '/' }) + 1)
            {
                s = fn.Substring(0, i);
            }
            else s = fn;

            return s;
        }
        /// <summary>
        /// Returns an empty string when the file does not exist; otherwise returns the folder with
        /// a trailing backslash.
        /// </summary>
        internal String getDirectory(String s)
        {
            if (System.IO.File.Exists(s) == false) return "";
            System.IO.FileInfo fi1 = new System.IO.FileInfo(s);
            return fi1.DirectoryName + "\\";
        }
        internal String getFileName(String s)
        {
            if (System.IO.File.Exists(s) == false) return "";
            System.IO.FileInfo fi1 = new System.IO.FileInfo(s);
            return fi1.Name;
        }
    }
}
