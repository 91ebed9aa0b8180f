/*
 * Finds the best-scoring rectangular segment of an image by matching it against trained samples
 * through a segment filter. The caller loads an image with setImage and samples with
 * setSampleDataStructure before calling process; each step copies the filter's message and keeps a
 * success flag, and process refuses to run until both flags are set. process takes the filter's
 * list of scored windows, keeps the highest-scoring rectangle for the getters, and stores the list
 * in resultsList for getList to filter later. getCroppedImage cuts a rectangle out of a
 * caller-supplied bitmap.
 */
using System;
using System.Collections.Generic;
using Peldador.TransApplet80.BungyNorthSegmentFilter;
using System.Drawing;

namespace Peldador.TransApplet80.BungyNorthSingleManualSegment
{
  public interface I_BungyNorthSingleManualSegment
    {
        bool setImage(string fileName);
        bool setSampleDataStructure(string[] inputFiles);
        bool process();
        int getX();
        int getY();
        int getW();
        int getH();

    }

  public class BungyNorthSingleManualSegment : I_BungyNorthSingleManualSegment
  {
      /// <summary>
      /// Filled from the highest-scoring entry by a successful process call; until then they hold
      /// zero.
      /// </summary>
      private int theX, theY, theW, theH, theScore;

      private bool b_setImage;
      /// <summary>
      /// Never changed here, so the windowed process always adds one table line per result to
      /// message.
      /// </summary>
      private bool canPrint = true;
      private bool b_setSampleDataStructure;

      private BungyNorthSegmentFilter.BungyNorthSegmentFilter bungyNorthSegmentFilter
          = new BungyNorthSegmentFilter.BungyNorthSegmentFilter();
      private Bitmap processedImage;
      private string message = "";

      /// <summary>
      /// Written by each process call and read by both getList overloads; null until process has
      /// run.
      /// </summary>
      public List<BungyNorthSegmentFilter.XYScore> resultsList;
      public List<BungyNorthSegmentFilter.XYScore> sortedList;
      public List<BungyNorthSegmentFilter.XYScore> tempList;
      private Graphics g1;
      private Bitmap bCropped;

      public string getMessage()
      {
          return message;
      }
      /// <summary>
      /// The filter's message is copied even on failure, and a failed load leaves processedImage
      /// and the previous image result untouched.
      /// </summary>
      public bool setImage(string fileName)
      {
          b_setImage = bungyNorthSegmentFilter.setImage(fileName);
          message = bungyNorthSegmentFilter.getMessage();
          if (!b_setImage) { return false; }
          processedImage = null;
          processedImage = bungyNorthSegmentFilter.getProcessedImage();
          return b_setImage;
      }

      public bool setImage(Bitmap imageName)
      {
          
          b_setImage = bungyNorthSegmentFilter.setImage(imageName);
          message = bungyNorthSegmentFilter.getMessage();
          if (!b_setImage) { return false; }
          processedImage = null;
          processedImage = bungyNorthSegmentFilter.getProcessedImage();
          return b_setImage;
      }


      public Bitmap getPreprocessedImage()
      {
          return processedImage;
      }

      public bool printImagePixelArray()
      {
          if (!b_setImage) { return false; }
          bool b = bungyNorthSegmentFilter.printUnknownPattern();
          message = bungyNorthSegmentFilter.getMessage();
          if (!b) { return false; }
          return true;
      }


      /// <summary>
      /// Trains the filter on the given files; process needs this flag to be true.
      /// </summary>
      public bool setSampleDataStructure(string[] inputFiles)
      {
          b_setSampleDataStructure = bungyNorthSegmentFilter.train(inputFiles);
          message = bungyNorthSegmentFilter.getMessage();
          if (!b_setSampleDataStructure) { return false; }
          return true;
      }

      public bool printSampleDataStructure(int index)
      {
          if (!b_setSampleDataStructure) { return false; }
          bool b = bungyNorthSegmentFilter.printTrainPattern(index);
          message = bungyNorthSegmentFilter.getMessage();
          return b;
      }

      /// <summary>
      /// The filter's match list is sorted, but the maximum is still found by a full scan, so the
      /// result does not depend on the sort order. Because the comparison is a strict less-than,
      /// ties keep the earliest entry: scores 3, 7, 7 select the first 7. The filter's message is
      /// overwritten by the summary on success.
      /// </summary>
      public bool process()
      {
          message = "Processing ... ";
          if (!b_setSampleDataStructure) { message = "Please set sample data structure!"; return false; }
          if (!b_setImage) { message = "Please set image!"; return false; }

          resultsList = null;
          resultsList = bungyNorthSegmentFilter.match11_List();
          // The list is sorted in place with XYScore's own ordering, and getList later works on
          // that same sorted list.
          if (resultsList != null) { resultsList.Sort(); }
          message = bungyNorthSegmentFilter.getMessage();
          if (resultsList == null) { message = "Sample data structure failed: Null List!"; return false; }
          if (resultsList.Count == 0) { message = "Sample data structure failed: Empty List!"; return false; }
          XYScore max = resultsList[0];
          for (int i = 0; i < resultsList.Count; i++)
          {
              if (max.score < resultsList[i].score)
              {
                  max = resultsList[i];
              }
          }
          theX = max.x;
          theY = max.y;
          theW = max.w;
          theH = max.h;
          theScore = max.score;
          message = "Max Segment ( x, y, w, h, score ) = " + theX + "  " + theY + "  " + theW + "  " + theH + "  " + theScore + "\n";
          message += "count = " + resultsList.Count;
          return true;
      }

