/*
 * Builds the training rows from the matching pairs. Pair IDs become positions in tempList, each
 * row joins the two signatures' attributes, and each value is also rescaled to a percent of its
 * attribute's range. The calls go init_pairs_dataStructure, then init_pairs_dataStructure2, then
 * startTraining, after Step1_Data has filled tempList, y and M.
 */
using System;
using Peldador.TransApplet80.DataStructureNFMatch;
using Peldador.TransApplet80.ImageSignature80;

namespace Peldador.TransApplet80.MatchingEngineTraining80.TrainingObject
{
    /// <summary>
    /// Turns the matching pairs into training rows: row r holds the first signature's M
    /// attributes, then the second's (advSWArray), and the same values as percent of each
    /// attribute's range over all rows (advSWArray_percent).
    /// </summary>
    internal class Step2_Pairs
    {
        private Step0_DataPacket data;

        public Step2_Pairs(Step0_DataPacket data1)
        {
            data = data1;
        }

        public void init_pairs_dataStructure()
        {
            data.y1 = new DataStructureNFMatchPairArray();
            foreach (string[] pair in data.readPairs.getPairs())
            {
                // Array.IndexOf gives the first position of the ID in tempList, which is also that
                // signature's position in data.y.
                data.x1 = new DataStructureNFMatchPair(Array.IndexOf(data.tempList, pair[0]), Array.IndexOf(data.tempList, pair[1]));
                data.y1.pairs.Add(data.x1);
            }
        }

        public void init_pairs_dataStructure2(int Ninterval, int Nsize)
        {
            // The arrays are sized to the pair count that init_pairs_dataStructure built, so that
            // call must come first.
            data.advSWArray = new int[data.y1.pairs.Count][];
            data.advSWArray_percent = new int[data.y1.pairs.Count][];
            data.iAdvArray = 0;
        }

        public bool startTraining()
        {
            try
            {
                if (data.y1.pairs.Count == 0)
                {
                    data.msg.appendText("No matching pair!\n");
                    return false;
                }
                int M = data.M;
                for (int r = 0; r < data.y1.pairs.Count; r++)
                {
                    int[] a = getSignature(data.y1.pairs[r].first).getSignatureAttributes();
                    int[] b = getSignature(data.y1.pairs[r].second).getSignatureAttributes();
                    int[] row = new int[2 * M];
                    // A signature with fewer than M attributes makes Array.Copy throw, and the
                    // catch below turns that into false.
                    Array.Copy(a, 0, row, 0, M);
                    Array.Copy(b, 0, row, M, M);
                    data.advSWArray[r] = row;
                }
                // This is set before getRange because getRange reads only the first iAdvArray
                // rows.
                data.iAdvArray = data.y1.pairs.Count;

                int[] lo, hi;
                Step3_Train.getRange(data, out lo, out hi);
                for (int r = 0; r < data.iAdvArray; r++)
                {
                    data.advSWArray_percent[r] = new int[2 * M];
                    for (int j = 0; j < 2 * M; j++)
                    {
                        // Columns j and j+M hold the same attribute of the first and second
                        // signature, so both use range i. For example, lo 20, hi 70 and value 45
                        // give 25 * 100 / 50 = 50. A constant attribute (hi equal to lo) gives 0,
                        // and the long product keeps wide ranges from overflowing.
                        int i = j % M;
                        data.advSWArray_percent[r][j] = hi[i] > lo[i] ? (int)((data.advSWArray[r][j] - lo[i]) * 100L / (hi[i] - lo[i])) : 0;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                data.msg.appendText(e.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// Returns the index-th signature by advancing from the start, so each call costs time in
        /// proportion to index. It then resets the list so it is left at its start.
        /// </summary>
        private ImageSignature80.ImageSignature80 getSignature(int index)
        {
            data.y.Reset();
            for (int k = 0; k < index; k++) data.y.Advance();
            ImageSignature80.ImageSignature80 s = data.y.CurrentItem();
            data.y.Reset();
            return s;
        }

        /// <summary>
        /// Prints two tab-separated lines per row: the raw values, then the percents.
        /// </summary>
        public void print_AdvArray()
        {
            for (int r = 0; r < data.iAdvArray; r++)
                data.msg.appendText(string.Join("\t", data.advSWArray[r]) + "\n" + string.Join("\t", data.advSWArray_percent[r]) + "\n");
        }
    }
}
