using System;
using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.DataStructureNF
{
    /// <summary>
    /// A neural-filter table: one gap cell per attribute. Each gap holds, per interval of the
    /// attribute's range [xmin, xmax], the interval start (X) and the largest (max cell) and
    /// smallest (min cell) difference (Y) a matching pair showed there. getSize is the size code
    /// 0..4: how many neighbouring intervals each pair widens.
    /// </summary>
    public class DataStructureNF
    {
        private DataStructureNFGapCell[] gaps;
        private int[] xMin;
        private int[] xMax;
        private int size = 0;
        private MessageWindow msg;

        public DataStructureNF(int nGaps, int nIntervals, MessageWindow msg1)
        {
            msg = msg1;
            gaps = new DataStructureNFGapCell[nGaps];
            for (int i = 0; i < nGaps; i++)
                gaps[i] = new DataStructureNFGapCell(nIntervals);
            xMin = new int[nGaps];
            xMax = new int[nGaps];
        }

        /// <summary>
        /// Number of gaps (attributes).
        /// </summary>
        public int getN()
        {
            return gaps.Length;
        }

        /// <summary>
        /// Resizes the table to n gaps; gaps kept keep their cells, new ones get the interval count
        /// of gap 0.
        /// </summary>
        public void setN(int n)
        {
            int nIntervals = gaps.Length > 0 ? ((DataStructureNFBasicCell)gaps[0].getMax()).getDataX().Length : 0;
            DataStructureNFGapCell[] g = new DataStructureNFGapCell[n];
            for (int i = 0; i < n; i++)
                g[i] = i < gaps.Length ? gaps[i] : new DataStructureNFGapCell(nIntervals);
            gaps = g;
            Array.Resize(ref xMin, n);
            Array.Resize(ref xMax, n);
        }

        public int getSize()
        {
            return size;
        }

        public void setSize(int x)
        {
            size = x;
        }

        public int getXMin(int i)
        {
            return xMin[i];
        }

        public void setXMin(int i, int v)
        {
            xMin[i] = v;
        }

        public int getXMax(int i)
        {
            return xMax[i];
        }

        public void setXMax(int i, int v)
        {
            xMax[i] = v;
        }

        public DataStructureNFGapCell getGap(int i)
        {
            return gaps[i];
        }

        /// <summary>
        /// The interval of gap i that value v falls in: the last one whose start is at most v;
        /// values below the first start fall in interval 0.
        /// </summary>
        public int getInterval(int i, int v)
        {
            int[] x = ((DataStructureNFBasicCell)gaps[i].getMax()).getDataX();
            int k = 0;
            while (k + 1 < x.Length && x[k + 1] <= v) k++;
            return k;
        }

        /// <summary>
        /// Value v as a percentage of gap i's range [xmin, xmax] (0 for an empty range).
        /// </summary>
        public int toPercent(int i, int v)
        {
            return toPercentOfRange(i, v - xMin[i]);
        }

        /// <summary>
        /// A difference d as a percentage of the width of gap i's range (0 for an empty range).
        /// </summary>
        public int toPercentOfRange(int i, int d)
        {
            long range = (long)xMax[i] - xMin[i];
            return range > 0 ? (int)(d * 100L / range) : 0;
        }
    }
}
