using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.Results_1N80;
namespace Peldador.TransApplet80.MatchingEngineKeywords
{
    /// <summary>
    /// This is the Image Keywords Matching Engine.
    /// </summary>
    public interface I_MatchingEngineKeywords
    {
        /// <summary>
        ///  This method is use to set the Image Library to be search.
        /// </summary>
        /// <param name="lib">Reference to the Image Library.</param>
        /// <returns>True if Image Library has been loaded.</returns>
        bool setLibrary(ImageLibrary lib);
        /// <summary>
        /// This method locate an Image in the currently selected Image Library.
        /// </summary>
        /// <param name="sig">The unique Keyword string.</param>
        /// <returns>The matching records found in the Image Library.</returns>
        Results_1N findMatch(string sig);
    }
}
