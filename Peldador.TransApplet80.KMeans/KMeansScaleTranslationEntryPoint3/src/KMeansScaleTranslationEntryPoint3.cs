/*
 * Converts a bitmap into a binary signature array, cuts one array per candidate rectangle from it,
 * and has a shared KAttributor3 compute an attribute vector for each. The public
 * KMeansScaleTranslationEntryPoint3 owns that attributor and one layer object and forwards most
 * calls to the layer, which is built from three stacked classes: shared data fields, low-level
 * signature conversion and counting, and the per-rectangle loops. Callers load features with
 * SetLayerParameters, pass an image with setImage and rectangles with setRectangleList, and only
 * then ask for attributes. Results are left in layer fields (lists, maxRectangle, maxSum) that the
 * getters read afterwards. Status and error text is appended to, or replaces, one message string
 * read through getMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;

using Peldador.TransApplet80.ImageToNormalRepresentation;
using Peldador.TransApplet80.EntryPoint80;

namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// Holds the state shared by the layer classes: the input image, its binary signature and size,
    /// the rectangle list, the loop parameters and the outcome of the last maximum search.
    /// </summary>
    class KMeansScaleTranslationEntryPointLayerData
    {
        internal KMeansScaleTranslationEntryPoint3 kMeansScaleTranslationEntryPoint;

        internal Rectangle maxRectangle;
        internal ImageToNormalRepresentation.ImageToNormalRepresentation imageToNormalRepresentation;

        /// <summary>
        /// When true, each rectangle's cut array is also written into message as a grid of W values
        /// per line.
        /// </summary>
        internal bool canPrint = false;
        internal string message = "";

        internal Bitmap bInput = null;
        internal int[] b1Array = null;

        /// <summary>
        /// Number of signature cells with value 1 or more; stays -1 until an image has been
        /// converted.
        /// </summary>
        internal int OriginalSum = -1;

        /// <summary>
        /// setScale and setTranslation only accept values of 1 or more here.
        /// </summary>
        internal int numberOfScales = 5;
        internal int translationStep = 2;

        internal int[] theAttributes = null;

        /// <summary>
        /// Signature width and height; the 100 defaults are replaced with the converter's values
        /// once getBinaryArray succeeds.
        /// </summary>
        internal int W = 100;
        internal int H = 100;
        internal int fromW = 100;
        internal int fromH = 100;
        internal int maxSum = 0;
        internal int maxType = 0;

        /// <summary>
        /// Candidate rectangles, one attribute vector each; assigned by reference from
        /// setRectangleList.
        /// </summary>
        internal List<Rectangle> myList = null;
        internal ScaleTranslationLoop scaleTranslationLoop = new ScaleTranslationLoop();
        internal ScaleTranslationArray scaleTranslationArray = new ScaleTranslationArray();

        internal KMeansScaleTranslationEntryPointLayerData(KMeansScaleTranslationEntryPoint3 kMeansScaleTranslationEntryPoint1)
        {
            kMeansScaleTranslationEntryPoint = kMeansScaleTranslationEntryPoint1;
            // Reads script from the owning entry point, so the entry point must assign script
            // before constructing this object.
            imageToNormalRepresentation = new ImageToNormalRepresentation.ImageToNormalRepresentation(kMeansScaleTranslationEntryPoint.script);
        }

    }

    class KMeansScaleTranslationEntryPointLayerLow : KMeansScaleTranslationEntryPointLayerData
    {
        internal Helper helper = new Helper();

        internal KMeansScaleTranslationEntryPointLayerLow(KMeansScaleTranslationEntryPoint3 kMeansScaleTranslationEntryPoint1):base(kMeansScaleTranslationEntryPoint1)
        {

        }

        /// <summary>
        /// Converts bInput into the binary signature, takes W and H from the converter and counts
        /// qualifying cells into OriginalSum. On an exception message is replaced by the exception
        /// text and false is returned.
        /// </summary>
        internal bool getBinaryArray()
        {
            try
            {
                if (bInput == null)
                {
                    message += "getBinaryArray (): Null image!\n";
                    return false;
                }

                b1Array = null;

                b1Array = imageToNormalRepresentation.getSignatureBinary(bInput);

                W = imageToNormalRepresentation.getW();
                H = imageToNormalRepresentation.getH();

                OriginalSum = 0;
                for (int i = 0; i < b1Array.Length; i++)
                {
                    // Cells of 1 or more count, whatever their value: {0,2,1,0} gives 2.
                    if (b1Array[i] >= 1) OriginalSum++;
                }

                return true;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Counts cells of 1 or more, the same rule as OriginalSum; a null array throws inside the
        /// try and yields -1.
        /// </summary>
        internal int getSum(int[] a)
        {
            try
            {
                int result = 0;
                for (int i = 0; i < a.Length; i++)
                {
                    if (a[i] >= 1) result += 1;
                }
                return result;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Writes the signature W values per line: a newline follows index i when i % W == W - 1,
        /// so with W = 100 after indices 99, 199 and so on, then a last line with W and H. Returns
        /// null before any image was converted.
        /// </summary>
        internal string toStringOriginal()
        {
            try
            {
                if (b1Array == null) return null;

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < b1Array.Length; i++)
                {
                    sb.Append("" + b1Array[i]);
                    if (i % W == W - 1) sb.Append("\n");
                }
                sb.Append(W + "  " + H + "\n");

                return sb.ToString();
            }
            catch (Exception e)
            {
                message = e.ToString();
                return null;
            }
        }

    }
    /// <summary>
    /// Runs the per-rectangle loops over myList against the current signature.
    /// </summary>
    class KMeansScaleTranslationEntryPointLayer : KMeansScaleTranslationEntryPointLayerLow
    {
        List<int[]> attributeList = null;

        /// <summary>
        /// Filled in step with attributeList, so entry k of each list describes rectangle k of
        /// myList; null until getRawAttributesList passes its checks.
        /// </summary>
        internal List<int> sumList = null;

        internal List<int> xList = null;
        internal List<int> yList = null;
        internal List<int> wList = null;
        internal List<int> hList = null;

        int[] tmpArray = null;

        internal KMeansScaleTranslationEntryPointLayer(KMeansScaleTranslationEntryPoint3 kMeansScaleTranslationEntryPoint1):base(kMeansScaleTranslationEntryPoint1)
        {
        }

        internal bool setImage(Bitmap bmp)
        {
            // Null is rejected before bInput is touched, so the previous image and its signature
            // stay in place.
            if (bmp == null)
            {
                message+= "getBinaryArray (): Null image!\n";
                return false;
            }
            bInput = bmp;
            return getBinaryArray();
        }

        internal bool setScale(int numberOfScales1)
        {
            if (numberOfScales1 < 1) return false;
            this.numberOfScales = numberOfScales1;
            return true;
        }

        internal bool setTranslation(int step1)
        {
            if (step1 < 1) return false;
            translationStep = step1;
            return true;
        }

        /// <summary>
        /// Finds the rectangle whose cut array has the largest element sum (Helper.sum adds values,
        /// unlike the cell count used in getRawAttributesList) and returns a copy of its
        /// attributes, also setting maxRectangle and maxSum. Ties keep the earlier rectangle
        /// because only a strictly larger sum replaces it: sums 3, 7, 7 select index 1.
        /// </summary>
        internal int[] getRawAttributes()
        {
            try
            {
                if (myList == null)
                {
                    message = imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }

                if (b1Array == null)
                {
                    message += imageToNormalRepresentation.getMessage()+"\n";
                    return null;
                }

                if (myList.Count == 0)
                {
                    message += imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }

                // Cleared only after the checks, so an error above keeps earlier text while a
                // run's trace starts fresh.
                message = "";

                // Source and target size are both the signature size, so each cut array is passed
                // to the attributor as W by H.
                int fromW = W;
                int fromH = H;
                int toW = fromW;
                int toH = fromH;

                maxSum = 0;
                maxType = 0;
                int[] maxAttributes = null;

                maxRectangle = new Rectangle(0, 0, 100, 100);
                float maxValue=0;
                for (int i = 0; i < myList.Count; i++)
                {
                    message += "" + i + "\t" + myList[i].ToString() + "\n";

                    tmpArray = null;

                    tmpArray = scaleTranslationArray.getArray(b1Array, myList[i], fromW, fromH, toW, toH);
                    if (tmpArray == null)
                    {
                        message += scaleTranslationArray.getMessage() + "\n";
                        return null;
                    }

                    if (canPrint) message+= getArrayString(tmpArray, new Rectangle(0, 0, W, H), "");

                    theAttributes = null;

                    // setArray must precede getKAttributes3, since the one attributor is shared by
                    // all rectangles and works on the last array given to it.
                    kMeansScaleTranslationEntryPoint.kAttributor3.setArray(tmpArray, toW, toH);

                    theAttributes = kMeansScaleTranslationEntryPoint.kAttributor3.getKAttributes3();
                    if (theAttributes == null)
                    {
                        message += kMeansScaleTranslationEntryPoint.kAttributor3.getMessage();
                        return null;
                    }

                    // Sized from the first attribute vector; later winners are copied into it
                    // index by index, so the returned array is its own.
                    if (maxAttributes == null) maxAttributes = new int[theAttributes.Length];

                    int sum = helper.sum(tmpArray);

                    // The first rectangle seeds the maximum, so its sum becomes the starting value
                    // even if it is 0 or negative.
                    if (i == 0)
                    {
                        maxValue = sum;

                        maxRectangle = myList[i];

                        this.maxSum = sum;

                        for (int j = 0; j < theAttributes.Length; j++)
                        {
                            maxAttributes[j] = theAttributes[j];
                        }
                    }

                    if (maxValue < sum)
                    {
                        maxValue = sum;
                        maxRectangle = myList[i];
                        this.maxSum = sum;

                        for (int j = 0; j < theAttributes.Length; j++)
                        {
                            maxAttributes[j] = theAttributes[j];
                        }
                    }

                    // Adds each rectangle's attributes, its sum and the running maximum to message
                    // as a trace.
                    string strr = "";
                    for (int j = 0; j < theAttributes.Length; j++)
                    {
                        strr += theAttributes[j] + " ";
                    }
                    strr += "\n";
                    strr += "Current = " + sum + "\n";
                    strr += "Max = " + maxValue + "\n";
                    strr += "MaxType = " + maxType + "\n";

                    strr += "\n\n";
                    message += strr;
                }

                for (int i = 0; i < maxAttributes.Length; i++)
                {
                    message += maxAttributes[i] + " ";
                }

                return maxAttributes;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return null;
            }
        }
        
        /// <returns>Null if error. Use getMessage.</returns>
        internal List<int[]> getRawAttributesList()
        {
            // Needs a converted image, a nonempty rectangle list and features loaded in
            // kAttributor3; any failing check returns null with the reason in message. The result
            // holds one attribute array per rectangle in list order.
            try
            {
                message = "";

                if (myList == null)
                {
                    message = imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }

                if (b1Array == null)
                {
                    message = imageToNormalRepresentation.getMessage() + "No input image\n";
                    return null;
                }

                if (myList == null)
                {
                    message = imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }

                if (myList.Count == 0)
                {
                    message = imageToNormalRepresentation.getMessage() + "No rec list!\n";
                    return null;
                }

                // Asks kAttributor3 directly, not the entry point's loadFile flag.
                if (kMeansScaleTranslationEntryPoint.kAttributor3.isFeatureLoaded()==false)
                {
                    message += kMeansScaleTranslationEntryPoint.kAttributor3.getMessage()+"No features!\n";
                    return null;
                }

                message = "";

                int fromW = W;
                int fromH = H;
                int toW = fromW;
                int toH = fromH;

                // All five lists are replaced with new objects, so lists a caller got from an
                // earlier run keep their old contents.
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

                for (int i = 0; i < myList.Count; i++)
                {
                    message += "" + i + "\t" + myList[i].ToString() + "\n";

                    tmpArray = null;

                    tmpArray = scaleTranslationArray.getArray(b1Array,myList[i],fromW,fromH,toW,toH);
                    if (tmpArray == null)
                    {
                        message += "Error in image array!\n " + scaleTranslationArray.getMessage() + "\n";
                        return null;
                    }

                    if(canPrint) message+= getArrayString(tmpArray, new Rectangle(0, 0, W, H), "");

                    // Counts cells of 1 or more, not the value total that getRawAttributes
                    // compares.
                    int sum = getSum(tmpArray);

                    theAttributes = null;

                    kMeansScaleTranslationEntryPoint.kAttributor3.setArray(tmpArray, toW, toH);
                    theAttributes = kMeansScaleTranslationEntryPoint.kAttributor3.getKAttributes3();
                    if (theAttributes == null)
                    {
                        message +=" Compute Attribute Error:\n"+ kMeansScaleTranslationEntryPoint.kAttributor3.getMessage();
                        return null;
                    }

                    // If a later rectangle fails, the method returns null while these lists keep
                    // the entries already added.
                    attributeList.Add(theAttributes);
                    sumList.Add(sum);

                    xList.Add(myList[i].X);
                    yList.Add(myList[i].Y);
                    wList.Add(myList[i].Width);
                    hList.Add(myList[i].Height);
                }

                return attributeList;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return null;
            }
        }


        /// <summary>
        /// Dumps each rectangle's cut array as a W-wide grid followed by its cell count and returns
        /// the whole message; with an empty rectangle list it returns an empty string.
        /// </summary>
        internal string getImageArrays()
        {
            if (myList == null)
            {
                message = imageToNormalRepresentation.getMessage() + "No rec list!\n";
                return null;
            }

            if (b1Array == null)
            {
                message += imageToNormalRepresentation.getMessage()+"\n";
                return null;
            }


            message = "";

            int fromW = W;
            int fromH = H;
            int toW = fromW;
            int toH = fromH;


            for (int i = 0; i < myList.Count; i++)
            {
                message += "" + i + "\t" + myList[i].ToString() + "\n";

                tmpArray = null;

                tmpArray = scaleTranslationArray.getArray(b1Array, myList[i], fromW, fromH, toW, toH);
                if (tmpArray == null)
                {
                    message += scaleTranslationArray.getMessage() + "\n";
                    return null;
                }

                message+= getArrayString(tmpArray, new Rectangle(0, 0, W, H), "");

                message += getSum(tmpArray) + "\n";
            }

            return message;
        }

        /// <summary>
        /// Reads aArray row by row with r.Width values per row: for Width 100, row 2 column 5 is
        /// index 205. blankSpace follows each value.
        /// </summary>
        private string getArrayString(int[] aArray, Rectangle r, string blankSpace)
        {
            StringBuilder sb = new StringBuilder();
            for (int h = 0; h < r.Height; h++)
            {
                for (int w = 0; w < r.Width; w++)
                {
                    sb.Append(aArray[h * r.Width + w] + blankSpace);
                }
                sb.Append("\n");
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Public entry point: owns the shared KAttributor3 and one layer, forwards calls to the layer
    /// and exposes the results the layer leaves behind.
    /// </summary>
    public class KMeansScaleTranslationEntryPoint3 : I_KMeansScaleTranslationEntryPoint3
    {
        internal EntryPoint80.EntryPoint80 script;

        KMeansScaleTranslationEntryPointLayer kMeansScaleTranslationEntryPointLayer;

        internal bool loadFile = false;

        /// <summary>
        /// Shared by every rectangle through the layer's setArray and getKAttributes3 calls, and
        /// loaded through SetLayerParameters.
        /// </summary>
        internal KAttributor3 kAttributor3 = new KAttributor3();

        public KMeansScaleTranslationEntryPoint3(EntryPoint80.EntryPoint80 script1)
        {
            script = script1;
            // script is assigned first because the layer's data constructor reads it to build the
            // signature converter.
            kMeansScaleTranslationEntryPointLayer = new KMeansScaleTranslationEntryPointLayer(this);
        }

        public int getNumberOfFeatures()
        {
            return kAttributor3.getNumberOfAttributes();
        }

        public bool isFeatureLoaded()
        {
            return loadFile;
        }

        /// <summary>
        /// Loads attributor parameters and records success in loadFile; the outcome text is
        /// appended to message, which a later getRawAttributesList run clears.
        /// </summary>
        public bool SetLayerParameters(DataLayer2C_3x3 dataLayer2C)
        {
            try
            {
                loadFile = kAttributor3.setLayerParameters(dataLayer2C);
                if (loadFile) kMeansScaleTranslationEntryPointLayer.message += "Attributes loaded\n";
                else kMeansScaleTranslationEntryPointLayer.message += kAttributor3.getMessage();
                return loadFile;
            }
            catch (Exception e)
            {
                kMeansScaleTranslationEntryPointLayer.message+= e.ToString();

                return false;
            }
        }

        public string getMessage()
        {
            return kMeansScaleTranslationEntryPointLayer.message;
        }

        public bool setImage(Bitmap bmp)
        {
            return kMeansScaleTranslationEntryPointLayer.setImage(bmp);
        }

        public bool setRectangleList(int cutEdge0_nocut1)
        {
            // Takes the list generated by scaleTranslationLoop for the flag and returns true
            // whatever comes back; a null list is reported later as "No rec list!".
            kMeansScaleTranslationEntryPointLayer.myList = kMeansScaleTranslationEntryPointLayer.scaleTranslationLoop.getList(cutEdge0_nocut1);

            return true;
        }

        public bool setRectangleList(List<Rectangle> myList1)
        {
            // Stores the caller's list object itself, so later changes to it affect the next run.
            kMeansScaleTranslationEntryPointLayer.myList = myList1;

            return true;
        }

        public string toStringOriginal()
        {
            return kMeansScaleTranslationEntryPointLayer.toStringOriginal();
        }

        public bool setScale(int numberOfScales1)
        {
            return kMeansScaleTranslationEntryPointLayer.setScale(numberOfScales1);
        }

        public bool setTranslation(int step1)
        {
            return kMeansScaleTranslationEntryPointLayer.setTranslation(step1);
        }

        public List<int[]> getRawAttributesList()
        {
            return kMeansScaleTranslationEntryPointLayer.getRawAttributesList();
        }

        public List<int> getSumList()
        {
            // This and the following list getters return the lists from the last
            // getRawAttributesList run, or null before one.
            return kMeansScaleTranslationEntryPointLayer.sumList;
        }

        public List<int> getXList ()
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
        public int[] getMaxAttributes()
        {
            // Reruns the whole maximum search on each call; getRectangle and getMaxSum report the
            // values it leaves.
            return kMeansScaleTranslationEntryPointLayer.getRawAttributes();
        }

        public string getImageArrays()
        {
            return kMeansScaleTranslationEntryPointLayer.getImageArrays();
        }

        public Rectangle getRectangle()
        {
            // Before any search this is the default Rectangle with all fields 0.
            return kMeansScaleTranslationEntryPointLayer.maxRectangle;
        }

        public int getMaxSum()
        {
            return kMeansScaleTranslationEntryPointLayer.maxSum;
        }

        public int getType()
        {
            // getRawAttributes resets maxType to 0 at the start of each search.
            return kMeansScaleTranslationEntryPointLayer.maxType;
        }

    }

    /// <summary>
    /// Array reductions where most int or float results signal null input with -9999 and empty
    /// input with -9998.
    /// </summary>
    class Helper
    {
        /// <summary>
        /// Adds the values themselves, so {0,2,1} gives 3 where a cell count would give 2.
        /// </summary>
        public int sum(int[] a)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            int sum = 0;

            for (int i = 0; i < a.Length; i++)
            {
                sum += a[i];
            }

            return sum;
        }

        /// <summary>
        /// Values separated by spaces and ended with a newline; null or empty input gives an empty
        /// string.
        /// </summary>
        internal string toString(float[] a)
        {
            if (a == null) return "";
            if (a.Length == 0) return "";

            string str = "";

            for (int i = 0; i < a.Length; i++)
            {
                str += "" + a[i] + " ";
            }

            str += "\n";

            return str;
        }

        /// <summary>
        /// Counts values strictly above threshold: {1,4,6} with threshold 3 gives 2.
        /// </summary>
        internal int countWithThreshold(int[] a, int threshold)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            int sum = 0;

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] > threshold) sum++;
            }

            return sum;
        }

        /// <summary>
        /// Starts from a[0] and keeps the larger value at each step, so {3,-1,8} gives 8.
        /// </summary>
        internal int max(int[] a)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            int max = a[0];
            for (int i = 0; i < a.Length; i++)
            {
                max = Math.Max(max, a[i]);
            }

            return max;
        }

        /// <summary>
        /// Returns the first index of the largest value, since only a strictly larger value moves
        /// it: {2,5,5} gives 1. Null or empty input also gives 0, the same as a maximum at index 0.
        /// </summary>
        internal int maxIndex(int[] a)
        {
            if (a == null) return 0;
            if (a.Length == 0) return 0;

            int max = a[0];
            int maxIndex = 0;
            for (int i = 0; i < a.Length; i++)
            {
                if (max < a[i]) 
                {
                    max = a[i];
                    maxIndex = i;
                }
            }

            return maxIndex;
        }

        /// <summary>
        /// Same first-index rule as the int version: {1.5,4,4} gives 1.
        /// </summary>
        internal int maxIndex(float[] a)
        {
            if (a == null) return 0;
            if (a.Length == 0) return 0;

            float max = a[0];
            int maxIndex = 0;
            for (int i = 0; i < a.Length; i++)
            {
                if (max < a[i])
                {
                    max = a[i];
                    maxIndex = i;
                }
            }

            return maxIndex;
        }
        internal float max(float[] a)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            float max = a[0];
            for (int i = 0; i < a.Length; i++)
            {
                max = Math.Max(max, a[i]);
            }

            return max;
        }

        /// <summary>
        /// Adds only values strictly above threshold: {1,4,6} with threshold 3 gives 10.
        /// </summary>
        internal int sumWithThreshold(int[] a, int threshold)
        {
            if (a == null) return -9999;
            if (a.Length == 0) return -9998;

            int sum = 0;

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] > threshold) sum += a[i];
            }

            return sum;
        }
    }
        
}
