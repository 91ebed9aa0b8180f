/*
 * Turns a bitmap into text, one line per row of its normalized signature. Each Bitmap overload
 * clones the input and lets getBungyNorthImage swap the clone for a segment. It then gets the
 * signature from obj_ImageToNormalRepresentation, which also updates W and H, and formats the
 * values. The file-name overloads load and copy the image first. The formats differ only per
 * value: toString writes the value less 48, toStringBinary a bare 0 or 1, and toStringBinaryFile a
 * 0 or 1 with a tab. Fields such as b1, aJpg, sb and b2Array are overwritten on every call, so
 * calls on one instance must not overlap.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.ImageToNormalRepresentation;

using Peldador.TransApplet80.BungyNorthSegment1;
using Peldador.TransApplet80.InputModule80;

namespace Peldador.TransApplet80.KMeans
{
    class ImageToRepresentationFileLayerLowBungyNorth : ImageToRepresentationFileLayerDataBungyNorth
    {
        internal ImageToNormalRepresentation.ImageToNormalRepresentation obj_ImageToNormalRepresentation;
        internal BungyNorthSegment1.BungyNorthSegment1 bungyNorthSegment1;
        /// <summary>
        /// b1Array holds the last result of imageToNormalRepresentation. b2Array holds the array
        /// the toString variants format, which is the same reference when that call succeeds.
        /// </summary>
        internal int[] b1Array;
        internal int[] b2Array;
        internal Bitmap b1;
        private StringBuilder sb;
        private Bitmap aJpg;
        private Bitmap bTmp1;

        /// <summary>
        /// Grid size of the signature. It starts at 100 by 100 and is replaced after each
        /// successful conversion, so W also sets how many values go on each output line.
        /// </summary>
        internal int W = 100, H = 100;

        public int[] imageToNormalRepresentation(Bitmap b1)
        {
            try
            {
                this.b1Array = null;
                // If getSignature throws, W and H are left untouched and null is returned with the
                // reason in message.
                this.b1Array = obj_ImageToNormalRepresentation.getSignature(b1);
                W = obj_ImageToNormalRepresentation.getW();
                H = obj_ImageToNormalRepresentation.getH();

                return this.b1Array;
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return null;
            }
        }
        public int[] imageToNormalRepresentation(string imageFileName)
        {
            try
            {
                this.b1 = null;
                // The loaded bitmap is disposed when the using block ends, after the signature has
                // been computed from it.
                using (this.b1 = (Bitmap)Bitmap.FromFile(imageFileName))
                    return imageToNormalRepresentation(this.b1);
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return null;
            }
        }

        public string toString(Bitmap b)
        {
            try
            {

                // A null image returns null and appends to message, whereas exceptions overwrite
                // message.
                if (b == null)
                {
                    this.message += "Null image!";
                    return null;
                }

                #region scale image - to save space

                aJpg = null;
                // Working on a clone lets this method dispose both the clone and any segment it
                // produced without touching the caller's bitmap.
                aJpg = (Bitmap)b.Clone();


                // b now holds either the clone itself or a separate segment bitmap, and the check
                // below tells them apart before disposing.
                b = getBungyNorthImage(aJpg);

                #endregion

                this.b2Array = null;
                this.b2Array = imageToNormalRepresentation(b);
                // The copy and its segment are this call's own bitmaps.
                if (b != aJpg) b.Dispose();
                aJpg.Dispose();

                if (this.b2Array == null)
                {
                    this.message += "Null image array!";
                    return null;
                }
                sb = null;
                sb = new StringBuilder();


                for (int i = 0; i < b2Array.Length; i++)
                {
                    // A value of 51 gives 3 and a value of 48 gives 0. Values below 48 come out
                    // negative.
                    sb.Append((b2Array[i]-48) + "\t");

                    // Ends a line after every W values. With W = 100 that happens after indices
                    // 99, 199 and so on, giving H lines for a W by H signature.
                    if (i % W == W - 1)
                    {
                        sb.Append("\r\n");
                    }
                }
                return sb.ToString();
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return null;
            }
        }

        public string toString(string imageFileName)
        {
            try
            {
                this.b1 = null;

                System.GC.Collect();
                this.aJpg = null;
                // b1 is a copy drawn from the file-loaded bitmap so that the file-loaded one can
                // be disposed when the using block ends. The Bitmap overload then clones b1 again.
                using (this.aJpg = new Bitmap(imageFileName))
                {
                    this.b1 = new Bitmap(this.aJpg);
                }
                return toString(this.b1);
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return null;
            }
        }

        public string toStringBinary(Bitmap b)
        {
            try
            {

                if (b == null)
                {
                    this.message += "Null image!";
                    return null;
                }

                #region scale image - to save space

                aJpg = null;
                aJpg = (Bitmap)b.Clone();


                b = getBungyNorthImage(aJpg);

                #endregion

                this.b2Array = null;
                this.b2Array = imageToNormalRepresentation(b);
                // The copy and its segment are this call's own bitmaps.
                if (b != aJpg) b.Dispose();
                aJpg.Dispose();

                if (this.b2Array == null)
                {
                    this.message += "Null image array!";
                    return null;
                }
                sb = null;
                sb = new StringBuilder();

                for (int i = 0; i < b2Array.Length; i++)
                {
                    // The threshold is strict: 49 gives 1, while 48 and anything below give 0.
                    if (b2Array[i] > 48)
                    {
                        sb.Append("1");
                    }
                    else
                    {
                        sb.Append("0");
                    }

                    if (i % W == W - 1)
                    {
                        sb.Append("\r\n");
                    }
                }
                return sb.ToString();
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return null;
            }
        }
        public string toStringBinary(string imageFileName)
        {
            try
            {
                this.b1 = null;

                System.GC.Collect();
                this.aJpg = null;
                using (this.aJpg = new Bitmap(imageFileName))
                {
                    this.b1 = new Bitmap(this.aJpg);
                }
                return toStringBinary(this.b1);
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return null;
            }
        }

        /// <summary>
        /// The only variant that previews. With both helper and picture box set, the image passed
        /// to setPicture is the segment, or the clone if no segment was made.
        /// </summary>
        public string toStringBinaryFile(Bitmap b)
        {
            try
            {

                if (b == null)
                {
                    this.message += "Null image!";
                    return null;
                }

                #region scale image - to save space

                aJpg = null;
                aJpg = (Bitmap)b.Clone();


                b = getBungyNorthImage(aJpg);

                if (h80 != null && pictureBox1 != null)
                {
                    h80.setPicture(b, pictureBox1);
                }

                #endregion

                this.b2Array = null;
                this.b2Array = imageToNormalRepresentation(b);

                if (this.b2Array == null)
                {
                    this.message += "Null image array!";
                    return null;
                }
                sb = null;
                sb = new StringBuilder();
                for (int i = 0; i < b2Array.Length; i++)
                {
                    if (b2Array[i] > 48)
                    {
                        sb.Append("1\t");
                    }
                    else
                    {
                        sb.Append("0\t");
                    }

                    if (i % W == W - 1)
                    {
                        sb.Append("\r\n");
                    }
                }

                return sb.ToString();
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return null;
            }
        }
        public string toStringBinaryFile(string imageFileName)
        {
            try
            {
                this.b1 = null;

                System.GC.Collect();
                this.aJpg = null;
                using (this.aJpg = new Bitmap(imageFileName))
                {
                    this.b1 = new Bitmap(this.aJpg);
                }
                return toStringBinaryFile(this.b1);
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return null;
            }
        }

        /// <summary>
        /// Returns the segment that bungyNorthSegment1 makes from the bitmap, also kept in bTmp1.
        /// It falls back to the input itself when no segmenter is set or the segmenter returns
        /// null.
        /// </summary>
        private Bitmap getBungyNorthImage(Bitmap bmTmp)
        {
            if (this.bungyNorthSegment1 == null)
            {
                return bmTmp;
            }

            this.bTmp1 = null;
            this.bTmp1 = bungyNorthSegment1.getImageSegment(bmTmp);
            if (this.bTmp1 == null)
            {
                
                return bmTmp;
            }

            return this.bTmp1;            
        }


    }
}
