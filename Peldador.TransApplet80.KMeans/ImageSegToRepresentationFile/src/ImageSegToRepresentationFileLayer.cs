//
//	Changes:
//		11/14/04, ImageSegToRepresentationFileLayer class is created on top of ImageSegToRepresentationFileLayerLow.
//
using System;
using System.Drawing.Imaging ;
using System.IO;

using Peldador.TransApplet80.ImageToNormalRepresentation;
using Peldador.TransApplet80.Helper80 ;

using Peldador.TransApplet80.InputModule80 ;

namespace Peldador.TransApplet80.KMeans
{
	/// <summary>
	/// Adds folder and file-list entry points over the inherited per-image writers. A folder is
	/// expanded to image paths and a window list is built once. A three-line header is written,
	/// then each image appends one block per window to the same StreamWriter.
	/// </summary>
	internal class ImageSegToRepresentationFileLayer : ImageSegToRepresentationFileLayerLow 
	{

		/// <summary>
		/// Expands a folder into absolute image paths: setSubDirList must run before getList is
		/// read, as each folder overload does.
		/// </summary>
		internal InputModule80.InputModule inputModule ;
		/// <summary>
		/// Holds the list from the most recent folder expansion; each folder call replaces it
		/// before passing it on.
		/// </summary>
		private string[] fileList=null;
		/// <summary>
		/// Constructor
		/// </summary>
		public ImageSegToRepresentationFileLayer(EntryPoint80.EntryPoint80 script)
		{
			// The script handed in goes only to the representation converter, which each per-image
			// write uses to turn a bitmap into a flat int array.
			obj_ImageToNormalRepresentation = new ImageToNormalRepresentation.ImageToNormalRepresentation(script); 
			
			inputModule = new InputModule80.InputModule( new System.Windows.Forms.RichTextBox() );	//	put a dummy RichTextbox in.
		}
		public ImageSegToRepresentationFileLayer()
		{
			obj_ImageToNormalRepresentation = new ImageToNormalRepresentation.ImageToNormalRepresentation(); 
			inputModule = new InputModule80.InputModule( new System.Windows.Forms.RichTextBox() );
		}

		#region  folderToSegmentFile
		/// <summary>
		/// Failures while expanding the folder are caught here, with their text stored in message
		/// and false returned; the overload it calls reports later failures the same way.
		/// </summary>
		public bool folderToSegmentFile(string folderName, string outputFile, int SegmentW, int segmentH, int strideX, int strideY)
		{
			
			try
			{
 				inputModule.setSubDirList(folderName);
				fileList  = null;
				fileList = inputModule.getList().imageAbsoultePath ;
					
				return folderToSegmentFile(fileList , outputFile , SegmentW,  segmentH,  strideX,  strideY );
			}
			catch(Exception e)
			{
				message = e.ToString() ; 
				return false;
			}
		}
		//
		public bool folderToSegmentFile(string[] fileList, string outputFile, int SegmentW , int SegmentH , int strideX, int strideY  )
		{
			// Defaults the window range to the whole image: with W of 100 and SegmentW of 20, endX
			// is 80. No image from this call has been converted yet, so W and H are either 100 or
			// the size of the last image converted earlier.
			int startX = 0;
			int endX = W - SegmentW;
			int startY = 0;
			int endY = H - SegmentH;
			return folderToSegmentFile(fileList , outputFile , SegmentW,  SegmentH,  
													startX , endX , strideX ,  startY , endY , strideY  ) ; 
		}
		//
		//	3/31/06
		//
		public bool folderToSegmentFile(string folderName,string outputFile, int SegmentW , int segmentH ,
													int startX , int endX , int strideX ,  int startY , int endY , int strideY  )
		{

			try
			{
 				inputModule.setSubDirList(folderName);
				fileList  = null;
				fileList = inputModule.getList().imageAbsoultePath ;
					
				return folderToSegmentFile(fileList , outputFile , SegmentW,  segmentH, 
													startX , endX , strideX ,  startY , endY , strideY  );
			}
			catch(Exception e)
			{
				message = e.ToString() ; 
				return false;
			}
		}
		//
		//	3/31/06. This may not be used very much.
		//
		public bool folderToSegmentFile(string[] fileList, string outputFile, int SegmentW , int segmentH ,
			int startX , int endX , int strideX ,  int startY , int endY , int strideY  )
		{

			// A null list fails at once and leaves message unchanged.
			if(fileList==null) return false;
			StreamWriter sw = null;
			try
			{
	
				// The window list is built before the header so its count can be written; every
				// image reuses the same list.
				setList(SegmentW, segmentH, startX, endX, strideX, startY, endY, strideY);
				//
				NumberOfSegmentLocations = myList11.Count;
				//
				sw = new StreamWriter(outputFile);
				// The header is the total block count, then window width, then window height: with
				// 0 to 80 (exclusive) by 20, 4 squared is 16 windows, times 4 files gives 64.
				sw.WriteLine(NumberOfSegmentLocations * fileList.Length );
				sw.WriteLine( SegmentW);
				sw.WriteLine(segmentH);

				// Cleared here so that the Null image text appended by the per-image writers
				// describes only this run.
				message = "";
				for(int i=0;i<fileList.Length ;i++)
				{
					//
					//	this is for display on the GUI interface. Just to let the user know the progress.
					//
					if(h80!=null)
					{
						h80.appendLine( i + ". " + fileList[i] ) ;
						// After the tenth, twentieth and so on file, the progress text is cleared,
						// so it holds at most ten lines.
						if(i%10==9) 
							h80.setText("");
					}
				
					//
					bool b = toFile(fileList[i], sw);
					// The first image that fails ends the run; blocks already written stay in the
					// file, whose header still counts every file.
					if(!b)
					{
						sw.Close();
						return false;
					}
					GC.Collect();
				}
				//
				sw.Close();
				return true;
			}
			catch(Exception e)
			{
				message = e.ToString(); 
				// The writer is still null if opening the output file threw, so it is closed only
				// when it exists.
				if(sw!=null) sw.Close();
				return false;
			}
		}
		#endregion folderToSegmentFile

