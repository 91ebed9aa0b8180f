using System;
using System.Drawing;

namespace Peldador.TransApplet80.ImagePreProcessing80
{
    /// 
    /// Image and operation.
    /// 
    public interface I_ImageWhiteBorderParameter
    {



        /// 
        /// Set image.
        /// 
        Boolean setImage(Bitmap bImg);




        /// 
        /// Set image.
        /// 
        Boolean setImage(String imgPath);




        /// 
        /// Process image.
        /// 
        /// 
        Boolean process();






        /// 
        /// get the left border location.
        /// 
        /// 
        Int32 getEmptyBorderX1();





        /// 
        /// get the right border location.
        /// 
        /// 
        Int32 getEmptyBorderX2();







        /// 
        /// get the top border location.
        /// 
        /// 
        Int32 getEmptyBorderY1();





        /// 
        /// get the bottom border location.
        /// 
        /// 
        Int32 getEmptyBorderY2();





    }



}
