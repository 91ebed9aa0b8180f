/*
 * Turns each file into a PixelDataStructure through PixelArrayFromFile, either from the whole file
 * or cut to one rectangle, and both cases share one routine. Training is all or nothing:
 * trainDataStructure stays null until every file has given a pattern with data and at least one
 * set pixel. The print methods look a template up by its array position, write the text into
 * message, and fail for a position that is not trained.
 */
using System;
using Peldador.TransApplet80.DalteviaDirectMatching;

namespace Peldador.TransApplet80.BungyNorthSegmentFilter
{
    /// <summary>
    /// Builds one template a file; the array index is the template's ID_Sample.
    /// </summary>
    class BungyNorthSegmentFilterTrain
    {
        internal string message = "";
        internal PixelDataStructure[] trainDataStructure;
        private PixelArrayFromFile pixelArrayFromFile = new PixelArrayFromFile();

        public bool getSampleArrayFromFile(string[] files)
        {
            return getSampleArray(files, (file) => pixelArrayFromFile.generatePattern(file));
        }

        /// <summary>
        /// Takes the rectangle (x1, y1, w1, h1) of each file as the template.
        /// </summary>
        public bool getSampleArrayFromFile(string[] files, int x1, int y1, int w1, int h1)
        {
            return getSampleArray(files, (file) => pixelArrayFromFile.generatePattern(file, x1, y1, w1, h1));
        }

        private bool getSampleArray(string[] files, Func<string, PixelDataStructure> generate)
        {
            try
            {
                // Dropping the old templates first means a failed run never leaves the previous
                // set in use.
                trainDataStructure = null;
                PixelDataStructure[] patterns = new PixelDataStructure[files.Length];
                for (int i = 0; i < files.Length; i++)
                {
                    patterns[i] = generate(files[i]);
                    // A pattern without data means generation failed, and the pattern's own
                    // message carries the reason.
                    if (patterns[i].data == null)
                    {
                        message = patterns[i].message;
                        return false;
                    }
                    // A template with no set pixel is rejected, and the files after it are not
                    // read.
                    if (patterns[i].S <= 0)
                    {
                        message = files[i] + ": the pattern has no set pixel!";
                        return false;
                    }
                }
                // An empty file list reaches this point without any check, giving an empty
                // template set and "Trained 0 patterns."
                trainDataStructure = patterns;
                message = "Trained " + files.Length + " patterns.";
                return true;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return false;
            }
        }

        public bool printTrainPattern(int i)
        {
            if (!isTrained(i)) return false;
            PixelDataStructure p = trainDataStructure[i];
            message = ReadPattern.toRows(p.data, p.W, p.H);
            return true;
        }

        public bool printTrainDataStructure(int i)
        {
            if (!isTrained(i)) return false;
            PixelDataStructure p = trainDataStructure[i];
            // The four weights are written in the same order as in the template file's parameter
            // line.
            message = "W = " + p.W + "\nH = " + p.H + "\nS = " + p.S
                + "\nweights = " + p.weight_sample1_current1 + " " + p.weight_sample0_current1 + " " + p.weight_sample1_current0 + " " + p.weight_sample0_current0
                + "\nthreshold = " + p.threshold + "\nNumberOfbadSpots = " + p.NumberOfbadSpots + "\n";
            return true;
        }

        private bool isTrained(int i)
        {
            // A negative index is rejected just like one past the end, and so is any index before
            // training succeeds.
            if (trainDataStructure == null || i < 0 || i >= trainDataStructure.Length)
            {
                message = "No pattern " + i + "!";
                return false;
            }
            return true;
        }
    }
}
