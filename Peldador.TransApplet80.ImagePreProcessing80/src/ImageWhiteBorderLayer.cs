using System;

using System.Drawing;

namespace Peldador.TransApplet80.ImagePreProcessing80
{






    /// <summary>
    /// Adds the type-specific filter presets and the crop to the data layer.
    /// </summary>
    internal class ImageWhiteBorderLayer : ImageWhiteBorderLayerData
    {


        /// 
        /// Output image.
        /// 
        private Bitmap bOutput;







        /// 
        /// Constructor
        /// 
        /// 
        public ImageWhiteBorderLayer(SkipWhiteBorder a1)
            : base(a1)
        {
            // Created here and not in the base class, since ImageROI takes this subclass.
            this.iroi = new ImageROI(this);
        }











        #region The Scale to Filter the Top and Bottom Regions

        /// 
        /// Set the method to skip the white border.
        /// 
        internal void setSkipEmptySpaceType(Int32 x)
        {
            this.SkipEmptySpaceType = x;
        }





        /// 
        /// Get the method to skip the white border.
        /// 
        internal Int32 getSkipEmptySpaceType()
        {
            return this.SkipEmptySpaceType;
        }





        /// 
        /// Set the percentage to skip the white border.
        /// 
        internal void setSkipEmptySpacePercentage(Int32 x)
        {
            this.SkipEmptySpacePercentage = x;
        }



        /// 
        /// Get the percentage to skip the white border.
        /// 
        internal Int32 getSkipEmptySpacePercentage()
        {
            return this.SkipEmptySpacePercentage;
        }

        #endregion The Scale to Filter the Top and Bottom Regions







        #region TheLayerObjectAPIProcess



        /// 
        /// Remove the empty space in the border as the preprocessing.
        ///  
        /// 
        /// Input image.
        ///  
        /// 
        /// Image after removing the empty space.
        /// 
        public Bitmap getSkipEmptySpaceImage(Bitmap bImg)
        {
            Int32 skipEmptyType = a.getSkipEmptySpaceType();

            if (bImg == null)
            {
                appendText("ImagePreprocessing.ImageWhiteBoder: input image fails!\n");
                return bImg;
            }

            // no processing.
            if (skipEmptyType == 0)
            {
                return bImg;
            }

            // remove the band in which the background is considered as emptied. 
            // set the sensitive filters for emtying the band in which the background is considered as emptied.
            if (skipEmptyType == 1)
            {
                // Type 1 uses threshold 5 with edge and cleanup off. The stored filter values are
                // overwritten so they report what ran.
                imgLow.setThresholdFilter(5);
                this.SkipEmptySpaceThresholdFilter = 5;

                imgLow.setEdgeFilter(0);
                this.SkipEmptySpaceEdgeFilter = 0;

                imgLow.setCleanUpFilter(0);

                if (canPrint)
                {
                    appendText("1. Light Background\n");
                }
                return getSkipEmptySpace(bImg);
            }



            // same with type 1, except that it uses more aggressive filters to empty the band in which 
            // the background is considered as emptied.
            if (skipEmptyType == 2)
            {
                // Type 2 is type 1 with threshold 1 in place of 5.
                imgLow.setThresholdFilter(1);
                this.SkipEmptySpaceThresholdFilter = 1;

                imgLow.setEdgeFilter(0);
                this.SkipEmptySpaceEdgeFilter = 0;

                imgLow.setCleanUpFilter(0);

                return getSkipEmptySpace(bImg);
            }




            // same filters as type 1, with the user defined percentage.
            if (skipEmptyType == 3)
            {
                imgLow.setThresholdFilter(5);
                this.SkipEmptySpaceThresholdFilter = 5;

                imgLow.setEdgeFilter(0);
                this.SkipEmptySpaceEdgeFilter = 0;

                imgLow.setCleanUpFilter(0);

                return getSkipEmptySpace(bImg);
            }




            // same filters as type 2, with the user defined percentage.
            if (skipEmptyType == 4)
            {
                imgLow.setThresholdFilter(1);
                this.SkipEmptySpaceThresholdFilter = 1;

                imgLow.setEdgeFilter(0);
                this.SkipEmptySpaceEdgeFilter = 0;

                imgLow.setCleanUpFilter(0);


                return getSkipEmptySpace(bImg);
            }




            // remove the empty space in the border with the user defined filters
            // and the default percentage.
            if (skipEmptyType == 5)
            {
                // Types 5 and 6 use the stored user filters. The percentage is chosen later by
                // type in step6_autoSegmentation.
                imgLow.setThresholdFilter(this.SkipEmptySpaceThresholdFilter);
                imgLow.setEdgeFilter(this.SkipEmptySpaceEdgeFilter);
                imgLow.setCleanUpFilter(0);
                return this.getSkipEmptySpace(bImg);
            }




            // the 6th option.
            // remove the empty space in the border filtered by the user input
            // thresholding filter and edge detection filter, with the user defined percentage.
            if (skipEmptyType == 6)
            {
                imgLow.setThresholdFilter(this.SkipEmptySpaceThresholdFilter);
                imgLow.setEdgeFilter(this.SkipEmptySpaceEdgeFilter);
                imgLow.setCleanUpFilter(0);
                return this.getSkipEmptySpace(bImg);
            }


            return bImg;

        }










