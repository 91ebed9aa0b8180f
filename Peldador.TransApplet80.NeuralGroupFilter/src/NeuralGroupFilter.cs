/*
 * Runs one image signature through a group of matching engines and merges their hits into a single
 * result list. Each engine is loaded from its own data subfolder. NeuralGroupFilter is the public
 * front: its constructor builds a NeuralGroupFilterLayer, whose base constructors create the
 * engines, their two training objects each and one score engine shared by all of them. Setters
 * push a value to every engine or training object, while getters read slot 0 only. setLibrary
 * hands one image library to every engine, and findMatch1N queries the engines in index order and
 * appends their matches one after another.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.MatchingEngine80;
using Peldador.TransApplet80.ScoreEngine;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.MatchingEngineTrainingBF80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.Results_1N80;

namespace Peldador.TransApplet80.NeuralGroupFilter {
    internal interface I_NeuralGroupFilter {
        Results_1N findMatch1N(ImageSignature80.ImageSignature80 sig);
    }

    public class NeuralGroupFilter : I_NeuralGroupFilter {
        internal RichTextBox display;
        /// <summary>
        /// Read once, when the layer is built inside the constructor, to size every engine array.
        /// Changing it afterwards does not resize an existing group. It must not exceed the 40
        /// entries of subFolderList, or the layer constructor indexes past the end of that list.
        /// </summary>
        public int NEngines = 29;
        /// <summary>
        /// Engine i reads from this folder plus subFolderList[i]. For example, engine 3 uses the
        /// startup path followed by group\data3\.
        /// </summary>
        internal string dataFolder = Application.StartupPath + "\\" + "group\\";
        public string[] subFolderList = { "data0\\", "data1\\", "data2\\", "data3\\", "data4\\", "data5\\", "data6\\", "data7\\", "data8\\", "data9\\", "data10\\", "data11\\", "data12\\", "data13\\", "data14\\", "data15\\", "data16\\", "data17\\", "data18\\", "data19\\", "data20\\", "data21\\", "data22\\", "data23\\", "data24\\", "data25\\", "data26\\", "data27\\", "data28\\", "data29\\", "data30\\", "data31\\", "data32\\", "data33\\", "data34\\", "data35\\", "data36\\", "data37\\", "data38\\", "data39\\" };
        NeuralGroupFilterLayer nfLayer = null;

        public NeuralGroupFilter(RichTextBox display1) {
            display = display1;
            nfLayer = new NeuralGroupFilterLayer(this);
        }

        public Results_1N findMatch1N(ImageSignature80.ImageSignature80 sig) {
            return nfLayer.findMatch1N(sig);
        }

        public bool setLibrary(ImageLibrary imgLib1) {
            return nfLayer.setLibrary(imgLib1);
        }

        /// <summary>
        /// Returns slot 0 only. The group stays consistent because the matching setter writes the
        /// same value to every slot.
        /// </summary>
        public int getNeuralFilter() {
            return nfLayer.nfTraining[0].getNeuralFilter();
        }

        public void setNeuralFilter(int x) {
            for(int i=0; i<nfLayer.nfTraining.Length; i++)
                nfLayer.nfTraining[i].setNeuralFilter(x);
        }

        public void setNeuralFilterMode(int x) {
            for(int i=0; i<nfLayer.nfTraining.Length; i++)
                nfLayer.nfTraining[i].setNeuralFilterMode(x);
        }

        public int getNeuralFilterMode() {
            return nfLayer.nfTraining[0].getNeuralFilterMode();
        }

        public void setNeuralFilterSize(int x) {
            for(int i=0; i<nfLayer.nfTraining.Length; i++)
                nfLayer.nfTraining[i].setNeuralFilterSize(x);
        }

        public int getNeuralFilterSize() {
            return nfLayer.nfTraining[0].getNeuralFilterSize();
        }

        public void setNeuralFilterFaultScale(int x) {
            for(int i=0; i<nfLayer.nfTraining.Length; i++)
                nfLayer.nfTraining[i].setNeuralFilterScale(x);
        }

        public int getNeuralFilterFaultScale() {
            return nfLayer.nfTraining[0].getNeuralFilterScale();
        }

        public string[] getNeuralFilterNames() {
            return nfLayer.me[0].getNeuralFilterNames();
        }

        public void setNeuralOutputType(int x) {
            // Loops up to nfTraining.Length but indexes me. Both arrays are created with the same
            // length, so every engine is reached.
            for(int i=0; i<nfLayer.nfTraining.Length; i++)
                nfLayer.me[i].setNeuralOutputType(x);
        }

        public int getNeuralOutputType() {
            return nfLayer.me[0].getNeuralOutputType();
        }

        public void setThreshold(int x) {
            for(int i=0; i<nfLayer.me.Length; i++)
                nfLayer.me[i].setThreshold(x);
        }

        public int getThreshold() {
            return nfLayer.me[0].getThreshold();
        }

        public void setSensitivity(int x) {
            for(int i=0; i<nfLayer.me.Length; i++)
                nfLayer.me[i].setSensitivity(x);
        }

        public int getSensitivity() {
            return nfLayer.me[0].getSensitivity();
        }

        public void setBlurring(int x) {
            for(int i=0; i<nfLayer.me.Length; i++)
                nfLayer.me[i].setBlurring(x);
        }

        public int getBlurring() {
            return nfLayer.me[0].getBlurring();
        }

        public void setUseRelativeScore(int x) {
            for(int i=0; i<nfLayer.me.Length; i++)
                nfLayer.me[i].setUseRelativeScore(x);
        }

        public int getUseRelativeScore() {
            return nfLayer.me[0].getUseRelativeScore();
        }
    }

    internal class NeuralGroupFilterLayerData {
        internal MatchingEngine[] me;
        internal MatchingEngineTrainingBF80.MatchingEngineTrainingBF80[] bfTraining;
        internal MatchingEngineTraining80.MatchingEngineTraining80[] nfTraining;
        internal ScoreEngine.ScoreEngine scoreEngine;
        internal Helper80.Helper80 h80;
        /// <summary>
        /// Gives the layer the caller's display, engine count and folder names during construction.
        /// </summary>
        internal NeuralGroupFilter caller;    // a pointer back to caller
        internal string message = "";

        /// <summary>
        /// The initial 26 is always replaced by caller.NEngines in the constructor before any array
        /// is created.
        /// </summary>
        internal int MAX_NUMBER_OF_MATCHING_ENGINE = 26;
        internal ImageLibrary imgLib = null;
        internal Results_1N []results_1N = null;

        public NeuralGroupFilterLayerData(NeuralGroupFilter caller1) {
            caller = caller1;
            MAX_NUMBER_OF_MATCHING_ENGINE = caller.NEngines;
            h80 = new Helper80.Helper80(caller.display);
            me = new MatchingEngine[MAX_NUMBER_OF_MATCHING_ENGINE];
            bfTraining = new MatchingEngineTrainingBF80.MatchingEngineTrainingBF80[MAX_NUMBER_OF_MATCHING_ENGINE];
            nfTraining = new MatchingEngineTraining80.MatchingEngineTraining80[MAX_NUMBER_OF_MATCHING_ENGINE];
            results_1N = new Results_1N[MAX_NUMBER_OF_MATCHING_ENGINE];
            // One score engine is created here and handed to every matching engine.
            scoreEngine = new ScoreEngine.ScoreEngine(caller.display);

            // Builds one engine per slot and attaches its training data. The same index picks the
            // subfolder, so engine i is tied to subfolder i.
            for (int i = 0; i < me.Length; i++) {
                string dataFolder = caller.dataFolder + caller.subFolderList[i];
                me[i] = new MatchingEngine(caller.display);
                me[i].setSignatureType(1);
                me[i].setScoreEngine(scoreEngine);
                setData(dataFolder, i);
            }
        }

        /// <summary>
        /// Stops at the first engine that rejects the library and returns false. Engines before it
        /// have already taken the new library, and imgLib is already replaced.
        /// </summary>
        internal bool setLibrary(ImageLibrary imgLib1) {
            imgLib = imgLib1;
            for (int i = 0; i < me.Length; i++) {
                if (me[i].setLibrary(imgLib) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces both training objects for slot i and wires them into engine i. Always returns
        /// true.
        /// </summary>
        internal bool setData(string dataFolder, int i) {
            bfTraining[i] = new MatchingEngineTrainingBF80.MatchingEngineTrainingBF80(caller.display, dataFolder);
            nfTraining[i] = new MatchingEngineTraining80.MatchingEngineTraining80(caller.display, dataFolder);
            me[i].setBFTraining(bfTraining[i]);
            me[i].setNFTraining(nfTraining[i]);
            return true;
        }
    }

    /// <summary>
    /// Adds nothing to its base; construction passes straight through to the engine setup.
    /// </summary>
    internal class NeuralGroupFilterLayerLow : NeuralGroupFilterLayerData {
        public NeuralGroupFilterLayerLow(NeuralGroupFilter caller1) : base(caller1) {

        }
    }

    internal class NeuralGroupFilterLayer : NeuralGroupFilterLayerLow {
        Results_1N results_1N_all = null;

        public NeuralGroupFilterLayer(NeuralGroupFilter caller1) : base(caller1) {
        }

        /// <summary>
        /// Starts from a new combined result and clears the per-engine results, so nothing from an
        /// earlier call leaks into this one.
        /// </summary>
        public Results_1N findMatch1N(ImageSignature80.ImageSignature80 sig) {
            try {
                results_1N_all = null;
                results_1N_all = new Results_1N(caller.display);
                for (int i = 0; i < results_1N.Length; i++)
                    results_1N[i] = null;
                // The order of engines sets the order of the combined list. For example, if engine
                // 0 returns 2 matches and engine 1 returns 3, combined entries 0–1 come from
                // engine 0 and entries 2–4 come from engine 1. No sorting or de-duplication is
                // done, so an image found by several engines appears several times.
                for (int i = 0; i < me.Length; i++) {
                    results_1N[i] = me[i].findMatch(sig);
                    addResults(results_1N[i]);
                }
                return results_1N_all;
            } catch (Exception e) {
                h80.appendText(e.ToString() + "\n");
                return new Results_1N();
            }
        }

        /// <summary>
        /// Returns false and adds nothing when an engine returned null or no combined result exists
        /// yet. Otherwise it copies every field of each match, so all parallel lists in the
        /// combined result grow by the same count.
        /// </summary>
        public bool addResults(Results_1N r80) {
            if (r80 == null)
                return false;
            if (results_1N_all == null) {
                h80.appendText("Samlle segment add records fails 2!" + '\n');
                return false;
            }

            int num = r80.getNumberOfMatches();
            for (int i = 0; i < num; i++) {
                results_1N_all.addImageID(r80.getImageID(i));
                results_1N_all.addImageName(r80.getImageName(i));
                results_1N_all.addImagePath(r80.getImagePath(i));
                results_1N_all.addScore(r80.getScore(i));
                results_1N_all.addX(r80.getX(i));
                results_1N_all.addY(r80.getY(i));
                results_1N_all.addW(r80.getW(i));
                results_1N_all.addH(r80.getH(i));
                results_1N_all.addR(r80.getR(i));
                results_1N_all.addS(r80.getS(i));
                results_1N_all.addKey0(r80.getKey0(i));
                results_1N_all.addKey1(r80.getKey1(i));
                results_1N_all.addKey2(r80.getKey2(i));
                results_1N_all.addKey3(r80.getKey3(i));
                results_1N_all.addKey4(r80.getKey4(i));
                results_1N_all.addKey5(r80.getKey5(i));
                results_1N_all.addKey6(r80.getKey6(i));
                results_1N_all.addKey7(r80.getKey7(i));
                results_1N_all.addKey8(r80.getKey8(i));
                results_1N_all.addKey9(r80.getKey9(i));
            }
            return true;
        }
    }
}
