namespace Peldador.TransApplet80.Attributor80
{
    /// <summary>
    /// The grey level of each cell of an 8 x 8 grid over the image, cells row by row.
    /// </summary>
    public class abmBioColorGrid8by8
    {
        private int[] grid = new int[64];

        public int getColorGrid8by8(int cell)
        {
            return grid[cell];
        }

        public void setColorGrid8by8(int cell, int v)
        {
            grid[cell] = v;
        }
    }
}
