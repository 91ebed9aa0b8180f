/*
 * Exposes image-to-representation conversion as a public facade. Every method forwards to one
 * ImageToRepresentationFileLayerBungyNorth created in the constructor. Callers may attach a
 * segmenter with setBungyNorthSegment and a helper with setH. Later conversions then replace each
 * image with the segment the segmenter returns, and report progress through the helper. Failures
 * return null or false, and getMessage then gives the stored error text. The text and binary
 * variants differ only in how each value of the normalized array is written.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.ImageToNormalRepresentation;
using Peldador.TransApplet80.BungyNorthSegment1;

namespace Peldador.TransApplet80.KMeans
{
    public class ImageToRepresentationFileBungyNorth : I_ImageToRepresentationFileBungyNorth
    {
        /// <summary>
        /// The single layer instance behind this facade. Every method forwards to it, so settings
        /// made here apply to all later calls.
        /// </summary>
        private ImageToRepresentationFileLayerBungyNorth imageToRepresentationFileLayer;

        #region Constructor

        /// <summary>
        /// Without a script, the layer's ImageToNormalRepresentation is built with its
        /// parameterless constructor.
        /// </summary>
        public ImageToRepresentationFileBungyNorth()
        {
            this.imageToRepresentationFileLayer = new ImageToRepresentationFileLayerBungyNorth();
        }
        public ImageToRepresentationFileBungyNorth(EntryPoint80.EntryPoint80 script)
        {
            this.imageToRepresentationFileLayer = new ImageToRepresentationFileLayerBungyNorth(script);
        }
        /// <summary>
        /// Also gives the layer a picture box and a helper. The helper enables progress lines
        /// during list exports, and the picture box the segment preview in binary exports.
        /// </summary>
        public ImageToRepresentationFileBungyNorth(EntryPoint80.EntryPoint80 script, PictureBox p1, Helper80.Helper80 h1)
        {
            this.imageToRepresentationFileLayer = new ImageToRepresentationFileLayerBungyNorth(script, p1, h1);
        }
        #endregion
        /// <summary>
        /// Stores the segmenter even when it is null, and returns false in that case. A null
        /// segmenter turns segmentation off, since images then pass through unchanged.
        /// </summary>
        public bool setBungyNorthSegment(BungyNorthSegment1.BungyNorthSegment1 bungyNorthSegment1)
        {
            this.imageToRepresentationFileLayer.bungyNorthSegment1 = bungyNorthSegment1;
            if (this.imageToRepresentationFileLayer.bungyNorthSegment1 == null)
            {
                return false;
            }
            return true;
        }

        public string getMessage()
        {

            return this.imageToRepresentationFileLayer.getMessage();
        }

        #region Methods
        /// <summary>
        /// Replaces the helper used for progress output. It always returns true, and passing null
        /// turns progress logging off.
        /// </summary>
        public bool setH(Helper80.Helper80 h80a)
        {
            this.imageToRepresentationFileLayer.h80 = h80a;
            return true;
        }

        public int[] imageToNormalRepresentation(Bitmap b)
        {
            return this.imageToRepresentationFileLayer.imageToNormalRepresentation(b);
        }
        public int[] imageToNormalRepresentation(string imageFileName)
        {
            return this.imageToRepresentationFileLayer.imageToNormalRepresentation(imageFileName);
        }

        public string toString(Bitmap b)
        {
            return this.imageToRepresentationFileLayer.toString(b);
        }

        public string toString(string imageFileName)
        {
            return this.imageToRepresentationFileLayer.toString(imageFileName);
        }

        /// <summary>
        /// Thresholded text with no separators: 1 for values above 48, 0 otherwise, with W digits
        /// per line.
        /// </summary>
        public string toStringBinary(Bitmap b)
        {
            return this.imageToRepresentationFileLayer.toStringBinary(b);
        }

        public string toStringBinary(string imageFileName)
        {
            return this.imageToRepresentationFileLayer.toStringBinary(imageFileName);
        }

        public bool imageToFile(Bitmap b, string outputFile)
        {
            return this.imageToRepresentationFileLayer.imageToFile(b, outputFile);
        }

        public bool imageToFile(string imageFileName, string outputFile)
        {
            return this.imageToRepresentationFileLayer.imageToFile(imageFileName, outputFile);
        }
       
        /// <summary>
        /// Writes the header, then tab-separated 0 and 1 values, in contrast to toStringBinary's
        /// unseparated digits.
        /// </summary>
        public bool imageToFileBinary(Bitmap b, string outputFile)
        {
            return this.imageToRepresentationFileLayer.imageToFileBinary(b, outputFile);
        }
        public bool imageToFileBinary(string imageFileName, string outputFile)
        {
            return this.imageToRepresentationFileLayer.imageToFileBinary(imageFileName, outputFile);
        }
        //Input: a fileFolder, whose files are images files JPG, write numbers to file
        public bool folderToFile(string folderName, string outputFile)
        {
            return this.imageToRepresentationFileLayer.folderToFile(folderName, outputFile);
        }


        public bool folderToFile(string[] fileList, string outputFile)
        {
            return this.imageToRepresentationFileLayer.folderToFile(fileList, outputFile);
        }

        public bool folderToFileBinary(string folderName, string outputFile)
        {
            return this.imageToRepresentationFileLayer.folderToFileBinary(folderName, outputFile);
        }


        public bool folderToFileBinary(string[] fileList, string outputFile)
        {
            return this.imageToRepresentationFileLayer.folderToFileBinary(fileList, outputFile);
        }


        #endregion
    }
}
