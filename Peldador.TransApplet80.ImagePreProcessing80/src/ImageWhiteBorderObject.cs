/*
 * Finds the empty border of the shared image a.tmpImage_Whitespace and reports it as whole
 * percentages of width and height. process runs four steps in order and stops at the first
 * failure. step3 copies the image into a 24-bit working bitmap and runs the image processing
 * filter on it. step4 passes that copy to the reduction filter and keeps its X and Y arrays, their
 * sizes and their total. step6 picks a percentage by skip type and has abmNeuralLayerAutoSeg find
 * border indices in those arrays, and step7 scales the indices to 0 to 100.
 */
using System;
using System.Text;
using System.Drawing;


namespace Peldador.TransApplet80.ImagePreProcessing80
{

    ///
    ///  Image pre-processing.
    /// 
    internal class ImageWhiteBorderObject
    {

        ///
        /// Debugging information.
        /// 
        private bool canPrint;


        ///
        /// Data Higher.
        /// 
        private ImageWhiteBorderLayerData imgHigh;



        ///
        /// ReductionFilter object.
        /// 
        private Peldador.TransApplet80.ReductionFilter80.ReductionFilter80 reductionFilter80;


 
        ///
        /// Image process object.
        /// 
        private Peldador.TransApplet80.ImageProcessing80.ImageProcessing80 imageProcessingFilter;


        ///
        /// AutoSegment.
        /// 
         internal abmNeuralLayerAutoSeg abmAutoSeg;


        ///
        /// Image after removing the empty border.
        ///
        internal Bitmap tmpImage_Whitespace;


        ///
        /// Copy of the input image.
        /// It is for image filtering.
        ///
        internal Bitmap tmpImage_Whitespace_processingfilter;


        ///
        /// Default percentage.
        /// 
        private int DefaultSkipEmptySpacePercentage = 2;


        ///
        /// Empty border information.
        /// 
        private int emptyBorderX1;
        /// <summary>
        /// All four are whole percentages written by step7. They are 0 before the first successful
        /// run, and a failed run leaves the previous values.
        /// </summary>
        private int emptyBorderX2;
        private int emptyBorderY1;
        private int emptyBorderY2;


        ///
        /// Results of the reduction filter.
        /// 
        private int[] localArray;
        /// <summary>
        /// print and the segmentation scans read new_w entries of localArrayX and new_h entries of
        /// localArrayY.
        /// </summary>
        private int[] localArrayX;
        private int[] localArrayY;

        /// <summary>
        /// localSum is the total that the segmentation percentages divide by. A value of 0 makes
        /// autoSegment return the whole range.
        /// </summary>
        private int localSum;
        private int new_w;
        private int new_h;


        #region the public methods
        ///
        ///  Constructor.
        ///  
        public ImageWhiteBorderObject(ImageWhiteBorderLayerData imgHigh1)
        {
            this.imgHigh = imgHigh1;

            this.reductionFilter80 = new Peldador.TransApplet80.ReductionFilter80.ReductionFilter80();
            this.imageProcessingFilter = new Peldador.TransApplet80.ImageProcessing80.ImageProcessing80();

            this.abmAutoSeg = new abmNeuralLayerAutoSeg();
        }


        ///
        /// Image processing thresholding filter (cutoff).
        ///         
        /// 
        /// Threshold value.
        /// 
        internal void setThresholdFilter(int x)
        {
            // These setters only forward to the image processing filter, so they must be called
            // before process for step3 to use them.
            imageProcessingFilter.setThresholdFilter(x);
        }


        ///
        /// Edge detection (canny).
        /// 
        /// 
        /// Threshold value.
        /// 
        internal void setEdgeFilter(int x)
        {
            imageProcessingFilter.setEdgeFilter(x);
        }


        ///
        /// Image processing hysteresis filter.
        /// 
        /// 
        /// Threshold value.
        /// 
        internal void setCleanUpFilter(int x)
        {
            imageProcessingFilter.setCleanUpFilter(x);
        }
    

