//
//	Changes:
//		11/14/04, ImageSegToRepresentationFileLayerLow class is separated from ImageSegToRepresentationFileLayer.
//
using System;
using System.Drawing;
using System.Drawing.Imaging ;
using System.IO;
using System.Text;

using Peldador.TransApplet80.ImageToNormalRepresentation;
using Peldador.TransApplet80.Helper80 ;

namespace Peldador.TransApplet80.KMeans
{
	/// <summary>
	/// Writes the windows of one image to an open writer, either as grey levels or as
	/// object/background bits.
	/// </summary>
	internal class ImageSegToRepresentationFileLayerLow : ImageSegToRepresentationFileLayerData
	{
		private string sTmp=null;
		internal Bitmap b1Tmp=null;

		//
		//	11/14/04
		//
		internal bool toFile(string imageFileName,StreamWriter sw)
		{
			try
			{
				b1Tmp=null;
				GC.Collect();

				// The bitmap is released once written, so the file is not held open.
				using (b1Tmp = (Bitmap)Image.FromFile(imageFileName))
					return toFile(b1Tmp, sw );
			}
			catch(Exception e)
			{
				message = e.ToString(); 
				return false;
			}
		}
		/// <summary>
		/// Each window becomes one block of tab-separated values, one text line per window row, in
		/// list order.
		/// </summary>
		internal  bool toFile(Bitmap bTmp,StreamWriter sw)
		{
			try
			{
				
				if(bTmp==null) 
				{
					message += "Null image!";
					return false;
				}
				
				b2Array = null;
				b2Array = imageToNormalRepresentation(bTmp);
				
				if(b2Array==null)	
				{
					message +=  "Null image array!";
					return false;
				}

				//Output: one block of values per segment location.
				//	
				for(int j=0 ; j< myList11.Count ; j++)
				{
					// Stops at the first failure; the blocks already written for this image stay
					// in the stream.
					sTmp=null;
					sTmp = toString(b2Array, myList11[j]);
					sw.Write(sTmp);
				}

				return true;
			}
			catch(Exception e)
			{
				message = e.ToString(); 
				return false;
			}
		}
		private string toString(int[] b2Array,Rectangle rCurrent)
		{
			sb=null;
			sb = new StringBuilder();
			for(int i =0 ;i < b2Array.Length ;i++)
			{
				// A pixel is inside the window when its column i%W and row i/W fall within the
				// rectangle.
				if(i%W>=rCurrent.X && i%W < rCurrent.X + rCurrent.Width && i/W >= rCurrent.Y && i/W < rCurrent.Y + rCurrent.Height )
				{
					// Subtracting 48 maps a stored value of 48 to 0, 49 to 1 and so on.
					sb.Append(  (b2Array[i]-48) + "\t"  );
				}

				// A line break follows the last column of every row the window covers, so a 10 by
				// 10 window gives 10 lines.
				if(i%W == W-1 && i/W >= rCurrent.Y && i/W < rCurrent.Y + rCurrent.Height  ) 
					sb.Append("\r\n") ; 
			}

			return sb.ToString(); 	
		}
		//
		//	Modified image to representation:
		//	If the rgb value is < = 48, then this is an object; otherwise it is background.
		//
		internal bool toFileBinary(string imageFileName,StreamWriter sw)
		{
			try
			{
				b1Tmp=null;
				GC.Collect();
				// Pausing half a second per file gives the UI a chance to let the user abort.
				System.Threading.Thread.Sleep (500);    //  this will allow user to abort in the UI.

				using (b1Tmp = (Bitmap)Image.FromFile(imageFileName))
					return toFileBinary(b1Tmp, sw );
			}
			catch(Exception e)
			{
				message = e.ToString() + "\n" ; 
				return false;
			}
		}
		internal  bool toFileBinary(Bitmap bTmp,StreamWriter sw)
		{
			try
			{
				if (bTmp == null)
				{
					message += "Null image!";
					return false;
				}

				b2Array = null;
				b2Array = imageToNormalRepresentation(bTmp);

				if (b2Array == null)
				{
					message += "Null image array!";
					return false;
				}

				//	b2Array is the image.
				//
				//Output: one block of values per segment location.
				//
				for (int j = 0; j < myList11.Count; j++)
				{
					sTmp = null;
					sTmp = toStringBinary(b2Array, myList11[j]);
					sw.Write(sTmp);
				}

				return true;
			}
			catch(Exception e)
			{
				message = e.ToString() ; 
				return false;
			}
		}
		//
		//	If the rgb value is <= 48, then this is an object; otherwise it is background.
		//
		private string toStringBinary(int[] b2Array,Rectangle rCurrent)
		{
			sb = null;
			sb = new StringBuilder();
			for (int i = 0; i < b2Array.Length; i++)
			{
				if (i%W >= rCurrent.X && i%W < rCurrent.X + rCurrent.Width && i / W >= rCurrent.Y && i / W < rCurrent.Y + rCurrent.Height )
				{
					// Values above 48 are written as 1 and values of 48 or less as 0.
					if (b2Array[i] > 48)
						sb.Append( "1\t" );
					else
						sb.Append( "0\t" );
				}

				if (i%W == W-1 && i / W >= rCurrent.Y && i/W < rCurrent.Y + rCurrent.Height  ) 
					sb.Append( "\r\n" ); 

			}
			return sb.ToString(); 	
		}
	}
}
