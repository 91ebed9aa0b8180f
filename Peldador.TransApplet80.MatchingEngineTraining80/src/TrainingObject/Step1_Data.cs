/*
 * Reads the signature file and the match file into the shared data packet, then checks that every
 * ID named in a pair belongs to a loaded signature. Step2_Pairs turns those IDs back into list
 * positions through tempList, so this step must succeed before it runs.
 */
using System;
using System.Collections.Generic;

namespace Peldador.TransApplet80.MatchingEngineTraining80.TrainingObject
{
    /// <summary>
    /// Loads the template (signature) file into data.y and the match file into data.readPairs;
    /// sets N (signatures), M (attributes) and tempList (the signature IDs, in file order).
    /// </summary>
    internal class Step1_Data
    {
        private Step0_DataPacket data;

        public Step1_Data(Step0_DataPacket data1)
        {
            data = data1;
        }

        /// <summary>
        /// Returns true only when both files read, the template holds at least one signature with
        /// attributes, and every pair ID is known. Any failure, thrown ones included, writes its
        /// reason to the message window and returns false.
        /// </summary>
        public bool getData(string templateFile, string matchFile)
        {
            try
            {
                if (!data.readSignatures.readFile(templateFile))
                {
                    data.msg.appendText("Template file fails: " + templateFile + "\n");
                    return false;
                }
                if (!data.readPairs.readFile(matchFile))
                {
                    data.msg.appendText("Match file fails: " + matchFile + "\n");
                    return false;
                }
                data.y = data.readSignatures.getList();
                data.N = data.y.getN();
                data.M = data.y.getM();
                List<string> ids = new List<string>();
                // Walks the list once to collect the IDs in list order, then resets it so that
                // later readers start from the first signature.
                for (data.y.Reset(); !data.y.EndOfList(); data.y.Advance())
                    ids.Add(data.y.CurrentItem().getID());
                data.y.Reset();
                data.tempList = ids.ToArray();
                // This check comes after tempList is set, so tempList is filled even when the
                // method returns false.
                if (data.N == 0 || data.M == 0)
                {
                    data.msg.appendText("No signature in " + templateFile + "\n");
                    return false;
                }
                foreach (string[] pair in data.readPairs.getPairs())
                {
                    foreach (string id in pair)
                    {
                        if (!ids.Contains(id))
                        {
                            data.msg.appendText("Unknown ID " + id + " in " + matchFile + "\n");
                            return false;
                        }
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
    }
}
