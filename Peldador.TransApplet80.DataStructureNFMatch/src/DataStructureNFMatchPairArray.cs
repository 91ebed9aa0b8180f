using System.Collections.Generic;

namespace Peldador.TransApplet80.DataStructureNFMatch
{
    /// <summary>
    /// The matching pairs of a training run, in match-file order.
    /// </summary>
    public class DataStructureNFMatchPairArray
    {
        public List<DataStructureNFMatchPair> pairs = new List<DataStructureNFMatchPair>();
    }
}
