/*
 * Declares the contract for cutting rectangular segments out of a flat image array: supply the
 * pixels and their size, supply or generate rectangles, then fetch one array per rectangle.
 */
namespace Peldador.TransApplet80.KMeans
{
    using System.Collections.Generic;
    using Peldador.TransApplet80.Helper80;
    using System.Drawing;
    using System.Drawing.Imaging;

   public interface I_KAttributorLayer2Low
    {
       
       bool setArray(int[] imageArray, int ImageW, int ImageH);
       bool setRectangleList(int imageW, int imageH, int SegmentW, int segmentH,int startX, int endX, int strideX, int startY, int endY, int strideY);
        bool setRectangleList(List<Rectangle> myList1);

        List<int[]> getArraysBinary();
        List<int[]> getArrays();
 


    }




}
