/*
 * Declares two pairs of overloads. Each takes either a folder name or a file list, an output file
 * path, a window width and height, and x and y strides, and reports success as a bool. The second
 * pair differs only by its Binary name.
 */
using System.Windows.Forms;

using Peldador.TransApplet80.EntryPoint80;
namespace Peldador.TransApplet80.KMeans
{
	public interface I_ImageSegToRepresentationFile 
	{
		bool folderToSegmentFile(string folderName,string outputFile, int SegmentW , int segmentH , 
																	int strideX, int strideY);
		bool folderToSegmentFile(string[] fileList, string outputFile , int SegmentW , int segmentH , 
																	int strideX, int strideY );
		//
		bool folderToSegmentFileBinary(string folderName, string outputFile ,  int SegmentW , int segmentH , 
																	int strideX, int strideY );
		bool folderToSegmentFileBinary(string[] fileList,  string outputFile ,  int SegmentW , int segmentH , 
																	int strideX, int strideY  );
	}



}
