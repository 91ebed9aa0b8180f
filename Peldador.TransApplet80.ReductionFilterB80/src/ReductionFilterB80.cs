namespace Peldador.TransApplet80.ReductionFilterB80
{
    /// <summary>
    /// The reduction BungyNorthFilter uses: the same 100 x 100 ink grid and profiles as
    /// ReductionFilter80.
    /// </summary>
    public class ReductionFilterB80 : Peldador.TransApplet80.ReductionFilter80.ReductionFilter80
    {
    }
}