        /// 
        ///  Make garbage collction in the .NET environment.
        ///  
        private bool imageProcessingGarbageCollection()
        {
            // save the parameters.
            int edgeFilter = imageProcessingFilter.getEdgeFilter();
            // The filter settings are read before imageProcessingFilter is dropped, so the new instance can be
            // given the same values.
            int thresholdFilter = imageProcessingFilter.getThresholdFilter();
            int cleanupFilter = imageProcessingFilter.getCleanUpFilter();

            // Clearing the field before GC.Collect lets the old instance be collected, if nothing
            // else holds it, before its replacement is built.
            imageProcessingFilter = null;
            System.GC.Collect();
            imageProcessingFilter = new Peldador.TransApplet80.ImageProcessing80.ImageProcessing80();

            // restore the parameters.                           
            imageProcessingFilter.setEdgeFilter(edgeFilter);
            // The new instance gets the three saved settings back, so the filter configuration is
            // the same as before the swap.
            imageProcessingFilter.setThresholdFilter(thresholdFilter);
            imageProcessingFilter.setCleanUpFilter(cleanupFilter);

            return true;
        }        







        ///
        /// Image processing on a copy of the input image.
        ///
        internal bool step3_imageprocessing()
        {
            
            // get an input                          
            if (imgHigh.a.tmpImage_Whitespace == null)
            {
                imgHigh.appendText("ImagePreprocessing.SkipWhiteSpace.ThresholdFilter: invalid input image!\n");
                return false;
            }

            // copy to tmp file.
            int w = imgHigh.a.tmpImage_Whitespace.Width;
            int h = imgHigh.a.tmpImage_Whitespace.Height;
            // The working copy from the previous run is disposed before a new one is made.
            if (tmpImage_Whitespace_processingfilter != null) tmpImage_Whitespace_processingfilter.Dispose();
            tmpImage_Whitespace_processingfilter = null;
            // The copy is always 24-bit RGB whatever the source format, and the filter is given
            // this copy rather than the shared image.
            tmpImage_Whitespace_processingfilter = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Int32 x, y;
            for (x = 0; x < w; x++)
            {
                for (y = 0; y < h; y++)
                {
                    // Copying costs one GetPixel and one SetPixel per pixel. For example, a 1000 x
                    // 1000 image takes 1,000,000 of each.
                    tmpImage_Whitespace_processingfilter.SetPixel(x, y, imgHigh.a.tmpImage_Whitespace.GetPixel(x, y));
                }
            }

            // if error.
            if (tmpImage_Whitespace_processingfilter == null)
            {
                imgHigh.appendText("ImagePreprocessing.SkipWhiteSpace.ThresholdFilter: invalid input image!\n");
                return false;
            }

            if (canPrint)
            {
                imgHigh.appendText("(w, h) = " + tmpImage_Whitespace_processingfilter.Width + " " + tmpImage_Whitespace_processingfilter.Height + "\n");
            }


            // read input image.
            imageProcessingFilter.setImage(tmpImage_Whitespace_processingfilter);

            // Run imageprocessing.
            bool bStatus = imageProcessingFilter.imageProcess();
            if (canPrint)
            {
                imgHigh.appendText("ImagePreprocessing.SkipWhiteSpace.ThresholdFilter: image processing done!\n");
            }

            // if error
            if (bStatus == false)
            {
                // On failure the filter's own message is appended to the text box before returning
                // false.
                imgHigh.appendText(imageProcessingFilter.getMessage() + "\n");
                return false;
            }

            return true;
        }







        ///
        /// Make garbage collction.
        ///  
        private bool imageNormalizationGarbageCollection()
        {
            reductionFilter80 = null;
            System.GC.Collect();
            reductionFilter80 = new Peldador.TransApplet80.ReductionFilter80.ReductionFilter80();

            return true;
        }







