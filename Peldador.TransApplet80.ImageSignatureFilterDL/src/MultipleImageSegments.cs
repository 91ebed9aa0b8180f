/*
 * Splits a training bitmap into segments through a BungyNorthSingleManualSegment object, then
 * crops each chosen segment out of a source bitmap for display. init_IxmeTor_source must run
 * first: it runs the segmenter, sorts its list, and keeps up to the requested number of
 * rectangles, scaled to the bitmap's size. getCurrentSegmentImage then crops the rectangle at an
 * index into sArrayImage and shows a clone of it. h80 and the segmenter must be assigned before
 * either call, and progress and errors go to h80.
 */
using System;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.BungyNorthSegmentFilter;
using Peldador.TransApplet80.BungyNorthSingleManualSegment;
using System.Collections.Generic;
using Peldador.TransApplet80.Helper80;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.TransApplet80.ImageSignatureFilterDL
{
    class MultipleImageSegments
    {
        bool canPrint;
        public Helper80.Helper80 h80;
        public BungyNorthSingleManualSegment.BungyNorthSingleManualSegment ixmeTorSingleManualSegment_source;
        internal List<XYScore> tempList;
        internal int[] xArray;
        internal int[] yArray;
        internal int[] wArray;
        internal int[] hArray;
        internal ImageSignature80.ImageSignature80 sig2;
        internal Bitmap sArrayImage;
        Graphics g;
        internal bool init_IxmeTor_source(Bitmap bTrain, int numberOfSignatures)
        {
            try
            {
                bool tf = false;
                tf = ixmeTorSingleManualSegment_source.setImage(bTrain);
                if (tf == false)
                {
                    h80.appendText(ixmeTorSingleManualSegment_source.getMessage());
                    return false;
                }
                if (canPrint)
                {
                    tf = ixmeTorSingleManualSegment_source.printImagePixelArray();
                    h80.appendText(ixmeTorSingleManualSegment_source.getMessage());
                }
                tf = ixmeTorSingleManualSegment_source.process();
                if (tf == false)
                {
                    h80.appendText(ixmeTorSingleManualSegment_source.getMessage() + "\n");
                    return false;
                }
                else
                {
                    h80.appendText(ixmeTorSingleManualSegment_source.getMessage() + "\n");
                }
                tempList = null;
                tempList = ixmeTorSingleManualSegment_source.getList();
                tempList.Sort();

                // Keeps the first numberOfSignatures segments after the sort, or all of them if
                // there are fewer.
                int p = Math.Min(numberOfSignatures, tempList.Count);
                xArray = new int[p];
                yArray = new int[p];
                wArray = new int[p];
                hArray = new int[p];

                for (int i = 0; i < p; i++)
                {
                    // Segment coordinates are on a 200 by 200 grid and are scaled to pixels,
                    // multiplying before dividing. Example: a width of 640 and x = 50 give 50 *
                    // 640 / 200 = 160.
                    xArray[i] = tempList[i].x * bTrain.Width / 200;
                    yArray[i] = tempList[i].y * bTrain.Height / 200;
                    wArray[i] = tempList[i].w * bTrain.Width / 200;
                    hArray[i] = tempList[i].h * bTrain.Height / 200;

                    if (canPrint) h80.appendText(" " + xArray[i] + " " + yArray[i] + " " + wArray[i] + " " + hArray[i] + "\n");
                }

                return true;
            }
            catch (Exception ex)
            {
                // The catch also writes to h80, so h80 must be set or the exception escapes.
                h80.appendText(ex.ToString() + "\n");
                return false;
            }
        }
        /// <summary>
        /// i must be below the count kept by init_IxmeTor_source. A clone is shown, so sArrayImage
        /// stays owned by this object.
        /// </summary>
        internal bool getCurrentSegmentImage(
            int i, PictureBox pictureBox1, Bitmap bSource)
        {
            try
            {
                sig2 = null;
                // The previous crop is disposed before a new one is made, so only one is held at a
                // time.
                if (sArrayImage != null) sArrayImage.Dispose();
                sArrayImage = null;
                int xStart = xArray[i];
                int yStart = yArray[i];
                int xLength = wArray[i];
                int yLength = hArray[i];
                if (canPrint) h80.appendText(" " + xStart + "   " + yStart + "   " + xLength + "   " + yLength + "\n");
                getCurrentImage(i, xStart, yStart, xLength, yLength, bSource);
                // The result of getCurrentImage is not used here; a null sArrayImage is taken as
                // the failure signal.
                if (sArrayImage == null) return false;

                h80.setPicture((Bitmap)(sArrayImage).Clone(), pictureBox1);
                return true;
            }
            catch (Exception ex)
            {
                h80.appendText(ex.ToString() + "\n");
                return false;
            }
        }
        /// <summary>
        /// When the rectangle covers the whole source, a clone is used. Otherwise a new bitmap of
        /// the rectangle's size is drawn from that area of bSource. Example: a 640 by 480 source
        /// and the rectangle (160, 120, 320, 240) give a 320 by 240 crop of the middle. A zero
        /// width or height makes the Bitmap constructor throw, which the caller's catch reports.
        /// </summary>
        private bool getCurrentImage(int index, int xStart, int yStart, int xLength, int yLength,
            Bitmap bSource)
        {
            if (xLength == bSource.Width && yLength == bSource.Height)
            {
                sArrayImage = (Bitmap)bSource.Clone();
                return true;
            }

            if (canPrint) h80.appendText(" " + xStart + "   " + yStart + "   " + xLength + "   " + yLength + "\n");

            sArrayImage = null;
            sArrayImage = new Bitmap(xLength, yLength);
            g = Graphics.FromImage(sArrayImage);
            if (g == null) { h80.appendText("Graphics fails!\n"); return false; }

            Rectangle destRect = new Rectangle(0, 0, xLength, yLength);
            Rectangle srcRect = new Rectangle(xStart, yStart, xLength, yLength);
            g.DrawImage(bSource, destRect, srcRect, GraphicsUnit.Pixel);
            g.Dispose();

            return true;
        }
    }
}
