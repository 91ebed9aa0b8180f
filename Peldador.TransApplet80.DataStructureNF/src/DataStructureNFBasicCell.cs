/*
 * Holds two equal-length arrays, zero-filled with one slot per interval. The getters return the
 * arrays themselves, so writing through them changes the cell.
 */
namespace Peldador.TransApplet80.DataStructureNF
{
    /// <summary>
    /// X = interval starts, Y = the learned difference per interval.
    /// </summary>
    public class DataStructureNFBasicCell : DataStructureNFSingleCell
    {
        private int[] dataX;
        private int[] dataY;

        public DataStructureNFBasicCell(int nIntervals)
        {
            dataX = new int[nIntervals];
            dataY = new int[nIntervals];
        }

        public int[] getDataX()
        {
            return dataX;
        }

        /// <summary>
        /// There is no length check. DataStructureNF.getInterval walks the max cell's X array, so
        /// the array set here decides that gap's interval count.
        /// </summary>
        public void setDataX(int[] x)
        {
            dataX = x;
        }

        public int[] getDataY()
        {
            return dataY;
        }

        public void setDataY(int[] y)
        {
            dataY = y;
        }
    }
}
