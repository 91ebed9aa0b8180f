/*
 * Adds nothing to the training object data; its constructor only hands the layer to the base,
 * which builds the data packet, the step objects and the file readers.
 */
using Peldador.TransApplet80;
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.DataStructureNFMatch;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.DataStructureNF;

using Peldador.TransApplet80.MatchingFile;
using Peldador.TransApplet80.SignatureFile;


namespace Peldador.TransApplet80.MatchingEngineTraining80.TrainingObject
{
    class MatchingEngineTrainingObjectLow : MatchingEngineTrainingObjectData
    {
        
        public MatchingEngineTrainingObjectLow(MatchingEngineTraingLayer p1) : base(p1)
        {


        }
    }


}
