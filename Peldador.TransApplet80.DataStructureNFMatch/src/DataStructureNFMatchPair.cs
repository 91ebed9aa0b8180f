namespace Peldador.TransApplet80.DataStructureNFMatch
{
    /// <summary>
    /// A matching pair: the indexes of its two signatures in the template list.
    /// </summary>
    public class DataStructureNFMatchPair
    {
        public int first;
        public int second;

        public DataStructureNFMatchPair(int first1, int second1)
        {
            first = first1;
            second = second1;
        }
    }
}
