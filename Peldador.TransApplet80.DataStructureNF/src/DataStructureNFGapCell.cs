namespace Peldador.TransApplet80.DataStructureNF
{
    /// <summary>
    /// The gap of one attribute: the largest (max) and smallest (min) difference per interval.
    /// </summary>
    public class DataStructureNFGapCell
    {
        private DataStructureNFBasicCell max;
        private DataStructureNFBasicCell min;

        public DataStructureNFGapCell(int nIntervals)
        {
            max = new DataStructureNFBasicCell(nIntervals);
            min = new DataStructureNFBasicCell(nIntervals);
        }

        public DataStructureNFSingleCell getMax()
        {
            return max;
        }

        public DataStructureNFSingleCell getMin()
        {
            return min;
        }
    }
}
