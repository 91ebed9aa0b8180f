using System;
using System.Drawing;

namespace Peldador.TransApplet80.ImagePreProcessing80
{
    /// 
    /// Access the ROI.
    /// 
    internal class ImageROI
    {
        internal ImageWhiteBorderLayer a;

        private Bitmap localImage;
        private Int32 xROI = 0;
        private Int32 yROI = 0;
        private Int32 wROI = 0;
        private Int32 hROI = 0;
        private Boolean isTNS = false;
        private Boolean imageStatus = false;
        Bitmap outputBitmap = null;

        System.Drawing.Graphics g;


        /// 
        /// Constructor.
        /// 
        /// 
        /// 
        public ImageROI(ImageWhiteBorderLayer a1)
        {
            this.a = a1;
        }




        /// 
        /// Set the object with a full-edged image, to provide parameter information on the sizes of original image, and the ROI parameters.
        /// 
        /// 
        /// Image matrix.
        /// 
        /// x location.
        /// 
        /// y location.
        /// 
        /// width.
        /// 
        /// high.
        /// 
        /// 
        internal Boolean setImage(Bitmap bImg, Int32 x1, Int32 y1, Int32 w1, Int32 h1)
        {
            imageStatus = false;
            xROI = 0;
            yROI = 0;
            wROI = 0;
            hROI = 0;

            if (bImg == null)
            {
                return false;
            }

            if (a.canPrint)
            {
                // Logs the rectangle before checking; testParameter may later clamp it or replace
                // it with the full image.
                appendText("ROI Initial:\n (x, y, w, h) = (" + x1 + ", " + y1 + ", " + w1 + ", " + h1 + ")\n");
            }

            testParameter tp = new testParameter(x1, y1, w1, h1, bImg.Width, bImg.Height);
            // All-zero ROI values mean the full image for getSegment.
            if (tp.isFillImage())
            {
                xROI = 0;
                yROI = 0;
                wROI = 0;
                hROI = 0;
            }
            else
            {
                xROI = tp.getX();
                yROI = tp.getY();
                wROI = tp.getW();
                hROI = tp.getH();
            }

            localImage = bImg;
            imageStatus = true;
            return true;
        }








        /// 
        /// ROI setting to get the sub-frame image.
        /// 
        /// 
        /// Image matrix.
        /// 
        /// X location.
        /// 
        /// Y location.
        /// 
        /// Width.
        /// 
        /// High.
        /// 
        private Bitmap getSegment(Bitmap myBitmap, Int32 x, Int32 y, Int32 w, Int32 h)
        {
            if (a.canPrint)
            {
                appendText("ROI final:\n (x, y, w, h) = (" + x + ", " + y + ", " + w + ", " + h + ")\n");
            }

            // return the original
            if (x == 0 && y == 0 && w == 0 && h == 0)
            {
                // Bitmaps come back unchanged on these paths, so callers may get the same object
                // they passed in.
                return myBitmap;
            }

            if (x > myBitmap.Width - 1)
            {
                return myBitmap;
            }

            if (w > myBitmap.Width)
            {
                return myBitmap;
            }
            if (y > myBitmap.Height - 1)
            {
                return myBitmap;
            }

            if (h > myBitmap.Height)
            {
                return myBitmap;
            }

            // return the original
            if (x == 0 && y == 0 && w >= myBitmap.Width - 1 && h >= myBitmap.Height - 1)
            {
                return myBitmap;
            }


            outputBitmap = null;
            try
            {
                // Correction
                if (x < 0) { x = 0; }
                if (y < 0) { y = 0; }
                // Clamps to the image border. Example: width 100, x 10, w 95 gives w 90.
                if (x + w > myBitmap.Width) { w = myBitmap.Width - x; }
                if (y + h > myBitmap.Height) { h = myBitmap.Height - y; }

                // create the output image.
                outputBitmap = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                // isTNS is only ever false, so the per-pixel copy below is the path that runs.
                if (isTNS)
                {
                    Rectangle sourceRect = new Rectangle(x, y, w, h);
                    Rectangle destRect = new Rectangle(0, 0, w, h);
                    g = null;
                    g = Graphics.FromImage(outputBitmap);
                    g.DrawImage(myBitmap, destRect, sourceRect, GraphicsUnit.Pixel);
                }
                else
                {

                    Int32 i, j;
                    for (i = 0; i < w; i++)
                        for (j = 0; j < h; j++)
                            outputBitmap.SetPixel(i, j, myBitmap.GetPixel(x + i, y + j));
                }
            }
            catch (Exception ex)
            {
                this.setText(ex.ToString() + "\n");
                // If the copy fails, the exception text replaces the message box contents and
                // null is returned.
                return null;
            }

            return outputBitmap;
        }






