/*
 * Wraps a KAttributor to turn a list of image sub-arrays into attribute vectors and to pick the
 * best one. A caller first loads a feature folder, which counts the feature files and configures
 * kAttributor. getStatus then refreshes myList and checks that rectangles, image arrays and
 * segment sizes match the feature size. getKAttributesbase runs kAttributor over every sub-array
 * in binary or gray mode, and getTheAttributes builds on it to select the vector with the largest
 * above-threshold sum, recording its rectangle in maxRectangle. Outcomes, including caught
 * exceptions, are reported through the shared message string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;


namespace Peldador.TransApplet80.KMeans
{
    public class KAttributorLayer2Middle : KAttributorLayer2Low, I_KAttributorLayer2Middle
    {
        internal Rectangle maxRectangle;
        internal bool loadFile = false;
        /// <summary>
        /// Cut-off used with helper.sum when ranking vectors: only entries of 40 or more count
        /// toward a rectangle's score.
        /// </summary>
        public int threshold = 40;
        internal bool canPrint = false;

        /// <summary>
        /// Shared log for status and errors; some steps overwrite it and others append to it, so
        /// its content depends on the last chain of calls.
        /// </summary>
        internal string message = "";

        internal KAttributor kAttributor = new KAttributor();
        internal Helper helper = new Helper();
        internal List<Rectangle> myList = null;
        int[] tmpArray = null;
        internal int[] theAttributes = null;
        List<int[]> attributeList = null;
        List<int[]> attributeList1 = null;
        /// <summary>
        /// Holds one entry per processed sub-array, the count of its positive values, kept in step
        /// with attributeList.
        /// </summary>
        internal List<int> sumList = null;
        internal int maxSum = 0;
        internal int maxType = 0;

        public KAttributorLayer2Middle()
        {


        }
        public int getNumberOfFeatures()
        {
            return kAttributor.getN();
        }
        public bool isFeatureLoaded()
        {
            return loadFile;
        }
        /// <summary>
        /// Probes f0.txt, f1.txt, and so on, stopping at the first missing name, so files f0, f1
        /// and f2 give 3 features, while f0 and f2 alone give 1. The folder string is joined
        /// directly to the file name, so it must end with a path separator.
        /// </summary>
        public bool setFeatureEngineeringFolder(string sFolder1)
        {
            if (!Directory.Exists(sFolder1))
                return false;

            int i = 0;
            string sFileName = sFolder1 + "f" + i + ".txt";
            while (File.Exists(sFileName))
            {
                i++;
                sFileName = sFolder1 + "f" + i + ".txt";
            }
            message = "Folder contains " + i + " features.\n";
            // A folder without f0.txt is rejected before kAttributor is touched, and message keeps
            // the count.
            if (i == 0) return false;


            return setFeatureEngineeringFolder(i, sFolder1);
        }
        public bool setFeatureEngineeringFolder(int numberOfAttributes, string kMeansFolder)
        {
            return loadKMeansFile(numberOfAttributes, kMeansFolder);
        }
        /// <summary>
        /// Sets the feature count before the input folder; loadFile becomes true only if both steps
        /// succeed, and any failure appends kAttributor's text or the exception text to message.
        /// </summary>
        public bool loadKMeansFile(int numberOfAttributes, string kMeansFolder)
        {
            try
            {
                bool bb = kAttributor.setN(numberOfAttributes);
                if (!bb)
                {
                    message += kAttributor.getMessage();

                    return false;
                }
                bb = kAttributor.setInputFolder(kMeansFolder);
                if (!bb)
                {
                    message += kAttributor.getMessage();

                    return false;
                }
                loadFile = true;
                message += "Attributes loaded\n";
                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Hides the inherited getMessage so callers see this layer's log; getStatus still reaches
        /// the inherited text through base.getMessage.
        /// </summary>
        public new string getMessage()
        {
            return message;
        }
        public List<int[]> getKAttributesBinary()
        {
            int binary0_gray1 = 0;

            return getKAttributesbase(binary0_gray1);

        }
        public List<int[]> getKAttributes()
        {
            int binary0_gray1 = 1;

            return getKAttributesbase(binary0_gray1);

        }
        /// <summary>
        /// Must succeed before any attribute extraction, because it reloads myList, which later
        /// loops index by position. Missing data overwrites message, while a size mismatch appends
        /// to it; for example, a 20x20 segment against a 16x16 feature fails on width first.
        /// </summary>
        public bool getStatus()
        {
            myList = null;
            myList = getRectangleList();
            if (myList == null)
            {
                message = "No Rectangle list!\n";

                return false;
            }
            if (myList.Count == 0)
            {
                message = "No Rectangle list!\n";

                return false;
            }
            if (getOriginalArray() == null)
            {
                message = "No Image Array!\n";

                return false;
            }
            if (getArraysBinary() == null)
            {
                message = "No Subimage Array! " + base.getMessage() + "\n";

                return false;
            }

            int segW = getImageSegmentW();
            int segH = getImageSegmentH();
            int featureW = kAttributor.getFeatureW();
            int featureH = kAttributor.getFeatureH();

            if (segW != featureW)
            {
                message += "segmentW = " + segW + "  featureW = " + featureW + "\n";
                return false;
            }
            if (segH != featureH)
            {
                message += "segmentH = " + segH + "  featureH = " + featureH + "\n";
                return false;
            }
            return true;
        }
        internal List<int[]> getKAttributesbase(int binary0_gray1)
        {
            try
            {

                // Clearing message only after a successful status check keeps getStatus's failure
                // text available to the caller.
                if (!getStatus()) return null;

                message = "";
                attributeList = null;
                sumList = null;
                sumList = new List<int>();
                attributeList = new List<int[]>();

                // myList[k] is read for each sub-array, so the rectangle list must be at least as
                // long as the array list, with item k describing array k.
                for (int k = 0; k < getArraysBinary().Count; k++)
                {
                    message += k + "\t" + myList[k].ToString() + "\n";

                    tmpArray = null;
                    tmpArray = getArraysBinary()[k];
                    if (tmpArray == null)
                    {
                        message += "Error in iteration " + k + "\n";

                        return null;
                    }
                    // getSum counts positive cells rather than adding them.
                    int sum = getSum(tmpArray);

                    theAttributes = null;
                    // Only the value 1 selects gray attributes; 0 or any other value selects
                    // binary.
                    if (binary0_gray1 == 1)
                        theAttributes = kAttributor.getKAttributes(tmpArray);
                    else
                        theAttributes = kAttributor.getKAttributesBinary(tmpArray);

                    // One failing sub-array aborts the whole list and returns null, discarding the
                    // vectors already gathered.
                    if (theAttributes == null)
                    {
                        message += kAttributor.getMessage();

                        return null;
                    }
                    attributeList.Add(theAttributes);
                    sumList.Add(sum);

                }

                return attributeList;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return null;
            }
        }
        public int[] getTheAttributes()
        {
            int binary0_gray1 = 1;

            return getTheAttributes(binary0_gray1);

        }
        public int[] getTheAttributesBinary()
        {
            int binary0_gray1 = 0;

            return getTheAttributes(binary0_gray1);

        }

        /// <summary>
        /// Chooses the vector whose sum of entries at or above threshold is largest; with scores
        /// 50, 120 and 120 the second rectangle wins, because only a strictly larger score replaces
        /// the current best.
        /// </summary>
        private int[] getTheAttributes(int binary0_gray1)
        {
            try
            {
                attributeList1 = null;
                // Only 0 selects binary here; any other value uses gray.
                if (binary0_gray1 == 0)
                    attributeList1 = getKAttributesBinary();
                else
                    attributeList1 = getKAttributes();

                if (attributeList1 == null)
                {
                    message += "Null Attribute List!\n";

                    return null;
                }
                // Resetting message here drops the per-rectangle log written during extraction,
                // leaving only the ranking log that follows.
                message = "";
                int w = kAttributor.getFeatureW();
                int h = kAttributor.getFeatureH();
                int imageW = kAttributor.getFeatureW();
                int imageH = kAttributor.getFeatureH();
                maxSum = 0;
                maxType = 0;
                int[] attrFinal = null;
                maxRectangle = new Rectangle(0, 0, w, h);
                // The result length comes from the first vector, so every vector is expected to
                // have that length; an exception here or below ends in null with the exception
                // text in message.
                attrFinal = new int[attributeList1[0].Length];

                for (int k = 0; k < attributeList1.Count; k++)
                {
                    message += k + "\t" + myList[k].ToString() + "\n";
                    theAttributes = attributeList1[k];
                    if (theAttributes == null)
                    {
                        message += "Null Attributes!\n";

                        return null;
                    }
                    int sum = helper.sum(theAttributes, threshold);
                    // The first rectangle seeds the best score even when that score is 0, so a
                    // list with every entry below threshold still returns the first vector.
                    if (k == 0)
                    {
                        maxRectangle = myList[k];
                        maxSum = sum;
                        // Values are copied into attrFinal, so the result does not share an array
                        // with the list.
                        for (int z = 0; z < theAttributes.Length; z++)
                            attrFinal[z] = theAttributes[z];
                    }
                    if (maxSum < sum)
                    {
                        maxRectangle = myList[k];
                        maxSum = sum;
                        for (int z = 0; z < theAttributes.Length; z++)
                            attrFinal[z] = theAttributes[z];
                    }
                    string str = "";
                    for (int z = 0; z < theAttributes.Length; z++)
                        str += theAttributes[z] + " ";
                    str += "\n";
                    str += "Current = " + sum + "\n";
                    str += "Max = " + maxSum + "\n";
                    str += "MaxType = " + maxType + "\n";
                    str += "\n\n";
                    message += str;
                }
                for (int z = 0; z < attrFinal.Length; z++) message += attrFinal[z] + " ";
                return attrFinal;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return null;
            }
        }
        /// <summary>
        /// Counts entries greater than zero, so [0, 3, 0, 5] gives 2; a null array throws inside
        /// the try and yields -1.
        /// </summary>
        internal int getSum(int[] a)
        {
            try
            {
                int count1 = 0;
                for (int k = 0; k < a.Length; k++)
                    if (a[k] > 0) count1++;
                return count1;
            }
            catch
            {
                return -1;
            }
        }
    }

}
