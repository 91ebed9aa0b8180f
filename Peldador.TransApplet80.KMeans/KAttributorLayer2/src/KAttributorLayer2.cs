/*
 * Turns images into attribute vectors through a public facade that owns one
 * KAttributorLayer2_Layer and forwards every call to it. KAttributorLayer2_LayerData holds the
 * state the layers share: the current image and its size, the segment size and sampling ranges,
 * the four cell folders, a status/message pair, and the single KAttributorLayer2Middle worker that
 * does the per-cell extraction. A caller first sets the image with setArray, which also fixes the
 * size used for folder runs. It then sets ranges with setSegment if needed, then the cell folders,
 * and only then asks for attributes of one image or of a folder of images. getNumberOfFeatures
 * reads the cell lengths left behind by the last extraction.
 */
using System.IO;

using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// Configuration side of the facade: image, default sampling ranges and cell folders, each
    /// reporting success as a bool.
    /// </summary>
    public interface I_KAttributorLayer2
    {
        bool setArray(int[] imageArray1, int ImageW1, int ImageH1);
        bool setSegment(
                             int segmentX1, int segmentY1,
                             int startX1, int endX1, int strideX1,
                             int startY1, int endY1, int strideY1);

        bool setFeatureEngineeringFolder(string sFolder1);
    }




    /// <summary>
    /// State base for the layer classes; until a setter replaces them, the defaults give a 100x100
    /// image, 50x50 segments and ranges 5..20 with stride 2 on both axes.
    /// </summary>
    class KAttributorLayer2_LayerData
    {
        /// <summary>
        /// One worker reused by all four cells: each cell re-points it at its own folder, so after
        /// a run its settings reflect the last cell processed.
        /// </summary>
        internal KAttributorLayer2Middle kAttributorLayer2Middle;

        /// <summary>
        /// Failure flag and text log; message is rewritten during each per-cell extraction, so
        /// after a call it holds the last cell's text or the reason the run stopped.
        /// </summary>
        internal bool status = false;
        internal string message = "";

        /// <summary>
        /// The 100x100 default stays in force for folder runs when setArray was never called,
        /// because those runs reuse ImageW and ImageH for every image.
        /// </summary>
        internal int[] imageArray = null;
        internal int ImageW = 100;
        internal int ImageH = 100;

        internal int segmentX = 50;
        internal int segmentY = 50;
        internal int startX = 5;
        internal int endX = 20;
        internal int strideX = 2;
        internal int startY = 5;
        internal int endY = 20;
        internal int strideY = 2;

        /// <summary>
        /// Root folder plus the four cell folders; sFolder1 to sFolder4 feed cells 11, 12, 21 and
        /// 22 in that order.
        /// </summary>
        internal string featureEngineeringFolder = "";
        internal string sFolder1 = "";
        internal string sFolder2 = "";
        internal string sFolder3 = "";
        internal string sFolder4 = "";

        public KAttributorLayer2_LayerData()
        {
            kAttributorLayer2Middle = new KAttributorLayer2Middle();
        }

    } // End of class KAttributorLayer2_LayerData





    public class KAttributorLayer2 : I_KAttributorLayer2
    {
        /// <summary>
        /// Every public call works on this single instance, so the image, ranges, folders and last
        /// attribute arrays persist from one call to the next.
        /// </summary>
        KAttributorLayer2_Layer kAttributorLayer2_Layer = new KAttributorLayer2_Layer();
        public string getMessage()
        {
            return kAttributorLayer2_Layer.message;
        }
        public bool setArray(int[] imageArray1, int ImageW1, int ImageH1)
        {
            return kAttributorLayer2_Layer.setArray(imageArray1, ImageW1, ImageH1);
        }

        /// <summary>
        /// Stores the segment size and the ranges used by getKAttributes(int) without any check and
        /// always returns true; the fixed 35..50 ranges inside that method do not follow these
        /// values.
        /// </summary>
        public bool setSegment(
                             int segmentX1, int segmentY1,
                             int startX1, int endX1, int strideX1,
                             int startY1, int endY1, int strideY1)
        {
            kAttributorLayer2_Layer.segmentX = segmentX1;
            kAttributorLayer2_Layer.segmentY = segmentY1;
            kAttributorLayer2_Layer.startX = startX1;
            kAttributorLayer2_Layer.endX = endX1;
            kAttributorLayer2_Layer.strideX = strideX1;
            kAttributorLayer2_Layer.startY = startY1;
            kAttributorLayer2_Layer.endY = endY1;
            kAttributorLayer2_Layer.strideY = strideY1;

            return true;
        }

        /// <summary>
        /// Builds the four cell folders by appending fixed subfolder names straight onto the root
        /// string, so the root needs a trailing backslash for them to land inside it. Only the root
        /// is checked here; a missing subfolder shows up later as a null attribute result.
        /// </summary>
        public bool setFeatureEngineeringFolder(string featureEngineeringFolder1)
        {
            if (!Directory.Exists(featureEngineeringFolder1))
            {
                kAttributorLayer2_Layer.status = false;
                return false;
            }

           
            kAttributorLayer2_Layer.featureEngineeringFolder = featureEngineeringFolder1;

            kAttributorLayer2_Layer.sFolder1 = kAttributorLayer2_Layer.featureEngineeringFolder + "l11\\";
            kAttributorLayer2_Layer.sFolder2 = kAttributorLayer2_Layer.featureEngineeringFolder + "l12\\";
            kAttributorLayer2_Layer.sFolder3 = kAttributorLayer2_Layer.featureEngineeringFolder + "l21\\";
            kAttributorLayer2_Layer.sFolder4 = kAttributorLayer2_Layer.featureEngineeringFolder + "l22\\";

            return true;
        }

        /// <summary>
        /// All four folders must exist; checking stops at the first missing one before anything is
        /// stored, so a failure leaves the previous folders in place. The root folder field is not
        /// touched by this overload.
        /// </summary>
        public bool setFeatureEngineeringFolder(
                    string sFolder1a,
                    string sFolder2a,
                    string sFolder3a,
                    string sFolder4a)
        {
            bool a = Directory.Exists(sFolder1a);
            if (!a)
            {
                kAttributorLayer2_Layer.status = false;
                return false;
            }

            a = Directory.Exists(sFolder2a);
            if (!a)
            {
                kAttributorLayer2_Layer.status = false;
                return false;
            }

            a = Directory.Exists(sFolder3a);
            if (!a)
            {
                kAttributorLayer2_Layer.status = false;
                return false;
            }

            a = Directory.Exists(sFolder4a);
            if (!a)
            {
                kAttributorLayer2_Layer.status = false;
                return false;
            }


            kAttributorLayer2_Layer.sFolder1 = sFolder1a;
            kAttributorLayer2_Layer.sFolder2 = sFolder2a;
            kAttributorLayer2_Layer.sFolder3 = sFolder3a;
            kAttributorLayer2_Layer.sFolder4 = sFolder4a;
            return true;
        }



        /// <summary>
        /// Uses the ranges stored by setSegment; 1 selects gray attributes and any other value the
        /// binary ones. Returns null on failure, with the reason readable through getMessage.
        /// </summary>
        public int[] getKAttributes(int binary0_gray1)
        {
            return kAttributorLayer2_Layer.getKAttributes(binary0_gray1);
        }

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
            // The argument is overwritten, so this overload always takes the gray path whatever
            // the caller passes.
            binary0_gray1 = 1;
            return kAttributorLayer2_Layer.getKAttributes(binary0_gray1, 
                       myStartX11, myEndX11, myStrideX11,
                       myStartY11, myEndY11, myStrideY11,

                       myStartX12, myEndX12, myStrideX12,
                       myStartY12, myEndY12, myStrideY12,

                       myStartX21, myEndX21, myStrideX21,
                       myStartY21, myEndY21, myStrideY21,

                       myStartX22, myEndX22, myStrideX22,
                       myStartY22, myEndY22, myStrideY22);

        }

        /// <summary>
        /// Counts the columns of one dataset row: the four cell lengths from the last extraction
        /// plus one for the target, e.g. four cells of 16 give 65. A cell that failed was reset to
        /// null, so any run that failed inside a cell makes this return 0.
        /// </summary>
        public int getNumberOfFeatures()
        {
            if (kAttributorLayer2_Layer.attribute11 == null) return 0;
            int n = kAttributorLayer2_Layer.attribute11.Length;

            if (kAttributorLayer2_Layer.attribute12 == null) return 0;
            n = n + kAttributorLayer2_Layer.attribute12.Length;

            if (kAttributorLayer2_Layer.attribute21 == null) return 0;
            n = n + kAttributorLayer2_Layer.attribute21.Length;

            if (kAttributorLayer2_Layer.attribute22 == null) return 0;
            n = n + kAttributorLayer2_Layer.attribute22.Length;

            n = n + 1; // Target
            return n;
        }






        /// <summary>
        /// Runs the 24-range extraction on each image in turn with the ImageW and ImageH from the
        /// last setArray, so every image must have that size. Returns one concatenated row per
        /// image, or null as soon as any image fails.
        /// </summary>
        public int[][] getKAttributeFolder(int[][] imageFolderArray, Helper80.Helper80 h80,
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
            // Forced to 1 as in the single-image overload, so folder rows are always gray
            // attributes.
            binary0_gray1 = 1;

            return kAttributorLayer2_Layer.getKAttributeFolder(imageFolderArray, h80, 
                  binary0_gray1,
                  myStartX11, myEndX11, myStrideX11,
                  myStartY11, myEndY11, myStrideY11,

                  myStartX12, myEndX12, myStrideX12,
                  myStartY12, myEndY12, myStrideY12,

                  myStartX21, myEndX21, myStrideX21,
                  myStartY21, myEndY21, myStrideY21,

                  myStartX22, myEndX22, myStrideX22,
                  myStartY22, myEndY22, myStrideY22
                  );
        }

        //
        // New thresholding
        //
        public int[][] getKAttributeFolder_new(int[][] imageFolderArray, Helper80.Helper80 h80,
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
            // Same run as getKAttributeFolder, but the layer reduces every value to 0 or 1 with a
            // threshold of 30, e.g. 29 becomes 0 and 30 becomes 1. The argument is forced to 1
            // here as well.
            binary0_gray1 = 1;

            return kAttributorLayer2_Layer.getKAttributeFolder_new(imageFolderArray, h80, 
                  binary0_gray1,
                  myStartX11, myEndX11, myStrideX11,
                  myStartY11, myEndY11, myStrideY11,

                  myStartX12, myEndX12, myStrideX12,
                  myStartY12, myEndY12, myStrideY12,

                  myStartX21, myEndX21, myStrideX21,
                  myStartY21, myEndY21, myStrideY21,

                  myStartX22, myEndX22, myStrideX22,
                  myStartY22, myEndY22, myStrideY22
                  );
        }

    } // End of class KAttributorLayer2



   

} // End of ns
