/*
 * Wraps a training object and a quick loader behind a layer that turns the current neural filter
 * ID and size into training arguments, runs one of several training modes and records the outcome
 * in the inherited trained flag. Each constructor builds the training object and the loader, loads
 * the saved data structure and then marks the layer trained. The public training methods map the
 * filter ID to a neuron count through idToNeurons and call the matching training object method.
 * They catch any exception into the message window and store the result in trained. The internal
 * train and retrain wrappers add a failure line on top of that.
 */
using System;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.MatchingEngineTraining80.TrainingObject;
using Peldador.TransApplet80.DataStructureNFMatch;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.DataStructureNF;
using Peldador.TransApplet80.MatchingFile;
using Peldador.TransApplet80.SignatureFile;

namespace Peldador.TransApplet80.MatchingEngineTraining80
{
    public class MatchingEngineTraingLayer : MatchingEngineTraingLayerData
    {
        internal MatchingEngineTrainingObject trainObject;
        internal QuickLoad quickLoad;

        public MatchingEngineTraingLayer(MatchingEngineTraining80 a1)
            : base(a1)
        {
            this.trainObject = new MatchingEngineTrainingObject(this);
            this.quickLoad = new QuickLoad(this);
            // The result of this load is not checked before trained is set below; isTrained still
            // answers false while abmtga or abmtga1 is null.
            this.quickLoad.loadDataStructure();
            this.trained = true;
        }

        public MatchingEngineTraingLayer(MatchingEngineTraining80 a1, string newDataFolder)
            : base(a1)
        {
            this.trainObject = new MatchingEngineTrainingObject(this);
            this.quickLoad = new QuickLoad(this);
            // dataDir has to be set before loadDataStructure so that the load reads from
            // newDataFolder rather than from the loader's default folder.
            this.quickLoad.dataDir = newDataFolder;
            this.quickLoad.loadDataStructure();
            this.trained = true;
        }
        /// <summary>
        /// Reports the flag only when both abmtga and abmtga1 exist; if either is null it writes a
        /// retraining request to the message window and returns false, whatever trained holds.
        /// </summary>
        internal bool isTrained()
        {
            if (this.abmtga == null)
            {
                this.a.appendText("Your setting requires Neural Filter training (Again)! \n");
                return false;
            }
            else if (this.abmtga1 == null)
            {
                this.a.appendText("Your setting requires Neural Filter training (Again)! \n");
                return false;
            }

            return this.trained;
        }

        /// <summary>
        /// Inspects the scaled structures, not the ones isTrained checks, so the two can disagree;
        /// abmtga_Scaled is tested first, so -1 wins when both are missing.
        /// </summary>
        internal int check()
        {
            if (this.abmtga_Scaled == null)
            {
                return -1;
            }
            if (this.abmtga1_Scaled == null)
            {
                return -2;
            }
            return 0;
        }


        /// <summary>
        /// On failure, training has already stored false in trained; if it failed by exception, the
        /// message window gets both the exception text and this failure line.
        /// </summary>
        internal bool train(string templateFile, string matchFile)
        {
            bool flag = this.training(templateFile, matchFile);
            if (!flag)
            {
                a.appendText("NeuralFilter: NeuralFilter Training Fail!\n");
                return false;
            }

            return true;

        }

        /// <summary>
        /// Same as the two-argument train, but tCode is passed unchanged through training to
        /// train_WithOrWithoutSaving.
        /// </summary>
        internal bool train(string templateFile, string matchFile, int tCode)
        {
            bool flag = this.training(templateFile, matchFile, tCode);
            if (!flag)
            {
                a.appendText("NeuralFilter: NeuralFilter Training Fail!\n");
                return false;
            }

            return true;

        }



