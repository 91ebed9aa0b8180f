/*
 * Turns an image into an attribute array in two stages, through a public facade, KAttributor2,
 * that forwards every call to one KAttributor2Layer holding all the state. Setup runs as four
 * folders, then a segment, then a second folder; SetLayerParameters runs them in that order, and
 * the three steps set loadFile1, loadFile2 and loadFile3, which isFeatureLoaded checks together.
 * setArray hands the image to a KAttributorLayer2, and getKAttributes2 asks that object for an
 * intermediate array. It then feeds that array to a KAttributor loaded from the f*.txt files in
 * the second folder. Reported failures come back as false or null, with the reason left in the
 * shared message string and also sent to a Helper80 when one is set.
 */
using System;
using Peldador.TransApplet80.Helper80;
using System.IO;


namespace Peldador.TransApplet80.KMeans
{   
    public class KAttributor2 :I_KAttributor2
    {
        /// <summary>
        /// Single layer object that owns all configuration, image and status state, so one
        /// KAttributor2 instance carries one setup and one image at a time.
        /// </summary>
        private KAttributor2Layer kAttributor2Layer = new KAttributor2Layer();
        /// <summary>
        /// Stores the helper that AppendText writes progress to; without it every step still runs
        /// and only message records status. Always returns true.
        /// </summary>
        public bool setH(Peldador.TransApplet80.Helper80.Helper80 h)
        {
            kAttributor2Layer.h80 = h;
            return true;
        }
        /// <summary>
        /// Some layer steps replace this text and others append to it, so it holds the output of
        /// the latest replacing step plus anything appended after it.
        /// </summary>
        public string getMessage()
        {
            return kAttributor2Layer.message;
        }
        /// <summary>
        /// Single-folder form; on success it does not set loadFile1, so isFeatureLoaded stays false
        /// unless the four-folder form also succeeds.
        /// </summary>
        public bool setFeatureEngineeringFolder1(string sFolder)
        {
            return kAttributor2Layer.setFeatureEngineeringFolder1(sFolder);
        }
        public bool setFeatureEngineeringFolder1(string sFolder1, string sFolder2, string sFolder3, string sFolder4)
        {
            return kAttributor2Layer.setFeatureEngineeringFolder1(sFolder1, sFolder2, sFolder3, sFolder4);
        }
        /// <summary>
        /// Forwards the segment size and the X and Y start, end and stride unchanged; success sets
        /// loadFile2.
        /// </summary>
        public bool setSegment1(int segmentX1, int segmentY1, int startX1, int endX1, int strideX1, int startY1, int endY1, int strideY1)
        {
            return kAttributor2Layer.setSegment1(segmentX1, segmentY1, startX1, endX1, strideX1, startY1, endY1, strideY1);
        }
        public bool setFeatureEngineeringFolder2(string sFolder2)
        {
            return kAttributor2Layer.setFeatureEngineeringFolder2(sFolder2);
        }
        /// <summary>
        /// Runs the four-folder setup, the segment setup and the second-folder setup in that order.
        /// It returns the first false without running the later steps.
        /// </summary>
        public bool SetLayerParameters(DataLayer2B dataLayer2B)
        {
            try
            {
                bool setFlag;
                setFlag = setFeatureEngineeringFolder1(dataLayer2B.sFolderl11,
                                                     dataLayer2B.sFolderl12,
                                                     dataLayer2B.sFolderl21,
                                                     dataLayer2B.sFolderl22);
                // Stopping here keeps a failed folder setup from being followed by segment and
                // feature loading against an unset folder.
                if (setFlag == false) return setFlag;

                setFlag = setSegment1(dataLayer2B.mySegmentW, dataLayer2B.mySegmentH,
                                   dataLayer2B.myStartX11,
                                   dataLayer2B.myEndX11,
                                   dataLayer2B.myStrideX11,
                                   dataLayer2B.myStartY11,
                                    dataLayer2B.myEndY11,
                                   dataLayer2B.myStrideY11);
                if (setFlag == false) return setFlag;


                // The last step's result becomes the overall result.
                setFlag = setFeatureEngineeringFolder2(dataLayer2B.sFolderm11);

                return setFlag;

            }
            catch (Exception ex)
            {
                // Any exception, such as a null dataLayer2B, is appended to message and reported
                // as false rather than propagated.
                kAttributor2Layer.message += ex.ToString();

                return false;
            }
        }
        public bool setArray(int[] imageArray1,int ImageW1, int ImageH1)
        {
            return kAttributor2Layer.setArray(imageArray1, ImageW1, ImageH1);
        }
        /// <summary>
        /// Passes the caller's mode through unchanged, unlike the overloads with explicit ranges,
        /// which replace it with 1.
        /// </summary>
        public int[] getKAttributes2(int binary0_gray1)
        {
            return kAttributor2Layer.getKAttributes2(binary0_gray1);
        }
        public int getNumberOfAttributes()
        {
            // Returns -1 as a sentinel when no KAttributor object is present; otherwise it returns
            // that object's own count.
            if (kAttributor2Layer.kAttributor == null) return -1;
            return kAttributor2Layer.kAttributor.getN();
        }



