using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Peldador.TransApplet80.MatchingFile
{
    /// <summary>
    /// A match file: one matching pair a line, the two signatures' IDs, tab-separated.
    /// </summary>
    public class MatchingFile
    {
        private RichTextBox display;
        private List<string[]> pairs = new List<string[]>();

        public MatchingFile(RichTextBox display1)
        {
            display = display1;
        }

        /// <summary>
        /// Replaces the pairs with those of the file; false (no pairs) on a missing file or a line
        /// without exactly two IDs.
        /// </summary>
        public bool readFile(string fileName)
        {
            pairs = new List<string[]>();
            try
            {
                List<string[]> p = new List<string[]>();
                foreach (string line in File.ReadAllLines(fileName))
                {
                    if (line.Trim().Length == 0) continue;
                    string[] v = line.Trim().Split('\t');
                    if (v.Length != 2)
                    {
                        display.AppendText(fileName + ": not a pair: " + line + "\n");
                        return false;
                    }
                    p.Add(v);
                }
                pairs = p;
                return true;
            }
            catch (Exception e)
            {
                display.AppendText(e.Message + "\n");
                return false;
            }
        }

        public List<string[]> getPairs()
        {
            return pairs;
        }

        public void printArray()
        {
            foreach (string[] p in pairs)
                display.AppendText(p[0] + "\t" + p[1] + "\n");
        }
    }
}