        /// <summary>
        /// The neuron count and size are read at call time, so a new filter ID or size set before
        /// this call takes effect in this run.
        /// </summary>
        public bool MultipleTrain(string folderName)
        {
            bool flag = true;
            
            int tempNodes = idToNeurons(getNeuralFilterID());
            int tempSizeScale = this.iNeuralFilterSize;

            try
            {
                flag = this.trainObject.multipleTrain(folderName, tempNodes, tempSizeScale);
            }
            catch (System.Exception ex)
            {
                a.appendText(ex.ToString() + "\n");
                this.trained = false;

                return false;
            }


            this.trained = flag;
            if (!flag)
            {
                a.appendText("NeuralFilter: NeuralFilter Training Fail!\n");
                return false;
            }

            return true;
        }

        internal bool retrain(string templateFile, string matchFile)
        {
            bool flag = this.retraining(templateFile, matchFile);
            if (!flag)
            {
                a.appendText("NeuralFilter: NeuralFilter Training Fail!\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unlike MultipleTrain, a false result from the training object updates trained but writes
        /// no failure message.
        /// </summary>
        public bool reverseTrain(string templateFile, string matchFile)
        {
            bool flag = true;

            int tempNodes = idToNeurons(getNeuralFilterID());
            int tempSizeScale = this.iNeuralFilterSize;

            try
            {
                flag = this.trainObject.reverseTrain(templateFile, matchFile, tempNodes, tempSizeScale);
            }
            catch (System.Exception ex)
            {
                a.appendText(ex.ToString() + "\n");
                this.trained = false;

                return false;
            }

            this.trained = flag;
            return flag;
        }


        


        /// <summary>
        /// The trained flag is left as it was, whatever the delete reports.
        /// </summary>
        public bool DeleteTrainAndSave()
        {
            bool flag = flag = this.trainObject.DeleteTrainAndSave();
            if (!flag)
            {
                a.appendText("NeuralFilter: Delete Training & Save Fail!\n");
                return false;
            }

          
            return true;
        }

        /// <summary>
        /// Maps a filter ID to a neuron count: ID 1 gives 200 and ID 4 gives 25, while ID 0, ID 3
        /// and any ID outside 0 to 5 (such as -1 or 6) all give 50.
        /// </summary>
        public int idToNeurons(int iInput)
        {
            if (iInput == 0) return 50;
            if (iInput == 1) return 200;
            if (iInput == 2) return 100;
            if (iInput == 3) return 50;
            if (iInput == 4) return 25;
            if (iInput == 5) return 10;

            return 50;//default is 50
        }

        /// <summary>
        /// Exceptions are caught here rather than passed to the caller: their text is logged,
        /// trained becomes false and false is returned.
        /// </summary>
        public bool training(string templateFile, string matchFile)
        {
            bool flag = true;
            


            int tempNodes = idToNeurons(getNeuralFilterID());
            int tempSizeScale = this.iNeuralFilterSize;

            try
            {
                flag = this.trainObject.train(templateFile, matchFile, tempNodes, tempSizeScale);
            }
            catch (System.Exception ex)
            {
                a.appendText(ex.ToString() + "\n");
                this.trained = false;

                return false;
            }


            this.trained = flag;
            return flag;
        }



        public bool training(string templateFile, string matchFile, int tCode)
        {
            bool flag = true;

            int tempNodes = idToNeurons(getNeuralFilterID());
            int tempSizeScale = this.iNeuralFilterSize;

            try
            {
                flag = this.trainObject.train_WithOrWithoutSaving(templateFile, matchFile, tempNodes, tempSizeScale, tCode);
            }
            catch (System.Exception ex)
            {
                a.appendText(ex.ToString() + "\n");
                this.trained = false;

                return false;
            }

            this.trained = flag;



            return flag;
        }

        /// <summary>
        /// Follows the same steps as training but calls retrain on the training object, so a failed
        /// retrain also clears the trained flag.
        /// </summary>
        public bool retraining(string templateFile, string matchFile)
        {
            bool flag = true;

            
            int tempNodes = idToNeurons(getNeuralFilterID());
            int tempSizeScale = this.iNeuralFilterSize;

            try
            {
                flag = this.trainObject.retrain(templateFile, matchFile, tempNodes, tempSizeScale);
            }
            catch (System.Exception ex)
            {
                a.appendText(ex.ToString() + "\n");
                this.trained = false;

                return false;
            }


            this.trained = flag;

            return flag;
        }



    }


}
