/*
 * Loads an image file into a Bitmap in two steps that share strImagePath. setPlainImage checks
 * that the file exists and stores the path, then processPlainImage builds initImg from that stored
 * path, so it depends on setPlainImage running first. getPlainImage runs both in that order and
 * returns null as soon as either step reports false.
 */
using System;
using System.IO;
using System.Drawing;



namespace Peldador.TransApplet80.ImagePreProcessing80
{
    /// 
    /// Load an image from a file.
    /// 
    internal class GetBitmap
    {






        /// 
        /// Debug methods.
        /// 
        /// 
        /// Image file path.
        /// 
        /// 
        /// Bitmap image.
        /// 
        public Bitmap getPlainImage(String imgPath)
        {
            Boolean bflag;

            // setPlainImage
            bflag = this.setPlainImage(imgPath);
            if (bflag == false) { return null; }

            // processPlainImage
            bflag = this.processPlainImage();
            if (bflag == false) { return null; }


            // return initImg
            return (initImg);
        }





        /// 
        /// Set Image path name.
        /// 
        /// 
        /// 
        /// 
        private Boolean setPlainImage(String imgPath)
        {
            if (!File.Exists(imgPath))
            {
                // Clearing the path makes a later processPlainImage fail instead of reopening an
                // earlier file.
                this.strImagePath = "";
                return false;
            }

            this.strImagePath = imgPath;
            return true;
        }

        /// 
        /// Image path name.
        /// 
        private String strImagePath="";
        private Bitmap initImg;






        /// 
        /// Load the image.
        /// 
        private Boolean processPlainImage()
        {
            try
            {
                initImg = new Bitmap(strImagePath);
            }
            catch (Exception)
            {
                // Any exception from the Bitmap constructor becomes false, and initImg keeps
                // whatever it held before.
                return false;
            }


            if (initImg == null) return false;

            return true;
        }








    }
}
