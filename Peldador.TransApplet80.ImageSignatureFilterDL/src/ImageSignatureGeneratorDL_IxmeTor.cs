/*
 * Turns a bitmap into an ImageSignature80. Its first element comes from the count of set pixels in
 * the bitmap's binary form, and its other elements are feature scores from a KAttributor. Setup
 * runs in order: setFeatureEngineeringFolder fixes the folder and the element count, then
 * loadFeatureFiles passes both to the KAttributor. Each getSignature variant makes the binary
 * array, scores it, damps and rescales the scores in buildArray, and writes each element through
 * the ImageSignatureType rule. getSignatureBestFit hands the scoring to a GetFeatures object that
 * shares the same KAttributor, and failures return false or null with the reason in message.
 */
using System;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.KMeans;
using Peldador.TransApplet80.ImageToNormalRepresentation;


namespace Peldador.TransApplet80.ImageSignatureFilterDL
{
    public class ImageSignatureGeneratorDL_IxmeTor
    {
        /// <summary>
        /// Receives the best-fit search log and is built around its own new RichTextBox.
        /// </summary>
        internal Helper80.Helper80 h80;
        /// <summary>
        /// 0 keeps every value, 1 turns values of 0 or below into 0, and any other value keeps only
        /// values above ImageSignatureThreshold.
        /// </summary>
        public int ImageSignatureType;
        /// <summary>
        /// Set true by setFeatureEngineeringFolder. The getSignature methods refuse to run while it
        /// is false.
        /// </summary>
        internal bool loadFile;
        string sFolder;
        ImageToNormalRepresentation.ImageToNormalRepresentation imageToNormalRepresentation;
        int[] b1Array;
        int[] singleAttribute;
        int[] featureArray;
        ImageSignature80.ImageSignature80 theSignature;
        string message = "";
        public int ImageSignatureThreshold = 40;
        /// <summary>
        /// The signature length: one pixel-count element plus one per feature file, and -1 until a
        /// folder is set.
        /// </summary>
        int numberOfFeatures = -1;
        KMeans.KAttributor kAttributor = new KMeans.KAttributor();

