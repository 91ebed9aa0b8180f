namespace Peldador.TransApplet80.EntryPoint80
{
    /// <summary>
    /// The settings object a host creates and hands to ImageToNormalRepresentation; no caller
    /// reads a member of it.
    /// </summary>
    public class EntryPoint80
    {
    }
}
