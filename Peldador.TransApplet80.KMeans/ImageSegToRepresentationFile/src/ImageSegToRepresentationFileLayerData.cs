//
//	Changes:
//		3/19/06, ImageSegToRepresentationFileLayerData class is created.
//	
using System;
using System.Drawing;
using System.Drawing.Imaging ;
using System.Collections.Generic;
using System.Text;

using Peldador.TransApplet80.ImageToNormalRepresentation;
using Peldador.TransApplet80.Helper80 ;

namespace Peldador.TransApplet80.KMeans
{
	/// <summary>
	/// Shared state for the writer layers: the converter, the window list, the last converted array
	/// with its width and height, and the error message.
	/// </summary>
	internal class ImageSegToRepresentationFileLayerData
	{
		//	6/9/05 
		//	
		internal ImageToNormalRepresentation.ImageToNormalRepresentation obj_ImageToNormalRepresentation ;

		internal int NumberOfSegmentLocations = 100;
												  
		public Helper80.Helper80 h80 = null;
		internal string message = "";
		internal int[] b1Array = null;
		internal int[] b2Array = null;
		/// <summary>
		/// The string builders split a flat index i into column i%W and row i/W, so W must match
		/// the last converted image.
		/// </summary>
		internal int W=100, H=100;
		internal StringBuilder sb=null;

		ScaleTranslationLoop scaleTranslationLoop = new ScaleTranslationLoop();
		
		internal List<Rectangle> myList11 = null;
		public ImageSegToRepresentationFileLayerData()
		{
		}
		/// <summary>
		/// Converts a bitmap to a flat array and records its size in W and H; on an exception it
		/// returns null and stores the error in message.
		/// </summary>
		public int[] imageToNormalRepresentation(Bitmap b1)
		{
			try
			{
				 b1Array = null;
				 b1Array = obj_ImageToNormalRepresentation.getSignature(b1);
				 W = obj_ImageToNormalRepresentation.getW();
				 H = obj_ImageToNormalRepresentation.getH();
				return (b1Array);
			}
			catch(Exception e)
			{
				message = e.ToString();
				return null ;
			}
		}
		/// <summary>
		/// Always returns true; windows are laid out on a fixed 100 by 100 grid whatever W and H
		/// hold.
		/// </summary>
		internal  bool setList(int segmentW, int segmentH, int startX, int endX, int strideX, 
		int startY, int endY, int strideY)
		{
			myList11 = null;
			//	Here we are translating ScaleTranslationLoop to a list of Rectangles. 
			//	The dimentions of the images are both 100 pixals.
			//
			myList11 = scaleTranslationLoop.getTranslationList(100,  100,
				segmentW, segmentH, startX, endX, strideX, startY, endY, strideY);
			return true;
		}

	}
}