        /// <summary>
        /// Takes a start, end and stride in X and in Y for each of four groups labelled 11, 12, 21
        /// and 22, and forwards all 24 values in that order.
        /// </summary>
        public int[] getKAttributes2(int binary0_gray1,
            int myStartX11,
            int myEndX11,
            int myStrideX11,
            int myStartY11,
            int myEndY11,
            int myStrideY11,

            int myStartX12,
            int myEndX12,
            int myStrideX12,
            int myStartY12,
            int myEndY12,
            int myStrideY12,

            int myStartX21,
            int myEndX21,
            int myStrideX21,
            int myStartY21,
            int myEndY21,
            int myStrideY21,


            int myStartX22,
            int myEndX22,
            int myStrideX22,
            int myStartY22,
            int myEndY22,
            int myStrideY22)
        {
            // The caller's binary0_gray1 is overwritten, so this overload always forwards 1,
            // whatever value it was given.
            binary0_gray1 = 1;
            return kAttributor2Layer.getKAttributes2(binary0_gray1,
             myStartX11,
                        myEndX11,
                        myStrideX11,
                        myStartY11,
                        myEndY11,
                        myStrideY11,


                        myStartX12,
                        myEndX12,
                        myStrideX12,
                        myStartY12,
                        myEndY12,
                        myStrideY12,


                        myStartX21,
                        myEndX21,
                        myStrideX21,
                        myStartY21,
                        myEndY21,
                        myStrideY21,


                        myStartX22,
                        myEndX22,
                        myStrideX22,
                        myStartY22,
                        myEndY22,
                        myStrideY22);
        }

        /// <summary>
        /// Unpacks the 24 range values from myData2B and delegates to the explicit-range overload.
        /// No try/catch surrounds this, so a null myData2B throws NullReferenceException to the
        /// caller.
        /// </summary>
        public int[] getKAttributes2(int binary0_gray1,
           DataLayer2B myData2B)

        {
            binary0_gray1 = 1;
            return getKAttributes2(binary0_gray1,
             myData2B.myStartX11,
                        myData2B.myEndX11,
                        myData2B.myStrideX11,
                        myData2B.myStartY11,
                        myData2B.myEndY11,
                        myData2B.myStrideY11,


                        myData2B.myStartX12,
                        myData2B.myEndX12,
                        myData2B.myStrideX12,
                        myData2B.myStartY12,
                        myData2B.myEndY12,
                        myData2B.myStrideY12,


                        myData2B.myStartX21,
                        myData2B.myEndX21,
                        myData2B.myStrideX21,
                        myData2B.myStartY21,
                        myData2B.myEndY21,
                        myData2B.myStrideY21,


                        myData2B.myStartX22,
                        myData2B.myEndX22,
                        myData2B.myStrideX22,
                        myData2B.myStartY22,
                        myData2B.myEndY22,
                        myData2B.myStrideY22);
        }

        /// <summary>
        /// True only after the four-folder setup, setSegment1 and setFeature2 have all succeeded on
        /// this instance; no method here resets the flags to false.
        /// </summary>
        public bool isFeatureLoaded()
        {
            return kAttributor2Layer.loadFile1 && kAttributor2Layer.loadFile2 && kAttributor2Layer.loadFile3;
        }

    };

    /// <summary>
    /// Holds the state shared by the layer: the last accepted image and its size, the optional
    /// helper, the two worker objects, the three setup flags and the status text.
    /// </summary>
    internal class KAttributor2LayerData
    {

        internal int[] imageArray;
        internal int ImageW;
        internal int ImageH;

        internal Peldador.TransApplet80.Helper80.Helper80 h80 = null;
        internal KAttributorLayer2 kAttributorLayer2 = new KAttributorLayer2();

