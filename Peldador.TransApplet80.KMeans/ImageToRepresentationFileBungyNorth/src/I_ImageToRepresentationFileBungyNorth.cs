/*
 * Declares how an image, given as a bitmap or a file name, becomes an integer array or text, and
 * how one image, or a folder or list of images, is written into a representation file.
 */
using System.Drawing;
using System.Drawing.Imaging;

using Peldador.TransApplet80.ImageToNormalRepresentation;

namespace Peldador.TransApplet80.KMeans
{
    public interface I_ImageToRepresentationFileBungyNorth
    {
        int[] imageToNormalRepresentation(Bitmap b);
        int[] imageToNormalRepresentation(string imageFileName);

        string toString(Bitmap b);

        string toString(string imageFileName);

        bool imageToFile(Bitmap b, string outputFile);

        bool imageToFile(string imageFileName, string outputFile);

        bool folderToFile(string folderName, string outputFile);

        bool folderToFile(string[] fileList, string outputFile);

    }
}