        ///
        /// Image processing.
        ///
        internal bool step4_normalization()
        {

            // get results.
            localArray = null;
            localArrayX = null;
            localArrayY = null;

            // read input image.
            reductionFilter80.setImage(tmpImage_Whitespace_processingfilter);

            // Run imageprocessing.
            bool bStatus = reductionFilter80.getReductionFilterStatus();
            // If the reduction filter reports failure, the three arrays stay null and process
            // stops before anything reads them.
            if (bStatus == false) return false;

            // get results.
            localArray = reductionFilter80.getArray();
            localArrayX = reductionFilter80.getArrayX();
            localArrayY = reductionFilter80.getArrayY();
            // new_w and new_h are the sizes reported by the filter. They bound the scans in step6
            // and are the divisors in step7.
            new_w = reductionFilter80.getArrayWidth();
            new_h = reductionFilter80.getArrayHeight();
            localSum = reductionFilter80.getS();

            return true;

        }







        /// 
        ///  The print out.
        ///  
        private void print()
        {
            Int32 i = 0;

            // print out.
            StringBuilder s = new StringBuilder();
            s.Append("Array X: " + new_w + "\n");
            // Writes every value of localArrayX, then every value of localArrayY, space separated,
            // as one appended block.
            for (i = 0; i < new_w; i++)
                s.Append(localArrayX[i] + " ");

            s.Append("\nArray Y: " + new_h + "\n");
            for (i = 0; i < new_h; i++)
                s.Append(localArrayY[i] + " ");
            s.Append("\n");

            imgHigh.appendText(s.ToString());

        }


        
        ///
        /// Auto segmentation to guess the scale.
        /// 
        private bool step6_autoSegmentation()
        {
            // get the flag.
            Int32 skipCode = imgHigh.SkipEmptySpaceType;

            // scale.
            Int32 n = 0;

            if (canPrint)
            {
                imgHigh.appendText(" Skip code, Skip Percent, Skip Filter " + imgHigh.SkipEmptySpaceType + " " + imgHigh.SkipEmptySpacePercentage + " " + imgHigh.SkipEmptySpaceThresholdFilter + "\n");
            }

            // Type 0 returns without calling autoSegment. step7 then converts whatever indices
            // abmAutoSeg still holds from an earlier run, or zeros if there was none.
            if (skipCode == 0)
            {
                return true; // this should be a mistake.
            }
            else if (skipCode == 1)
            {
                // Types 1, 2 and 5 use the default of 2 percent. Because n is then written back
                // into SkipEmptySpacePercentage, a user percentage set earlier is replaced by 2
                // after such a run.
                n = DefaultSkipEmptySpacePercentage;
            }

            else if (skipCode == 2)
            {
                n = DefaultSkipEmptySpacePercentage;
            }

            else if (skipCode == 3)
            {
                // Types 3, 4 and 6 use the stored user percentage, which the property keeps
                // between 0 and 50.
                n = imgHigh.SkipEmptySpacePercentage;
            }

            else if (skipCode == 4)
            {
                n = imgHigh.SkipEmptySpacePercentage;
            }

            else if (skipCode == 5)
            {
                n = DefaultSkipEmptySpacePercentage;
            }

            else if (skipCode == 6)
            {
                n = imgHigh.SkipEmptySpacePercentage;
            }


            // set the scale.
            imgHigh.SkipEmptySpacePercentage = n;

            // set the scales.
            abmAutoSeg.setScale(n);

            // AutoSegmentation.
            abmAutoSeg.autoSegment(this.localArrayX, this.localArrayY, this.new_w, this.new_h, this.localSum);

            return true;

        }