        /// <summary>
        /// Set in turn by the four-folder setFeatureEngineeringFolder1, setSegment1 and
        /// setFeature2.
        /// </summary>
        internal bool loadFile1 = false;
        internal bool loadFile2 = false;
        internal bool loadFile3 = false;
        internal KAttributor kAttributor = new KAttributor();
        internal String message = "";
        internal String featureEngineeringFolder2 = "";
    }

    /// <summary>
    /// Adds no members; KAttributor2Layer inherits all the data fields through it.
    /// </summary>
    internal class KAttributor2LayerLow : KAttributor2LayerData { }

    internal class KAttributor2Layer : KAttributor2LayerLow
    {

        /// <summary>
        /// Intermediate output of kAttributorLayer2.getKAttributes, kept between calls and passed
        /// as input to kAttributor.
        /// </summary>
        int[] myMaxAttributes = null;
        int[] myAttribute = null;
       
      


        /// <summary>
        /// Sends progress text to the helper when one is set, and otherwise drops it.
        /// </summary>
        internal void AppendText(String s)
        {
            if (h80== null) return;
            h80.appendText(s);

        }
        /// <summary>
        /// Checks that the folder exists before handing it to kAttributorLayer2. A missing folder
        /// replaces message, while the success lines are appended to it.
        /// </summary>
        internal bool setFeatureEngineeringFolder1(String sFolder)
        {
            try
            {
                if (Directory.Exists(sFolder) == false)
                {
                    message = sFolder + " does not exit!" + "\n";
                    AppendText(sFolder + " does not exit!" + "\n");
                    return false;
                }
                AppendText(sFolder + "  exit!" + "\n");
                message += sFolder + "  exit!" + "\n";
                bool flag1;
                flag1 = kAttributorLayer2.setFeatureEngineeringFolder(sFolder);
                if (flag1 == false)
                {
                    message += "Error : " + kAttributorLayer2.getMessage();

                    AppendText("Error : " + kAttributorLayer2.getMessage());
                    return false;
                }

                AppendText("Set Folder OK!"+"\n");
                message += "Set Folder OK!" + "\n";
                return true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                AppendText(ex.ToString());
                return false;

            }


        }
        /// <summary>
        /// Checks the four folders in order and stops at the first missing one, so message names
        /// only that folder. Only when all four exist are they passed to kAttributorLayer2, and
        /// only its success sets loadFile1.
        /// </summary>
        internal bool setFeatureEngineeringFolder1(String sFolder1, string sFolder2, string sFolder3, string sFolder4)
        {
            try
            {
                if (Directory.Exists(sFolder1) == false)
                {
                    message = sFolder1 + " does not exit!" + "\n";
                    AppendText(sFolder1 + " does not exit!" + "\n");
                    return false;
                }
                if (Directory.Exists(sFolder2) == false)
                {
                    message = sFolder2 + " does not exit!" + "\n";
                    AppendText(sFolder2 + " does not exit!" + "\n");
                    return false;
                }
                if (Directory.Exists(sFolder3) == false)
                {
                    message = sFolder3 + " does not exit!" + "\n";
                    AppendText(sFolder3 + " does not exit!" + "\n");
                    return false;
                }
                if (Directory.Exists(sFolder4) == false)
                {
                    message = sFolder4 + " does not exit!" + "\n";
                    AppendText(sFolder4 + " does not exit!" + "\n");
                    return false;
                }
                bool flag1;
                flag1 = kAttributorLayer2.setFeatureEngineeringFolder(sFolder1, sFolder2, sFolder3, sFolder4);
                if (flag1 == false)
                {
                    message += "Error : " + kAttributorLayer2.getMessage();

                    AppendText("Error : " + kAttributorLayer2.getMessage());
                    return false;
                }

                AppendText("Set Folder OK!" + "\n");
                message += "Set Folder OK!" + "\n";
                loadFile1 = true;
                return true;
            }
            catch (Exception ex)
            {
                // An exception from any step replaces message with its text, dropping the lines
                // appended earlier.
                message = ex.ToString();
                AppendText(ex.ToString());
                return false;

            }


        }
        /// <summary>
        /// Has no try/catch, so an exception from kAttributorLayer2.setSegment reaches the caller;
        /// SetLayerParameters is one caller that catches it. A failure replaces message, while
        /// success appends to it and sets loadFile2.
        /// </summary>
        internal bool setSegment1(int segmentX1,
                                  int segmentY1,
                                  int startX1,
                                  int endX1,
                                  int strideX1,
                                  int startY1,
                                  int endY1,
                                  int strideY1)
        {
            bool flag = kAttributorLayer2.setSegment(segmentX1, segmentY1, startX1, endX1, strideX1, startY1, endY1, strideY1);
            if (flag == false)
            {
                message = "Error : " + kAttributorLayer2.getMessage();

                AppendText("Error : " + kAttributorLayer2.getMessage());
                return false;
            }
            message += "Set rectangle list OK!" + "\n";
            AppendText("Set rectangle list OK!" + "\n");
            loadFile2 = true;
            return true;
        }

