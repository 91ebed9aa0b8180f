/*
 * Computes a feature vector for an image by running a level-2 attributor over four overlapping 2x2
 * windows of a 3x3 grid of folders and segment ranges, then joining the four results. A caller
 * first hands over the grid with setLayerParameters and an image with setArray. getKAttributes3 or
 * getKAttributes3_new then takes each window in turn: it loads that window's folders into the
 * shared kAttributorL2, copies the window's ranges into dataLayer2B, and computes. The four
 * partial vectors are kept in fields and concatenated in window order. The folder methods repeat
 * this per image over a set, returning null at the first failure, while status and error text
 * collect in message.
 */
using System;
using Peldador.TransApplet80.Helper80;
namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// Wraps one KAttributor2 and drives it window by window; every public setter reports its
    /// outcome through the bool result and message.
    /// </summary>
    public class KAttributorLayer3
    {
        /// <summary>
        /// Latest status or error text; some methods replace it and others append to it, so its
        /// content depends on the last calls made.
        /// </summary>
        private string message = "";
        /// <summary>
        /// Does the work for one window; setData reloads its folders each time, so its settings
        /// after a call reflect the last window loaded.
        /// </summary>
        private KAttributor2 kAttributorL2 = new KAttributor2();
        /// <summary>
        /// Grid of folder and range sets indexed 11 to 33, plus middle folders m11 to m22;
        /// setLayerParameters replaces it and setData reads it.
        /// </summary>
        private DataLayer2C_3x3 dataLayer2C = new DataLayer2C_3x3();
        /// <summary>
        /// The 2x2 set of ranges passed to getKAttributes2, rewritten in slots 11, 12, 21 and 22 by
        /// every setData call.
        /// </summary>
        private DataLayer2B dataLayer2B = new DataLayer2B();
        /// <summary>
        /// Results of the four windows, kept after a call; the join functions read them in the
        /// order 11, 12, 21, 22.
        /// </summary>
        internal int[] attribute11 = null;
        internal int[] attribute12 = null;
        internal int[] attribute21 = null;
        internal int[] attribute22 = null;
        /// <summary>
        /// Last joined vector; each join allocates a new array, so a vector returned earlier is not
        /// overwritten by a later call.
        /// </summary>
        internal int[] attributeTotal = null;
        private int[] myMaxAttributes = null;
        /// <summary>
        /// Width and height passed to setArray by the folder methods.
        /// </summary>
        private int imageW = 100;
        private int imageH = 100;
        /// <summary>
        /// Result of the last folder call; each call allocates a new outer array before filling it.
        /// </summary>
        private int[][] tmpFolderAttributes = null;

        public String getMessage()
        {
            return message;
        }
        /// <summary>
        /// Checks the four folders in order and reports only the first missing one. Only when all
        /// exist does it hand them to kAttributorL2, whose own message replaces this one on
        /// failure. Any exception becomes the message and a false result.
        /// </summary>
        public bool setFeatureEngineeringFolder1(string sFolder1, string sFolder2, string sFolder3, string sFolder4)
        {
            try
            {
                bool b = false;
                if (!System.IO.Directory.Exists(sFolder1))
                {
                    message = sFolder1 + " does not exit!\n";
                    return false;
                }

                if (!System.IO.Directory.Exists(sFolder2))
                {
                    message = sFolder2 + " does not exit!\n";
                    return false;
                }

                if (!System.IO.Directory.Exists(sFolder3))
                {
                    message = sFolder3 + " does not exit!\n";
                    return false;
                }

                if (!System.IO.Directory.Exists(sFolder4))
                {
                    message = sFolder4 + " does not exit!\n";
                    return false;
                }

                b = kAttributorL2.setFeatureEngineeringFolder1(sFolder1, sFolder2, sFolder3, sFolder4);

                if (!b)
                {
                    message = kAttributorL2.getMessage();
                    return false;
                }

                message = "set Folder 1 OK!\n";
                return true;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Passes the middle folder to kAttributorL2 and also fails when that call succeeds yet
        /// reports zero attributes, so a window with no level-2 features stops the computation.
        /// </summary>
        public bool setFeatureEngineeringFolder2(string sFolder)
        {
            try
            {
                bool b = kAttributorL2.setFeatureEngineeringFolder2(sFolder);
                if (!b)
                {
                    message = kAttributorL2.getMessage();
                    return false;
                }
                if (kAttributorL2.getNumberOfAttributes() == 0)
                {
                    message = "Error: Level 2 features are not computed , " + kAttributorL2.getMessage();
                    return false;
                }
                message = "set Folder 2 OK!\n" + kAttributorL2.getMessage();
                return true;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Delegates straight through; unlike the other setters it leaves message untouched.
        /// </summary>
        public bool setSegment1(int segmentX1, int segmentY1, int startX1, int endX1, int strideX1, int startY1, int endY1, int strideY1)
        {
            return kAttributorL2.setSegment1(segmentX1, segmentY1, startX1, endX1, strideX1, startY1, endY1, strideY1);
        }

        /// <summary>
        /// Loads the image that the next getKAttributes3 call reads; the folder methods call it
        /// once per image, right before computing.
        /// </summary>
        public bool setArray(int[] imageArray1, int ImageW1, int ImageH1)
        {
            try
            {
                bool b = kAttributorL2.setArray(imageArray1, ImageW1, ImageH1);
                if (!b)
                {
                    message = "Error : " + kAttributorL2.getMessage();
                    return false;
                }
                message = "2. set image array  OK!\n";
                return true;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return false;
            }
        }

     
        /// <summary>
        /// Stores the grid that setData later reads, and sets kAttributorL2's segment size from
        /// mySegmentW and mySegmentH with the ranges of cell 11. It must precede getKAttributes3 so
        /// the windows come from the caller's grid. A failure appends to message rather than
        /// replacing it.
        /// </summary>
        public bool setLayerParameters(DataLayer2C_3x3 dataLayer2C1)
        {
            try
            {
                dataLayer2C = dataLayer2C1;

                // Only cell 11's ranges reach setSegment1 here; every window's ranges travel to
                // kAttributorL2 through dataLayer2B at compute time.
                bool b = kAttributorL2.setSegment1(dataLayer2C.mySegmentW, dataLayer2C.mySegmentH, dataLayer2C.myStartX11, dataLayer2C.myEndX11, dataLayer2C.myStrideX11, dataLayer2C.myStartY11, dataLayer2C.myEndY11, dataLayer2C.myStrideY11);
                if (!b)
                {
                    message += "Setting segment width and height fails!\n";
                    return false;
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
        /// Selects one of four overlapping 2x2 windows of the grid. 1 takes cells 11, 12, 21, 22; 2
        /// takes 12, 13, 22, 23; 3 takes 21, 22, 31, 32; 4 takes 22, 23, 32, 33, each with middle
        /// folder m11, m12, m21 or m22. It loads the window's folders, then copies each cell's X
        /// and Y start, end and stride into dataLayer2B slots 11, 12, 21, 22.
        /// </summary>
        private bool setData(int i)
        {
            bool b = false;
            if (i == 1)
            {
                // The folder setters set message themselves, so the text appended here follows
                // their own status lines.
                b = setFeatureEngineeringFolder1(dataLayer2C.sFolderl11, dataLayer2C.sFolderl12, dataLayer2C.sFolderl21, dataLayer2C.sFolderl22);
                if (!b) return false;
                message += "set Folder 1 OK!\n";

                b = setFeatureEngineeringFolder2(dataLayer2C.sFolderm11);
                if (!b) return false;
                message += "set Folder 2 OK!\n";
                // Window 1 maps grid cells 11, 12, 21 and 22 to the same-numbered slots.
                dataLayer2B.myStartX11 = dataLayer2C.myStartX11;
                dataLayer2B.myEndX11 = dataLayer2C.myEndX11;
                dataLayer2B.myStrideX11 = dataLayer2C.myStrideX11;
                dataLayer2B.myStartY11 = dataLayer2C.myStartY11;
                dataLayer2B.myEndY11 = dataLayer2C.myEndY11;
                dataLayer2B.myStrideY11 = dataLayer2C.myStrideY11;

                dataLayer2B.myStartX12 = dataLayer2C.myStartX12;
                dataLayer2B.myEndX12 = dataLayer2C.myEndX12;
                dataLayer2B.myStrideX12 = dataLayer2C.myStrideX12;
                dataLayer2B.myStartY12 = dataLayer2C.myStartY12;
                dataLayer2B.myEndY12 = dataLayer2C.myEndY12;
                dataLayer2B.myStrideY12 = dataLayer2C.myStrideY12;

                dataLayer2B.myStartX21 = dataLayer2C.myStartX21;
                dataLayer2B.myEndX21 = dataLayer2C.myEndX21;
                dataLayer2B.myStrideX21 = dataLayer2C.myStrideX21;
                dataLayer2B.myStartY21 = dataLayer2C.myStartY21;
                dataLayer2B.myEndY21 = dataLayer2C.myEndY21;
                dataLayer2B.myStrideY21 = dataLayer2C.myStrideY21;

                dataLayer2B.myStartX22 = dataLayer2C.myStartX22;
                dataLayer2B.myEndX22 = dataLayer2C.myEndX22;
                dataLayer2B.myStrideX22 = dataLayer2C.myStrideX22;
                dataLayer2B.myStartY22 = dataLayer2C.myStartY22;
                dataLayer2B.myEndY22 = dataLayer2C.myEndY22;
                dataLayer2B.myStrideY22 = dataLayer2C.myStrideY22;

                return true;
            }
            else if (i == 2)
            {
                b = setFeatureEngineeringFolder1(dataLayer2C.sFolderl12, dataLayer2C.sFolderl13, dataLayer2C.sFolderl22, dataLayer2C.sFolderl23);
                if (!b) return false;
                message += "set Folder 1 OK!\n";

                b = setFeatureEngineeringFolder2(dataLayer2C.sFolderm12);
                if (!b) return false;
                message += "set Folder 2 OK!\n";

                // Window 2 shifts one column: cell 12 fills slot 11, 13 fills 12, 22 fills 21 and
                // 23 fills 22.
                dataLayer2B.myStartX11 = dataLayer2C.myStartX12;
                dataLayer2B.myEndX11 = dataLayer2C.myEndX12;
                dataLayer2B.myStrideX11 = dataLayer2C.myStrideX12;
                dataLayer2B.myStartY11 = dataLayer2C.myStartY12;
                dataLayer2B.myEndY11 = dataLayer2C.myEndY12;
                dataLayer2B.myStrideY11 = dataLayer2C.myStrideY12;

                dataLayer2B.myStartX12 = dataLayer2C.myStartX13;
                dataLayer2B.myEndX12 = dataLayer2C.myEndX13;
                dataLayer2B.myStrideX12 = dataLayer2C.myStrideX13;
                dataLayer2B.myStartY12 = dataLayer2C.myStartY13;
                dataLayer2B.myEndY12 = dataLayer2C.myEndY13;
                dataLayer2B.myStrideY12 = dataLayer2C.myStrideY13;

                dataLayer2B.myStartX21 = dataLayer2C.myStartX22;
                dataLayer2B.myEndX21 = dataLayer2C.myEndX22;
                dataLayer2B.myStrideX21 = dataLayer2C.myStrideX22;
                dataLayer2B.myStartY21 = dataLayer2C.myStartY22;
                dataLayer2B.myEndY21 = dataLayer2C.myEndY22;
                dataLayer2B.myStrideY21 = dataLayer2C.myStrideY22;

                dataLayer2B.myStartX22 = dataLayer2C.myStartX23;
                dataLayer2B.myEndX22 = dataLayer2C.myEndX23;
                dataLayer2B.myStrideX22 = dataLayer2C.myStrideX23;
                dataLayer2B.myStartY22 = dataLayer2C.myStartY23;
                dataLayer2B.myEndY22 = dataLayer2C.myEndY23;
                dataLayer2B.myStrideY22 = dataLayer2C.myStrideY23;

                return true;
            }
            else if (i == 3)
            {
                b = setFeatureEngineeringFolder1(dataLayer2C.sFolderl21, dataLayer2C.sFolderl22, dataLayer2C.sFolderl31, dataLayer2C.sFolderl32);
                if (!b) return false;
                message += "set Folder 1 OK!\n";

                b = setFeatureEngineeringFolder2(dataLayer2C.sFolderm21);
                if (!b) return false;
                message += "set Folder 2 OK!\n";
                // Window 3 shifts one row: cell 21 fills slot 11, 22 fills 12, 31 fills 21 and 32
                // fills 22.
                dataLayer2B.myStartX11 = dataLayer2C.myStartX21;
                dataLayer2B.myEndX11 = dataLayer2C.myEndX21;
                dataLayer2B.myStrideX11 = dataLayer2C.myStrideX21;
                dataLayer2B.myStartY11 = dataLayer2C.myStartY21;
                dataLayer2B.myEndY11 = dataLayer2C.myEndY21;
                dataLayer2B.myStrideY11 = dataLayer2C.myStrideY21;

                dataLayer2B.myStartX12 = dataLayer2C.myStartX22;
                dataLayer2B.myEndX12 = dataLayer2C.myEndX22;
                dataLayer2B.myStrideX12 = dataLayer2C.myStrideX22;
                dataLayer2B.myStartY12 = dataLayer2C.myStartY22;
                dataLayer2B.myEndY12 = dataLayer2C.myEndY22;
                dataLayer2B.myStrideY12 = dataLayer2C.myStrideY22;

                dataLayer2B.myStartX21 = dataLayer2C.myStartX31;
                dataLayer2B.myEndX21 = dataLayer2C.myEndX31;
                dataLayer2B.myStrideX21 = dataLayer2C.myStrideX31;
                dataLayer2B.myStartY21 = dataLayer2C.myStartY31;
                dataLayer2B.myEndY21 = dataLayer2C.myEndY31;
                dataLayer2B.myStrideY21 = dataLayer2C.myStrideY31;

                dataLayer2B.myStartX22 = dataLayer2C.myStartX32;
                dataLayer2B.myEndX22 = dataLayer2C.myEndX32;
                dataLayer2B.myStrideX22 = dataLayer2C.myStrideX32;
                dataLayer2B.myStartY22 = dataLayer2C.myStartY32;
                dataLayer2B.myEndY22 = dataLayer2C.myEndY32;
                dataLayer2B.myStrideY22 = dataLayer2C.myStrideY32;

                return true;
            }
            else if (i == 4)
            {
                b = setFeatureEngineeringFolder1(dataLayer2C.sFolderl22, dataLayer2C.sFolderl23, dataLayer2C.sFolderl32, dataLayer2C.sFolderl33);
                if (!b) return false;
                message += "set Folder 1 OK!\n";

                b = setFeatureEngineeringFolder2(dataLayer2C.sFolderm22);
                if (!b) return false;
                message += "set Folder 2 OK!\n";
                // Window 4 shifts both ways: cells 22, 23, 32 and 33 fill slots 11, 12, 21 and 22.
                dataLayer2B.myStartX11 = dataLayer2C.myStartX22;
                dataLayer2B.myEndX11 = dataLayer2C.myEndX22;
                dataLayer2B.myStrideX11 = dataLayer2C.myStrideX22;
                dataLayer2B.myStartY11 = dataLayer2C.myStartY22;
                dataLayer2B.myEndY11 = dataLayer2C.myEndY22;
                dataLayer2B.myStrideY11 = dataLayer2C.myStrideY22;

                dataLayer2B.myStartX12 = dataLayer2C.myStartX23;
                dataLayer2B.myEndX12 = dataLayer2C.myEndX23;
                dataLayer2B.myStrideX12 = dataLayer2C.myStrideX23;
                dataLayer2B.myStartY12 = dataLayer2C.myStartY23;
                dataLayer2B.myEndY12 = dataLayer2C.myEndY23;
                dataLayer2B.myStrideY12 = dataLayer2C.myStrideY23;

                dataLayer2B.myStartX21 = dataLayer2C.myStartX32;
                dataLayer2B.myEndX21 = dataLayer2C.myEndX32;
                dataLayer2B.myStrideX21 = dataLayer2C.myStrideX32;
                dataLayer2B.myStartY21 = dataLayer2C.myStartY32;
                dataLayer2B.myEndY21 = dataLayer2C.myEndY32;
                dataLayer2B.myStrideY21 = dataLayer2C.myStrideY32;

                dataLayer2B.myStartX22 = dataLayer2C.myStartX33;
                dataLayer2B.myEndX22 = dataLayer2C.myEndX33;
                dataLayer2B.myStrideX22 = dataLayer2C.myStrideX33;
                dataLayer2B.myStartY22 = dataLayer2C.myStartY33;
                dataLayer2B.myEndY22 = dataLayer2C.myEndY33;
                dataLayer2B.myStrideY22 = dataLayer2C.myStrideY33;

                return true;
            }
            // Any i other than 1 to 4 reaches here without loading folders or touching
            // dataLayer2B.
            return false;
        }
        /// <summary>
        /// Runs windows 1 to 4 in order, each setData followed by getKAttributes2 on the refreshed
        /// dataLayer2B, then joins the four results. The first failure returns null and leaves the
        /// later attribute fields holding values from an earlier run.
        /// </summary>
        public int[] getKAttributes3(int binary0_gray1)
        {
            // The mode argument is replaced by 1, so every call computes with 1 whatever the
            // caller passes.
            binary0_gray1 = 1;
            
            bool b = setData(1);
            if (!b) return null;

            attribute11 = null;
            // getKAttributes2 reads the dataLayer2B just filled by setData(1), so the two calls
            // must stay paired in this order.
            attribute11 = kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
            if (attribute11 == null)
            {
                message += " Computation 11 fails!\n" + kAttributorL2.getMessage();
                return null;
            }
            b = setData(2);
            if (!b) return null;

            attribute12 = null;
            attribute12 = kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
            if (attribute12 == null)
            {
                message += " Computation 12   fails!\n" + kAttributorL2.getMessage();
                return null;
            }
            b = setData(3);
            if (!b) return null;

            attribute21 = null;
            attribute21 = kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
            if (attribute21 == null)
            {
                message += " Computation 21 fails!\n" + kAttributorL2.getMessage();
                return null;
            }
            b = setData(4);
            if (!b) return null;

            attribute22 = null;
            attribute22 = kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
            if (attribute22 == null)
            {
                message += " Computation 22 fails!\n" + kAttributorL2.getMessage();
                return null;
            }

            return getTotalArray();
        }
        /// <summary>
        /// Same sequence as getKAttributes3, but it computes with mode 0 whatever is passed and
        /// joins through getTotalArray_new.
        /// </summary>
        public int[] getKAttributes3_new(int binary0_gray1)
        {
            binary0_gray1 = 0;
            bool b = setData(1);
            if (!b) return null;

            attribute11 = null;
            attribute11 = kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
            if (attribute11 == null)
            {
                message += " Computation 11 fails!\n" + kAttributorL2.getMessage();
                return null;
            }
            b = setData(2);
            if (!b) return null;

            attribute12 = null;
            attribute12 = kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
            if (attribute12 == null)
            {
                message += " Computation 12   fails!\n" + kAttributorL2.getMessage();
                return null;
            }
            b = setData(3);
            if (!b) return null;

            attribute21 = null;
            attribute21 = kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
            if (attribute21 == null)
            {
                message += " Computation 21 fails!\n" + kAttributorL2.getMessage();
                return null;
            }
            b = setData(4);
            if (!b) return null;

            attribute22 = null;
            attribute22 = kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
            if (attribute22 == null)
            {
                message += " Computation 22 fails!\n" + kAttributorL2.getMessage();
                return null;
            }

            return getTotalArray_new();
        }


     
/// <summary>
/// Fills all four attribute fields, each after reloading window 1 through setData(1), so the joined
/// vector holds four results computed for that window with mode 1. Failure messages here carry the
/// class name and end with a newline.
/// </summary>
public int[] getKAttributes3_test(int binary0_gray1)
{


binary0_gray1 = 1;
bool b=setData(1);
if (!b) return null;

attribute11 = null;
attribute11=kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
if (attribute11 == null)
{
message += "KAttributorLayer3:\n Computation 11 fails:\n"+kAttributorL2.getMessage() +"\n";
return null;
}


b=setData(1);
if (!b) return null;

attribute12 = null;
attribute12=kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
if (attribute12 == null)
{
message += "KAttributorLayer3:\n Computation 12 fails:\n"+kAttributorL2.getMessage()+"\n";
return null;
}

b=setData(1);
if (!b) return null;

attribute21 = null;
attribute21=kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
if (attribute21 == null)
{
message += "KAttributorLayer3:\n Computation 21 fails:\n"+kAttributorL2.getMessage()+"\n";
return null;
}

b=setData(1);
if (!b) return null;

attribute22 = null;
attribute22=kAttributorL2.getKAttributes2(binary0_gray1, dataLayer2B);
if (attribute22 == null)
{
message += "KAttributorLayer3:\n Computation 22 fails:\n"+kAttributorL2.getMessage()+"\n";
return null;
}

return getTotalArray();
}
        /// <summary>
        /// Returns null if any of the four parts is missing; otherwise it copies them end to end in
        /// order 11, 12, 21, 22, with j as the running write index. For parts of lengths 5, 5, 4
        /// and 6 the result has 20 entries: part 12 at indices 5 to 9 and part 22 at 14 to 19.
        /// </summary>
        private int[] getTotalArray()
        {
            if (attribute11 == null) return null;
            if (attribute12 == null) return null;
            if (attribute21 == null) return null;
            if (attribute22 == null) return null;

            attributeTotal = null;
            attributeTotal = new int[attribute11.Length + attribute12.Length + attribute21.Length + attribute22.Length];
            int i, j;
            j = 0;

            for (i = 0; i < attribute11.Length; i++)
            {
                attributeTotal[j] = attribute11[i];
                j++;
            }

            for (i = 0; i < attribute12.Length; i++)
            {
                attributeTotal[j] = attribute12[i];
                j++;
            }

            for (i = 0; i < attribute21.Length; i++)
            {
                attributeTotal[j] = attribute21[i];
                j++;
            }

            for (i = 0; i < attribute22.Length; i++)
            {
                attributeTotal[j] = attribute22[i];
                j++;
            }
            return attributeTotal;

        }
        /// <summary>
        /// Builds the same concatenation as getTotalArray, in the same order; getKAttributes3_new
        /// joins through this one.
        /// </summary>
        private int[] getTotalArray_new()
        {
            if (attribute11 == null) return null;
            if (attribute12 == null) return null;
            if (attribute21 == null) return null;
            if (attribute22 == null) return null;

            attributeTotal = null;
            attributeTotal = new int[attribute11.Length + attribute12.Length + attribute21.Length + attribute22.Length];
            int i, j;
            j = 0;

            for (i = 0; i < attribute11.Length; i++)
            {
                attributeTotal[j] = attribute11[i];
                j++;
            }

            for (i = 0; i < attribute12.Length; i++)
            {
                attributeTotal[j] = attribute12[i];
                j++;
            }

            for (i = 0; i < attribute21.Length; i++)
            {
                attributeTotal[j] = attribute21[i];
                j++;
            }

            for (i = 0; i < attribute22.Length; i++)
            {
                attributeTotal[j] = attribute22[i];
                j++;
            }
            return attributeTotal;

        }
        /// <summary>
        /// Turns a set of images into one vector per image. Every entry is checked for null before
        /// any work starts, so a null entry returns null without computing anything. Every image is
        /// read at 100x100.
        /// </summary>
        public int[][] getKAttributeFolder(int[][] imageFolderArray, int binary0_gray1)
        {
            if (imageFolderArray == null) return null;
            int i;
            // An empty set passes both loops and returns an empty outer array, not null.
            int n = imageFolderArray.Length;
            tmpFolderAttributes = null;
            tmpFolderAttributes = new int[n][];

            for (i = 0; i < n; i++)
            {
                if (imageFolderArray[i] == null) return null;
            }

            for (i = 0; i < n; i++)
            {
                // An image that setArray rejects discards the whole set, like a failed vector.
                if (!setArray(imageFolderArray[i], imageW, imageH)) return null;
                // Each vector is a new array from getTotalArray, so rows stay independent even
                // though attributeTotal is reassigned per image.
                tmpFolderAttributes[i] = getKAttributes3(binary0_gray1);
                if (tmpFolderAttributes[i] == null) return null;
            }
            return tmpFolderAttributes;
        }
        /// <summary>
        /// Same as the overload above, but it also writes progress to h80. Its text is cleared
        /// before images 0, 10, 20 and so on, so at most ten "Image n" lines show at once. h80 is
        /// only used inside the loop, so it must be non-null only for a non-empty set.
        /// </summary>
        public int[][] getKAttributeFolder(int[][] imageFolderArray, Peldador.TransApplet80.Helper80.Helper80 h80,int binary0_gray1)
        {
            if (imageFolderArray == null) return null;
            int i;
            int n = imageFolderArray.Length;
            tmpFolderAttributes = null;
            tmpFolderAttributes = new int[n][];

            for (i = 0; i < n; i++)
            {
                if (imageFolderArray[i] == null) return null;
            }

            for (i = 0; i < n; i++)
            {
                if (i % 10 == 0) h80.setText("");
                h80.appendLine("Image " + i);
                // message holds the index only until setArray and the folder setters replace it
                // during this same iteration.
                message = "Image " + i;
                if (!setArray(imageFolderArray[i], imageW, imageH)) return null;
                tmpFolderAttributes[i] = getKAttributes3(binary0_gray1);
                if (tmpFolderAttributes[i] == null) return null;
            }
            return tmpFolderAttributes;
        }

        /// <summary>
        /// Same loop as the overload with h80, but each vector comes from getKAttributes3_new and
        /// is therefore computed with mode 0.
        /// </summary>
        public int[][] getKAttributeFolder_new(int[][] imageFolderArray, Peldador.TransApplet80.Helper80.Helper80 h80, int binary0_gray1)
        {
            if (imageFolderArray == null) return null;
            int i;
            int n = imageFolderArray.Length;
            tmpFolderAttributes = null;
            tmpFolderAttributes = new int[n][];

            for (i = 0; i < n; i++)
            {
                if (imageFolderArray[i] == null) return null;
            }

            for (i = 0; i < n; i++)
            {
                if (i % 10 == 0) h80.setText("");
                h80.appendLine("Image " + i);
                message = "Image " + i;
                if (!setArray(imageFolderArray[i], imageW, imageH)) return null;
                tmpFolderAttributes[i] = getKAttributes3_new(binary0_gray1);
                if (tmpFolderAttributes[i] == null) return null;
            }
            return tmpFolderAttributes;
        }


    }
    /// <summary>
    /// Its setFeatureEngineeringFolder1 takes one folder and its getKAttributes3 takes no mode,
    /// unlike the class's methods of the same names.
    /// </summary>
    public interface I_KAttributorLayer3
    {
        bool setFeatureEngineeringFolder1(string sFolder1);
        
        bool setSegment1(int segmentX1, int segmentY1, int startX1, int endX1, int strideX1, int startY1, int endY1, int strideY1);
        bool setFeatureEngineeringFolder2(string sFolder2);

        bool setArray(int[] imageArray1, int ImageW1, int ImageH1);
        int[] getKAttributes3();
    }
}
