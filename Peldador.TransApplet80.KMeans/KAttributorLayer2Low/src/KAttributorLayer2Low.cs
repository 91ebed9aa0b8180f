/*
 * Cuts a row-major int image into one flat array per rectangle, either as shifted values or as a
 * 0/1 mask. The public class is a thin facade over one KAttributorLayer2LowLayer, which gets its
 * state from KAttributorLayer2LowLayerData and its extraction code from
 * KAttributorLayer2LowLayerLow. Callers set the image with setArray and the rectangles with either
 * setRectangleList overload, then call getArrays or getArraysBinary. Failures return null and
 * leave text that getMessage returns.
 */
namespace Peldador.TransApplet80.KMeans
{
    using System;
    using System.Collections.Generic;
    using Peldador.TransApplet80.Helper80;
    using System.Drawing;
    using System.Drawing.Imaging;


    public  class KAttributorLayer2Low: I_KAttributorLayer2Low
    {
        KAttributorLayer2LowLayer kAttributorLayer2LowLayer = new KAttributorLayer2LowLayer();

        /// <summary>
        /// The text grows by "Null image!" on each extraction made without an image, but an
        /// exception replaces the whole text.
        /// </summary>
        public string getMessage()
        {
            return kAttributorLayer2LowLayer.message;
        }

        public bool setH(Helper80 h80a)
        {
            kAttributorLayer2LowLayer.h80 = h80a;
            return true;

        }

        /// <param name="imageArray1">original array</param>
        /// <param name="imageW1"> original width</param>
        /// <param name="imageH1"> original array height</param>
        public bool setArray(int[] imageArray1, int imageW1, int imageH1)
        {
            // The array reference is stored as given. imageW1 must be its row length, because
            // extraction works out the column and row of each index from it.
            kAttributorLayer2LowLayer.imageArray = imageArray1;
            kAttributorLayer2LowLayer.imageW = imageW1;
            kAttributorLayer2LowLayer.imageH = imageH1;
            return true;
        }

        public int[] getOriginalArray()
        {
            return kAttributorLayer2LowLayer.imageArray;
        }

        public int getImageW()
        {
            return kAttributorLayer2LowLayer.imageW;
        }
        public int getImageH()
        {
            return kAttributorLayer2LowLayer.imageH;
        }

        /// <summary>
        /// segmentW and segmentH change only through the numeric setRectangleList overload. After
        /// the list overload they keep their default of 100 or an earlier value.
        /// </summary>
        public int getImageSegmentW()
        {
            return kAttributorLayer2LowLayer.segmentW;
        }
        public int getImageSegmentH()
        {
            return kAttributorLayer2LowLayer.segmentH;
        }

        /// <summary>
        /// A null or empty list is rejected with false, and the previous rectangles stay in place.
        /// </summary>
        public bool setRectangleList(List<Rectangle> myList1)
        {
            if (myList1 == null) return false;
            if (myList1.Count == 0) return false;
            kAttributorLayer2LowLayer.myList11 = myList1;
            return true;
        }



        public bool setRectangleList(int imageW,int imageH,int SegmentW, int segmentH, int startX, int endX, int strideX, int startY, int endY, int strideY)
        {
            // These values overwrite the dimensions given to setArray, so both calls must describe
            // the same array; the layer reads them to build the rectangles.
            kAttributorLayer2LowLayer.imageW = imageW;
            kAttributorLayer2LowLayer.imageH = imageH;
            return kAttributorLayer2LowLayer.setRectangleList(SegmentW,segmentH,startX, endX, strideX, startY, endY, strideY);
        }


        public List<Rectangle> getRectangleList()
        {
            return kAttributorLayer2LowLayer.myList11;
        }

        public List<int[]> getArraysBinary()
        {
            return kAttributorLayer2LowLayer.getArraysBinary();

        }

        public List<int[]> getArrays()
        {
            return kAttributorLayer2LowLayer.getArrays();
        }




    }

