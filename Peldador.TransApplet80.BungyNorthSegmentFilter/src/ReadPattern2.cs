/*
 * Reads the file's non-blank lines once into a queue, and two separate ReadPattern readers take
 * from it in turn. The first reader takes the header, the rows and any parameter line, which
 * leaves the queue at the second pattern's header. Each reader starts from PixelDataStructure's
 * defaults, so one pattern's parameters never carry over to the other. The results are copied out
 * after each read. If the second read fails, the first pattern's fields stay filled.
 */
using System;
using System.Collections.Generic;

namespace Peldador.TransApplet80.BungyNorthSegmentFilter
{
    /// <summary>
    /// Reads a file holding two patterns in ReadPattern's format, one after the other; the second
    /// fills the fields ending in 1.
    /// </summary>
    class ReadPattern2
    {
        public string message = "";
        public int[] a;
        public int W, H, S;
        public double weight_sample1_current1, weight_sample0_current1, weight_sample1_current0, weight_sample0_current0;
        public int threshold, NumberOfbadSpots;
        public int W1, H1;
        public int[] a1;
        public int S1;
        public double weight1_sample1_current1, weight1_sample0_current1, weight1_sample1_current0, weight1_sample0_current0;
        public int threshold1, NumberOfbadSpots1;

        public bool getArray(string textFile)
        {
            try
            {
                // Both reads use this one queue, so the second pattern starts wherever the first
                // read stopped.
                Queue<string> lines = ReadPattern.readLines(textFile);
                ReadPattern p = new ReadPattern();
                // If the first pattern has no parameter line, the second pattern's count line "1"
                // is a single token, not six. It is therefore left in the queue as the second
                // header.
                a = p.readBlock(lines);
                if (a == null)
                {
                    message = textFile + ": " + p.message;
                    return false;
                }
                W = p.W; H = p.H; S = p.S;
                weight_sample1_current1 = p.weight_sample1_current1;
                weight_sample0_current1 = p.weight_sample0_current1;
                weight_sample1_current0 = p.weight_sample1_current0;
                weight_sample0_current0 = p.weight_sample0_current0;
                threshold = p.threshold;
                NumberOfbadSpots = p.NumberOfbadSpots;

                // A new reader is used so that the first pattern's values, already copied out, are
                // not mixed into this read.
                ReadPattern p1 = new ReadPattern();
                a1 = p1.readBlock(lines);
                // Fewer than three lines left after the first pattern make this read fail with the
                // header message.
                if (a1 == null)
                {
                    message = textFile + ": second pattern: " + p1.message;
                    return false;
                }
                W1 = p1.W; H1 = p1.H; S1 = p1.S;
                weight1_sample1_current1 = p1.weight_sample1_current1;
                weight1_sample0_current1 = p1.weight_sample0_current1;
                weight1_sample1_current0 = p1.weight_sample1_current0;
                weight1_sample0_current0 = p1.weight_sample0_current0;
                threshold1 = p1.threshold;
                NumberOfbadSpots1 = p1.NumberOfbadSpots;
                // Any lines after the second pattern are ignored.
                message = "";
                return true;
            }
            catch (Exception e)
            {
                // Catches failures such as a missing file or a count, row or parameter that does
                // not parse.
                message = textFile + ": " + e.Message;
                return false;
            }
        }
    }
}