      /// <summary>
      /// Passes the scan region, step sizes and window size to the filter. Unlike the no-argument
      /// overload, the result list is not sorted, so ties go to the first entry in the filter's
      /// order. message is cleared and rebuilt as a table of every result, followed by the winner's
      /// loop position and sample number.
      /// </summary>
      public bool process(int x1, int y1, int x2, int y2, int x_increment, int y_increment, int Window_W, int Window_H)
      {
          message = "Processing ... ";
          if (!b_setSampleDataStructure) { message = "Please set sample data structure!"; return false; }
          if (!b_setImage) { message = "Please set image!"; return false; }

          resultsList = null;
          resultsList = bungyNorthSegmentFilter.match11_List(x1, y1, x2, y2, x_increment, y_increment, Window_W, Window_H);
          
          message = bungyNorthSegmentFilter.getMessage();
          if (resultsList == null) { message = "Sample data structure failed: Null List!"; return false; }
          if (resultsList.Count == 0) { message = "Sample data structure failed: Empty List!"; return false; }
          message = "";
          if (canPrint)
          {
              message += " x y w h score ID position\n";
          }
          XYScore max = resultsList[0];
          for (int i = 0; i < resultsList.Count; i++)
          {
              // Finding the maximum and printing the row share one pass, so each result is printed
              // in list order.
              if (max.score < resultsList[i].score) { max = resultsList[i]; }
              if (canPrint) { message += resultsList[i].toString() + "\n"; }
          }
          theX = max.x;
          theY = max.y;
          theW = max.w;
          theH = max.h;
          theScore = max.score;
          message += "Max Segment ( x, y, w, h, score ) = " + theX + "  " + theY + "  " + theW + "  " + theH + "  " + theScore + "\n";
          message += "count = " + resultsList.Count;
          message += "\nSegment Position in the Loop = " + max.ID_Position;
          message += "\nSample Number = " + max.ID_Sample;
          message += "\n";

          return true;
      }


      public int getX() { return theX; }
      public int getY() { return theY; }
      public int getW() { return theW; }
      public int getH() { return theH; }
      public int getScore() { return theScore; }

      /// <summary>
      /// Requires a successful process call first, because resultsList is sorted in place here.
      /// Duplicate rectangles are dropped and the first one in sorted order is kept.
      /// </summary>
      public List<BungyNorthSegmentFilter.XYScore> getList()
      {
          resultsList.Sort();
          sortedList = null;
          sortedList = new List<XYScore>();
          for (int i = 0; i < resultsList.Count; i++)
          {
                if(isNew(resultsList[i])){ sortedList.Add(resultsList[i]); }
          }
          return sortedList;
      }

      /// <summary>
      /// Compares only x, y, w and h, ignoring score, against everything already kept, so the whole
      /// deduplication is quadratic. For example, (1,2,3,4) with score 9 and (1,2,3,4) with score 5
      /// count as the same segment.
      /// </summary>
      private bool isNew(XYScore item)
      {
          for (int j = 0; j < sortedList.Count; j++)
          {
              bool b = item.x == sortedList[j].x &&
              item.y == sortedList[j].y &&
              item.w == sortedList[j].w &&
              item.h == sortedList[j].h;
              if (b)
              {
                  return false;
              }
          }
          return true;
      }


      /// <summary>
      /// The threshold is inclusive: with a threshold of 5, scores 5 and 8 pass but 4 does not.
      /// Entries keep resultsList's order. The result is null when there are no results and an
      /// empty list when none pass.
      /// </summary>
      public List<BungyNorthSegmentFilter.XYScore> getList(int scoreThreshold)
      {
          tempList = null;
          if (resultsList == null) { return null; }
          if (resultsList.Count == 0) { return null; }
          tempList = new List<XYScore>();
          for (int i = 0; i < resultsList.Count; i++)
          {
              if (resultsList[i].score >= scoreThreshold) { tempList.Add(resultsList[i]); }
          }
          return tempList;
      }

      /// <summary>
      /// When the requested size equals the whole bitmap, a clone is returned and xStart and yStart
      /// are ignored. Otherwise a new bitmap of the requested size is returned, which the caller
      /// owns; bCropped also holds a reference to it.
      /// </summary>
      public Bitmap getCroppedImage(int xStart, int yStart, int xLength, int yLength, Bitmap bKey)
      {
          if (xLength == bKey.Width && yLength == bKey.Height)
          {
              return (Bitmap)bKey.Clone();
          }
          message = " " + xStart + "   " + yStart + "   " + xLength + "   " + yLength + "\n";
          bCropped = null;
          bCropped = new Bitmap(xLength, yLength);

          g1 = Graphics.FromImage(bCropped);
          if (g1 == null)
          {
              message = "Graphics fails!\n";
              return null;
          }
          Rectangle destinationRect = new Rectangle(0, 0, xLength, yLength);
          Rectangle originRect = new Rectangle(xStart, yStart, xLength, yLength);
          // The source and destination rectangles have the same size, so pixels are copied without
          // scaling; the source rectangle is moved to (0,0).
          g1.DrawImage(bKey, destinationRect, originRect, GraphicsUnit.Pixel);
          g1.Dispose();
          return bCropped;
      }
  }
}