    class KAttributorLayer2LowLayerLow : KAttributorLayer2LowLayerData
    {

 
        internal List<int[]> getArraysBinary()
        {
            try
            {

                if (imageArray == null)
                {
                    message += "Null image!";
                    return null;

                }

                // Each call builds a fresh list, so a list returned earlier is not changed by a
                // later call.
                arrayList = null;
                arrayList = new List<int[]>();



                // If no rectangle list was set, myList11 is null; the exception this raises is
                // caught below and the method returns null.
                for (int i = 0; i < myList11.Count; i++)
                {
                    tmpArray = null;
                    tmpArray = getArrayBinary(imageArray, myList11[i]);
                    arrayList.Add(tmpArray);

                }
                return arrayList;
            }
            catch (Exception exc)
            {
                message = exc.ToString();
                return null;
            }
        }

        internal List<int[]> getArrays()
        {
            try
            {

                if (imageArray == null)
                {
                    message += "Null image!";
                    return null;

                }

                arrayList = null;
                arrayList = new List<int[]>();



                for (int i = 0; i < myList11.Count; i++)
                {
                    tmpArray = null;
                    tmpArray = getArray(imageArray, myList11[i]);
                    arrayList.Add(tmpArray);

                }
                return arrayList;
            }
            catch (Exception exc)
            {
                message = exc.ToString();
                return null;
            }
        }

        int[] tmpArray = null;

        int[] tmpArray1 = null;

        /// <summary>
        /// Scans the whole image once per rectangle and copies the pixels inside it in row-major
        /// order. Example with imageW 4: index 9 gives column 1 and row 2, so that pixel is taken
        /// for a rectangle at X 1, Y 2 of size 2 by 1. Positive values become 1 and all others 0.
        /// If the rectangle reaches past the image, fewer than Width*Height pixels are found and
        /// the unfilled tail of the result stays 0.
        /// </summary>
        int[] getArrayBinary(int[] b2Array, Rectangle rCurrent)
        {

            tmpArray1 = null;
            // A new array is allocated on each call, so entries in the returned list do not share
            // storage through this field.
            tmpArray1 = new int[rCurrent.Width * rCurrent.Height];

            int bigIndex = 0;
            int smallIndex = 0;
            for (; bigIndex < b2Array.Length; bigIndex++)
            {

                int x1 = bigIndex % imageW;       int x2 = bigIndex / imageW;

                if (x1 >= rCurrent.X && x1 < rCurrent.X + rCurrent.Width && x2 >= rCurrent.Y && x2 < rCurrent.Y + rCurrent.Height)
                {
                    if (b2Array[bigIndex] > 0) tmpArray1[smallIndex] = 1; else tmpArray1[smallIndex] = 0;
                    
                    smallIndex++;
                }
            }
            return tmpArray1;
        }

        int[] getArray(int[] b2Array, Rectangle rCurrent)
        {

            tmpArray1 = null;
            tmpArray1 = new int[rCurrent.Width * rCurrent.Height];

            int bigIndex = 0;
            int smallIndex = 0;
            for (; bigIndex < b2Array.Length; bigIndex++)
            {

                int x1 = bigIndex % imageW; int x2 = bigIndex / imageW;

                if (x1 >= rCurrent.X && x1 < rCurrent.X + rCurrent.Width && x2 >= rCurrent.Y && x2 < rCurrent.Y + rCurrent.Height)
                {
                    // Positive values are reduced by 48, so 53 becomes 5 and 48 becomes 0; zero
                    // and negative values become 0.
                    if (b2Array[bigIndex] > 0) tmpArray1[smallIndex] = b2Array[bigIndex] - 48; else tmpArray1[smallIndex] = 0;
                    smallIndex++;
                }
            }
            return tmpArray1;
        }



    }

    class KAttributorLayer2LowLayer : KAttributorLayer2LowLayerLow
    {



    }



}
