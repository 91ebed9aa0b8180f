using System.Windows.Forms;

namespace Peldador.TransApplet80.ScoreEngine
{
    /// <summary>
    /// Turns the share of passing attributes into a score 0..100, shared by the engines of a group.
    /// </summary>
    public class ScoreEngine
    {
        private RichTextBox display;

        public ScoreEngine(RichTextBox display1)
        {
            display = display1;
        }

        /// <summary>
        /// passed of total attributes as a percentage.
        /// </summary>
        public int getScore(int passed, int total)
        {
            return total > 0 ? passed * 100 / total : 0;
        }

        /// <summary>
        /// A score relative to the best score of the search.
        /// </summary>
        public int getRelativeScore(int score, int best)
        {
            return best > 0 ? score * 100 / best : 0;
        }
    }
}
