/*
 * Declares the filter's operations: training templates from whole files or from one rectangle of
 * them, setting an image by path or bitmap, reading back the processed image and the templates,
 * three match11 forms, and getMessage.
 */
using System.Collections.Generic;
using System.Drawing;
using Peldador.TransApplet80.DalteviaDirectMatching;

namespace Peldador.TransApplet80.BungyNorthSegmentFilter
{
    public interface I_BungyNorthSegmentFilter
    {
        string getMessage();
        bool train(string[] inputFiles);
        bool cutPattern(string[] inputFiles, int x1, int y1, int w1, int h1);
        bool setImage(string fileName);
        bool setImage(Bitmap imageName);
        Bitmap getProcessedImage();
        int match11();
        List<XYScore> match11_List();
        List<XYScore> match11_List(int x1, int y1, int x2, int y2, int x_increment, int y_increment, int Window_W, int Window_H);
        PixelDataStructure[] getTrainDataStructure();
    }
}
