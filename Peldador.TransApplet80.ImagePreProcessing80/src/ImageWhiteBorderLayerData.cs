using System;

using System.Drawing;

namespace Peldador.TransApplet80.ImagePreProcessing80
{






    internal class ImageWhiteBorderLayerData : I_ImageWhiteBorderParameter 
    {


        /// 
        ///  object to display the result on the user interface.
        /// 
        internal SkipWhiteBorder a;


        /// 
        /// Debugging information.
        /// 
        internal Boolean canPrint;




        /// 
        /// Low Level objects.
        /// 
        internal ImageROI iroi;


        /// 
        /// Low Level objects.
        /// 
        internal ImageWhiteBorderObject imgLow;








        /// 
        ///  constructor.
        /// 
        /// 
        public ImageWhiteBorderLayerData(SkipWhiteBorder a1)
        {
            this.a = a1;

            this.imgLow = new ImageWhiteBorderObject(this);
            this.imageProcessing = new GetBitmap();
        }




        /// 
        /// The variables.
        /// 
        // default skip empty space type = 0, no processing.
        // chosen at run time, as the following:
        // 1.  empty remove to skip the empty by assuming the image background is light.
        // 2.  max test to skip the empty by assuming the image background is dark.
        // 3.  hybrid method to skip the empty by assuming the image background light. 
        // 4.  hybrid method to skip the empty by assuming the image background dark.
        // 5.  user defined, to removal the empty with threshold filter.
        // 6.  users input image, to removal the empty with user input threshold filter and edge filter.
        private Int32 skipEmptySpaceType = 0;
        /// <summary>
        /// Types above this value, or at or below zero, reset the type to 0, which means no
        /// processing.
        /// </summary>
        private Int32 MAXSkipEmptySpaceType = 6;


        /// 
        /// Access the skip empty space type.
        /// 
        internal Int32 SkipEmptySpaceType
        {
            get
            {
                return skipEmptySpaceType;
            }
            set
            {
                if (value <= 0)
                {
                    skipEmptySpaceType = 0;
                    return;
                }

                if (value > MAXSkipEmptySpaceType)
                {
                    skipEmptySpaceType = 0;
                    return;
                }

                skipEmptySpaceType = value;
            }
        }


        /// 
        /// Set the thresholding filter to skip the empty space.
        /// 
        private Int32 skipEmptySpaceThresholdFilter = 5;



        /// 
        /// Access the skip empty space thresholding filter.
        /// 
        /// 
        /// Property of skip space thresholding filter.
        /// 
        internal Int32 SkipEmptySpaceThresholdFilter
        {
            get
            {
                return skipEmptySpaceThresholdFilter;
            }
            set
            {
                if (value <= 0)
                {
                    skipEmptySpaceThresholdFilter = 5;
                    return;
                }

                // The threshold filter is kept within 1..29; anything outside reverts to the
                // default of 5.
                if (value > 29)
                {
                    skipEmptySpaceThresholdFilter = 5;
                    return;
                }

                skipEmptySpaceThresholdFilter = value;
            }
        }






        /// 
        /// Set the edge filter to skip the empty space.
        /// 
        /// 
        /// Edge Filter.
        /// 
        private Int32 skipEmptySpaceEdgeFilter = 0;



        /// 
        /// Access the skip empty space edge filter.
        /// 
        /// 
        /// Property of skip space edge filter.
        /// 
        internal Int32 SkipEmptySpaceEdgeFilter
        {
            get
            {
                return skipEmptySpaceEdgeFilter;
            }
            set
            {
                if (value <= 0)
                {
                    skipEmptySpaceEdgeFilter = 0;
                    return;
                }

                // The edge filter is kept within 1..18; anything outside becomes 0.
                if (value > 18)
                {
                    skipEmptySpaceEdgeFilter = 0;
                    return;
                }

                skipEmptySpaceEdgeFilter = value;
            }
        }





        /// 
        /// Set the percentage color density to skip the empty space.
        /// 
        /// 
        /// Percentage to removal the empty: removal the 
        /// empty n percentage in the vicinity of image top and bottom border.
        /// 
        private Int32 skipEmptySpacePercentage = 0;



        /// 
        /// Access the skip empty space percentage.
        /// 
        /// 
        /// Property of skip space percetage.
        /// 
        internal Int32 SkipEmptySpacePercentage
        {
            get
            {
                return skipEmptySpacePercentage;
            }	
            set
            {
                if (value < 0)
                {
                    skipEmptySpacePercentage = 0;
                    return;
                }

                // The percentage is clamped to 0..50 instead of being reset, because it applies to
                // each side separately.
                if (value > 50)
                {
                    skipEmptySpacePercentage = 50;
                    return;
                }

                skipEmptySpacePercentage = value;

            }
        }














        /// 
        /// Debug methods.
        /// 
        /// 
        /// Image file.
        /// 
        public Boolean setImage(String imgPath)
        {

            bImg = null;
            try
            {
                bImg = this.getPlainImage(imgPath);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            return this.setImage(bImg);
        }






        /// 
        /// Debug methods.
        /// 
        /// 
        /// Input image matrix.
        /// 
        public Boolean setImage(Bitmap bImg)
        {
            imageStatus = false;

            if (bImg == null)
            {
                return false;
            }

            // The image is stored on SkipWhiteBorder, where image processing and cropping read and
            // replace it.
            a.tmpImage_Whitespace = bImg;
            imageStatus = true;
            return true;
        }





        /// 
        /// Load an image from a file.
        /// 
        /// 
        ///  Input image file path.
        ///  
        /// 
        /// Image matrix.
        /// 
        public Bitmap getPlainImage(String imgPath)
        {
            return this.imageProcessing.getPlainImage(imgPath);
        }






        #region The Skip the Top and Bottom High Processing

        /// 
        /// Image processing.
        /// 
        /// 
        public Boolean process()
        {
            // on fail.
            if (imageStatus == false)
            {
                return false;
            }

            // To skip the empty space in the border.
            imageStatus = false;
            try
            {
                Boolean bStatus = imgLow.process();
                if (bStatus == false)
                    return false;

                imageStatus = true;
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }

        #endregion The Skip the Top and Bottom High Processing





        /// 
        /// get the left border location.
        /// 
        /// 
        public Int32 getEmptyBorderX1()
        {
            // Returns 0 until process succeeds.
            if (imageStatus == false)
                return 0;

            return imgLow.getEmptyBorderX1();
        }






        /// 
        /// get the right border location.
        /// 
        /// 
        public Int32 getEmptyBorderX2()
        {
            if (imageStatus == false)
                return 0;

            return imgLow.getEmptyBorderX2();
        }







        /// 
        /// get the top border location.
        /// 
        /// 
        public Int32 getEmptyBorderY1()
        {
            if (imageStatus == false)
                return 0;


            return imgLow.getEmptyBorderY1();
        }






        /// 
        /// get the bottom border location.
        /// 
        /// 
        public Int32 getEmptyBorderY2()
        {
            if (imageStatus == false)
                return 0;


            return imgLow.getEmptyBorderY2();
        }







        internal void appendText(string s)
        {
            a.h80.appendText(s);
        }

        internal void setText(string s)
        {
            a.h80.setText(s);
        }




        /// 
        /// Status.
        /// 
        private Boolean imageStatus = false;



        /// 
        /// Image to be preprocessed.
        /// 
        private Bitmap bImg;





        private GetBitmap imageProcessing;



    }
}
