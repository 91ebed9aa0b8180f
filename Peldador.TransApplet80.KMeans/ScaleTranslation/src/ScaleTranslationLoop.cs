/*
 * Builds lists of rectangles that place a square window at several sizes and offsets inside a
 * 100×100 image. ScalingList supplies the table of sizes, and ScaleTranslationLoop.getList walks
 * it, picks a step for each window width and has RectangleList slide the window across the image.
 * The rectangles for every size are joined into one list. RectangleList overwrites its size fields
 * and its list on each call, but each call builds a new list, so a list returned earlier is not
 * changed by later calls.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// One row of the size table, holding the image size and the window size. In every row shown
    /// here, scale equals scaledW.
    /// </summary>
    public class ScalingFactors
    {
        public int scale;
        public int originalW;
        public int originalH;
        public int scaledW;
        public int scaledH;

        public ScalingFactors(int scale1, int originalW1, int originalH1, int scaledW1, int scaledH1)
        {
            this.scale = scale1;
            this.originalW = originalW1;
            this.originalH = originalH1;
            this.scaledW = scaledW1;
            this.scaledH = scaledH1;
        }

        /// <summary>
        /// Lowercase, so it does not override object.ToString and must be called by name. The first
        /// default row prints "100 100 100 100 100".
        /// </summary>
        public string toString()
        {
            return scale + " " + originalW + " " + originalH + " " + scaledW + " " + scaledH;
        }
    }

    /// <summary>
    /// Turns an image size, a window size and a step into window positions. Every step must be
    /// positive, or the loops in its methods never end.
    /// </summary>
    class RectangleList
    {
        public int translationFactorX = 1;
        public int translationFactorY = 1;

        public int ImageW;
        public int ImageH;
        public int FeatureW;
        public int FeatureH;

        //private
        List<Rectangle> theList = null;

        /// <summary>
        /// Offsets start one step in and stop strictly before maxX and maxY, so neither border
        /// offset is produced. For a 100 image, a 96 window and step 2, maxX is 4 and only (2,2)
        /// results. A 91 window with step 3 gives x and y in {3,6}, which is 4 rectangles.
        /// </summary>
        public List<Rectangle> getList_cutEdge(int ImageW1, int ImageH1, int FeatureW1, int FeatureH1, int translationFactor1)
        {

            theList = null;
            theList = new List<Rectangle>();

            ImageW = ImageW1;
            ImageH = ImageH1;
            FeatureW = FeatureW1;
            FeatureH = FeatureH1;
            translationFactorX = translationFactor1;
            translationFactorY = translationFactor1;

            int maxX = ImageW - FeatureW;
            int maxY = ImageH - FeatureH;

            // Only the widths are compared. When the window fills the width, maxX is 0 and the
            // loops add nothing, so this (0,0) rectangle is the only result.
            if (FeatureW == ImageW)
                theList.Add(new Rectangle(0, 0, FeatureW, FeatureH));

            for (int y = translationFactorY; y < maxY; y += translationFactorY)
                for (int x = translationFactorX; x < maxX; x += translationFactorX)
                    theList.Add(new Rectangle(x, y, FeatureW, FeatureH));

            return theList;
        }

        /// <summary>
        /// Offsets run from 0 through maxX and maxY inclusive, so every window stays inside the
        /// image. A 96 window with step 2 gives x and y in {0,2,4}, which is 9 rectangles. A window
        /// as large as the image gives just (0,0), and a larger one gives an empty list.
        /// </summary>
        public List<Rectangle> getList_noCutEdge(int ImageW1, int ImageH1, int FeatureW1, int FeatureH1, int translationFactor1)
        {

            theList = null;
            theList = new List<Rectangle>();

            ImageW = ImageW1;
            ImageH = ImageH1;
            FeatureW = FeatureW1;
            FeatureH = FeatureH1;
            translationFactorX = translationFactor1;
            translationFactorY = translationFactor1;

            int maxX = ImageW - FeatureW;
            int maxY = ImageH - FeatureH;

             for (int y = 0; y <= maxY; y += translationFactorY)
                for (int x = 0; x <= maxX; x += translationFactorX)
                    theList.Add(new Rectangle(x, y, FeatureW, FeatureH));

            

            return theList;
        }

        /// <summary>
        /// Same as the single-step version, but the parameters shadow the translationFactorX and
        /// translationFactorY fields, which keep their old values.
        /// </summary>
        public List<Rectangle> getList_cutEdge(int ImageW1, int ImageH1, int FeatureW1, int FeatureH1, int translationFactorX, int translationFactorY)
        {

            theList = null;
            theList = new List<Rectangle>();

            ImageW = ImageW1;
            ImageH = ImageH1;
            FeatureW = FeatureW1;
            FeatureH = FeatureH1;
            

            int maxX = ImageW - FeatureW;
            int maxY = ImageH - FeatureH;

            if (FeatureW == ImageW)
                theList.Add(new Rectangle(0, 0, FeatureW, FeatureH));

            for (int y = translationFactorY; y < maxY; y += translationFactorY)
                for (int x = translationFactorX; x < maxX; x += translationFactorX)
                    theList.Add(new Rectangle(x, y, FeatureW, FeatureH));

            return theList;
        }

        /// <summary>
        /// Inclusive variant with separate steps. Like the overload above, it leaves the step
        /// fields unchanged.
        /// </summary>
        public List<Rectangle> getList_noCutEdge(int ImageW1, int ImageH1, int FeatureW1, int FeatureH1, int translationFactorX, int translationFactorY)
        {

            theList = null;
            theList = new List<Rectangle>();

            ImageW = ImageW1;
            ImageH = ImageH1;
            FeatureW = FeatureW1;
            FeatureH = FeatureH1;
            

            int maxX = ImageW - FeatureW;
            int maxY = ImageH - FeatureH;

             for (int y = 0; y <= maxY; y += translationFactorY)
                for (int x = 0; x <= maxX; x += translationFactorX)
                    theList.Add(new Rectangle(x, y, FeatureW, FeatureH));



            return theList;
        }

        public List<Rectangle> getList(int ImageW1, int ImageH1, int FeatureW1, int FeatureH1, int startX, int endX, int translationFactorX, int startY, int endY, int translationFactorY)
        {

            theList = null;
            theList = new List<Rectangle>();

            ImageW = ImageW1;
            ImageH = ImageH1;
            FeatureW = FeatureW1;
            FeatureH = FeatureH1;
           
            int maxX = ImageW - FeatureW;
            int maxY = ImageH - FeatureH;

            // The loop below adds (0, 0) itself when it starts there.
            if (FeatureW == ImageW && !(startX == 0 && startY == 0 && endX > 0 && endY > 0))
                theList.Add(new Rectangle(0, 0, FeatureW, FeatureH));

            // Each axis runs over [start, end) and is also capped at max inclusive. For a 100
            // image and a 90 window, maxX is 10, so startX 5, endX 100 and step 3 give x = 5 and
            // 8.
            for (int y = startY; y < endY && (y <= maxY); y += translationFactorY)
                for (int x = startX; x < endX && (x <= maxX); x += translationFactorX)
                    theList.Add(new Rectangle(x, y, FeatureW, FeatureH));

            return theList;
        }


    }



    public class ScaleTranslationLoop: I_ScaleTranslationLoop
    {
        /// <summary>
        /// Keeps its value across iterations and calls. A width missing from the chain below reuses
        /// the previous step: 2 on a new instance, since width 100 and the testing widths 90 and 80
        /// never set it.
        /// </summary>
        public int transalationStep = 2;



        ScalingList scalingList = new ScalingList();
        RectangleList rectangleList = new RectangleList();

        List<ScalingFactors> theScaleList = null;
        List<Rectangle> theScaleTranslationList = null;
        List<Rectangle> theTranslationList = null;

        public List<Rectangle> getList(int cutEdge0_nocut1)
        {
            //0=cut edge - no out of border translation
            //1=no cut edge = allow translation out of border



            theScaleTranslationList = null;
            theScaleTranslationList = new List<Rectangle>();

            theScaleList = null;
            theScaleList = scalingList.getList();

            // With the default table, cut-edge mode yields 1+1+4+4+9 = 19 rectangles and no-cut
            // mode yields 1+9+16+16+25 = 67. For 84 with step 4, the no-cut mode gives x and y in
            // {0,4,8,12,16}.
            for (int i = 0; i < theScaleList.Count; i++)
            {
                if (theScaleList[i].scaledW == 96)
                    transalationStep = 2;
                else
                    if (theScaleList[i].scaledW == 91)
                        transalationStep = 3;
                    else
                        if (theScaleList[i].scaledW == 88)
                            transalationStep = 4;
                        else
                            if (theScaleList[i].scaledW == 84)
                                transalationStep = 4;


                theTranslationList = null;

                // Any value other than 0 selects the inclusive, no-cut layout.
                if (cutEdge0_nocut1 == 0)
                    theTranslationList = rectangleList.getList_cutEdge(theScaleList[i].originalW, theScaleList[i].originalH, theScaleList[i].scaledW, theScaleList[i].scaledH, transalationStep);
                else
                    theTranslationList = rectangleList.getList_noCutEdge(theScaleList[i].originalW, theScaleList[i].originalH, theScaleList[i].scaledW, theScaleList[i].scaledH, transalationStep);

                // Keeps the table order by size, and within a size it keeps y in the outer loop
                // and x in the inner loop.
                for (int j = 0; j < theTranslationList.Count; j++)
                    theScaleTranslationList.Add(theTranslationList[j]);

            }//i

            return theScaleTranslationList;

        }//getList

        /// <summary>
        /// Always uses the cut-edge layout, so border offsets are left out.
        /// </summary>
        public List<Rectangle> getTranslationList(int ImageW1, int ImageH1, int FeatureW1, int FeatureH1, int translationFactorX, int translationFactorY)
        {
            return rectangleList.getList_cutEdge(ImageW1, ImageH1, FeatureW1, FeatureH1, translationFactorX, translationFactorY);
        }

        /// <summary>
        /// Passes straight through, so the start, end and clipping rules of RectangleList.getList
        /// apply.
        /// </summary>
        public List<Rectangle> getTranslationList(int ImageW1, int ImageH1, int FeatureW1, int FeatureH1, int startX, int endX, int translationFactorX, int startY, int endY, int translationFactorY)
        {
            return rectangleList.getList(ImageW1, ImageH1, FeatureW1, FeatureH1, startX, endX, translationFactorX, startY, endY, translationFactorY);
        }

     

    }//ScaleTranslationLoop


    /// <summary>
    /// Supplies the fixed table of window sizes, with the largest first.
    /// </summary>
    public class ScalingList
    {
        internal bool isTesting = false;//set to true when test application calls with testing numbers

        /// <summary>
        /// isTesting switches to the reduced size set. Both sets keep a 100×100 original and shrink
        /// the feature square.
        /// </summary>
        public List<ScalingFactors> getList()
        {
            if (isTesting)
                return getlist_Testing();
            else
            {

                List<ScalingFactors> retList = new List<ScalingFactors>();

                //scale, originalW, originalH, scaledW, scaledH
                retList.Add(new ScalingFactors(100, 100, 100, 100, 100));
                retList.Add(new ScalingFactors(96, 100, 100, 96, 96));
                retList.Add(new ScalingFactors(91, 100, 100, 91, 91));
                retList.Add(new ScalingFactors(88, 100, 100, 88, 88));
                retList.Add(new ScalingFactors(84, 100, 100, 84, 84)); 

                return retList;
            }
        }

        /// <summary>
        /// The reduced set has widths 90 and 80, which are not in the step chain of
        /// ScaleTranslationLoop.getList, so those sizes use the step left over from earlier.
        /// </summary>
        public List<ScalingFactors> getlist_Testing()
        {

            List<ScalingFactors> retList = new List<ScalingFactors>();

            //scale, originalW, originalH, scaledW, scaledH
            retList.Add(new ScalingFactors(100, 100, 100, 100, 100));
            retList.Add(new ScalingFactors(90, 100, 100, 90, 90));
            retList.Add(new ScalingFactors(80, 100, 100, 80, 80));

            return retList;
        }


    }//ScalingList


    /// <summary>
    /// Exposes only the combined list. The getTranslationList overloads need the concrete
    /// ScaleTranslationLoop.
    /// </summary>
    public interface I_ScaleTranslationLoop
    {
        List<Rectangle> getList(int cutEdge0_nocut1);
    }




}//namespace
