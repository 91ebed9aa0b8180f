using System;
using System.Windows.Forms;
using System.Drawing;


namespace Peldador.TransApplet80.ImagePreProcessing80
{
    /// <summary>
    /// Public entry point. Settings go to the layer object, and messages go to the given rich text
    /// box.
    /// </summary>
    public class SkipWhiteBorder
    {

        internal Peldador.TransApplet80.Helper80.Helper80 h80;



        private ImageWhiteBorderLayer mylayer;



        internal Bitmap tmpImage_Whitespace;



        #region the public methods
        
        /// 
        /// Constructor.
        /// 
        /// 
        /// 
        public SkipWhiteBorder(RichTextBox r)
        {
            this.h80 = new Peldador.TransApplet80.Helper80.Helper80(r);

            // The layer receives this object, and it stores its working image in
            // tmpImage_Whitespace here.
            this.mylayer = new ImageWhiteBorderLayer(this);
        }











        #region TheScaleParameterstoSkipTheTopandBottomHeight


        ///
        /// Set the method to skip the Empty Space.
        /// 
        /// 
        ///  Method chosen at run time, as the following:
        ///  1. empty remove to skip the empty by assuming the image background is light.
        ///  2. max test to skip the empty by assuming the image background is dark.
        ///  3. hybrid method to skip the empty by assuming the image background light. 
        ///  4. hybrid method to skip the empty by assuming the image background dark.
        ///  5. user defined, to removal the empty with threshold filter.
        ///  6. users input image, to removal the empty with user input threshold filter and edge filter.
        /// 
        public void setSkipEmptySpaceType(Int32 x)
        {
            mylayer.setSkipEmptySpaceType(x);
        }



        /// 
        /// Access the skip empty space type.
        /// 
        /// 
        /// Property of skip space type.
        /// 
        public Int32 getSkipEmptySpaceType()
        {
            return mylayer.getSkipEmptySpaceType();
        }





        /// 
        /// Set the percentage color density to skip the empty space.
        /// 
        /// 
        ///  Percentage to removal the empty form the border:
        /// From the input image removal the top, bottom border areas with n percent color density in the high and widths.   
        /// 
        public void setSkipEmptySpacePercentage(Int32 x)
        {
            // The layer keeps values within 0..50; negative values are stored as 0 and larger ones
            // as 50.
            mylayer.setSkipEmptySpacePercentage(x);
        }



        /// 
        /// Access the skip empty space percentage.
        /// 
        /// 
        /// Property of skip space percetage.
        /// 
        public Int32 getSkipEmptySpacePercentage()
        {
            return mylayer.getSkipEmptySpacePercentage();
        }




        /// 
        /// Set the thresholding filter to skip the empty space.
        /// 
        /// 
        /// Thresholding filter.
        /// 
        public void setSkipEmptySpaceThresholdFilter(Int32 x)
        {
            // Values outside 1..29 are stored as 5.
            mylayer.SkipEmptySpaceThresholdFilter = x;
        }



        /// 
        /// Access the skip empty space thresholding filter.
        /// 
        /// 
        /// Property of skip space thresholding filter.
        /// 
        public Int32 getSkipEmptySpaceThresholdFilter()
        {
            return mylayer.SkipEmptySpaceThresholdFilter;
        }




        /// 
        /// Set the edge filter to skip the empty space.
        /// 
        /// 
        /// Edge Filter.
        /// 
        public void setSkipEmptySpaceEdgeFilter(Int32 x)
        {
            // Values outside 1..18 are stored as 0.
            mylayer.SkipEmptySpaceEdgeFilter = x;
        }



        /// 
        /// Access the skip empty space edge filter.
        /// 
        /// 
        /// Property of skip space edge filter.
        /// 
        public Int32 getSkipEmptySpaceEdgeFilter()
        {
            return mylayer.SkipEmptySpaceEdgeFilter;
        }

        #endregion TheScaleParameterstoSkipTheTopandBottomHeight








        #region AccessTheTopandBottomBorderLocations







        /// 
        /// Get the image after removing the empty border area.
        /// 
        /// 
        ///  Input image.
        ///  
        /// 
        /// Image after removing the empty space.
        /// 
        public Bitmap getPreProcessingImage(Bitmap bInput)
        {            
            // Returns null for a null input. It returns the input unchanged when the type is 0 or
            // when any step fails.
            return mylayer.getPreProcessingImage(bInput); 
        }



        /// 
        /// Get the left border location.
        /// 
        /// 
        /// 
        public Int32 getEmptyBorderX1()
        {
            return mylayer.getEmptyBorderX1();
        }


        /// 
        /// Get the right border location.
        /// 
        /// 
        /// 
        public Int32 getEmptyBorderX2()
        {
            return mylayer.getEmptyBorderX2();
        }




        /// 
        /// Get the top border location.
        /// 
        /// 
        /// 
        public Int32 getEmptyBorderY1()
        {
            return mylayer.getEmptyBorderY1();
        }


        /// 
        /// Gets the bottom border location.
        /// 
        /// 
        /// 
        public Int32 getEmptyBorderY2()
        {
            return mylayer.getEmptyBorderY2();
        }







        #endregion AccessTheTopandBottomBorderLocations















        /// 
        /// From the image removal the left, right, top, and bottom part in the image.
        /// 
        /// 
        /// Image matrix.
        /// 
        /// X1.
        /// 
        /// Y1.
        /// 
        /// Width.
        /// 
        /// High.
        /// 
        /// 
        public Bitmap getImage(Bitmap bInput, Int32 x1, Int32 y1, Int32 w1, Int32 h1)
        {
            // The rectangle is in pixels. Out-of-range values give back the whole input image, and
            // a null input gives null.
            return mylayer.iroi.getImage(bInput, x1, y1, w1, h1);
        }



        #endregion the public methods



    }





}
