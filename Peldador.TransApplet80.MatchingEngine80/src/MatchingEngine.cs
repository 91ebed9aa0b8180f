using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.DataStructureNF;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.MatchingEngine80
{
    /// <summary>
    /// 1:N matching of a query signature against an image library. An attribute of a library
    /// signature passes when its difference from the query lies inside the neural filter's gap at
    /// the query value's interval (either table direction), the gap widened by the filter's scale
    /// and by Blurring percent; with the filter bypassed or untrained for this attribute count, it
    /// passes when it lies within Sensitivity percent of the query value. The share of passing
    /// attributes is the score; rows at or above Threshold come back best first.
    /// </summary>
    public class MatchingEngine
    {
        private MessageWindow msg;
        private RichTextBox display;
        private int signatureType = 1;
        private ScoreEngine.ScoreEngine scoreEngine;
        private MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 bfTraining;
        private MatchingEngineTraining80.MatchingEngineTraining80 nfTraining;
        private ImageSignatureList list = null;
        private int neuralOutputType = 0;
        private int threshold = 50;
        private int sensitivity = 10;
        private int blurring = 0;
        private int useRelativeScore = 0;

        public MatchingEngine(RichTextBox display1)
        {
            display = display1;
            msg = new MessageWindow(display1);
            scoreEngine = new ScoreEngine.ScoreEngine(display1);
        }

        public void setSignatureType(int x)
        {
            signatureType = x;
        }

        public void setScoreEngine(ScoreEngine.ScoreEngine s)
        {
            scoreEngine = s;
        }

        public void setBFTraining(MatchingEngineTrainingBF80.MatchingEngineTrainingBF80 t)
        {
            bfTraining = t;
        }

        public void setNFTraining(MatchingEngineTraining80.MatchingEngineTraining80 t)
        {
            nfTraining = t;
        }

        /// <summary>
        /// False (library unchanged) for a null or unloaded library.
        /// </summary>
        public bool setLibrary(ImageLibrary lib)
        {
            if (lib == null || lib.getList() == null)
            {
                msg.appendText("Set Library fails!\n");
                return false;
            }
            list = lib.getList();
            return true;
        }

        /// <summary>
        /// The neural filters by ID with their interval counts.
        /// </summary>
        public string[] getNeuralFilterNames()
        {
            if (nfTraining == null) return new string[0];
            return Enumerable.Range(0, 6).Select(i => "NeuralFilter " + i + ": " + nfTraining.getNeurons(i) + " intervals").ToArray();
        }

        public void setNeuralOutputType(int x) { neuralOutputType = x; }
        public int getNeuralOutputType() { return neuralOutputType; }
        public void setThreshold(int x) { threshold = x; }
        public int getThreshold() { return threshold; }
        public void setSensitivity(int x) { sensitivity = x; }
        public int getSensitivity() { return sensitivity; }
        public void setBlurring(int x) { blurring = x; }
        public int getBlurring() { return blurring; }
        public void setUseRelativeScore(int x) { useRelativeScore = x; }
        public int getUseRelativeScore() { return useRelativeScore; }

        /// <summary>
        /// The matches of the query, best first; null with the reason on the display when there is
        /// no query or library, or a library signature has another number of attributes.
        /// </summary>
        public Results_1N findMatch(ImageSignature80.ImageSignature80 query)
        {
            try
            {
                if (query == null)
                {
                    msg.appendText("No Signature!\n");
                    return null;
                }
                if (list == null)
                {
                    msg.appendText("No Image Library!\n");
                    return null;
                }
                int[] q = query.getSignatureAttributes();
                bool useFilter = nfTraining != null && nfTraining.getNeuralFilterMode() == 1 && nfTraining.check() == 0
                    && nfTraining.getAbmtga().getN() == q.Length && nfTraining.getAbmtga1().getN() == q.Length;
                List<ImageSignature80.ImageSignature80> sigs = new List<ImageSignature80.ImageSignature80>();
                List<int> scores = new List<int>();
                for (list.Reset(); !list.EndOfList(); list.Advance())
                {
                    int[] a = list.CurrentItem().getSignatureAttributes();
                    if (a.Length != q.Length)
                    {
                        msg.appendText("Library signature " + list.CurrentItem().getID() + " has " + a.Length + " attributes, the query " + q.Length + "!\n");
                        return null;
                    }
                    int passed = 0;
                    for (int i = 0; i < q.Length; i++)
                        if (useFilter ? inGap(nfTraining.getAbmtga(), i, q[i], a[i]) || inGap(nfTraining.getAbmtga1(), i, q[i], a[i])
                                      : Math.Abs((long)a[i] - q[i]) * 100 <= (long)sensitivity * Math.Abs(q[i]))
                            passed++;
                    sigs.Add(list.CurrentItem());
                    scores.Add(scoreEngine.getScore(passed, q.Length));
                }
                list.Reset();

                int best = scores.Count > 0 ? scores.Max() : 0;
                Results_1N results = new Results_1N(display);
                foreach (int r in Enumerable.Range(0, sigs.Count).OrderByDescending(r => scores[r]))
                {
                    int score = useRelativeScore != 0 ? scoreEngine.getRelativeScore(scores[r], best) : scores[r];
                    if (score < threshold) continue;
                    addRow(results, sigs[r], score, scores[r]);
                }
                return results;
            }
            catch (Exception e)
            {
                msg.appendText(e.ToString() + "\n");
                return null;
            }
        }

        /// <summary>
        /// Whether the library value l lies in table t's gap for the query value q, the gap widened
        /// by the filter scale (percent of its width) and by Blurring percent.
        /// </summary>
        private bool inGap(DataStructureNF.DataStructureNF t, int i, int q, int l)
        {
            int k = t.getInterval(i, t.toPercent(i, q));
            int d = t.toPercentOfRange(i, l - q);
            int max = ((DataStructureNFBasicCell)t.getGap(i).getMax()).getDataY()[k];
            int min = ((DataStructureNFBasicCell)t.getGap(i).getMin()).getDataY()[k];
            int widen = (max - min) * nfTraining.getNeuralFilterScale() / 100 + blurring;
            return min - widen <= d && d <= max + widen;
        }

        private void addRow(Results_1N results, ImageSignature80.ImageSignature80 s, int score, int absoluteScore)
        {
            results.addScore("" + score);
            results.addImagePath(s.getImagePath());
            results.addImageName(s.getImageName());
            results.addImageID(s.getID());
            results.addX(s.getImageX() ?? "");
            results.addY(s.getImageY() ?? "");
            results.addW(s.getImageW() ?? "");
            results.addH(s.getImageH() ?? "");
            results.addR("0");
            results.addS("" + absoluteScore);
            results.addKey0(s.getKeyWords(0) ?? "");
            results.addKey1(s.getKeyWords(1) ?? "");
            results.addKey2(s.getKeyWords(2) ?? "");
            results.addKey3(s.getKeyWords(3) ?? "");
            results.addKey4(s.getKeyWords(4) ?? "");
            results.addKey5(s.getKeyWords(5) ?? "");
            results.addKey6(s.getKeyWords(6) ?? "");
            results.addKey7(s.getKeyWords(7) ?? "");
            results.addKey8(s.getKeyWords(8) ?? "");
            results.addKey9(s.getKeyWords(9) ?? "");
        }
    }
}