		// -------------------------------------------
		//	Binary:
		#region folderToSegmentFileBinary
		public bool folderToSegmentFileBinary(string folderName, string outputFile, int SegmentW, int segmentH, int strideX, int strideY)
		{
			
			try
			{
 				inputModule.setSubDirList(folderName);
				fileList  = null;
				fileList = inputModule.getList().imageAbsoultePath ;
					
				return folderToSegmentFileBinary(fileList , outputFile , SegmentW,  segmentH,  strideX,  strideY );
			}
			catch(Exception e)
			{
				message = e.ToString() ; 
				return false;
			}
		}
		//
		public bool folderToSegmentFileBinary(string[] fileList, string outputFile, int SegmentW , int SegmentH , int strideX, int strideY  )
		{
			// Same default range as the text version, based on the current W and H.
			int startX = 0;
			int endX = W - SegmentW;
			int startY = 0;
			int endY = H - SegmentH;
			return folderToSegmentFileBinary(fileList , outputFile , SegmentW,  SegmentH,  
													startX , endX , strideX ,  startY , endY , strideY  ) ; 
		}
		//
		//	3/31/06
		//
		public bool folderToSegmentFileBinary(string folderName,string outputFile, int SegmentW , int segmentH ,
													int startX , int endX , int strideX ,  int startY , int endY , int strideY  )
		{

			try
			{
 				inputModule.setSubDirList(folderName);
				fileList  = null;
				fileList = inputModule.getList().imageAbsoultePath ;
					
				return folderToSegmentFileBinary(fileList , outputFile , SegmentW,  segmentH, 
													startX , endX , strideX ,  startY , endY , strideY  );
			}
			catch(Exception e)
			{
				message = e.ToString() ; 
				return false;
			}
		}
		//
		//	3/31/06. This may not be used very much.
		//
		public bool folderToSegmentFileBinary(string[] fileList, string outputFile, int SegmentW , int segmentH ,
			int startX , int endX , int strideX ,  int startY , int endY , int strideY  )
		{

			// Follows the same flow as the text writer; only the per-image call differs. Values
			// above 48 become 1 and others 0, and each image waits half a second before loading.
			if(fileList==null) return false;
			StreamWriter sw = null;
			try
			{
				//
				//		3/20/06
				//
				setList(SegmentW, segmentH, startX, endX, strideX, startY, endY, strideY);

				NumberOfSegmentLocations = myList11.Count;
		
				sw = new StreamWriter(outputFile);
				sw.WriteLine(NumberOfSegmentLocations * fileList.Length );
				sw.WriteLine( SegmentW);
				sw.WriteLine(segmentH);
				message = "";
				for(int i=0;i<fileList.Length ;i++)
				{
					//
					//	this is for display on the GUI interface. Just to let the user know the progress.
					//
					if(h80!=null)
					{
						h80.appendLine( i + ". " + fileList[i] ) ;
						if(i%10==9) 
							h80.setText("");
					}
				
					//
					bool b = toFileBinary(fileList[i], sw);
					if(!b)
					{
						sw.Close();
						return false;
					}
					GC.Collect();
				}
				//
				sw.Close();
				return true;
			}
			catch(Exception e)
			{
				message = e.ToString(); 
				if(sw!=null) sw.Close();
				return false;
			}
		}
		#endregion folderToSegmentFileBinary
		
		
		
	}
}