        /// 
        ///  Convert the segmentation results into border percentages. 
        ///  
        private void step7_getParameters()
        {
            // Get the segmentation results.
            Int32 x1 = abmAutoSeg.getX1();
            Int32 x2 = abmAutoSeg.getX2();
            Int32 y1 = abmAutoSeg.getY1();
            Int32 y2 = abmAutoSeg.getY2();

            // Indices become whole percentages through integer division. For example, new_w 50
            // with x1 1 and x2 48 gives 2 and 96. The sum == 0 case, where x2 = new_w, gives 100.
            emptyBorderX1 = x1 * 100 / this.new_w;
            emptyBorderX2 = x2 * 100 / this.new_w;
            emptyBorderY1 = y1 * 100 / this.new_h;
            emptyBorderY2 = y2 * 100 / this.new_h;

        }


        ///
        /// Run the white border detection.
        /// 
        public bool process()
        {

            // Image processing.
            if (canPrint)
            {
                imgHigh.appendText("1. ImagePreprocessing.Imageprocessing\n");
            }

            // A false from any step ends the run early. The later steps are skipped and the border
            // fields keep their earlier values.
            bool bStatus = step3_imageprocessing();
            if (bStatus == false)
            {
                return false;
            }




            // Normalization.
            if (canPrint)
            {
                imgHigh.appendText("2. ImagePreprocessing.Normalization\n");
            }

            bStatus = step4_normalization();
            if (bStatus == false)
            {
                return false;
            }

            // Print out the result.
            if (canPrint)
            {
                // The dump needs the arrays from step4, so it can only run after that step has
                // succeeded.
                print();
            }




            // Segmentation.            
            if (canPrint)
            {
                imgHigh.appendText("2. ImagePreprocessing.segmentation\n");
            }

            // The percentage chosen here decides how much density each border scan accumulates
            // before it stops.
            bStatus = this.step6_autoSegmentation();
            if (bStatus == false)
            {
                return false;
            }


            // Convert the results into border percentages.
            this.step7_getParameters();


            return true;
        }





        ///
        /// Get the left border location.
        ///
        public int getEmptyBorderX1()
        {
            // Returns the value from the last completed step7, or 0 before the first one.
            return emptyBorderX1;
        }



        ///
        /// Get the right border location.
        ///
        public int getEmptyBorderX2()
        {
            return emptyBorderX2;
        }


        ///
        /// Get the top border location.
        ///
        public int getEmptyBorderY1()
        {
            return emptyBorderY1;
        }



        ///
        /// Get the bottom border location.
        ///
        public int getEmptyBorderY2()
        {
            return emptyBorderY2;
        }


        #endregion the public methods

    }








    /// <summary>
    /// Holds a scale percentage and the last four border indices. Each getter returns whatever the
    /// most recent autoSegment stored, and zeros before the first call.
    /// </summary>
    internal class abmNeuralLayerAutoSeg
    {


        /// 
        ///  Constructor.
        ///  
        public abmNeuralLayerAutoSeg()
        { }




        /// 
        ///  Set scales.
        ///  
        /// 
        /// 
        internal void setScale(Int32 i)
        {
            // There is no range check here. step6 passes either the default of 2 or the property
            // value, which is already limited to 0..50.
            autoSeg_scale = i;
        }



        /// 
        ///  Get X1.
        ///  
        /// 
        /// 
        internal Int32 getX1()
        {
            return autoSeg_x1;
        }



        /// 
        /// Get X2.
        /// 
        /// 
        /// 
        internal Int32 getX2()
        {
            return autoSeg_x2;
        }



        /// 
        ///  Get Y1.
        ///  
        /// 
        /// 
        internal Int32 getY1()
        {
            return autoSeg_y1;
        }



        /// 
        ///  Get Y2.	
        ///  
        /// 
        /// 
        internal Int32 getY2()
        {
            return autoSeg_y2;
        }










        ///
        /// Parmeters.
        /// 
        private Int32 autoSeg_x1;
        private Int32 autoSeg_x2;
        private Int32 autoSeg_y1;
        private Int32 autoSeg_y2;
        /// <summary>
        /// This default of 7 applies only until setScale runs, and step6 calls setScale before each
        /// autoSegment it starts.
        /// </summary>
        private Int32 autoSeg_scale = 7;

