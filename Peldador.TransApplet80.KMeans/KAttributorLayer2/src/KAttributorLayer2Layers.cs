/*
 * Builds one attribute vector per image by running the same extraction in four cells, each with
 * its own feature folder and sampling ranges, then joining the four results. For each cell, the
 * shared KAttributorLayer2Middle worker is pointed at the cell folder and handed the stored image.
 * It is then given a rectangle grid from the segment size and ranges, and asked for gray or binary
 * attributes. The _new path also turns every value into 0 or 1. Results stay in the attribute11 to
 * attribute22 fields, which getTotalArray concatenates, and the folder methods repeat the whole
 * run per image; any failure ends in null with the reason left in message.
 */
using System;
using System.IO;

using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// Adds no members of its own; the layer class builds on it.
    /// </summary>
    class KAttributorLayer2_LayerLow : KAttributorLayer2_LayerData
    {
        public KAttributorLayer2_LayerLow()
        {
        }

    } // End of class KAttributorLayer2_LayerLow


    /// <summary>
    /// The cell arrays and attributeTotal are overwritten by each extraction, so they describe only
    /// the most recent image.
    /// </summary>
    class KAttributorLayer2_Layer : KAttributorLayer2_LayerLow
    {
        internal int[] attribute11 = null;
        internal int[] attribute12 = null;
        internal int[] attribute21 = null;
        internal int[] attribute22 = null;
        internal int[] attributeTotal = null;

        /// <summary>
        /// Holds the cell result last returned by the worker.
        /// </summary>
        int[] myMaxAttributes = null;
        /// <summary>
        /// Result of the last folder run, one row per image.
        /// </summary>
        int[][] tmpFolderAttributes = null;

        /// <summary>
        /// Only a null array is rejected here. Width and height are stored as given, and every
        /// per-cell extraction later resends this stored image to the worker; the return value is
        /// the worker's own verdict.
        /// </summary>
        public bool setArray(int[] imageArray1, int ImageW1, int ImageH1)
        {
            if (imageArray1 == null)
            {
                status = false;
                return false;
            }

            imageArray = imageArray1;
            ImageW = ImageW1;
            ImageH = ImageH1;

            return kAttributorLayer2Middle.setArray(imageArray1, ImageW1, ImageH1);
        }

        /// <summary>
        /// Clears the log first, then runs the default-range extraction in gray mode.
        /// </summary>
        public int[] getKAttributesGray()
        {
            message = "";
            int binary0_gray1 = 1;
            return getKAttributes(binary0_gray1);
        }

        /// <summary>
        /// The cells run in the fixed order 11, 12, 21, 22, and the first null stops the run. When
        /// a cell fails, the cells after it still hold arrays from the previous image.
        /// </summary>
        public int[] getKAttributes(int binary0_gray1)
        {
            //
            //                 Cell Shapes
            //
            //          L11          |     L12
            //
            //  ---------------------|---------------------
            //
            //                       |
            //                       |
            //          L21          |     L22
            //                       |
            //
            //



            int segmentX1 = this.segmentX; // e.g., 50
            int segmentY1 = this.segmentY; // e.g., 50

            int myStartX1 = startX;
            int myEndX1 = endX;            // 5,20 for one segment
            int myStrideX1 = strideX;
            int myStartY1 = startY;
            int myEndY1 = endY;            // 5,20
            int myStrideY1 = strideY;
            attribute11 = null;
            // Cell 11 takes both ranges from setSegment, which with the defaults means 5..20 with
            // stride 2 on each axis.
            attribute11 = getKAttributes(binary0_gray1, sFolder1, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute11 == null) return null;

            myStartX1 = startX;
            myEndX1 = endX;        // 5,20
            myStrideX1 = strideX;
            // Cell 12 keeps the X range but fixes Y to literal bounds that follow neither
            // setSegment nor the segment size; only the stride still comes from the fields.
            myStartY1 = 35;
            myEndY1 = 50;        // rest of segment: 35-50
            myStrideY1 = strideY;
            attribute12 = null;
            attribute12 = getKAttributes(binary0_gray1, sFolder2, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute12 == null) return null;

            // Cell 21 mirrors that: X is fixed to the literal bounds, Y comes from setSegment.
            myStartX1 = 35;
            myEndX1 = 50;        // rest of segment: 35-50
            myStrideX1 = strideX;
            myStartY1 = startY;
            myEndY1 = endY;        // 5,20
            myStrideY1 = strideY;
            attribute21 = null;
            attribute21 = getKAttributes(binary0_gray1, sFolder3, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute21 == null) return null;

            // Cell 22 uses the literal bounds on both axes.
            myStartX1 = 35;
            myEndX1 = 50;        // rest of segment: 35-50
            myStrideX1 = strideX;
            myStartY1 = 35;
            myEndY1 = 50;        // rest of segment: 35-50
            myStrideY1 = strideY;
            attribute22 = null;
            attribute22 = getKAttributes(binary0_gray1, sFolder4, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute22 == null) return null;

            // Reached only when all four cells returned an array.
            return getTotalArray();
        }

        /// <summary>
        /// Same four-cell run, but every cell's start, end and stride on each axis come from the
        /// arguments, named by cell and axis; the segment size still comes from the fields.
        /// </summary>
        public int[] getKAttributes(int binary0_gray1,
                            int myStartX11, int myEndX11, int myStrideX11,
                            int myStartY11, int myEndY11, int myStrideY11,

                            int myStartX12, int myEndX12, int myStrideX12,
                            int myStartY12, int myEndY12, int myStrideY12,

                            int myStartX21, int myEndX21, int myStrideX21,
                            int myStartY21, int myEndY21, int myStrideY21,

                            int myStartX22, int myEndX22, int myStrideX22,
                            int myStartY22, int myEndY22, int myStrideY22
            )
        {
            //
            //                 Cell Shapes
            //
            //          L11          |     L12
            //
            //  ---------------------|---------------------
            //
            //                       |
            //                       |
            //          L21          |     L22
            //                       |
            //
            //



            int segmentX1 = this.segmentX; // e.g., 50
            int segmentY1 = this.segmentY; // e.g., 50

            int myStartX1 = myStartX11;
            int myEndX1 = myEndX11;            // 5,20 for one segment
            int myStrideX1 = myStrideX11;
            int myStartY1 = myStartY11;
            int myEndY1 = myEndY11;            // 5,20
            int myStrideY1 = myStrideY11;
            attribute11 = null;
            attribute11 = getKAttributes(binary0_gray1, sFolder1, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute11 == null) return null;

            myStartX1 = myStartX12;
            myEndX1 = myEndX12;        // 5,20
            myStrideX1 = myStrideX12;
            myStartY1 = myStartY12;
            myEndY1 = myEndY12;        // rest of segment: 35-50
            myStrideY1 = myStrideY12;
            attribute12 = null;
            attribute12 = getKAttributes(binary0_gray1, sFolder2, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute12 == null) return null;

            myStartX1 = myStartX21;
            myEndX1 = myEndX21;        // rest of segment: 35-50
            myStrideX1 = myStrideX21;
            myStartY1 = myStartY21;
            myEndY1 = myEndY21;        // 5,20
            myStrideY1 = myStrideY21;
            attribute21 = null;
            attribute21 = getKAttributes(binary0_gray1, sFolder3, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute21 == null) return null;

            myStartX1 = myStartX22;
            myEndX1 = myEndX22;        // rest of segment: 35-50
            myStrideX1 = myStrideX22;
            myStartY1 = myStartY22;
            myEndY1 = myEndY22;        // rest of segment: 35-50
            myStrideY1 = myStrideY22;
            attribute22 = null;
            attribute22 = getKAttributes(binary0_gray1, sFolder4, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute22 == null) return null;

            return getTotalArray();
        }

        //
        // New thresholding
        //
        public int[] getKAttributes_new(int binary0_gray1,
                            int myStartX11, int myEndX11, int myStrideX11,
                            int myStartY11, int myEndY11, int myStrideY11,

                            int myStartX12, int myEndX12, int myStrideX12,
                            int myStartY12, int myEndY12, int myStrideY12,

                            int myStartX21, int myEndX21, int myStrideX21,
                            int myStartY21, int myEndY21, int myStrideY21,

                            int myStartX22, int myEndX22, int myStrideX22,
                            int myStartY22, int myEndY22, int myStrideY22
            )
        {
            //
            //                 Cell Shapes
            //
            //          L11          |     L12
            //
            //  ---------------------|---------------------
            //
            //                       |
            //                       |
            //          L21          |     L22
            //                       |
            //
            //



            int segmentX1 = this.segmentX; // e.g., 50
            int segmentY1 = this.segmentY; // e.g., 50

            int myStartX1 = myStartX11;
            int myEndX1 = myEndX11;            // 5,20 for one segment
            int myStrideX1 = myStrideX11;
            int myStartY1 = myStartY11;
            int myEndY1 = myEndY11;            // 5,20
            int myStrideY1 = myStrideY11;
            attribute11 = null;
            // The _new worker thresholds each cell result before it is stored, so the concatenated
            // row holds only 0 and 1.
            attribute11 = getKAttributes_new(binary0_gray1, sFolder1, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute11 == null) return null;

            myStartX1 = myStartX12;
            myEndX1 = myEndX12;        // 5,20
            myStrideX1 = myStrideX12;
            myStartY1 = myStartY12;
            myEndY1 = myEndY12;        // rest of segment: 35-50
            myStrideY1 = myStrideY12;
            attribute12 = null;
            attribute12 = getKAttributes_new(binary0_gray1, sFolder2, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute12 == null) return null;

            myStartX1 = myStartX21;
            myEndX1 = myEndX21;        // rest of segment: 35-50
            myStrideX1 = myStrideX21;
            myStartY1 = myStartY21;
            myEndY1 = myEndY21;        // 5,20
            myStrideY1 = myStrideY21;
            attribute21 = null;
            attribute21 = getKAttributes_new(binary0_gray1, sFolder3, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute21 == null) return null;

            myStartX1 = myStartX22;
            myEndX1 = myEndX22;        // rest of segment: 35-50
            myStrideX1 = myStrideX22;
            myStartY1 = myStartY22;
            myEndY1 = myEndY22;        // rest of segment: 35-50
            myStrideY1 = myStrideY22;
            attribute22 = null;
            attribute22 = getKAttributes_new(binary0_gray1, sFolder4, segmentX1, segmentY1, myStartX1, myEndX1, myStrideX1, myStartY1, myEndY1, myStrideY1);
            if (attribute22 == null) return null;

            return getTotalArray();
        }

        //
        // This method combine local attributes into global attributes.
        //
        // attribute11[N]
        // attribute12[N]
        // attribute21[N]
        // attribute22[N]
        //
        // =
        //
        // totalAttribute[4*N]
        //
        //
        private int[] getTotalArray()
        {
            // A missing cell gives null rather than a partial row.
            if (attribute11 == null) return null;
            if (attribute12 == null) return null;
            if (attribute21 == null) return null;
            if (attribute22 == null) return null;

            attributeTotal = null;
            // Cell lengths may differ; the total is their sum, e.g. lengths 3, 3, 2 and 4 give 12
            // slots.
            attributeTotal = new int[attribute11.Length + attribute12.Length + attribute21.Length + attribute22.Length];
            int i, j;
            i = 0;
            // j is the write position shared by all four loops, so in that example cell 12 fills
            // indexes 3 to 5, cell 21 indexes 6 and 7, and cell 22 indexes 8 to 11.
            j = 0;
            for (i = 0; i < attribute11.Length; i++)
            {
                attributeTotal[j] = attribute11[i]; j = j + 1;
            }

            for (i = 0; i < attribute12.Length; i++)
            {
                attributeTotal[j] = attribute12[i]; j = j + 1;
            }

            for (i = 0; i < attribute21.Length; i++)
            {
                attributeTotal[j] = attribute21[i]; j = j + 1;
            }

            for (i = 0; i < attribute22.Length; i++)
            {
                attributeTotal[j] = attribute22[i]; j = j + 1;
            }
            // A new array is allocated on every call, so the rows kept by the folder methods are
            // not overwritten by later images.
            return attributeTotal;
        }

        //*************************************
        //
        // Private dude
        //
        //*************************************

        private int[] getKAttributes(int binary0_gray1, string sFolder, int mySegmentX, int mySegmentY, int myStartX, int myEndX, int myStrideX, int myStartY, int myEndY, int myStrideY)
        {
            // Per-cell extraction: every failure, including an exception thrown by the worker,
            // ends in null with the reason in message, so callers only need a null check.
            try
            {
                message = sFolder + "Start:\n";
                // Declared locally, so it hides the inherited status field, which this method
                // leaves unchanged.
                bool status = false;
                if (!Directory.Exists(sFolder))
                {
                    message = sFolder + " does not exit!\n";
                    return null;
                }

                // Re-points the one shared worker at this cell folder; because the same worker
                // serves all cells, the image and rectangle grid are set again further down for
                // each cell.
                status = kAttributorLayer2Middle.setFeatureEngineeringFolder(sFolder);
                if (!status)
                {
                    message = kAttributorLayer2Middle.getMessage();
                    return null;
                }

                // A folder that yields zero features counts as a failure and returns the worker's
                // message.
                if (kAttributorLayer2Middle.getNumberOfFeatures() == 0)
                {
                    message = kAttributorLayer2Middle.getMessage();
                    return null;
                }

                message = message + sFolder + "\n";
                message = message + kAttributorLayer2Middle.getNumberOfFeatures() + " Attributes\n";
                message = message + "Segment W = " + kAttributorLayer2Middle.getImageSegmentW() + " \n";
                message = message + "Segment H = " + kAttributorLayer2Middle.getImageSegmentH() + " \n";
                message = message + "Attributes loaded\n";

                // The worker must report its features loaded before any image is handed to it;
                // otherwise the log is replaced by a fixed failure text.
                if (!kAttributorLayer2Middle.isFeatureLoaded())
                {
                    message = "Load features fails!\n";
                    return null;
                }

                // The image goes in before the rectangle grid, which is built from the image size,
                // the segment size and this cell's ranges and step sizes.
                kAttributorLayer2Middle.setArray(imageArray, ImageW, ImageH);
                kAttributorLayer2Middle.setRectangleList(ImageW, ImageH, mySegmentX, mySegmentY, myStartX, myEndX, myStrideX, myStartY, myEndY, myStrideY);

                myMaxAttributes = null;
                // 1 selects gray attributes; any other value, not only 0, selects binary.
                if (binary0_gray1 == 1)
                    myMaxAttributes = kAttributorLayer2Middle.getTheAttributes();
                else
                    myMaxAttributes = kAttributorLayer2Middle.getTheAttributesBinary();

                if (myMaxAttributes == null)
                {
                    message = kAttributorLayer2Middle.getMessage() + "\n";
                    return null;
                }

                // On success the log holds only the worker's message for this cell, so after a
                // full run it reflects cell 22.
                message = kAttributorLayer2Middle.getMessage() + "\n";



                return myMaxAttributes;
            }
            catch (Exception e)
            {
                // The full exception text, stack trace included, becomes the message.
                message = e.ToString();
                return null;
            }

        }



        private int[] getKAttributes_new(int binary0_gray1, string sFolder, int mySegmentX, int mySegmentY, int myStartX, int myEndX, int myStrideX, int myStartY, int myEndY, int myStrideY)
        {
            // Identical to getKAttributes above up to the worker call, then thresholds the result.
            try
            {
                message = sFolder + "Start:\n";
                bool status = false;
                if (!Directory.Exists(sFolder))
                {
                    message = sFolder + " does not exit!\n";
                    return null;
                }

                status = kAttributorLayer2Middle.setFeatureEngineeringFolder(sFolder);
                if (!status)
                {
                    message = kAttributorLayer2Middle.getMessage();
                    return null;
                }

                if (kAttributorLayer2Middle.getNumberOfFeatures() == 0)
                {
                    message = kAttributorLayer2Middle.getMessage();
                    return null;
                }

                message = message + sFolder + "\n";
                message = message + kAttributorLayer2Middle.getNumberOfFeatures() + " Attributes\n";
                message = message + "Segment W = " + kAttributorLayer2Middle.getImageSegmentW() + " \n";
                message = message + "Segment H = " + kAttributorLayer2Middle.getImageSegmentH() + " \n";
                message = message + "Attributes loaded\n";

                if (!kAttributorLayer2Middle.isFeatureLoaded())
                {
                    message = "Load features fails!\n";
                    return null;
                }

                kAttributorLayer2Middle.setArray(imageArray, ImageW, ImageH);
                kAttributorLayer2Middle.setRectangleList(ImageW, ImageH, mySegmentX, mySegmentY, myStartX, myEndX, myStrideX, myStartY, myEndY, myStrideY);

                myMaxAttributes = null;
                if (binary0_gray1 == 1)
                    myMaxAttributes = kAttributorLayer2Middle.getTheAttributes();
                else
                    myMaxAttributes = kAttributorLayer2Middle.getTheAttributesBinary();

                if (myMaxAttributes == null)
                {
                    message = kAttributorLayer2Middle.getMessage() + "\n";
                    return null;
                }

                //
                // Thresholding
                //
                for (int ii = 0; ii < myMaxAttributes.Length; ii++)
                {
                    // Values below 30 become 0 and all others 1, changed in place on the array the
                    // worker returned, e.g. [12, 30, 87] becomes [0, 1, 1].
                    if (myMaxAttributes[ii] < 30)
                        myMaxAttributes[ii] = 0;
                    else
                        myMaxAttributes[ii] = 1;
                }

                message = kAttributorLayer2Middle.getMessage() + "\n";



                return myMaxAttributes;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return null;
            }

        }

        //*************************************
        //
        // For teaching, folder by folder.
        //
        //*************************************
        public bool setFeatureEngineeringFolder(string sFolder1)
        {
            // Only forwards the folder to the worker and records its answer in status. The four
            // cell folders stay as they were, and the next cell extraction re-points the worker at
            // its own folder.
            status = kAttributorLayer2Middle.setFeatureEngineeringFolder(sFolder1);
            return status;
        }


        /// <summary>
        /// Every entry is checked for null before any image is processed, so a null entry aborts
        /// without doing any work. Each image is stored with the current ImageW and ImageH and run
        /// with the default ranges. An empty folder gives an empty result, and the first failing
        /// image makes the whole result null.
        /// </summary>
        internal int[][] getKAttributeFolder(int[][] imageFolderArray, int binary0_gray1)
        {
            if (imageFolderArray == null) return null;
            int n = imageFolderArray.Length;

            tmpFolderAttributes = null;
            tmpFolderAttributes = new int[n][];

            for (int i = 0; i < n; i++)
            {
                if (imageFolderArray[i] == null) return null;
            }

            for (int i = 0; i < n; i++)
            {
                setArray(imageFolderArray[i], ImageW, ImageH);

                tmpFolderAttributes[i] = getKAttributes(binary0_gray1);

                if (tmpFolderAttributes[i] == null) return null;
            }

            return tmpFolderAttributes;
        }


        /// <summary>
        /// Same as the overload above, with progress written to h80: a start line for each image,
        /// then the log of the finished extraction and an end line. h80 is used for every image, so
        /// it must be non-null unless the folder is empty.
        /// </summary>
        internal int[][] getKAttributeFolder(int[][] imageFolderArray, int binary0_gray1, Helper80.Helper80 h80)
        {
            if (imageFolderArray == null) return null;
            int n = imageFolderArray.Length;

            tmpFolderAttributes = null;
            tmpFolderAttributes = new int[n][];

            for (int i = 0; i < n; i++)
            {
                if (imageFolderArray[i] == null) return null;
            }

            for (int i = 0; i < n; i++)
            {
                h80.setLine("Image " + i);
                setArray(imageFolderArray[i], ImageW, ImageH);

                tmpFolderAttributes[i] = getKAttributes(binary0_gray1);

                // A failing image returns null before its log and end line are written.
                if (tmpFolderAttributes[i] == null) return null;

                h80.setText(message + "\n");
                h80.setLine("End " + i);
            }

            return tmpFolderAttributes;
        }






        /// <summary>
        /// Runs the 24-range extraction on each image, with the same null pre-check, shared image
        /// size and stop-at-first-failure rule as the simpler folder methods.
        /// </summary>
        internal int[][] getKAttributeFolder(int[][] imageFolderArray, Helper80.Helper80 h80,
                                    int binary0_gray1,
                                    int myStartX11, int myEndX11, int myStrideX11,
                                    int myStartY11, int myEndY11, int myStrideY11,

                                    int myStartX12, int myEndX12, int myStrideX12,
                                    int myStartY12, int myEndY12, int myStrideY12,

                                    int myStartX21, int myEndX21, int myStrideX21,
                                    int myStartY21, int myEndY21, int myStrideY21,

                                    int myStartX22, int myEndX22, int myStrideX22,
                                    int myStartY22, int myEndY22, int myStrideY22
        )
        {
            if (imageFolderArray == null) return null;
            int n = imageFolderArray.Length;

            tmpFolderAttributes = null;
            tmpFolderAttributes = new int[n][];

            for (int i = 0; i < n; i++)
            {
                if (imageFolderArray[i] == null) return null;
            }

            for (int i = 0; i < n; i++)
            {
                // Images 9, 19, 29 and so on are written with setLine; all others are written with
                // appendLine.
                if (i % 10 == 9)
                    h80.setLine("Image " + i);
                else
                    h80.appendLine("Image " + i);
                message = "Image " + i;

                setArray(imageFolderArray[i], ImageW, ImageH);

                tmpFolderAttributes[i] = getKAttributes(binary0_gray1,
                                    myStartX11, myEndX11, myStrideX11,
                                    myStartY11, myEndY11, myStrideY11,

                                    myStartX12, myEndX12, myStrideX12,
                                    myStartY12, myEndY12, myStrideY12,

                                    myStartX21, myEndX21, myStrideX21,
                                    myStartY21, myEndY21, myStrideY21,

                                    myStartX22, myEndX22, myStrideX22,
                                    myStartY22, myEndY22, myStrideY22
                    );

                if (tmpFolderAttributes[i] == null) return null;
            }

            return tmpFolderAttributes;
        }

        /// <summary>
        /// Thresholded twin of the method above: same loop and failure rules, but each row holds
        /// only 0 and 1.
        /// </summary>
        internal int[][] getKAttributeFolder_new(int[][] imageFolderArray, Helper80.Helper80 h80,
                                    int binary0_gray1,
                                    int myStartX11, int myEndX11, int myStrideX11,
                                    int myStartY11, int myEndY11, int myStrideY11,

                                    int myStartX12, int myEndX12, int myStrideX12,
                                    int myStartY12, int myEndY12, int myStrideY12,

                                    int myStartX21, int myEndX21, int myStrideX21,
                                    int myStartY21, int myEndY21, int myStrideY21,

                                    int myStartX22, int myEndX22, int myStrideX22,
                                    int myStartY22, int myEndY22, int myStrideY22
        )
        {
            if (imageFolderArray == null) return null;
            int n = imageFolderArray.Length;

            tmpFolderAttributes = null;
            tmpFolderAttributes = new int[n][];

            for (int i = 0; i < n; i++)
            {
                if (imageFolderArray[i] == null) return null;
            }

            for (int i = 0; i < n; i++)
            {
                if (i % 10 == 9)
                    h80.setLine("Image " + i);
                else
                    h80.appendLine("Image " + i);
                message = "Image " + i;

                setArray(imageFolderArray[i], ImageW, ImageH);

                // The threshold is applied per cell inside getKAttributes_new before the four
                // cells are joined.
                tmpFolderAttributes[i] = getKAttributes_new(binary0_gray1,
                                    myStartX11, myEndX11, myStrideX11,
                                    myStartY11, myEndY11, myStrideY11,

                                    myStartX12, myEndX12, myStrideX12,
                                    myStartY12, myEndY12, myStrideY12,

                                    myStartX21, myEndX21, myStrideX21,
                                    myStartY21, myEndY21, myStrideY21,

                                    myStartX22, myEndX22, myStrideX22,
                                    myStartY22, myEndY22, myStrideY22
                    );

                if (tmpFolderAttributes[i] == null) return null;
            }

            return tmpFolderAttributes;
        }


    } // End of class KAttributorLayer2_Layer


}
