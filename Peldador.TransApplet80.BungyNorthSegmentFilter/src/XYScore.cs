using System;

namespace Peldador.TransApplet80.BungyNorthSegmentFilter
{
    /// <summary>
    /// One matching window: position and size in the working image, its score, the template
    /// (ID_Sample) and the window's number in the scan (ID_Position). Sorting puts the highest
    /// score first.
    /// </summary>
    public class XYScore : IComparable<XYScore>
    {
        public int x;
        public int y;
        public int w;
        public int h;
        public int score;
        public int ID_Sample;
        public int ID_Position;

        public int CompareTo(XYScore other)
        {
            return other.score.CompareTo(score);
        }

        public string toString()
        {
            return x + " " + y + " " + w + " " + h + " " + score + " " + ID_Sample + " " + ID_Position;
        }
    }
}
