/*
 * Declares the calls for taking an image and a rectangle list, setting scale and translation, and
 * reading per-rectangle attribute arrays, their sums and maximum attributes.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Peldador.TransApplet80.KMeans
{
    public interface I_KMeansScaleTranslationEntryPoint3
    {
        bool setImage(Bitmap bmp);

        bool setRectangleList(int cutEdge0_nocut1);

        /// <param name="myList1">A list of rectanges</param>
        bool setRectangleList(List<Rectangle> myList1);

        bool setScale(int numberOfScales1);

        bool setTranslation(int step1);

        List<int []> getRawAttributesList();

        List<int> getSumList();

        int[] getMaxAttributes();
    }
}
