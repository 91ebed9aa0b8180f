namespace Peldador.TransApplet80.DataStructureNF
{
    /// <summary>
    /// A cell of a gap; its data lives in DataStructureNFBasicCell.
    /// </summary>
    public class DataStructureNFSingleCell
    {
    }
}