        /// 
        /// ROI setting to get the sub-frame image.
        /// 
        /// 
        /// Image matrix.
        /// 
        /// X location.
        /// 
        /// Y location.
        /// 
        /// Width.
        /// 
        /// High.
        /// 
        private Bitmap getSegment_old(Bitmap myBitmap, Int32 x, Int32 y, Int32 w, Int32 h)
        {
            if (a.canPrint)
            {
                appendText("ROI final:\n (x, y, w, h) = (" + x + ", " + y + ", " + w + ", " + h + ")\n");
            }

            // return the original
            if (x == 0 && y == 0 && w == 0 && h == 0)
            {
                return myBitmap;
            }

            if (x > myBitmap.Width - 1)
            {
                return myBitmap;
            }

            if (w > myBitmap.Width)
            {
                return myBitmap;
            }
            if (y > myBitmap.Height - 1)
            {
                return myBitmap;
            }

            if (h > myBitmap.Height)
            {
                return myBitmap;
            }

            // return the original
            if (x == 0 && y == 0 && w >= myBitmap.Width - 1 && h >= myBitmap.Height - 1)
            {
                return myBitmap;
            }


            outputBitmap = null;
            try
            {
                // Correction
                if (x < 0) { x = 0; }
                if (y < 0) { y = 0; }
                if (x + w > myBitmap.Width - 1) { w = myBitmap.Width - 1 - x; }
                if (y + h > myBitmap.Height - 1) { h = myBitmap.Height - 1 - y; }

                // create the output image.
                outputBitmap = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle sourceRect = new Rectangle(x, y, w, h);
                Rectangle destRect = new Rectangle(0, 0, w, h);
                g = null;
                g = Graphics.FromImage(outputBitmap);
                g.DrawImage(myBitmap, destRect, sourceRect, GraphicsUnit.Pixel);
            }
            catch (Exception ex)
            {
                this.setText(ex.ToString() + "\n");
                return myBitmap;
            }

            return outputBitmap;
        }






        /// 
        /// Image processing.
        /// 
        /// 
        internal Boolean process()
        {
            // on fail.
            if (imageStatus == false)
            {
                return false;
            }

            try
            {
                // localImage is replaced with the crop, so getImage() returns the cropped bitmap
                // after this.
                localImage = getSegment(localImage, xROI, yROI, wROI, hROI);
                if (localImage == null) return false;
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }






        /// 
        /// Access output image.
        /// 
        /// 
        internal Bitmap getImage()
        {
            return localImage;
        }





        /// 
        /// Get the output image.
        /// 
        /// 
        /// Input image matrix.
        /// 
        /// x location of roi.
        /// 
        /// y location of roi.
        /// 
        /// width of roi.
        /// 
        /// high of roi.
        /// 
        internal Bitmap getImage(Bitmap bImg, Int32 x1, Int32 y1, Int32 w1, Int32 h1)
        {
            // set it up.
            Boolean bStatus = this.setImage(bImg, x1, y1, w1, h1);
            if (bStatus == false)
            {
                return null;
            }

            // work it up.
            bStatus = this.process();
            if (bStatus == false)
            {
                return null;
            }

            return (this.localImage);
        }






        /// 
        /// Access attributes.
        /// 
        /// 
        /// 
        internal Int32 getXROI()
        {
            return xROI;
        }






        /// 
        /// Access attributes.
        /// 
        /// 
        /// 
        internal Int32 getYROI()
        {
            return yROI;
        }





        /// 
        /// Access attributes.
        /// 
        /// 
        /// 
        internal Int32 getWROI()
        {
            return wROI;
        }






        /// 
        /// Access attributes.
        /// 
        /// 
        /// 
        internal Int32 getHROI()
        {
            return hROI;
        }



        /// 
        /// Set the text.
        /// 
        /// 
        /// 
        private void appendText(string s)
        {
            a.a.h80.appendText(s); 
        }

        private void setText(string s)
        {
            a.a.h80.setText(s);
        }


    }






