/*
 * Holds the state shared by the extraction layers: the image reference, its size, the segment
 * size, the rectangle list and the status message, with sizes defaulting to 100.
 */
namespace Peldador.TransApplet80.KMeans
{
    using System.Collections.Generic;
    using Peldador.TransApplet80.Helper80;
    using System.Drawing;
    using System.Drawing.Imaging;





    class KAttributorLayer2LowLayerData
    {

        internal int NumberOfSegmentLocations = 100;


       public Helper80 h80 = null;

  


        internal string message = "";

        internal int[] imageArray = null;

        internal int imageW = 100;
        internal int imageH = 100;
        internal int segmentW = 100;
        internal int segmentH = 100;



        ScaleTranslationLoop scaleTranslationLoop = new ScaleTranslationLoop();
        internal List<Rectangle> myList11 = null;


         internal List<int[]> arrayList = null;

        internal bool setRectangleList(int segmentW1,int segmentH1,int startX, int endX, int strideX, int startY, int endY, int strideY)
        {
            segmentW = segmentW1;
            segmentH = segmentH1;
            myList11 = null;
            // Reads the current imageW and imageH, so they must be set first. The result replaces
            // any earlier list, and the method returns true whatever the list holds.
            myList11 = scaleTranslationLoop.getTranslationList(imageW, imageH, segmentW, segmentH, startX, endX, strideX, startY, endY, strideY);

            return true;
        }



    }

 



}