        /// 
        ///  Removal the empty space in the border of the image.
        /// 
        /// 
        /// Image matrix.
        /// 
        /// 
        private Bitmap getSkipEmptySpace(Bitmap bImg)
        {
            Boolean bStatus = this.setImage(bImg);
            if (bStatus == false)
                return bImg;

            bStatus = this.process();
            if (bStatus == false)
                return bImg;

            try
            {
                // Parameters.
                Int32 x1 = 0, w = a.tmpImage_Whitespace.Width, h = a.tmpImage_Whitespace.Height;
                x1 = getEmptyBorderX1();
                // Percent back to pixels of the original size, rounded down. Example: width 800
                // and left 6 percent gives 48.
                Int32 myHLow = w * x1 / 100;
                x1 = getEmptyBorderY1();
                Int32 myWLow = h * x1 / 100;

                x1 = getEmptyBorderX2();
                Int32 myHHigh = w * x1 / 100;
                x1 = getEmptyBorderY2();
                Int32 myWHigh = h * x1 / 100;

                // Adds two pixels so that rounding down both edges does not cut into content.
                // Example: 48 to 760 gives width 714.
                Int32 w1 = myHHigh - myHLow + (2 * 1);
                Int32 h1 = myWHigh - myWLow + (2 * 1);
                if (w1 < 0) { w1 = 0; }
                if (h1 < 0) { h1 = 0; }

                if (canPrint)
                {
                    appendText("White Border:\n (x, y, w, h) = (" + myHLow + ", " + myWLow + ", " + w1 + ", " + h1 + ")\n");
                }

                // removal the white border.
                a.tmpImage_Whitespace = iroi.getImage(a.tmpImage_Whitespace, myHLow, myWLow, w1, h1);
            }
            catch (Exception e)
            {
                this.appendText(e.ToString()+"\n");
                return bImg;
            }


            // reduced image.
            return a.tmpImage_Whitespace;
        }












        /// 
        /// The API to get the image after processing.
        /// 
        /// 
        /// Image matrix.
        /// 
        /// 
        internal Bitmap getPreProcessingImage(Bitmap bInput)
        {


            // On error.
            if (bInput == null)
            {
                appendText("Preprocessing: Invalid Input image!\n");
                return null;
            }

            // No pre-processing.
            if (a.getSkipEmptySpaceType() == 0)
                return bInput;


            // more processing.
            bOutput = null;
            bOutput = bInput;

            try
            {
                // Skip the empty space.              
                if (canPrint)
                {
                    appendText("5. White space\n");
                }
                bOutput = getSkipEmptySpaceImage(bOutput);

                // error.
                if (bOutput == null)
                {
                    appendText("Preprocessing: Skip Empty Space fails!\n");
                    return null;
                }
            }
            catch (Exception e)
            {
                appendText(e.ToString()+"\n");
                return null;
            }


            return bOutput;
        }

        #endregion TheLayerObjectAPIProcess


    }
}
