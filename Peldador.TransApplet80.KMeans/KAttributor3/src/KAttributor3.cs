/*
 * Computes attributes for an image in two stages. A layer object processes the image, and a
 * KAttributor matches the layer's output against feature files loaded from a folder. Callers first
 * call setLayerParameters, which configures the layer, counts the f0.txt, f1.txt and later files
 * in the folder, and passes that count and the folder to the attributor. Then they call setArray
 * with the image and its size, and then request attributes. Each step reports failure by returning
 * false or null and leaving text in message; text also goes to the helper once setH has supplied
 * one.
 */
using System;
using System.IO;
using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.KMeans
{
    public class KAttributor3
    {
        internal Helper80.Helper80 h80 =null;
        internal KAttributorLayer3 kAttributorLayer3 = new KAttributorLayer3();
        /// <summary>
        /// Becomes true only after both the layer configuration and the feature loading in
        /// setLayerParameters succeed.
        /// </summary>
        internal bool loadFile1 = false;
        internal KAttributor kAttributor = new KAttributor();
        internal string message = "";
	    //-----------------------------------
        internal int[] imageArray; // image array to be processed
        internal int ImageW, ImageH; // W.H of the image

	    private int[] myMaxAttributes = null;
	    private int[] myAttribute = null;

	private DataLayer2C_3x3 dataLayer2C = new DataLayer2C_3x3();
    
    public string getMessage()
    {
        return message;
    }

    public bool setH(Peldador.TransApplet80.Helper80.Helper80 h)
    {
        h80 = h;
        return true;
    }

    /**
     * Whether the KMeans features have been loaded
     */
	public bool isFeatureLoaded()
	{
		return loadFile1;
	}

    /**
     * Set the layer parameters and load the KMeans features folder
     */
	public bool setLayerParameters(DataLayer2C_3x3 dataLayer2C1)
	{
		try
		{
			// The layer is configured before the folder is scanned, so a folder failure leaves the
			// layer on the new parameters while dataLayer2C and loadFile1 keep their old values.
			var b = kAttributorLayer3.setLayerParameters(dataLayer2C1);
			if(!b) return false;


			// load the KMeans features folder
			b = this.setFeatureEngineeringFolder3(dataLayer2C1.sFoldern11);
			if(!b) return false;

			dataLayer2C = dataLayer2C1;
			loadFile1 = true;
			return true;
		}
		catch(Exception er){
			message = er.ToString();
			return false;
		}

	}
    /**
     * determine the path to KMeans Features folder
     */
	internal bool setFeatureEngineeringFolder3(string sFolder1)
	{
        int i;
        string path1;

        bool Exists = Directory.Exists(sFolder1);
        if (!Exists) return false;
        else
        {
            i = 0;
            // The folder is joined to the file name with no separator, so it must end with one:
            // "data/" gives "data/f0.txt", but "data" gives "dataf0.txt".
            path1 = sFolder1 + "f" + i + ".txt";

            // Counting stops at the first missing index: with f0, f1 and f3 present, i ends at 2
            // and f3 is never loaded.
            while (File.Exists(path1))
            {
                i++;
                path1 = sFolder1 + "f" + i + ".txt";
            }
            // end of loop: found one that does not exist
            message = "Folder contains " + i + " features.\n";
            // A folder with no f0.txt counts as a failure, even though it exists.
            if (i == 0) return false;
            else return setFeature3(i, sFolder1);
        }

	}


    /**
     * Load KMeans features
     */
	private bool setFeature3(int numberOfAttributes, String kMeansFolder)
	{

		try
		{
			// The count is set before the folder, and either failure appends the attributor's own
			// text to the folder-count line.
			bool b = kAttributor.setN(numberOfAttributes);
			if(!b){
				message = message + kAttributor.getMessage();
				return false;
			}

			 b = kAttributor.setInputFolder(kMeansFolder);
			if(!b){
				message = message + kAttributor.getMessage();
				return false;
			}
				
				message = this.message + "number of Attributes = " +kAttributor.getN()
					+ "\nW = "+ kAttributor.getFeatureW() + "\n H = " + kAttributor.getFeatureH() +"\n";

			return true;
		}
		catch(Exception er){
			message = message + er.ToString();
			return false;
		}

	}

    /**
     * set image array of W x H
     */
	public bool setArray(int[] imageArray1, int ImageW1, int ImageH1)
	{
		try
		{
			var b = kAttributorLayer3.setArray(imageArray1, ImageW1, ImageH1);
			if(!b){
				message = "Error : " + kAttributorLayer3.getMessage();
				return false;
			}

				message = "2. set image array  OK!\n";

			imageArray = imageArray1;
			ImageW = ImageW1;
			ImageH = ImageH1;

			return true;
		}
		catch(Exception er){
			message = er.ToString();
			return false;
		}

	}

    /**
     * number of attributes of KMeans features folder
     */
	public int getNumberOfAttributes()
	{
		// Returns -1 only if kAttributor has been set to null, since the field is initialized at
		// construction.
		if(kAttributor == null) return -1;
		return kAttributor.getN();
	}
    
	public int[] getKAttributes3()
	{
		// Passes 0 to the layer, where getKAttributes3_test passes 1.
		int binary0_gray1 = 0;
		myMaxAttributes =null;
		
			myMaxAttributes = kAttributorLayer3.getKAttributes3_new(binary0_gray1);
						
		if(myMaxAttributes==null){
			message = kAttributorLayer3.getMessage() +"\n";
			AppendText(kAttributorLayer3.getMessage()+"\n");
			return null;
		}
		
		message = kAttributorLayer3.getMessage() +"\n";
		AppendText(kAttributorLayer3.getMessage()+"\n");
		
		myAttribute =null;
		// The layer's result is the input to the attributor, so a null from either stage ends the
		// call with null.
		myAttribute = kAttributor.getKAttributes(myMaxAttributes);
		if(myAttribute == null) {
			
			message = "Error: " + kAttributor.getMessage();
			AppendText("Error: " + kAttributor.getMessage());
			return null;
		}

		return myAttribute;
	
	}
    
	public int[] getKAttributes3_test()
	{
		int binary0_gray1 = 1;
		myMaxAttributes =null;

			// Differs from getKAttributes3 only in the flag value and the layer method it calls.
			myMaxAttributes = kAttributorLayer3.getKAttributes3_test(binary0_gray1);

		if(myMaxAttributes==null){
			message = kAttributorLayer3.getMessage() +"\n";
			AppendText(kAttributorLayer3.getMessage()+"\n");
			return null;
		}
		
		message = kAttributorLayer3.getMessage() +"\n";
		AppendText(kAttributorLayer3.getMessage()+"\n");
		
		myAttribute =null;
		myAttribute = kAttributor.getKAttributes(myMaxAttributes);
		if(myAttribute == null) {
				message = "Error: " + kAttributor.getMessage();
				AppendText("Error: " + kAttributor.getMessage());
				return null;
			}

		return myAttribute;
	
	}
    
	internal void AppendText(string s)
	{
		// Without a helper, progress text is kept only in message.
		if(h80 == null) return;
		h80.appendText(s);
	}
    
    }
    public interface I_KAttributor3
    {
        
		bool setLayerParameters(DataLayer2C_3x3 dataLayer2C);
    
        bool setArray(int[] imageArray1, int ImageW1, int ImageH1);

        int[] getKAttributes2();

        /// <summary>
        /// Unlike the parameterless overload, this one takes the flag and the data layer on each
        /// call.
        /// </summary>
        int[] getKAttributes2(int binary0_gray1, DataLayer2C_3x3 myData2C);
    }
}
