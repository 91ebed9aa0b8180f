/*
 * Finds a rectangular region in a bitmap and crops it out. process runs a fixed chain. The stored
 * image is preprocessed with a 200 by 200 setting, then passed through edge, threshold and
 * clean-up filters, then reduced to a pixel array plus X and Y profiles. Each step fills shared
 * fields that the next step reads, and the chain stops at the first failure. The bounds x1, x2,
 * y1, y2 are the nearest zero profile entries on either side of index 50, pulled inward by one,
 * then scaled as percentages of the original image to crop a full region and a half-height one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Peldador.TransApplet80.ImagePreProcessing80;
using Peldador.TransApplet80.ImageProcessing80;
using Peldador.TransApplet80.ReductionFilterB80;
using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.BungyNorthFilter
{
    /// <summary>
    /// The getters return meaningful values only after setImage and a process call that returned
    /// true.
    /// </summary>
    public class BungyNorthFilter : I_BungyNorthFilter
    {
        /// <summary>
        /// Gates every diagnostic line written to the helper's text box.
        /// </summary>
        private bool canPrint = false;	    
        private Bitmap bTrain;
        private Bitmap bTmp;
        private Bitmap bTmp1;
        private Bitmap bTmp_half;
		private int[] pixelArray = null;
		private int[] xArray = null;
        private int[] yArray = null;
        /// <summary>
        /// Bounds in profile-index units; the crop and the pixel getters read them as percentages
        /// of the original width and height.
        /// </summary>
        private int x1, x2, y1, y2;
        /// <summary>
        /// X profile entries below this value are cleared to zero, so weak columns count as gaps;
        /// the Y profile is not thresholded.
        /// </summary>
        private int xThreshold = 15;
        
        private Helper80.Helper80 h80;

        private ImagePreProcessing80.SkipWhiteBorder skipWhiteBorder;

        public ImagePreProcessing80.ImagePreProcessing80 imagePreProcessingFilter;
        public ImageProcessing80.ImageProcessing80 imageProcessingFilter;
        public ReductionFilterB80.ReductionFilterB80 reductionFilter80;
        
        public BungyNorthFilter(RichTextBox richTextBox1)
        {
            h80 = new Helper80.Helper80(richTextBox1);
            skipWhiteBorder = new ImagePreProcessing80.SkipWhiteBorder(richTextBox1);

            imagePreProcessingFilter = new ImagePreProcessing80.ImagePreProcessing80(richTextBox1);
            imageProcessingFilter    = new ImageProcessing80.ImageProcessing80();
            reductionFilter80        = new ReductionFilterB80.ReductionFilterB80();
        }

        /// <summary>
        /// Stores the reference as given; preprocessing later works on a clone, so this bitmap is
        /// only read again for cropping and the pixel getters.
        /// </summary>
        public bool setImage(Bitmap b)
        {
            if (b == null)
            {
                return false;
            }

            bTrain = null;
            bTrain = b;

            return true;
        }
        
        private bool preprocessing_200x200()
        {
            try
            {            
                if (bTrain == null)
                {
                    h80.appendText("Please select an image!\n");
                    return false;
                }
                imagePreProcessingFilter.setFixedPixelSizeW(200);
                imagePreProcessingFilter.setFixedPixelSizeH(200);
                bTmp = null;
                // Cloning keeps bTrain unchanged, so the final crop is taken at the original
                // resolution.
                bTmp = imagePreProcessingFilter.getPreProcessingImageBW((Bitmap)bTrain.Clone());
                if (bTmp == null)
                {
                    h80.appendText("Preprocessing Fails!\n");
                    return false;
                }
                
                return true;
            }
            catch (Exception exc)
            {
                h80.appendText(exc.ToString() + "\n");
                return false;
            }
        }
        
        private bool processingImage()
        {
            try
            {
                imagePreProcessingFilter.setFixedPixelSizeW(200);
                imagePreProcessingFilter.setFixedPixelSizeH(200);
                
                imageProcessingFilter.setEdgeFilter(2);
                imageProcessingFilter.setThresholdFilter(1);
                imageProcessingFilter.setCleanUpFilter(4);
                // The filter works on bTmp, and getMiddleImage returns that same field afterwards.
                imageProcessingFilter.setImage(bTmp);

                bool res = imageProcessingFilter.imageProcess();

                if (res == false)
                {
                    h80.appendText("Processing Fails!\n");
                    return false;
                }

                if (bTmp == null)
                {
                    h80.appendText("Processing Fails!\n");
                    return false;
                }
                                                                                
                if (canPrint == true)
                    h80.appendText("Display Filtered Image:  (" + bTmp.Width + ", " + bTmp.Height + ")\n");
                
                return true;
            }
            catch (Exception exc)
            {
                h80.appendText(exc.ToString() + "\n");
                return false;
            }
        }

        private bool reductionImage()
        {
            try
            {
                // Fills all three arrays from bTmp; setX1 through setY2 index them directly.
                reductionFilter80.setImage(bTmp);
                pixelArray = reductionFilter80.getArray();
                xArray = reductionFilter80.getArrayX();
                yArray = reductionFilter80.getArrayY();

                // Example: with threshold 15, an entry of 12 becomes 0 and then counts as a
                // boundary in setX1 and setX2.
                for (int i = 0; i < xArray.Length; i++)
                {
                    if (xArray[i] < xThreshold)
                        xArray[i] = 0;
                }

                if (canPrint == true)
                {
                    h80.appendText("xArray.Length = " + xArray.Length + "\n");
                    for (int i = 0; i < xArray.Length; i++)
                        h80.appendText(xArray[i] + "\n");

                    h80.appendText("yArray.Length = " + yArray.Length + "\n");
                    for (int i = 0; i < yArray.Length; i++)
                        h80.appendText(yArray[i] + "\n");
                }

                return true;
            }
            catch (Exception exc)
            {
                h80.appendText(exc.ToString() + "\n");
                return false;
            }
        }

	/// <summary>
	/// A profile shorter than 50 entries throws here, and the catch turns that into a false return.
	/// </summary>
	private bool setX1()
	{
           try{
		x1 = 49;
		// Walks down from 49 and stops at index 1, so index 0 is never tested; with no zero found
		// x1 keeps 49. Example: entries 49 to 46 nonzero and entry 45 zero gives x1 = 45.
		for (int i = 49; i > 0; i--)
		{
			if (xArray[i] == 0)
			{
				x1 = i;
				break;
			}
		}

                if (canPrint == true)
                {
                    h80.appendText("x1 = " + x1 + "\n");
                }

                return true;
            }
            catch (Exception exc)
            {
                h80.appendText(exc.ToString() + "\n");
                return false;
            }
        }

	

	private bool setX2()
	{
           try{
		x2 = 99;
		// Walks up from 50 to the end; with no zero found x2 keeps 99.
		for (int i = 50; i < xArray.Length; i++)
		{
			if (xArray[i] == 0)
			{
				x2 = i;
				break;
			}
		}

                if (canPrint == true)
                {
                    h80.appendText("x2 = " + x2 + "\n");
                }

                return true;
            }
            catch (Exception exc)
            {
                h80.appendText(exc.ToString() + "\n");
                return false;
            }
        }

	
	
	/// <summary>
	/// Same downward scan as setX1, applied to the unthresholded Y profile.
	/// </summary>
	private bool setY1()
	{
           try{
		y1 = 49;
		for (int i = 49; i > 0; i--)
		{
			if (yArray[i] == 0)
			{
				y1 = i;
				break;
			}
		}

                if (canPrint == true)
                {
                    h80.appendText("y1 = " + y1 + "\n");
                }

                return true;
            }
            catch (Exception exc)
            {
                h80.appendText(exc.ToString() + "\n");
                return false;
            }
        }



	/// <summary>
	/// Same upward scan as setX2, applied to the Y profile.
	/// </summary>
	private bool setY2()
	{
           try{
		y2 = 99;
		for (int i = 50; i < yArray.Length; i++)
		{
			if (yArray[i] == 0)
			{
				y2 = i;
				break;
			}
		}

                if (canPrint == true)
                {
                    h80.appendText("y2 = " + y2 + "\n");
                }

                return true;
            }
            catch (Exception exc)
            {
                h80.appendText(exc.ToString() + "\n");
                return false;
            }
        }

	

	/// <summary>
	/// Stops at the first setter that returns false, leaving the later bounds with their previous
	/// values.
	/// </summary>
	private bool setX1X2Y1Y2()
	{
            try
            {
		bool res = setX1();
		if (res == false)
			return false;

		res = setX2();
		if (res == false)
			return false;

		res = setY1();
		if (res == false)
			return false;

		res = setY2();
		if (res == false)
			return false;


                return true;
            }
            catch (Exception exc)
            {
                h80.appendText(exc.ToString() + "\n");
                return false;
            }
        }
	

	/// <summary>
	/// Moves each bound one step inward past its zero entry. Example: x1 = 45 and x2 = 72 become 46
	/// and 71.
	/// </summary>
	private bool corrections()
	{
	    int eps = 1;	

	    x1 += eps;
	    x2 -= eps;
	    y1 += eps;
	    y2 -= eps;

	    return true;
	}

        public bool process()
        {
		bool res = preprocessing_200x200();
		if ( res == false)
		{
			return false;
		}

		res = processingImage();
		if ( res == false)
		{
			return false;
		}

		res = reductionImage();
		if ( res == false)
		{
			return false;
		}

		res = setX1X2Y1Y2();
		if ( res == false)
		{
			return false;
		}
		// The result is not checked because corrections only ever returns true.
		corrections();

                bTmp1 = null;
                // Integer math multiplies before dividing. Example: Width 400, x1 = 46, x2 = 71
                // gives x = 184 and width = 26 * 400 / 100 = 104.
                bTmp1 = skipWhiteBorder.getImage(bTrain, x1 * bTrain.Width/100, y1 * bTrain.Height/100, (x2 - x1 + 1) * bTrain.Width/100, (y2 - y1 + 1) * bTrain.Height/100);
		
		bTmp_half = null;
		// Same origin and width as the full crop, but the height is divided by 200, giving about
		// half the full crop's height.
		bTmp_half = skipWhiteBorder.getImage(bTrain, x1 * bTrain.Width/100, y1 * bTrain.Height/100, (x2 - x1 + 1) * bTrain.Width/100, (y2 - y1 + 1) * bTrain.Height/200);
                
		return true;
        }
		

	public Bitmap getMiddleImage()
	{
		return bTmp;
	}

        /// <summary>
        /// Holds the full crop made by the last successful process; null until then.
        /// </summary>
        public Bitmap getImage()
        {
                return bTmp1;
        }

	public Bitmap getImage_TopHalf()
	{
		return bTmp_half;
	}

        /// <summary>
        /// The percent getters return the bounds as stored, already pulled inward by corrections.
        /// </summary>
        public int getInPercentX1()
        {
                return x1;
        }

        public int getInPercentX2()
        {
                return x2;
        }

        public int getInPercentY1()
        {
                return y1;
        }

        public int getInPercentY2()
        {
                return y2;
        }


	/// <summary>
	/// Uses the same scaling as the crop origin, so x1 = 46 on a 400-pixel-wide image gives 184. It
	/// reads bTrain, so setImage must come first.
	/// </summary>
	public int getInPixelX1()
	{
		return x1 * bTrain.Width / 100;
	}

	public int getInPixelX2()
	{
		return x2 * bTrain.Width / 100;
	}

	public int getInPixelY1()
	{
		return y1 * bTrain.Height / 100;
	}

	public int getInPixelY2()
	{
		return y2 * bTrain.Height / 100;
	}

	/// <summary>
	/// Returns the X profile after thresholding, the same array the bound scans read.
	/// </summary>
	public int[] getArrayX()
	{
		return xArray;
	}

	public int[] getArrayY()
	{
		return yArray;
	}

	/// <summary>
	/// Copies the entries strictly between the bounds. Example: x1 = 46 and x2 = 71 give n = 24,
	/// covering indices 47 to 70.
	/// </summary>
	public int[] getArrayXShort()
	{
		int n = (x2-1) - (x1+1) + 1;
		int[] shortArray = new int[n];

		for(int i = (x1+1); i <= (x2-1); i++)
		{
			shortArray[i - (x1+1)] = xArray[i];
		}
		return shortArray;
	}

	/// <summary>
	/// Same slicing as getArrayXShort, applied to the unthresholded Y profile between y1 and y2.
	/// </summary>
	public int[] getArrayYShort()
	{
		int n = (y2-1) - (y1+1) + 1;
		int[] shortArray = new int[n];

		for(int i = (y1+1); i <= (y2-1); i++)
		{
			shortArray[i - (y1+1)] = yArray[i];
		}
		return shortArray;
	}

	/// <summary>
	/// Returns the array the reduction filter produced, without changes.
	/// </summary>
	public int[] getPixelArray()
	{
		return pixelArray;
	}

    }

    /// <summary>
    /// Exposes only part of the class: the half-height crop, the pixel getters and the profile
    /// arrays are reachable only through the concrete type.
    /// </summary>
    public interface I_BungyNorthFilter
    {
        bool setImage(Bitmap bImg);
        bool process();		
        Bitmap getMiddleImage();
        Bitmap getImage();

	int getInPercentX1();
	int getInPercentX2();
	int getInPercentY1();
	int getInPercentY2();
    }


}
