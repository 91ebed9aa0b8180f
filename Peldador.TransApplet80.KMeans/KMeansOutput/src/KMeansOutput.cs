/*
 * Holds one integer array per cluster, stored by setMeans, and writes those arrays out as text in
 * a RichTextBox, as tab-separated text files, or as bitmaps saved to files named with a .jpg
 * extension. Call setMeans before the print, save and createImage methods, because they all loop
 * over the stored arrays; createImageBinaryRandom instead needs createRandomPatterns to have run
 * first. The bitmap builders lay each array out row by row, either as inverted gray or as black
 * and white. Most methods catch exceptions, return false or null, and keep the exception text for
 * getMessage; the two save methods let file errors propagate to the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace Peldador.TransApplet80.KMeans
{
    public class KMeansOutput
    {
        /// <summary>
        /// One array per cluster; setMeans assigns the caller's reference, so later changes the
        /// caller makes to those arrays show up here.
        /// </summary>
        private int[][] mean = null;
        /// <summary>
        /// Filled by createRandomPatterns with randomN rows of W*H cells, each cell 0 or 1.
        /// </summary>
        public int[][] randomForThreshold = null;
        private int randomN = 10;
        /// <summary>
        /// W and H go into the saved file headers, set where saved rows wrap, and size the random
        /// patterns; the bitmap methods without size arguments always use 100 by 100 regardless.
        /// </summary>
        public int W = 100;
        public int H = 100;
        /// <summary>
        /// Text of the most recent failure; it is overwritten on each failure and never cleared on
        /// success.
        /// </summary>
        private String message = "";
        int NPrint = 10;
        /// <summary>
        /// b2 holds the bitmap currently being saved by the create methods, which is the same
        /// object getBitmap or getBitmapBinary last stored in b1.
        /// </summary>
        Bitmap b2 = null;
        Bitmap b1 = null;

        public string getMessage()
        {
            return message;
        }

        /// <summary>
        /// Does no checking of the array's shape and always returns true.
        /// </summary>
        public Boolean setMeans(int[][] mean1)
        {
            mean = mean1;
            return true;
        }

        /// <summary>
        /// If mean is still null, the loop throws; the catch turns that into a false result with
        /// the exception text in message.
        /// </summary>
        public Boolean printMean(RichTextBox richTextBox1)
        {
            try
            {
                for (int i = 0; i < mean.Length; ++i)
                {
                    richTextBox1.AppendText("Cluster " + i + ":\n");
                    for (int j = 0; j < mean[i].Length; ++j)
                    {
                        // NPrint values per cluster.
                        if (j >= NPrint) break;
                        richTextBox1.AppendText(mean[i][j] + " ");
                    }
                    richTextBox1.AppendText("\n");
                }
                return true;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return false;
            }
        }

        /// <summary>
        /// Writes the cluster count, W and H on separate lines, then every value followed by a tab.
        /// Because j restarts at zero for each cluster, a line break comes after every W values
        /// within a cluster; with W = 100 and 10000 values, that gives 100 lines of 100 values.
        /// </summary>
        public void saveFile(String fileName)
        {
            StreamWriter sw = new StreamWriter(fileName);
            sw.WriteLine(mean.Length + "");
            sw.WriteLine(W + "");
            sw.WriteLine(H + "");
            
            for(int i=0; i < mean.Length; ++i)
            {
                for(int j=0; j < mean[i].Length; ++j)
                {
                    sw.Write(mean[i][j] + "\t");
                    if (j % W == W - 1) sw.Write("\r\n");
                }
            }
            sw.Close();
        }

        /// <summary>
        /// folderName is joined directly to "f" + i + ".txt", so it must already end with a path
        /// separator; for example, "out\" with cluster 3 gives "out\f3.txt". Each file's header
        /// gives a count of 1 because it holds a single cluster.
        /// </summary>
        public void saveFilesToFolder(String folderName)
        {
            for (int i = 0; i < mean.Length; ++i)
            {
                String fileName = folderName + "f" + i + ".txt";
                StreamWriter sw = new StreamWriter(fileName);
                sw.WriteLine(1 + "");
                sw.WriteLine(W + "");
                sw.WriteLine(H + "");

                for (int j = 0; j < mean[i].Length; ++j)
                {
                    sw.Write(mean[i][j] + "\t");
                    if (j % W == W - 1) sw.Write("\r\n");
                }
                sw.Close();
            }
        }

        public Boolean createImage(String folderName, String filePrefix)
        {
            try
            {
                for (int i = 0; i < mean.Length; ++i)
                {
                    String fileName = folderName + filePrefix +i+".jpg";
                    b2 = null;
                    b2 = getBitmap(mean[i]);
                    // A null result means getBitmap rejected the array or failed, and message
                    // already holds the reason; files saved for earlier clusters stay on disk.
                    if (b2 == null) return false;
                    b2.Save(fileName);
                    // Disposing right after saving releases each bitmap's GDI+ resources before
                    // the next cluster is drawn.
                    b2.Dispose();
                }
                return true;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return false;
            }
        }

        /// <summary>
        /// Same as the fixed-size overload, except that each cluster must hold exactly
        /// segmentW*segmentH values.
        /// </summary>
        public Boolean createImage(String folderName, String filePrefix, int segmentW, int segmentH)
        {
            try
            {
                for (int i = 0; i < mean.Length; ++i)
                {
                    String fileName = folderName + filePrefix + i + ".jpg";
                    b2 = null;
                    b2 = getBitmap(mean[i], segmentW, segmentH);
                    if (b2 == null) return false;
                    b2.Save(fileName);
                    b2.Dispose();
                }
                return true;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return false;
            }
        }

        /// <summary>
        /// Saves the black-and-white rendering from getBitmapBinary, one file per cluster.
        /// </summary>
        public Boolean createImageBinary(String folderName, String filePrefix)
        {
            try
            {
                for (int i = 0; i < mean.Length; ++i)
                {
                    String fileName = folderName + filePrefix + i + ".jpg";
                    b2 = null;
                    b2 = getBitmapBinary(mean[i]);
                    if (b2 == null) return false;
                    b2.Save(fileName);
                    b2.Dispose();
                }
                return true;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return false;
            }
        }

        public Boolean createImageBinary(String folderName, String filePrefix, int segmentW, int segmentH)
        {
            try
            {
                for (int i = 0; i < mean.Length; ++i)
                {
                    String fileName = folderName + filePrefix + i + ".jpg";
                    b2 = null;
                    b2 = getBitmapBinary(mean[i], segmentW, segmentH);
                    if (b2 == null) return false;
                    b2.Save(fileName);
                    b2.Dispose();
                }
                return true;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return false;
            }
        }

        /// <summary>
        /// Needs exactly 10000 values. Index cnt runs row-major, so index 205 lands at x = 5, y =
        /// 2. Gray is 255 minus the value: 0 draws white and 255 draws black. A value outside
        /// 0..255 makes Color.FromArgb throw, and the catch returns null.
        /// </summary>
        public Bitmap getBitmap(int[] pixelValues)
        {
            if (pixelValues.Length != 10000)
            {
                message = "Pixel array length = " + pixelValues.Length;
                return null;
            }

            try
            {
                b1 = null;
                b1 = new Bitmap(100, 100);

                int cnt = 0;
                int temp;
                Color c1;

                for (int j = 0; j < b1.Height; ++j)
                {
                    for (int i = 0; i < b1.Width; ++i)
                    {
                        temp = pixelValues[cnt++];
                        c1 = Color.FromArgb(255 - temp, 255 - temp, 255 - temp);
                        b1.SetPixel(i, j, c1);
                    }
                }
                return b1;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return null;
            }
        }

        /// <summary>
        /// For example, segmentW = 20 and segmentH = 10 need 200 values; rows are filled top to
        /// bottom, 20 pixels each.
        /// </summary>
        public Bitmap getBitmap(int[] pixelValues, int segmentW, int segmentH)
        {
            if (pixelValues.Length != segmentW * segmentH)
            {
                message = "Pixel array length = " + pixelValues.Length;
                return null;
            }

            try
            {
                b1 = null;
                b1 = new Bitmap(segmentW, segmentH);

                int cnt = 0;
                int temp;
                Color c1;

                for (int j = 0; j < b1.Height; ++j)
                {
                    for (int i = 0; i < b1.Width; ++i)
                    {
                        temp = pixelValues[cnt++];
                        c1 = Color.FromArgb(255 - temp, 255 - temp, 255 - temp);
                        b1.SetPixel(i, j, c1);
                    }
                }
                return b1;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return null;
            }
        }

        /// <summary>
        /// Any positive value draws black; zero and negative values draw white.
        /// </summary>
        public Bitmap getBitmapBinary(int[] pixelValues)
        {
            if (pixelValues.Length != 10000)
            {
                message = "Pixel array length = " + pixelValues.Length;
                return null;
            }

            try
            {
                b1 = null;
                b1 = new Bitmap(100, 100);

                int cnt = 0;
                int temp;
                Color c1;

                for (int j = 0; j < b1.Height; ++j)
                {
                    for (int i = 0; i < b1.Width; ++i)
                    {
                        temp = pixelValues[cnt++];
                        if(temp > 0)
                            c1 = Color.FromArgb(0, 0, 0);
                        else c1 = Color.FromArgb(255, 255, 255);
                        b1.SetPixel(i, j, c1);
                    }
                }
                return b1;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return null;
            }
        }

        /// <summary>
        /// The size check and the row-major fill match the sized getBitmap overload; only the
        /// colour rule differs.
        /// </summary>
        public Bitmap getBitmapBinary(int[] pixelValues, int segmentW, int segmentH)
        {
            if (pixelValues.Length != segmentW*segmentH)
            {
                message = "Pixel array length = " + pixelValues.Length;
                return null;
            }

            try
            {
                b1 = null;
                b1 = new Bitmap(segmentW, segmentH);

                int cnt = 0;
                int temp;
                Color c1;

                for (int j = 0; j < b1.Height; ++j)
                {
                    for (int i = 0; i < b1.Width; ++i)
                    {
                        temp = pixelValues[cnt++];
                        if(temp > 0)
                            c1 = Color.FromArgb(0, 0, 0);
                        else c1 = Color.FromArgb(255, 255, 255);
                        b1.SetPixel(i, j, c1);
                    }
                }
                return b1;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return null;
            }
        }

        /// <summary>
        /// rnd.Next(0, 10) returns 0 through 9, and a cell becomes 1 when that draw exceeds the row
        /// index i, so row i is 1 with probability (9 - i)/10. Row 0 is about 90% ones, and row 9
        /// is always all zeros.
        /// </summary>
        public Boolean createRandomPatterns()
        {
            randomForThreshold = null;
            randomForThreshold = new int[randomN][];
            int i = 0;
            int j = 0;
            // Every row has W*H cells, so with W = H = 100 each row fits the 10000-value check in
            // getBitmapBinary.
            int size = W * H;
            try
            {
                System.Random rnd = new System.Random();
                for (i = 0; i < randomN; ++i)
                {
                    randomForThreshold[i] = new int[size];
                }

                for (i = 0; i < randomForThreshold.Length; ++i)
                {
                    for (j = 0; j < size; ++j)
                    {
                        int ave = rnd.Next(0, 10);
                        if (ave > i) randomForThreshold[i][j] = 1;
                        else randomForThreshold[i][j] = 0;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // Records the row and cell counters at the failure point along with the exception.
                message = "i = " + i + "  j = " + j + " " + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Draws each random row through the fixed 100 by 100 getBitmapBinary, so W*H must equal
        /// 10000 or the first row returns false. If createRandomPatterns has not run,
        /// randomForThreshold is null, and the exception is caught and reported as false.
        /// </summary>
        public Boolean createImageBinaryRandom(String folderName, String filePrefix)
        {
            try
            {
                for (int i = 0; i < randomForThreshold.Length; ++i)
                {
                    String fileName = folderName + filePrefix + i + ".jpg";
                    b2 = null;
                    b2 = getBitmapBinary(randomForThreshold[i]);
                    if (b2 == null) return false;
                    b2.Save(fileName);
                    b2.Dispose();
                }
                return true;
            }
            catch (Exception e1)
            {
                message = e1.ToString();
                return false;
            }
        }
    }
}
