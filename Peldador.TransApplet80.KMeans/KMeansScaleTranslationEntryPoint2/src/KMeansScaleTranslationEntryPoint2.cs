using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.ImageToNormalRepresentation;


namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// Constructor and functions
    /// </summary>
    class KMeansScaleTranslationEntryPointLayerData
    {
        //parent
        internal KMeansScaleTranslationEntryPoint2 kMeansScaleTranslationEntryPoint;

        //message
        internal bool canPrint = false;
        internal string message = "";
        
        //input image
        internal Bitmap bInput = null;
        internal int[] b1Array = null;
        internal int OriginalSum = -1;

        //attribute
        internal int numberOfScales = 5;
        internal int translationStep = 2;

        //Result attributes
        internal int[] theAttributes = null;

        //size of image
        internal int W = 100;
        internal int H = 100;
        internal int fromW = 100;
        internal int fromH = 100;

        //max value
        internal int maxSum = 0;
        internal int maxType = 0;
        internal Rectangle maxRectangle;

        //Rectangle list from 1 instance to many
        internal List<Rectangle> myList = null;
        internal ScaleTranslationLoop scaleTranslationLoop = new ScaleTranslationLoop ();

        //This is the feature from a rectangle

        internal ScaleTranslationArray scaleTranslationArray = new ScaleTranslationArray();


        //constructor
        internal KMeansScaleTranslationEntryPointLayerData(KMeansScaleTranslationEntryPoint2 kMeansScaleTranslationEntryPoint1)
        {
            //parent
            kMeansScaleTranslationEntryPoint = kMeansScaleTranslationEntryPoint1;

            imageToNormalRepresentation =
            new Peldador.TransApplet80.ImageToNormalRepresentation.ImageToNormalRepresentation(
                kMeansScaleTranslationEntryPoint.script);

        }

        //image conversion
        internal ImageToNormalRepresentation.ImageToNormalRepresentation imageToNormalRepresentation;
    }


    /// <summary>
    ///  Work horse Low layers that has counting, conversion and analysis subroutines
    /// </summary>
    class KMeansScaleTranslationEntryPointLayerLow:KMeansScaleTranslationEntryPointLayerData
    {
        internal Helper helper = new Helper();

        //constructor
        internal KMeansScaleTranslationEntryPointLayerLow(KMeansScaleTranslationEntryPoint2 kMeansScaleTranslationEntryPoint1)
             :
            base(kMeansScaleTranslationEntryPoint1)
        {
            ;
        }

        /// <summary>
        /// Scan image and produce signature detected chars
        /// </summary>
        /// <returns></returns>
        internal bool getBinaryArray()
        {
            try
            {
                //read binary image into a length of 0 or 1 array
                if (bInput == null) return false;
                b1Array = null;
                // The binary array is laid out row-major, W values per row, and W and H are read
                // after the conversion so they describe this array. For example, index y*W+x is
                // the pixel at x,y.
                b1Array = imageToNormalRepresentation.getSignatureBinary(bInput);
                W = imageToNormalRepresentation.getW();
                H = imageToNormalRepresentation.getH();
                // OriginalSum counts entries of 1 or more, matching getSum. It stays -1 until an
                // image has been converted.
                OriginalSum = 0;
                for (int i = 0; i < b1Array.Length; i++)
                {
                    if (b1Array[i] >= 1) OriginalSum++;
                }
                return true;
            }
            catch (Exception e)
            {
                // If conversion throws, the earlier b1Array is already cleared to null. Later
                // attribute calls then fail on the null check instead of using the old image.
                message = e.ToString();
                return false;
            }

        }
        /// <summary>
        /// Testing sum of an 1D array
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        internal int getSum(int[] a)
        {
            try
            {
                int outsum = 0;
                for (int i = 0; i < a.Length; i++)
                {
                    if (a[i] >= 1) outsum++;
                }
                return outsum;
            }
            catch
            {
                // Returns -1 for a null array because the null dereference throws and is caught.
                // An empty array returns 0.
                return -1;
            }

        }

        /// <summary>
        /// Second Testing the image into an array
        /// </summary>
        /// <returns></returns>
        internal string toStringOriginal()
        {
            try
            {
                //probably will not work with color images
                if (b1Array == null) return null;
                else
                {
                    StringBuilder sb = new StringBuilder();
                    for (int y = 0; y < b1Array.Length; y++)
                    {
                        sb.Append("" + b1Array[y]);
                        // A line break goes after every W values, so the text shows one image row
                        // per line.
                        if (y % W == W - 1) sb.Append("\n");
                    }

                    sb.Append(W + "  " + H + "\n");
                    return sb.ToString();
                }
            }
            catch (Exception e)
            {
                message = e.ToString();
                return null;
            }
        }

    } //end of KMeansScaleTranslationEntryPointLayerLow


    /// <summary>
    /// Computing attributes, hacking into low layer
    /// Scale and translation loop for the original list of rectangles
    /// Extract features for each rectangle from the list
    /// </summary>
    class KMeansScaleTranslationEntryPointLayer : KMeansScaleTranslationEntryPointLayerLow
    {

        List<int[]> attributeList = null;
        internal List<int> sumList = null;
        internal List<int> xList = null;
        internal List<int> yList = null;
        internal List<int> wList = null;
        internal List<int> hList = null;

        int[] tmpArray = null;
        //constructor
        internal KMeansScaleTranslationEntryPointLayer(KMeansScaleTranslationEntryPoint2 kMeansScaleTranslationEntryPoint1)
            :
            base(kMeansScaleTranslationEntryPoint1)
        {
            ;
        }

        /// <summary>
        /// Set the next word image
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        internal bool setImage(Bitmap bmp)
        {
            if (bmp == null) return false;

            //1. load .
            bInput = bmp;
            return getBinaryArray();
        }


        /// <summary>
        /// Set attributes for scale loop
        /// </summary>
        /// <param name="numberOfScales1"></param>
        /// <returns></returns>
        internal bool setScale(int numberOfScales1)
        {
            // Scale and step must be at least 1. Rejected values leave the previous setting in
            // place.
            if (numberOfScales1 < 1) return false;
            numberOfScales = numberOfScales1;
            return true;
        }

        /// <summary>
        /// Set attributes for translation loop
        /// </summary>
        /// <param name="step1"></param>
        /// <returns></returns>
        internal bool setTranslation(int step1)
        {
            if (step1 < 1) return false;

            translationStep = step1;
            return true;

        }

        /// <summary>
        /// Set using the maximum values
        /// </summary>
        /// <returns></returns>
        internal int[] getRawAttributes(int binary0_gray1)
        {
            try
            {
                //computing the attribute from all samples of the image

                if (myList == null)
                {
                    message = imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }
                if (b1Array == null)
                {
                    message = message + imageToNormalRepresentation.getMessage() + "\n";
                    return null;
                }
                if (myList.Count == 0)
                {
                    message = message + imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }

                //clear message
                message = "";

                // The source size and the output size are both the whole image, so each rectangle
                // is mapped from W by H coordinates back to W by H.
                int newW = W;
                int newH = H;

                int outW = W;
                int outH = H;

                // maxSum and maxRectangle are reset on every call, so after a failed call they
                // hold defaults rather than the last good result.
                maxSum = 0;
                maxType = 0;

                int[] maxAttributes = null;
                // This placeholder is returned by getRectangle until a pass completes. If the
                // method exits early, maxRectangle keeps this value and maxSum stays 0.
                maxRectangle = new Rectangle(0, 0, 100, 100);
                float localMaxSum = 0;

       
                //loop through all rectangles
                //each time find the sum
                //choose maximum
                for (int j = 0; j < myList.Count; j++)
                {
                    //recording
                    message = message + j + "\t" + myList[j].ToString() + "\n";

                    //transform b1Array into a local smaller array
                    tmpArray = null;
                    // Every rectangle is resampled into a W by H array (outW = W, outH = H), so
                    // each attribute vector has the same input size whatever the rectangle's size.
                    // For example, a 20x10 rectangle on a 100x100 image still yields 10000 values.
                    tmpArray = scaleTranslationArray.getArray(
                        b1Array, myList[j], newW, newH, outW, outH);

                    if (tmpArray == null)
                    {
                        message = message + scaleTranslationArray.getMessage() + "\n";
                        return null;
                    }

                    // The print rectangle is 0,0,W,H because tmpArray is outW by outH, and both
                    // equal W and H here. If outW or outH changes, this has to change with it or
                    // getArrayString will index past the array.
                    if (canPrint) message += getArrayString(tmpArray, new Rectangle(0, 0, W, H), "");


                     //Feature Computing
                     theAttributes = null;
                    // setArray must run before getKAttributes2, since kAttributor2 is shared and
                    // computes from whatever array it was last given.
                    kMeansScaleTranslationEntryPoint.kAttributor2.setArray(tmpArray, outW, outH); //create
                    theAttributes = kMeansScaleTranslationEntryPoint.kAttributor2.getKAttributes2(binary0_gray1); //compute

                    //if not do nothing else
                    if (theAttributes == null)
                    {
                        message += kMeansScaleTranslationEntryPoint.kAttributor2.getMessage();
                        return null;
                    }
                    // The output array is sized from the first successful attribute vector, so
                    // every rectangle is assumed to return vectors of the same length. A longer
                    // later vector would throw when it is copied in.
                    if (maxAttributes == null) maxAttributes = new int[theAttributes.Length];

                    //Testing the value of Raw image
                    int theSum = helper.sum(tmpArray);
                    // The first rectangle always seeds the maximum, even when its sum is 0 or
                    // negative. That way maxAttributes and maxRectangle always hold a real
                    // rectangle's data.
                    if (j == 0)
                    {
                        localMaxSum = theSum;

                        maxRectangle = myList[j];
                        maxSum = theSum;

                        for (int i = 0; i < theAttributes.Length; i++)
                        {
                            maxAttributes[i] = theAttributes[i];
                        }
                    }

                    //maximum
                    if (localMaxSum < theSum)
                    {
                        localMaxSum = theSum;


                        maxRectangle = myList[j];
                        maxSum = theSum;

                        for (int i = 0; i < theAttributes.Length; i++)
                        {
                            maxAttributes[i] = theAttributes[i];
                        }
                    }

                    string tmps = "";
                    for (int k = 0; k < theAttributes.Length; k++)
                    {
                        tmps = tmps + theAttributes[k] + " ";
                    }
                    tmps = tmps + "\n";

                    tmps = tmps + "Current = " + theSum + "\n";
                    tmps = tmps + "Max = " + localMaxSum + "\n";
                    tmps = tmps + "MaxType = " + (maxType) + "\n";
                    tmps = tmps + "\n\n";

                    message += tmps;

                } //end of big loop

                // maxAttributes cannot be null here, because myList.Count is at least 1 and every
                // pass either sets it or returns.
                for (int i = 0; i < maxAttributes.Length; i++)
                {
                    message = message + maxAttributes[i] + " ";
                }

                return maxAttributes;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return null;
            }
        }


        /// <summary>
        ///  Compute every rectangle
        /// </summary>
        /// <returns></returns>
        internal List<int[]> getRawAttributesList(int binary0_gray1)
        {
            try
            {
                message = "";


                if (myList == null)
                {
                    message = message + imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }
                if (b1Array == null)
                {
                    message = message + imageToNormalRepresentation.getMessage() + "No input image!\n";
                    return null;
                }
                if (myList == null)
                {
                    message = message + imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }
                if (myList.Count == 0)
                {
                    message = message + imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }

                // Feature data must be loaded through SetLayerParameters before any attributes can
                // be computed. Without it, the method fails here with "No features!".
                bool test1 = kMeansScaleTranslationEntryPoint.kAttributor2.isFeatureLoaded();
                if (!test1)
                {
                    message = message + kMeansScaleTranslationEntryPoint.kAttributor2.getMessage() + "No features!\n";
                    return null;
                }

                //clear message
                message = "";


                //fit rectangle in for the whole image
                int newW = W;
                int newH = H;
                int outW = W;
                int outH = H;


                // All six lists are rebuilt on every call and appended to together, so index j in
                // each one refers to myList[j]. If the method returns early, some lists may be
                // shorter than others, so callers should not rely on them after a null return.
                attributeList = null;
                attributeList = new List<int[]>();

                sumList = null;
                sumList = new List<int>();

                xList = null;
                xList = new List<int>();

                yList = null;
                yList = new List<int>();

                wList = null;
                wList = new List<int>();

                hList = null;
                hList = new List<int>();

                //loop through all rectangles
                //each time find the sum
                //choose maximum
                for (int j = 0; j < myList.Count; j++)
                {
                    //recording
                    message = message + j + "\t" + myList[j].ToString() + "\n";

                    //transform b1Array into a local smaller array
                    tmpArray = null;
                    tmpArray = scaleTranslationArray.getArray(
                        b1Array, myList[j], newW, newH, outW, outH);

                    if (tmpArray == null)
                    {
                        message = message + "Error in image array!\n " + scaleTranslationArray.getMessage() + "\n";
                        return null;
                    }


                    if (canPrint) message += getArrayString(tmpArray, new Rectangle(0, 0, W, H), "");




                    //Computing
                    int theSum = getSum(tmpArray);

                    theAttributes = null;
                    kMeansScaleTranslationEntryPoint.kAttributor2.setArray(tmpArray, outW, outH); //create

                    theAttributes = kMeansScaleTranslationEntryPoint.kAttributor2.getKAttributes2(binary0_gray1); //compute

                    //if not do nothing else
                    if (theAttributes == null)
                    {
                        message = message + " Compute Attribute Error:\n" + kMeansScaleTranslationEntryPoint.kAttributor2.getMessage();
                        return null;
                    }
                    // The attribute array returned by kAttributor2 is stored as it is, without
                    // being copied.
                    attributeList.Add(theAttributes);

                    sumList.Add(theSum);
                    xList.Add(myList[j].X);
                    yList.Add(myList[j].Y);
                    wList.Add(myList[j].Width);
                    hList.Add(myList[j].Height);


                } //end of big loop



                return attributeList;
            }
            catch (Exception e)
            {
                message += e.ToString();
                return null;
            }
        }


        /// <summary>
        /// compute list of images to print dot system
        /// </summary>
        /// <returns></returns>
        internal string getImageArrays()
        {
            {

                if (myList == null)
                {
                    message = imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }
                if (b1Array == null)
                {
                    message = message + imageToNormalRepresentation.getMessage() + "\n";
                    return null;
                }

                //clear message
                message = "";

                int newW = W;
                int newH = H;

                int outW = W;
                int outH = H;

                //loop throug all rectangles
                //each time find the sum
                //choose maximum
                for (int j = 0; j < myList.Count; j++)
                {
                    //recording
                    message = message + j + "\t" + myList[j].ToString() + "\n";

                    //transform b1Array into a local smaller array
                    tmpArray = null;
                    tmpArray = scaleTranslationArray.getArray(
                        b1Array, myList[j], newW, newH, outW, outH);

                    // Stops at the first rectangle that cannot be mapped, and returns null instead
                    // of partial text.
                    if (tmpArray == null)
                    {
                        message = message + scaleTranslationArray.getMessage() + "\n";
                        return null;
                    }


                    // This assumes tmpArray holds at least W*H values.
                    message += getArrayString(tmpArray, new Rectangle(0, 0, W, H), "");
                    message = message + getSum(tmpArray) + "\n";


                } //end of big loop

                return message;
            }
        }




        /// <summary>
        /// produce a little square image from a big image
        /// </summary>
        /// <param name="aArray"></param>
        /// <param name="r"></param>
        /// <param name="blankSpace"></param>
        /// <returns></returns>
        private string getArrayString(int[] aArray, Rectangle r, string blankSpace)
        {
            StringBuilder tmpsb = new StringBuilder();

            // Reads aArray row by row with stride r.Width, so the array must hold at least
            // r.Width*r.Height values.
            for (int j = 0; j < r.Height; j++)
            {
                for (int i = 0; i < r.Width; i++)
                {
                    tmpsb.Append("" + aArray[j * r.Width + i] + blankSpace);
                }

                tmpsb.Append("\n");
            }

            return tmpsb.ToString();
        }
    } //end of KMeansScaleTranslationEntryPointLayer


    /// <summary>
    ///  Basic Helper
    /// </summary>
    class Helper
    {
        /// <summary>
        /// find the sum of the array
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public int sum(int[] a)
        {
            // The sentinels -9999 for null and -9998 for empty are negative, so they are never
            // mistaken for a sum of non-negative values.
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;
            int sum = 0;
            for (int i = 0; i < a.Length; i++)
            {
                sum = sum + a[i];
            }

            return sum;
        }


        /// <summary>
        /// Convert a normalized float array into a string
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        internal string toString(float[] a)
        {
            if (a == null) return "";
            if (a.Length == 0) return "";

            string s = "";
            for (int i = 0; i < a.Length; i++)
            {
                s = s + a[i] + " ";
            }
            s = s + "\n";
            return s;
        }

        /// <summary>
        /// Count the values above the threshold
        /// </summary>
        /// <param name="a"></param>
        /// <param name="threshold"></param>
        /// <returns></returns>
        internal int countWithThreshold(int[] a, int threshold)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            int sum = 0;
            for (int i = 0; i < a.Length; i++) 
            {
                if (a[i] > threshold)
                {
                    sum++;
                }
            }

            return sum;
        }

        /// <summary>
        /// regular maximum
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        internal int max(int[] a)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            // Starts from a[0], so an array that is all negative still returns its true maximum
            // rather than 0.
            int sum = a[0];

            for (int i = 0; i < a.Length; i++)
            {
                sum = Math.Max(sum, a[i]);
            }

            return sum;
        }


        //Find the index of max
        internal int maxIndex(int[] a)
        {
            // A null or empty array returns index 0, the same as when the first element is the
            // maximum, so callers cannot tell the two cases apart.
            if (a == null) return 0;
            if (a.Length == 0) return 0;

            int sum = a[0], index = 0;

            for (int i = 0; i < a.Length; i++)
            {
                // The strict less-than returns the first index among equal maxima.
                if(sum < a[i])
                {
                    sum = a[i];
                    index = i;
                }
            }

            return index;
        }

        internal int maxIndex(float[] a)
        {
            if (a == null) return 0;
            if (a.Length == 0) return 0;

            float sum = a[0];
            int index = 0;
            for (int i = 0; i < a.Length; i++)
            {
                if (sum < a[i])
                {
                    sum = a[i];
                    index = i;
                }
            }

            return index;
        }


        /// <summary>
        /// Compute max for a float 1D array
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        internal float max(float[] a)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            float sum = a[0];

            for (int i = 0; i < a.Length; i++)
            {
                sum = Math.Max(sum, a[i]);
            }

            return sum;
        }


        /// <summary>
        /// Only values strictly above the threshold are added. For example, {1,3,5} with threshold
        /// 3 gives 5.
        /// </summary>
        internal int sumWithThreshold(int[] a, int threshold)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            int sum = 0;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] > threshold)
                {
                    sum = sum + a[i];
                }
            }

            return sum;
        }
    } //end of Helper

    /// <summary>
    /// Allow the program to deal with simple rectangle list:
    /// 1. List<Rectangle>
    /// 2. Set the internal char image reference.
    /// 3. Set Attributes and type
    /// 
    /// </summary>
    public interface I_KMeansScaleTranslationEntryPoint2
    {
        /// <summary>
        /// Set the the new image reference
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        bool setImage(System.Drawing.Bitmap bmp);


        /// <summary>
        /// Set the rectangles using your rectangle list,
        /// or set your scale and translation loop to generate a list
        /// </summary>
        /// <param name="cutEdge0_nocut1"></param>
        /// <returns></returns>
        bool setRectangleList(int cutEdge0_nocut1);

        bool setRectangleList(List<Rectangle> myList1);

        /// <summary>
        /// System is ready after setScale and setTranslation
        /// </summary>
        /// <param name="numberOfScales1"></param>
        /// <returns></returns>

        bool setScale(int numberOfScales1);
        bool setTranslation(int step1);

        /// <summary>
        /// Get the list of attributes for each rectangle
        /// </summary>
        /// <param name="binary0_gray1"></param>
        /// <returns></returns>
        List<int[]> getRawAttributesList(int binary0_gray1);

        List<int> getSumList();

        /// <summary>
        /// Get attributes for the rectangle with maximum sum
        /// </summary>
        /// <param name="binary0_gray1"></param>
        /// <returns></returns>
        int[] getMaxAttributes(int binary0_gray1);


    }


    /// <summary>
    /// Entry point for extracting attribute for a list of rectangles
    /// from a word image.
    /// </summary>
    public class KMeansScaleTranslationEntryPoint2 : I_KMeansScaleTranslationEntryPoint2
    {
        //Parent class
        internal EntryPoint80.EntryPoint80 script;


        //Hacking into the layer
        KMeansScaleTranslationEntryPointLayer kMeansScaleTranslationEntryPointLayer;

        internal bool loadFile = false;

        //Attributor

        internal KAttributor2 kAttributor2 = new KAttributor2();

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="script1"></param>
        public KMeansScaleTranslationEntryPoint2(EntryPoint80.EntryPoint80 script1)
        {
            script = script1;
            kMeansScaleTranslationEntryPointLayer = new KMeansScaleTranslationEntryPointLayer(this);
        }

        /// <summary>
        /// Get the number of features
        /// </summary>
        /// <returns></returns>
        public int getNumberOfFeatures()
        {
            return kAttributor2.getNumberOfAttributes();
        }

        public bool isFeatureLoaded()
        {
            return loadFile;
        }

        /// <summary>
        /// Data is ready to go
        /// </summary>
        /// <param name="dataLayer2B"></param>
        /// <returns></returns>
        public bool SetLayerParameters(DataLayer2B dataLayer2B)
        {
            {
                try
                {
                    //from base class dataLayerParameters
                    loadFile = kAttributor2.SetLayerParameters(dataLayer2B);
                    if(loadFile)kMeansScaleTranslationEntryPointLayer.message += "Attributes loaded\n";
                    else kMeansScaleTranslationEntryPointLayer.message += kAttributor2.getMessage();

                    return loadFile;
                }
                catch (Exception e)
                {
                    kMeansScaleTranslationEntryPointLayer.message += e.ToString();
                    return false;
                }
            }
        }


        /// <summary>
        ///  Message passing
        /// </summary>
        /// <returns></returns>
        public string getMessage()
        {
            return kMeansScaleTranslationEntryPointLayer.message;
        }

        /// <summary>
        /// Set the image
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public bool setImage(Bitmap bmp)
        {
            return kMeansScaleTranslationEntryPointLayer.setImage(bmp);
        }

        /// <summary>
        /// Output the traversal rectangle list
        /// </summary>
        /// <param name="cutEdge0_nocut1"></param>
        /// <returns></returns>
        public bool setRectangleList(int cutEdge0_nocut1)
        {
            // Replaces any caller-supplied rectangle list with the one generated by the loop.
            kMeansScaleTranslationEntryPointLayer.myList
                = kMeansScaleTranslationEntryPointLayer.scaleTranslationLoop.getList(cutEdge0_nocut1);
            return true;
        }

        /// <summary>
        /// Set the list
        /// </summary>
        /// <param name="myList1"></param>
        /// <returns></returns>
        public bool setRectangleList(List<Rectangle> myList1)
        {
            // The list is kept by reference, so later changes by the caller affect the next
            // attribute pass.
            kMeansScaleTranslationEntryPointLayer.myList = myList1;
            return true;
        }

        /// <summary>
        /// Original image array as a string
        /// </summary>
        /// <returns></returns>
        public string toStringOriginal()
        {
            return kMeansScaleTranslationEntryPointLayer.toStringOriginal();
        }

        /// <summary>
        /// Set the number of scales
        /// </summary>
        /// <param name="numberOfScales1"></param>
        /// <returns></returns>
        public bool setScale(int numberOfScales1)
        {
            return kMeansScaleTranslationEntryPointLayer.setScale(numberOfScales1);
        }

        /// <summary>
        /// Set the translation
        /// </summary>
        /// <param name="step1"></param>
        /// <returns></returns>
        public bool setTranslation(int step1)
        {
            return kMeansScaleTranslationEntryPointLayer.setTranslation(step1);
        }



        /// <summary>
        ///  Get all attributes for list of rectangles
        /// </summary>
        /// <param name="binary0_gray1"></param>
        /// <returns></returns>
        public List<int[]> getRawAttributesList(int binary0_gray1)
        {
            return kMeansScaleTranslationEntryPointLayer.getRawAttributesList(binary0_gray1);
        }

        public List<int> getSumList()
        {
            // Returns the list built by the last getRawAttributesList call, or null before the
            // first one. It is replaced, not cleared, on the next call.
            return kMeansScaleTranslationEntryPointLayer.sumList;
        }

        public List<int> getXList()
        {
            return kMeansScaleTranslationEntryPointLayer.xList;
        }

        public List<int> getYList()
        {
            return kMeansScaleTranslationEntryPointLayer.yList;
        }

        public List<int> getWList()
        {
            return kMeansScaleTranslationEntryPointLayer.wList;
        }

        public List<int> getHList()
        {
            return kMeansScaleTranslationEntryPointLayer.hList;
        }

        public int getOriginalSum()
        {
            return kMeansScaleTranslationEntryPointLayer.OriginalSum;
        }

        /// <summary>
        /// Get attributes for the maximum
        /// </summary>
        /// <param name="binary0_gray1"></param>
        /// <returns></returns>
        public int[] getMaxAttributes(int binary0_gray1)
        {
            // Computes attributes for every rectangle and keeps the one with the largest value
            // sum. It also updates getRectangle and getMaxSum.
            return kMeansScaleTranslationEntryPointLayer.getRawAttributes( binary0_gray1);
        }

        public string getImageArrays()
        {
            return kMeansScaleTranslationEntryPointLayer.getImageArrays();
        }
        public Rectangle getRectangle()
        {
            return kMeansScaleTranslationEntryPointLayer.maxRectangle;
        }

        public int getMaxSum()
        {
            return kMeansScaleTranslationEntryPointLayer.maxSum;
        }
        public int getType()
        {
            // maxType is only ever set to 0 in the code shown.
            return kMeansScaleTranslationEntryPointLayer.maxType;
        }



    }
}
