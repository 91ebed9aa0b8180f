//
//	11/14/04, ImageSegToRepresentationFile classis created on top of ImageSegToRepresentationFileLayer dlass.
//

using Peldador.TransApplet80.ImageToNormalRepresentation;
using Peldador.TransApplet80.Helper80 ;
using Peldador.TransApplet80.EntryPoint80 ;
namespace Peldador.TransApplet80.KMeans
{
	/// <summary>
	/// Public entry point; each call is passed through to the inner layer, and failure text is read
	/// back with getMessage.
	/// </summary>
	public class ImageSegToRepresentationFile : I_ImageSegToRepresentationFile
	{

		/// <summary>
		/// Every call goes to this one layer object, so the helper, the window list and the last
		/// message persist between runs.
		/// </summary>
		ImageSegToRepresentationFileLayer imageToRepresentationFileLayer ;

		//
		//	11/14/04 
		//
		public ImageSegToRepresentationFile()
		{
			// Without a script, the image converter is created with its own defaults.
			imageToRepresentationFileLayer = new ImageSegToRepresentationFileLayer() ;
		}
		public ImageSegToRepresentationFile( Peldador.TransApplet80.EntryPoint80.EntryPoint80 script )
		{
			// The script is passed only to the image converter inside the layer.
			imageToRepresentationFileLayer = new ImageSegToRepresentationFileLayer( script );
		}
		/// <summary>
		/// Holds the text of the last failure, or the appended null-image notes; it is reset at the
		/// start of each folder run.
		/// </summary>
		public string getMessage()
		{
			// A failed folder scan or write replaces this text with the exception text, but a null
			// file list returns false and leaves it unchanged.
			return imageToRepresentationFileLayer.message ;
		}
	
		/// <summary>
		/// With no helper set, progress is simply not shown.
		/// </summary>
		public bool setH( Helper80.Helper80 h80a )
		{
			// Once set, the helper stays in use for later runs until it is replaced.
			imageToRepresentationFileLayer.h80 = h80a;
			return true;
		}
		#region  "folderToSegmentFile"
		//
		//	11/14/04
		//
		public bool folderToSegmentFile(string folderName, string outputFile, 
			int SegmentW , int segmentH , int strideX, int strideY )
		{
			// Scans the folder and its subfolders, then places windows from 0 to W minus SegmentW
			// and H minus segmentH; with H of 100 and height 25, endY is 75.
			return imageToRepresentationFileLayer.folderToSegmentFile( folderName,  outputFile,  SegmentW,  segmentH, strideX, strideY  );
		}
		//
		public bool folderToSegmentFile(string[] fileList, string outputFile, 
			int SegmentW , int segmentH , int strideX, int strideY  )
		{
			// Returns false at once for a null list.
			return imageToRepresentationFileLayer.folderToSegmentFile( fileList , outputFile ,  SegmentW,  segmentH,  strideX,  strideY  ) ;
		}
		//	4/1/06
		public bool folderToSegmentFile(string folderName,string outputFile, int SegmentW , int segmentH ,
			int startX , int endX , int strideX ,  int startY , int endY , int strideY )
		{
			return imageToRepresentationFileLayer.folderToSegmentFile( folderName,  outputFile, SegmentW , segmentH ,
				startX , endX , strideX ,  startY , endY , strideY );
		}
		//
		public bool folderToSegmentFile(string[] fileList, string outputFile, int SegmentW , int segmentH ,
			int startX , int endX , int strideX ,  int startY , int endY , int strideY )
		{
			// The text file holds the total window count, the width and the height, each on its
			// own line, then one tab-separated block per window per image.
			return imageToRepresentationFileLayer.folderToSegmentFile( fileList , outputFile , SegmentW,  segmentH, 
				startX , endX , strideX ,  startY , endY , strideY )  ;
		}
		#endregion	"folderToSegmentFile"

		#region  "folderToSegmentFileBinary"
		//
		//	11/14/04
		//
		public bool folderToSegmentFileBinary(string folderName, string outputFile, 
			int SegmentW , int segmentH , int strideX, int strideY )
		{
			// Here pixel values above 48 are written as 1 and the rest as 0; each image also waits
			// half a second before it is loaded.
			return imageToRepresentationFileLayer.folderToSegmentFileBinary( folderName,  outputFile,  SegmentW,  segmentH, 
																						strideX, strideY  );
		}
		//
		public bool folderToSegmentFileBinary(string[] fileList, string outputFile, 
			int SegmentW , int segmentH , int strideX, int strideY  )
		{
			// Uses the same full-range window placement as the grey-level form.
			return imageToRepresentationFileLayer.folderToSegmentFileBinary( fileList , outputFile ,  SegmentW,  segmentH, 
																						strideX, strideY )  ;
		}
		//	4/1/06
		public bool folderToSegmentFileBinary(string folderName,string outputFile, int SegmentW , int segmentH ,
			int startX , int endX , int strideX ,  int startY , int endY , int strideY )
		{
			return imageToRepresentationFileLayer.folderToSegmentFileBinary( folderName,  outputFile,  SegmentW,  segmentH, 
				                                                       startX , endX , strideX , startY , endY , strideY  );
		}
		//
		public bool folderToSegmentFileBinary(string[] fileList, string outputFile, int SegmentW , int segmentH , 
			int startX , int endX , int strideX ,  int startY , int endY , int strideY  )
		{
			// If an image fails, writing stops there, leaving earlier blocks under a header that
			// counts every file.
			return imageToRepresentationFileLayer.folderToSegmentFileBinary( fileList , outputFile , SegmentW,  segmentH, 
				                                                       startX , endX , strideX ,  startY , endY , strideY )  ; 
		}
		#endregion	"folderToSegmentFileBinary"
		
	}
}