    /// 
    /// Test localParameter of rectangle.
    /// 
    internal class testParameter
    {


        /// 
        /// Method: Test local Parameters and convert the variable into the right unit.
        /// 
        /// 
        /// x location.
        /// 
        /// y location.
        /// 
        /// width.
        /// 
        /// high.
        /// 
        /// image width.
        /// 
        /// image high.
        /// 
        public testParameter(Int32 x1, Int32 y1, Int32 w1, Int32 h1, Int32 imageW1, Int32 imageH1)
        {
            this.x = x1;
            this.y = y1;
            this.w = w1;
            this.h = h1;
            this.imageW = imageW1;
            this.imageH = imageH1;

            // The constructor clamps the values at once, so the getters always return checked
            // values.
            this.process(); // process the local.

            return;
        }






        /// 
        /// Process the attributes.
        /// 
        /// 
        public Boolean process()
        {

            // x, y, w, h as full image.
            if (x == 0 && y == 0 && w == 0 && h == 0)
            { this.fullImage = true; return true; }

            // if x is wrong
            if (x > imageW - 1)
            { this.fullImage = true; return true; }

            // if w is wrong.
            if (w > imageW)
            { this.fullImage = true; return true; }

            // if w is wrong
            if (w <= 0)
            { this.fullImage = true; return true; }

            // if y is wrong.
            if (y > imageH - 1)
            { this.fullImage = true; return true; }

            // if h is wrong.
            if (h > imageH)
            { this.fullImage = true; return true; }

            // if h is wrong.
            if (h <= 0)
            { this.fullImage = true; return true; }

            // x, y, w, h as ROI.
            this.fullImage = false;


            // correction
            if (x < 0) { x = 0; }
            if (y < 0) { y = 0; }
            // Same border clamp as getSegment. Example: imageW 100, x 10, w 95 gives w 90.
            if (x + w > imageW) { w = imageW - x; }
            if (y + h > imageH) { h = imageH - y; }
            return true;
        }






        /// 
        /// Test whether the image is full image.
        /// 
        /// 
        public Boolean isFillImage()
        {
            return fullImage;
        }






        /// 
        /// Get image high.
        /// 
        /// 
        public Int32 getImageH()
        {
            return imageH;
        }






        /// 
        /// Get image width.
        /// 
        /// 
        public Int32 getImageW()
        {
            return imageW;
        }






        /// 
        /// Get high.
        /// 
        /// 
        public Int32 getH()
        {
            return h;
        }






        /// 
        /// Get width.
        /// 
        /// 
        public Int32 getW()
        {
            return w;
        }






        /// 
        /// Get Y location.
        /// 
        /// 
        public Int32 getY()
        {
            return y;
        }






        /// 
        /// Get X location.
        /// 
        /// 
        public Int32 getX()
        {
            return x;
        }



        private Int32 x;
        private Int32 y;
        private Int32 w;
        private Int32 h;
        private Int32 imageW;
        private Int32 imageH;
        private Boolean fullImage = true;


    }








}
