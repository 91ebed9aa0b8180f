/*
 * Stores search results as named string columns in a dictionary, each column created on its first
 * add. The paired add and get methods for the score, image data, position fields and ten keyword
 * columns all go through the private add and get helpers. Rows line up only when every column
 * receives one entry per row, as MatchingEngine.addRow does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Peldador.TransApplet80.Results_1N80
{
    /// <summary>
    /// The matches of a 1:N search as parallel string columns; row i is entry i of every column.
    /// A cell that was never added reads as "".
    /// </summary>
    public class Results_1N
    {
        private RichTextBox display;
        /// <summary>
        /// Maps each column name to its values in add order. The names are the fixed strings used
        /// by the public methods below.
        /// </summary>
        private Dictionary<string, List<string>> columns = new Dictionary<string, List<string>>();

        public Results_1N()
        {
        }

        public Results_1N(RichTextBox display1)
        {
            display = display1;
        }

        public int getNumberOfMatches()
        {
            // Takes the longest column, so a row that got only some of its cells still counts. An
            // empty result gives 0.
            return columns.Count == 0 ? 0 : columns.Values.Max(c => c.Count);
        }

        public void clear()
        {
            // Removes the columns themselves, so the next add starts each column anew.
            columns.Clear();
        }

        private void add(string column, string s)
        {
            // Creates the column on demand, so adding to a new column name never fails.
            if (!columns.ContainsKey(column)) columns[column] = new List<string>();
            columns[column].Add(s);
        }

        private string get(string column, int row)
        {
            List<string> c;
            // A missing column or a row past its end yields an empty string. A negative row
            // reaches the list indexer and throws ArgumentOutOfRangeException.
            if (!columns.TryGetValue(column, out c) || row >= c.Count) return "";
            return c[row];
        }

        public void addScore(string s)
        {
            // Scores are stored as text. MatchingEngine writes the thresholded score here, which
            // may be relative, and the absolute score in S.
            add("Score", s);
        }

        public string getScore(int i)
        {
            return get("Score", i);
        }

        public void addImagePath(string s)
        {
            add("ImagePath", s);
        }

        public string getImagePath(int i)
        {
            return get("ImagePath", i);
        }

        public void addImageName(string s)
        {
            add("ImageName", s);
        }

        public string getImageName(int i)
        {
            return get("ImageName", i);
        }

        public void addImageID(string s)
        {
            add("ImageID", s);
        }

        public string getImageID(int i)
        {
            return get("ImageID", i);
        }

        public void addX(string s)
        {
            add("X", s);
        }

        public string getX(int i)
        {
            return get("X", i);
        }

        public void addY(string s)
        {
            add("Y", s);
        }

        public string getY(int i)
        {
            return get("Y", i);
        }

        public void addW(string s)
        {
            add("W", s);
        }

        public string getW(int i)
        {
            return get("W", i);
        }

        public void addH(string s)
        {
            add("H", s);
        }

        public string getH(int i)
        {
            return get("H", i);
        }

        public void addR(string s)
        {
            // MatchingEngine.addRow writes "0" here.
            add("R", s);
        }

        public string getR(int i)
        {
            return get("R", i);
        }

        public void addS(string s)
        {
            add("S", s);
        }

        public string getS(int i)
        {
            return get("S", i);
        }

        public void addKey0(string s)
        {
            // Keyword columns Key0 to Key9 take getKeyWords(0) to getKeyWords(9), with a missing
            // keyword stored as "".
            add("Key0", s);
        }

        public string getKey0(int i)
        {
            return get("Key0", i);
        }

        public void addKey1(string s)
        {
            add("Key1", s);
        }

        public string getKey1(int i)
        {
            return get("Key1", i);
        }

        public void addKey2(string s)
        {
            add("Key2", s);
        }

        public string getKey2(int i)
        {
            return get("Key2", i);
        }

        public void addKey3(string s)
        {
            add("Key3", s);
        }

        public string getKey3(int i)
        {
            return get("Key3", i);
        }

        public void addKey4(string s)
        {
            add("Key4", s);
        }

        public string getKey4(int i)
        {
            return get("Key4", i);
        }

        public void addKey5(string s)
        {
            add("Key5", s);
        }

        public string getKey5(int i)
        {
            return get("Key5", i);
        }

        public void addKey6(string s)
        {
            add("Key6", s);
        }

        public string getKey6(int i)
        {
            return get("Key6", i);
        }

        public void addKey7(string s)
        {
            add("Key7", s);
        }

        public string getKey7(int i)
        {
            return get("Key7", i);
        }

        public void addKey8(string s)
        {
            add("Key8", s);
        }

        public string getKey8(int i)
        {
            return get("Key8", i);
        }

        public void addKey9(string s)
        {
            add("Key9", s);
        }

        public string getKey9(int i)
        {
            // As with every getter, a row past the end of Key9 gives "" rather than an error.
            return get("Key9", i);
        }
    }
}
