using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Peldador.TransApplet80.DalteviaDirectMatching;

namespace Peldador.TransApplet80.BungyNorthSegmentFilter
{
    /// <summary>
    /// Reads a template file: a line with the count 1, a line with W, a line with H, then H rows of
    /// W cells of 0/1 (tab-separated or written together), optionally followed by one line of six
    /// numbers: the weights w11 w01 w10 w00, the threshold and NumberOfbadSpots. Without that line
    /// they keep PixelDataStructure's defaults.
    /// </summary>
    class ReadPattern
    {
        public int W, H, S;
        public double weight_sample1_current1, weight_sample0_current1, weight_sample1_current0, weight_sample0_current0;
        public int threshold, NumberOfbadSpots;
        public string message = "";

        /// <summary>
        /// The whole template, or null with the reason in message.
        /// </summary>
        public int[] getArray(string textFile)
        {
            try
            {
                Queue<string> lines = readLines(textFile);
                int[] a = readBlock(lines);
                if (a != null) message = "";
                return a;
            }
            catch (Exception e)
            {
                message = textFile + ": " + e.Message;
                return null;
            }
        }

        /// <summary>
        /// The rectangle (x1, y1, w1, h1) of the template, with W, H and S of that rectangle.
        /// </summary>
        public int[] getArray(string textFile, int x1, int y1, int w1, int h1)
        {
            int[] a = getArray(textFile);
            if (a == null) return null;
            if (x1 < 0 || y1 < 0 || w1 <= 0 || h1 <= 0 || x1 + w1 > W || y1 + h1 > H)
            {
                message = textFile + ": rectangle outside the " + W + " x " + H + " pattern!";
                return null;
            }
            int[] b = new int[w1 * h1];
            S = 0;
            for (int j = 0; j < h1; j++)
                for (int i = 0; i < w1; i++)
                {
                    b[i + j * w1] = a[x1 + i + (y1 + j) * W];
                    S += b[i + j * w1];
                }
            W = w1;
            H = h1;
            return b;
        }

        internal static Queue<string> readLines(string textFile)
        {
            Queue<string> lines = new Queue<string>();
            foreach (string line in File.ReadAllLines(textFile))
                if (line.Trim().Length > 0) lines.Enqueue(line.Trim());
            return lines;
        }

        /// <summary>
        /// Reads one pattern from the lines and sets the fields; null with the reason in message.
        /// </summary>
        internal int[] readBlock(Queue<string> lines)
        {
            if (lines.Count < 3)
            {
                message = "Pattern header missing!";
                return null;
            }
            PixelDataStructure defaults = new PixelDataStructure();
            weight_sample1_current1 = defaults.weight_sample1_current1;
            weight_sample0_current1 = defaults.weight_sample0_current1;
            weight_sample1_current0 = defaults.weight_sample1_current0;
            weight_sample0_current0 = defaults.weight_sample0_current0;
            threshold = defaults.threshold;
            NumberOfbadSpots = defaults.NumberOfbadSpots;
            lines.Dequeue();
            W = int.Parse(lines.Dequeue());
            H = int.Parse(lines.Dequeue());
            int[] a = new int[W * H];
            S = 0;
            for (int j = 0; j < H; j++)
            {
                if (lines.Count == 0)
                {
                    message = "Pattern has fewer than " + H + " rows!";
                    return null;
                }
                string row = lines.Dequeue();
                string[] cells = row.Contains("\t") ? row.Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries) : null;
                int n = cells != null ? cells.Length : row.Length;
                if (n != W)
                {
                    message = "Row " + j + " has " + n + " cells, not " + W + "!";
                    return null;
                }
                for (int i = 0; i < W; i++)
                {
                    int v = cells != null ? int.Parse(cells[i]) : row[i] - '0';
                    a[i + j * W] = v == 1 ? 1 : 0;
                    S += a[i + j * W];
                }
            }
            if (lines.Count > 0)
            {
                string[] p = lines.Peek().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 6)
                {
                    lines.Dequeue();
                    weight_sample1_current1 = double.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture);
                    weight_sample0_current1 = double.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture);
                    weight_sample1_current0 = double.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture);
                    weight_sample0_current0 = double.Parse(p[3], System.Globalization.CultureInfo.InvariantCulture);
                    threshold = int.Parse(p[4]);
                    NumberOfbadSpots = int.Parse(p[5]);
                }
            }
            return a;
        }

        /// <summary>
        /// A 0/1 array written as H rows of W digits.
        /// </summary>
        internal static string toRows(int[] a, int W, int H)
        {
            StringBuilder s = new StringBuilder();
            for (int j = 0; j < H; j++)
            {
                for (int i = 0; i < W; i++)
                    s.Append(a[i + j * W]);
                s.Append("\n");
            }
            return s.ToString();
        }
    }
}