        /// <summary>
        /// Counts consecutive feature files f0.txt, f1.txt and so on, stopping at the first missing
        /// index; a folder with f0, f1, f2 and f4 gives 3. A missing folder returns false without
        /// touching message.
        /// </summary>
        internal bool setFeatureEngineeringFolder2(String sFolder1)
        {
            if (Directory.Exists(sFolder1) == false) return false;
            int numberOfAttributes = 0;
            String s;
            // sFolder1 is concatenated directly with "f", so it is given a trailing path separator
            // when it has none; "C:\\km" then looks for "C:\\km\\f0.txt".
            if (!sFolder1.EndsWith("\\") && !sFolder1.EndsWith("/")) sFolder1 += Path.DirectorySeparatorChar;
            s = sFolder1 + "f" + (numberOfAttributes) + ".txt";
            while (File.Exists(s))
            {
                numberOfAttributes++;

                s = sFolder1 + "f" + (numberOfAttributes) + ".txt";
            }
           
            // Replaces earlier message text; setFeature2 then appends its own lines to it.
            message =  "Folder contains " + numberOfAttributes + " features." + "\n";
            // An empty folder fails here, with message reporting 0 features, before kAttributor is
            // touched.
            if (numberOfAttributes == 0) return false;
            return setFeature2(numberOfAttributes, sFolder1);
        }



