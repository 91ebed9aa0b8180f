/*
 * Exposes the training layer to a Windows Forms host. The constructor wraps the given RichTextBox
 * in a MessageWindow and builds the layer, optionally pointed at another data folder. Training,
 * checking and save or load calls go straight to the layer. The parameter setters write into the
 * training object's shared data packet, which later training runs read. Progress and error text
 * from the layer comes back through appendText and setText to the same message window.
 */
using System.Windows.Forms;
using Peldador.TransApplet80.DataStructureNF;
using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.MatchingEngineTraining80
{
    public class MatchingEngineTraining80 : I_MatchingEnginerTraining 
    {
        public int USE = 1;
        public int BYPASS = 0;

        internal RichTextBox display;
        internal MessageWindow msg;
        public MatchingEngineTraingLayer abmbln;
        internal bool canPrint = false;
        
        

        public MatchingEngineTraining80(RichTextBox display1)
        {
            this.display = display1;
            // msg is created before the layer because the training object built inside the layer
            // reads a.msg and a.msg.display3 while it is being constructed.
            this.msg = new MessageWindow(display);

            this.abmbln = new MatchingEngineTraingLayer(this);
        }


        public MatchingEngineTraining80(RichTextBox display1, string newDataFolder)
        {
            this.display = display1;
            this.msg = new MessageWindow(display);

            this.abmbln = new MatchingEngineTraingLayer(this, newDataFolder);
        }

        public int getNeuralFilter()
        {
            return this.abmbln.getNeuralFilterID();
        }
        public void setNeuralFilter(int x)
        {
            this.abmbln.setNeuralFilterID(x);
        }

        public void setNeuralFilterMode(int x)
        {
            this.abmbln.setNeuralFilterMode(x);
        } 
        public int getNeuralFilterMode()
        {
            return this.abmbln.getNeuralFilterMode();
        }

        public void setNeuralFilterSize(int x)
        {
            this.abmbln.setNeuralFilterSize(x);
        }
        public int getNeuralFilterSize()
        {
            return this.abmbln.getNeuralFilterSize();
        }

        public void setNeuralFilterScale(int x)
        {
            this.abmbln.setNeuralFilterScale(x);
        }
        public int getNeuralFilterScale()
        {
            return this.abmbln.getNeuralFilterScale();
        }



        public bool train(string templateFile, string matchFile)
        {
            return abmbln.train(templateFile, matchFile);
        }

        public bool train(string templateFile, string matchFile, int tCode)
        {
            return abmbln.train(templateFile, matchFile, tCode);
        }
        public bool DeleteTrainAndSave()
        {
            return abmbln.DeleteTrainAndSave();
        }

        public bool retrain(string templateFile, string matchFile)
        {
            return abmbln.retrain(templateFile, matchFile);
        }
        public bool reverseTrain(string templateFile, string matchFile)
        {
            return abmbln.reverseTrain(templateFile, matchFile);
        }

        public bool MultipleTrain(string folderName)
        {
            return abmbln.MultipleTrain(folderName);
        }

        /// <summary>
        /// public interface method to checking if this class is already trained
        /// </summary>
        public bool isTrained()
        {
            return this.abmbln.isTrained();
        }

        /// <summary>
        /// Returns 0 when both scaled data structures exist,
        /// -1 when the first one is missing, -2 when the second one is missing.
        /// </summary>
        public int check()
        {
            return this.abmbln.check();
        }


        /// <summary>
        /// Returns the scaled structure, the one check tests, not abmtga itself, so it is null
        /// exactly when check reports -1.
        /// </summary>
        public DataStructureNF.DataStructureNF getAbmtga()
        {
            return this.abmbln.abmtga_Scaled;
        }

        public DataStructureNF.DataStructureNF getAbmtga1()
        {
            return this.abmbln.abmtga1_Scaled;
        }

        /// <summary>
        /// A null array is rejected and the current array is kept; otherwise the array reference is
        /// stored, so later changes the caller makes to it are seen by training.
        /// </summary>
        public bool setParameterData1(int[][] data1)
        {
            if (data1 == null)
                return false;

            this.abmbln.trainObject.data.advSWArray = data1;

            return true;
        }
        public bool setParameterData2(int[][] data2)
        {
            if (data2 == null)
                return false;

            this.abmbln.trainObject.data.advSWArray_percent = data2;

            return true;
        }

        public int[][] getParameterData1()
        {
            return this.abmbln.trainObject.data.advSWArray;
        }

        public int[][] getParameterData2()
        {
            return this.abmbln.trainObject.data.advSWArray_percent;
        }

        /// <summary>
        /// M and N1 are stored without range checks, so these two setters report true for any
        /// value.
        /// </summary>
        public bool setParameterM(int M)
        {
            this.abmbln.trainObject.data.M = M;

            return true;
        }
        public bool setParameterN(int N)
        {
            this.abmbln.trainObject.data.N1 = N;

            return true;
        }
        /// <summary>
        /// Passes the caller's neuron count and size straight to batchRun, skipping idToNeurons and
        /// leaving the trained flag untouched.
        /// </summary>
        public bool parameterTrain(int iNeurons, int iNeuralSize)
        {
            return this.abmbln.trainObject.batchRun(iNeurons, iNeuralSize);
        }
        /// <summary>
        /// Returns isTrained's answer, not trained1: passing true still yields false, with a
        /// message, while abmtga or abmtga1 is null.
        /// </summary>
        public bool setIsTrained(bool trained1)
        {
            this.abmbln.trained = trained1;

            return isTrained();
        }

        public int getNeurons(int iInput)
        {
            return this.abmbln.idToNeurons(iInput);
        }

        /// <summary>
        /// filename and iCode are not read; the save and the load use the data folder the loader
        /// was given when the layer was built.
        /// </summary>
        public bool saveNFTraining(string filename, int iCode)
        {
            return this.abmbln.quickLoad.saveDataStructure();
        }
        /// <summary>
        /// Loading here does not change the trained flag.
        /// </summary>
        public bool loadNFTraining(string filename, int iCode)
        {
            return this.abmbln.quickLoad.loadDataStructure();
        }

        public bool IsWindowsVersion
        {
            get
            {
                return this.msg.IsWindowsVersion;
            }
            set
            {
                this.msg.IsWindowsVersion = value;
            }
        }

        /// <summary>
        /// Used by the layer and training code to send text to the message window.
        /// </summary>
        internal void appendText(string s)
        {
            msg.appendText(s);
        }
        internal void setText(string s)
        {
            msg.setText(s);
        }

    }


}