        /// 
        ///  The auto segmentation of the border locations.
        /// 
        internal void autoSegment(Int32[] sx, Int32[] sy, Int32 new_w, Int32 new_h, Int32 sum)
        {

            // return full scales.
            if (sum == 0)
            {
                // With no density at all the whole range is returned, as indices like the ones
                // below, so step7 turns them into 0 and 100 percent.
                autoSeg_x1 = 0;
                autoSeg_x2 = new_w;
                autoSeg_y1 = 0;
                autoSeg_y2 = new_h;
                return;
            }

            // scaling.
            Int32 scale = autoSeg_scale;

            // Width.			
            Int32 x1 = autoSeg_1_n1(sx, new_w, sum, scale);
            // The same two scans serve both axes: sx with new_w gives the left and right indices,
            // and sy with new_h gives the top and bottom.
            Int32 x2 = autoSeg_2_n2(sx, new_w, sum, scale);

            // Height.
            Int32 y1 = autoSeg_1_n1(sy, new_h, sum, scale);
            Int32 y2 = autoSeg_2_n2(sy, new_h, sum, scale);

            autoSeg_x1 = x1;
            autoSeg_x2 = x2;
            autoSeg_y1 = y1;
            autoSeg_y2 = y2;
        }










        /// 
        ///   The auto segmentation1: the left top location.
        ///   
        /// 
        /// 
        /// 
        /// 
        /// 
        /// 
        private Int32 autoSeg_1_n1(Int32[] sy, Int32 N, Int32 sum, Int32 n1)
        {
            Int32 i, y;
            Int32 sum1 = 0;
            Int32 p1 = 0;
            Boolean flag = true;

            // left location.
            for (i = 0; i < N && flag != false; i++)
            {
                y = sy[i];
                // This is a cumulative integer percentage of sum, truncated. For example, sum1 3
                // with sum 7 gives 42.
                sum1 += y; p1 = sum1 * 100 / sum;
                if (p1 >= n1)
                {
                    // The for loop still increments i once after this, so i ends one past the
                    // crossing index, and the -2 below steps back to the entry before it. If the
                    // threshold is never met, i ends at N and becomes N-1.
                    flag = false;
                }
            }

            // decrement.
            if (p1 >= n1) { i -= 2; }
            else { i--; }

            // correction
            if (i < 0)
            {
                // With n1 0 the first entry already meets the threshold: i ends at 1, minus 2
                // gives -1, which is clamped to 0.
                i = 0;
            }

            // Example: sy [0,0,3,5,2], sum 10, n1 7. p1 reaches 30 at index 2, the loop leaves i
            // at 3, and the result is 1, the entry just before the first non-empty one.
            return i;
        }







        /// 
        ///   The auto segmentation 2: the bottom location.
        ///   
        /// 
        /// 
        /// 
        /// 
        /// 
        /// 
        private Int32 autoSeg_2_n2(Int32[] sy, Int32 N, Int32 sum, Int32 n2)
        {
            Int32 i, y;
            Int32 sum1 = 0;
            Int32 p1 = 0;
            Boolean flag = true;

            // right location.
            for (i = N - 1; i >= 0 && flag != false; i--)
            {
                y = sy[i];
                sum1 += y; p1 = sum1 * 100 / sum;
                if (p1 >= n2)
                {
                    // This mirrors the left scan from the end. The loop decrements i once more, so
                    // the +2 below lands one past the crossing index.
                    flag = false;
                }
            }

            // increment.
            if (p1 >= n2) { i += 2; }
            else { i++; }

            // correction
            if (i > N - 1)
            {
                // The clamp keeps the result a valid index. For example, a crossing at the last
                // entry gives N+1 before the clamp.
                i = N - 1;
            }

            // Example: sy [3,5,2,0,0], sum 10, n2 7. p1 reaches 20 at index 2, the loop leaves i
            // at 1, and the result is 3, one past the last non-empty entry.
            return i;
        }









    }
}