        /// <summary>
        /// Gives kAttributor the count and then the folder, stopping at the first refusal and
        /// appending kAttributor's message. It is public, so a caller can supply any count directly
        /// and skip the file scan.
        /// </summary>
        public bool setFeature2(int numberOfAttributes, string  kMeansFolder)
        {
            try
            {
                bool flag = kAttributor.setN(numberOfAttributes);
                if (flag == false)
                {
                    message += kAttributor.getMessage();
                    return false;
                }

                flag = kAttributor.setInputFolder(kMeansFolder);
                if (flag == false)
                {
                    message += kAttributor.getMessage();
                    return false;
                }
              
                loadFile3 = true;
                // Only after both calls succeed is loadFile3 set and the count plus the feature W
                // and H that kAttributor reports written into message.
                message = message + "number of Attributes = " + kAttributor.getN() + "\nW = " + kAttributor.getFeatureW() + "\n H = " + kAttributor.getFeatureH() + "\n";
                return true;
            }
            catch (Exception ex)
            {
                message += ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// The image fields are updated only after kAttributorLayer2 accepts the array. A rejection
        /// is reported through AppendText alone, so message is unchanged.
        /// </summary>
        internal bool setArray(int[] imageArray1, int ImageW1, int ImageH1)
        {
            bool flag = kAttributorLayer2.setArray(imageArray1, ImageW1, ImageH1);
            if (flag == false)
            {
                AppendText("Error : " + kAttributorLayer2.getMessage());
                return false;
            }

            AppendText("Set image array  OK!" + "\n");
            // Keeps the same array object the caller passed, not a copy of it.
            imageArray = imageArray1;
            ImageW = ImageW1;
            ImageH = ImageH1;
            return true;
        }
        /// <summary>
        /// Two stages: kAttributorLayer2 turns the image into myMaxAttributes, then kAttributor
        /// maps that array to the returned attributes. If either stage returns null, the result is
        /// null and message is replaced by that stage's text.
        /// </summary>
        internal int[] getKAttributes2(int binary0_gray1)
        {
            // Cleared first so that, if the call throws, the field does not keep the previous
            // call's array.
            myMaxAttributes = null;
            myMaxAttributes = kAttributorLayer2.getKAttributes(binary0_gray1);
            if (myMaxAttributes == null)
            {
                message = kAttributorLayer2.getMessage() + "\n";
                AppendText(kAttributorLayer2.getMessage() + "\n");
                
                return null;

            }
            // Even on success message is replaced with kAttributorLayer2's text, dropping the
            // earlier setup lines.
            message = kAttributorLayer2.getMessage() + "\n";
            AppendText(kAttributorLayer2.getMessage() + "\n");



            myAttribute = null;
            // The second stage runs only on a non-null intermediate array, so kAttributor never
            // receives null from this path.
            myAttribute = kAttributor.getKAttributes(myMaxAttributes);
            if (myAttribute == null)
            {
                message = "Error: " + kAttributor.getMessage();
                AppendText("Error: " + kAttributor.getMessage());
                return null;


            }
            
            // The returned array is the same object stored in myAttribute, so the next call
            // replaces the field but not arrays already handed out.
            return myAttribute;

        }
      



        /// <summary>
        /// Same two-stage flow as the one-argument form, except that the first stage receives the
        /// explicit ranges for groups 11, 12, 21 and 22.
        /// </summary>
        internal int[] getKAttributes2(int binary0_gray1,
            int myStartX11,
            int myEndX11,
            int myStrideX11,
            int myStartY11,
            int myEndY11,
            int myStrideY11,

            int myStartX12,
            int myEndX12,
            int myStrideX12,
            int myStartY12,
            int myEndY12,
            int myStrideY12,

            int myStartX21,
            int myEndX21,
            int myStrideX21,
            int myStartY21,
            int myEndY21,
            int myStrideY21,


            int myStartX22,
            int myEndX22,
            int myStrideX22,
            int myStartY22,
            int myEndY22,
            int myStrideY22)
        {
            myMaxAttributes = null;
            myMaxAttributes = kAttributorLayer2.getKAttributes(binary0_gray1,
             myStartX11,
                        myEndX11,
                        myStrideX11,
                        myStartY11,
                        myEndY11,
                        myStrideY11,


                        myStartX12,
                        myEndX12,
                        myStrideX12,
                        myStartY12,
                        myEndY12,
                        myStrideY12,


                        myStartX21,
                        myEndX21,
                        myStrideX21,
                        myStartY21,
                        myEndY21,
                        myStrideY21,


                        myStartX22,
                        myEndX22,
                        myStrideX22,
                        myStartY22,
                        myEndY22,
                        myStrideY22);
            if (myMaxAttributes == null)
            {
                message = kAttributorLayer2.getMessage() + "\n";
                AppendText(kAttributorLayer2.getMessage() + "\n");

                return null;

            }
            message = kAttributorLayer2.getMessage() + "\n";
            AppendText(kAttributorLayer2.getMessage() + "\n");



            myAttribute = null;
            myAttribute = kAttributor.getKAttributes(myMaxAttributes);
            if (myAttribute == null)
            {
                message = "Error: " + kAttributor.getMessage();
                AppendText("Error: " + kAttributor.getMessage());
                return null;


            }
            
            return myAttribute;

        }
       

    }
    /// <summary>
    /// Covers only the single-folder setup, the segment, the second folder, the image and the three
    /// getKAttributes2 forms. setH, getMessage, SetLayerParameters, the four-folder setup,
    /// getNumberOfAttributes and isFeatureLoaded can be reached only through KAttributor2 itself.
    /// </summary>
    public interface I_KAttributor2
    {
        bool setFeatureEngineeringFolder1(string sFolder1);
        bool setSegment1(int segmentX1,
                                  int segmentY1,
                                  int startX1,
                                  int endX1,
                                  int strideX1,
                                  int startY1,
                                  int endY1,
                                  int strideY1);
        bool setFeatureEngineeringFolder2(string sFolder2);
        bool setArray(int[] imageArray1, int ImageW1, int ImageH1);
        int[] getKAttributes2(int binary0_gray1);
        int[] getKAttributes2(int binary0_gray1,
            int myStartX11,
            int myEndX11,
            int myStrideX11,
            int myStartY11,
            int myEndY11,
            int myStrideY11,

            int myStartX12,
            int myEndX12,
            int myStrideX12,
            int myStartY12,
            int myEndY12,
            int myStrideY12,

            int myStartX21,
            int myEndX21,
            int myStrideX21,
            int myStartY21,
            int myEndY21,
            int myStrideY21,


            int myStartX22,
            int myEndX22,
            int myStrideX22,
            int myStartY22,
            int myEndY22,
            int myStrideY22);

        int[] getKAttributes2(int binary0_gray1,
           DataLayer2B myData2B);
    };

}