        GetFeatures getFeatureObject = new GetFeatures();
        /// <summary>
        /// If the ImageToNormalRepresentation can't be built, the error is kept in message and the
        /// field stays null, so every later getArray call fails and returns false.
        /// </summary>
        public ImageSignatureGeneratorDL_IxmeTor(EntryPoint80.EntryPoint80 script)
        {
            h80 = new Helper80.Helper80(new System.Windows.Forms.RichTextBox());
            try
            {
                imageToNormalRepresentation = new ImageToNormalRepresentation.ImageToNormalRepresentation(script);
            }
            catch (Exception ex)
            {
                message = ex.ToString();
            }
        }
        /// <summary>
        /// Counts feature files named f0.txt, f1.txt and so on, stopping at the first gap, and sets
        /// the element count to one more than that. Example: with f0.txt to f4.txt present and
        /// f5.txt missing, k = 5 and there are 6 elements. The folder is joined to the file name
        /// with no separator, so it must end in one.
        /// </summary>
        public bool setFeatureEngineeringFolder(string sFolder1)
        {
            if (System.IO.Directory.Exists(sFolder1) == false) return false;

            int k = 0;
            String sFile = sFolder1 + "f" + k + ".txt";
            while (System.IO.File.Exists(sFile))
            {
                k++;
                sFile = sFolder1 + "f" + k + ".txt";
            }

            setFeatureEngineeringFolder(1 + k, sFolder1);
            return true;
        }
        /// <summary>
        /// Records the folder and the length and sets loadFile, but loads nothing. loadFeatureFiles
        /// must still run before signatures are made, because the getSignature methods check only
        /// loadFile.
        /// </summary>
        public bool setFeatureEngineeringFolder(int numberOfFeatures1, string sFolder1)
        {
            if (System.IO.Directory.Exists(sFolder1) == false) return false;
            sFolder = sFolder1;

            numberOfFeatures = numberOfFeatures1;
            message = "Number of Features = " + numberOfFeatures + "\n"
                + "Feature Folder = " + sFolder + "\n";
            loadFile = true;
            return true;
        }
        internal int getSignatureFilterSize()
        {
            return numberOfFeatures;
        }
        public String getMessage()
        {
            return message;
        }
        public bool loadFeatureFiles()
        {
            try
            {
                bool tf;

                // The KAttributor is given the number of feature files, which is the signature
                // length less the pixel-count element.
                tf = kAttributor.setN(numberOfFeatures - 1);
                if (!tf)
                {
                    message = kAttributor.getMessage();
                    return false;
                }

                tf = kAttributor.setInputFolder(sFolder);
                if (!tf)
                {
                    message = kAttributor.getMessage();
                    return false;
                }

                message += "Attributes loaded\n";
                return true;

            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Clears message and fills b1Array from the bitmap. The reported width and height are only
        /// logged, while getSignatureBestFit reads the array as 100 by 100 row by row.
        /// </summary>
        bool getArray(System.Drawing.Bitmap b1)
        {
            int W, H;
            bool tf;
            try
            {
                message = "";

                b1Array = null;
                b1Array = imageToNormalRepresentation.getSignatureBinary(b1);

                W = imageToNormalRepresentation.getW();
                H = imageToNormalRepresentation.getH();

                message = message + W + "  " + H + "\n";
                tf = true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                tf = false;
            }
            return tf;
        }
        /// <summary>
        /// Scores b1Array without a dotProductCode and replaces message with the scores, ten per
        /// line.
        /// </summary>
        bool getFeatures()
        {
            try
            {
                singleAttribute = null;
                singleAttribute = kAttributor.getKAttributesBinary(b1Array);

                if (singleAttribute == null)
                {
                    message = "Error: " + kAttributor.getMessage();
                    return false;
                }

                message = "";
                for (int i = 0; i < singleAttribute.Length; i++)
                {
                    message = message + singleAttribute[i] + "\t";
                    if (i % 10 == 9) message += "\n";
                }
                message += kAttributor.getMessage();
                return true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Does the same as getFeatures, but passes dotProductCode on to the KAttributor.
        /// </summary>
        bool getFeatures(int dotProductCode)
        {
            try
            {
                singleAttribute = null;
                singleAttribute = kAttributor.getKAttributesBinary(b1Array, dotProductCode);

                if (singleAttribute == null)
                {
                    message = "Error: " + kAttributor.getMessage();
                    return false;
                }

                message = "";
                for (int i = 0; i < singleAttribute.Length; i++)
                {
                    message = message + singleAttribute[i] + "\t";
                    if (i % 10 == 9) message += "\n";
                }
                message += kAttributor.getMessage();
                return true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Element 0 counts pixels of 1 or more. Elements 1 onward are the scores after
        /// discriminator, rescaled so their average maps to 100. singleAttribute may hold at most
        /// numberOfFeatures - 1 scores; more would overrun featureArray and return false. Example:
        /// scores 100, 85 and 40 become 100, 42 and 0 in discriminator, the average is 47, the
        /// ratio is 100 / 47, and the values come out as 212, 89 and 0.
        /// </summary>
        bool buildArray()
        {
            try
            {
                int p = 0;
                for (int i = 0; i < b1Array.Length; i++) if (b1Array[i] >= 1) p++;

                featureArray = null;
                featureArray = new int[numberOfFeatures];
                featureArray[0] = p;
                // This runs before getAvg, so the average is taken over the damped scores. Its
                // result is ignored, and an empty score array leaves the pixel count followed by
                // zeros.
                discriminator();
                int m = getAvg();
                // An average of 0, as for a blank image, leaves nothing to scale by, so the
                // scores become 0. Example: an average of 25 gives ratio 4, so a score of 30
                // becomes 120.
                double ratio = m == 0 ? 0 : 100.0 / m;
                for (int i = 0; i < singleAttribute.Length; i++)
                {
                    int k = (int)(singleAttribute[i] * ratio);
                    featureArray[i + 1] = k;
                }
                return true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Keeps scores above 90% of the top score and divides lower ones by 2, 4 and so on up to
        /// 512, doubling once per 10% band. Example: with a top score of 200, 170 falls in the 80%
        /// band and becomes 85, and 15 is below 10% and becomes 0. The bounds are strict, so
        /// exactly 180 drops to the lower band and becomes 90.
        /// </summary>
        bool discriminator()
        {
            try
            {
                if (singleAttribute.Length == 0) return false;

                double numberOneScore = getMax();

                for (int i = 0; i < singleAttribute.Length; i++)
                {
                    double v = singleAttribute[i];
                    double m = 0;
                    if (v > numberOneScore * 0.9) m = v;
                    else
                        if (v > numberOneScore * 0.8) m = v / 2;
                        else
                            if (v > numberOneScore * 0.7) m = v / 4;
                            else
                                if (v > numberOneScore * 0.6) m = v / 8;
                                else
                                    if (v > numberOneScore * 0.5) m = v / 16;
                                    else
                                        if (v > numberOneScore * 0.4) m = v / (32);
                                        else
                                            if (v > numberOneScore * 0.3) m = v / (64);
                                            else
                                                if (v > numberOneScore * 0.2) m = v / (128);
                                                else
                                                    if (v > numberOneScore * 0.1) m = v / (256);
                                                    else m = v / (512);
                    singleAttribute[i] = (int)m;
                }
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Returns the largest score, or 0 for an empty array.
        /// </summary>
        int getMax()
        {
            if (singleAttribute.Length == 0) return 0;
            int m = singleAttribute[0];
            for (int i = 0; i < singleAttribute.Length; i++)
                if (m < singleAttribute[i]) m = singleAttribute[i];
            return m;
        }
        /// <summary>
        /// The division truncates, and the running sum wraps if it passes int.MaxValue.
        /// </summary>
        int getAvg()
        {
            if (singleAttribute.Length == 0) return 0;
            int m = 0;
            for (int i = 0; i < singleAttribute.Length; i++) m += singleAttribute[i];
            m /= singleAttribute.Length;
            return m;
        }
        /// <summary>
        /// Runs the steps in order, and each failure returns null with its reason in message.
        /// theSignature is replaced on every call, so the returned object stays in that field until
        /// the next call.
        /// </summary>
        public ImageSignature80.ImageSignature80 getSignature(System.Drawing.Bitmap bmp)
        {
            if (loadFile == false) { message = "Please load features!"; return null; }

            bool tf;
            tf = getArray(bmp);
            if (tf == false) return null;

            tf = getFeatures();
            if (tf == false) return null;

            tf = buildArray();
            if (tf == false) return null;

            theSignature = null;
            theSignature = new ImageSignature80.ImageSignature80(numberOfFeatures);
            for (int i = 0; i < numberOfFeatures; i++)
            {
                // Example with the threshold at 40: a value of 40 is kept under type 1 but written
                // as 0 under any type other than 0 or 1. Element 0 goes through the same rule.
                if (ImageSignatureType == 0) theSignature.setSignature_Element_Index(featureArray[i], i);
                else
                    if (ImageSignatureType == 1)
                    {
                        if (featureArray[i] > 0) theSignature.setSignature_Element_Index(featureArray[i], i);
                        else theSignature.setSignature_Element_Index(0, i);
                    }
                    else
                    {
                        if (featureArray[i] > ImageSignatureThreshold)
                        {
                            theSignature.setSignature_Element_Index(featureArray[i], i);
                        }
                        else
                        {
                            theSignature.setSignature_Element_Index(0, i);
                        }
                    }
            }
            theSignature.setStatus(1);

            return theSignature;
        }
        /// <summary>
        /// Follows the same steps as getSignature, with dotProductCode passed to the scoring.
        /// </summary>
        public ImageSignature80.ImageSignature80 getSignature(
            System.Drawing.Bitmap bmp, int dotProductCode)
        {
            if (loadFile == false) { message = "Please load features!"; return null; }

            bool tf;
            tf = getArray(bmp);
            if (tf == false) return null;

            tf = getFeatures(dotProductCode);
            if (tf == false) return null;

            tf = buildArray();
            if (tf == false) return null;

            theSignature = null;
            theSignature = new ImageSignature80.ImageSignature80(numberOfFeatures);
            for (int i = 0; i < numberOfFeatures; i++)
            {
                if (ImageSignatureType == 0) theSignature.setSignature_Element_Index(featureArray[i], i);
                else
                    if (ImageSignatureType == 1)
                    {
                        if (featureArray[i] > 0) theSignature.setSignature_Element_Index(featureArray[i], i);
                        else theSignature.setSignature_Element_Index(0, i);
                    }
                    else
                    {
                        if (featureArray[i] > ImageSignatureThreshold)
                        {
                            theSignature.setSignature_Element_Index(featureArray[i], i);
                        }
                        else
                        {
                            theSignature.setSignature_Element_Index(0, i);
                        }
                    }
            }
            theSignature.setStatus(1);

            return theSignature;
        }
        /// <summary>
        /// Like getSignature, but scores are taken from the best of NX by NY shifted placements,
        /// with step pixels between them; see GetFeatures.getFeaturesBestFit. The search log goes
        /// to h80.
        /// </summary>
        public ImageSignature80.ImageSignature80 getSignatureBestFit(System.Drawing.Bitmap bmp,
            int dotProductCode, int NX, int NY, int step)
        {
            if (loadFile == false) { message = "Please load features!"; return null; }

            bool tf;
            tf = getArray(bmp);
            if (tf == false) return null;

            // The GetFeatures object shares this KAttributor, so it scores with the feature files
            // already loaded.
            getFeatureObject.kAttributor = kAttributor;
            getFeatureObject.dotProductCode = dotProductCode;

            bool isOne = true;
            if (isOne == false)
            {
                tf = getFeatureObject.getFeatures(b1Array);
                singleAttribute = getFeatureObject.singleAttributeVector;
                if (tf == false) return null;
            }
            else
            {
                tf = getFeatureObject.getFeaturesBestFit(b1Array, NX, NY, step);
                // The search log is written before tf is checked, so a failed search still shows
                // its text.
                h80.appendText(getFeatureObject.message);
                // singleAttribute now shares its array with getFeatureObject. buildArray's
                // discriminator changes that array in place, so singleAttributeVectorMax holds the
                // damped scores afterwards.
                singleAttribute = getFeatureObject.singleAttributeVectorMax;
                if (tf == false) return null;
            }

            tf = buildArray();
            if (tf == false) return null;

            theSignature = null;
            theSignature = new ImageSignature80.ImageSignature80(numberOfFeatures);
            for (int i = 0; i < numberOfFeatures; i++)
            {
                if (ImageSignatureType == 0) theSignature.setSignature_Element_Index(featureArray[i], i);
                else
                    if (ImageSignatureType == 1)
                    {
                        if (featureArray[i] > 0) theSignature.setSignature_Element_Index(featureArray[i], i);
                        else theSignature.setSignature_Element_Index(0, i);
                    }
                    else
                    {
                        if (featureArray[i] > ImageSignatureThreshold)
                        {
                            theSignature.setSignature_Element_Index(featureArray[i], i);
                        }
                        else
                        {
                            theSignature.setSignature_Element_Index(0, i);
                        }
                    }
            }
            theSignature.setStatus(1);

            return theSignature;
        }
    }
}
