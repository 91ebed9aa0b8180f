using System;

namespace Peldador.TransApplet80.MatchingEngineTraining80.TrainingObject
{
    using Peldador.TransApplet80.DataStructureNF;

    /// <summary>
    /// Fills the four tables on data.p from the training rows. Per attribute, the range [xmin,
    /// xmax] is cut into equal intervals (X = their starts); every matching pair widens, in the
    /// interval of its first value and the getSize() intervals on either side, the largest
    /// (max.Y) and smallest (min.Y) difference second minus first. abmtga1 takes the pairs the
    /// other way round. The _Scaled tables hold X and Y as percent of the range. Reverse training
    /// narrows the gaps so that the given pairs fall outside.
    /// </summary>
    internal class Step3_Train
    {
        private Step0_DataPacket data;

        public Step3_Train(Step0_DataPacket data1)
        {
            data = data1;
        }

        public void get_gap_array()
        {
            int[] lo, hi;
            getRange(data, out lo, out hi);
            fill(data.p.abmtga, data.p.abmtga1, lo, hi, false, false);
        }

        public void get_gap_array_Scaled()
        {
            int[] lo, hi;
            getRange(data, out lo, out hi);
            fill(data.p.abmtga_Scaled, data.p.abmtga1_Scaled, lo, hi, true, false);
        }

        /// <summary>
        /// Fills on the fixed range [min, max] for every attribute, adding to what earlier calls
        /// put in the same tables.
        /// </summary>
        public void get_gap_array(int max, int min)
        {
            fill(data.p.abmtga, data.p.abmtga1, fixedRange(min), fixedRange(max), false, false);
        }

        public void get_gap_array_Scaled(int max, int min)
        {
            fill(data.p.abmtga_Scaled, data.p.abmtga1_Scaled, fixedRange(min), fixedRange(max), true, false);
        }

        public void get_gap_array_retrain()
        {
            apply(data.p.abmtga, false, false, false);
            apply(data.p.abmtga1, false, true, false);
        }

        public void get_gap_array_Scaled_retrain()
        {
            apply(data.p.abmtga_Scaled, true, false, false);
            apply(data.p.abmtga1_Scaled, true, true, false);
        }

        public void get_gap_array_reverse()
        {
            apply(data.p.abmtga, false, false, true);
            apply(data.p.abmtga1, false, true, true);
        }

        public void get_gap_array_Scaled_reverse()
        {
            apply(data.p.abmtga_Scaled, true, false, true);
            apply(data.p.abmtga1_Scaled, true, true, true);
        }

        /// <summary>
        /// The largest value of the current rows.
        /// </summary>
        public int getMax()
        {
            int m = int.MinValue;
            for (int r = 0; r < data.iAdvArray; r++)
                foreach (int v in data.advSWArray[r]) m = Math.Max(m, v);
            return m;
        }

        public int getMin()
        {
            int m = int.MaxValue;
            for (int r = 0; r < data.iAdvArray; r++)
                foreach (int v in data.advSWArray[r]) m = Math.Min(m, v);
            return m;
        }

        /// <summary>
        /// Per attribute, the smallest and largest value of both signatures over the current rows.
        /// </summary>
        internal static void getRange(Step0_DataPacket data, out int[] lo, out int[] hi)
        {
            lo = new int[data.M];
            hi = new int[data.M];
            for (int i = 0; i < data.M; i++)
            {
                lo[i] = int.MaxValue;
                hi[i] = int.MinValue;
                for (int r = 0; r < data.iAdvArray; r++)
                {
                    lo[i] = Math.Min(lo[i], Math.Min(data.advSWArray[r][i], data.advSWArray[r][data.M + i]));
                    hi[i] = Math.Max(hi[i], Math.Max(data.advSWArray[r][i], data.advSWArray[r][data.M + i]));
                }
                if (data.iAdvArray == 0) lo[i] = hi[i] = 0;
            }
        }

        private int[] fixedRange(int v)
        {
            int[] a = new int[data.M];
            for (int i = 0; i < a.Length; i++) a[i] = v;
            return a;
        }

        private void fill(DataStructureNF t, DataStructureNF t1, int[] lo, int[] hi, bool scaled, bool narrow)
        {
            setIntervals(t, lo, hi, scaled);
            setIntervals(t1, lo, hi, scaled);
            apply(t, scaled, false, narrow);
            apply(t1, scaled, true, narrow);
        }

        /// <summary>
        /// Sets each gap's range and interval starts; the Y values are left as they are.
        /// </summary>
        private void setIntervals(DataStructureNF t, int[] lo, int[] hi, bool scaled)
        {
            for (int i = 0; i < t.getN(); i++)
            {
                t.setXMin(i, lo[i]);
                t.setXMax(i, hi[i]);
                int[] x = ((DataStructureNFBasicCell)t.getGap(i).getMax()).getDataX();
                for (int k = 0; k < x.Length; k++)
                    x[k] = scaled ? k * 100 / x.Length : (int)(lo[i] + ((long)hi[i] - lo[i]) * k / x.Length);
                Array.Copy(x, ((DataStructureNFBasicCell)t.getGap(i).getMin()).getDataX(), x.Length);
            }
        }

        /// <summary>
        /// Widens (or, with narrow, shrinks) the gaps with every row; reversed takes the second
        /// signature as the first.
        /// </summary>
        private void apply(DataStructureNF t, bool scaled, bool reversed, bool narrow)
        {
            int M = data.M;
            for (int r = 0; r < data.iAdvArray; r++)
            {
                for (int i = 0; i < M; i++)
                {
                    int a = data.advSWArray[r][reversed ? M + i : i];
                    int b = data.advSWArray[r][reversed ? i : M + i];
                    int v = scaled ? t.toPercent(i, a) : a;
                    int d = scaled ? t.toPercentOfRange(i, b - a) : b - a;
                    int[] maxY = ((DataStructureNFBasicCell)t.getGap(i).getMax()).getDataY();
                    int[] minY = ((DataStructureNFBasicCell)t.getGap(i).getMin()).getDataY();
                    int k = t.getInterval(i, v);
                    for (int j = Math.Max(0, k - t.getSize()); j <= Math.Min(maxY.Length - 1, k + t.getSize()); j++)
                    {
                        if (!narrow)
                        {
                            maxY[j] = Math.Max(maxY[j], d);
                            minY[j] = Math.Min(minY[j], d);
                        }
                        else if (minY[j] <= d && d <= maxY[j])
                        {
                            if (d >= 0) maxY[j] = d - 1;
                            else minY[j] = d + 1;
                        }
                    }
                }
            }
        }
    }
}
