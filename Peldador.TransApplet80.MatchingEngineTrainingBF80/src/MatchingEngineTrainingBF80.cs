using System.Windows.Forms;

namespace Peldador.TransApplet80.MatchingEngineTrainingBF80
{
    /// <summary>
    /// The engine's second trainer: it holds its display and data folder, which is all its only
    /// caller hands it.
    /// </summary>
    public class MatchingEngineTrainingBF80
    {
        internal RichTextBox display;
        internal string dataFolder;

        public MatchingEngineTrainingBF80(RichTextBox display1, string dataFolder1)
        {
            display = display1;
            dataFolder = dataFolder1;
        }
    }
}
