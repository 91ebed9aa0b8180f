/*
 * Groups the objects one training step shares: the message window and MatchingEngineTraingLayer
 * passed to the constructor, plus slots for pair and signature files, signature and match-pair
 * structures, counts and jagged integer arrays.
 */
namespace Peldador.TransApplet80.MatchingEngineTraining80.TrainingObject
{
	using Peldador.TransApplet80.Helper80;
	using SignatureFile = Peldador.TransApplet80.SignatureFile.SignatureFile;
	using ImageSignature80 = Peldador.TransApplet80.ImageSignature80.ImageSignature80;
	using MatchingFile = Peldador.TransApplet80.MatchingFile.MatchingFile;
	using ImageSignatureList80 = Peldador.TransApplet80.ImageSignaturList80.ImageSignatureList;
	using Peldador.TransApplet80.DataStructureNFMatch;

	internal class Step0_DataPacket
	{
		internal Peldador.TransApplet80.Helper80.MessageWindow msg;
		internal bool canPrint;
		internal MatchingEngineTraingLayer p;
		internal Peldador.TransApplet80.MatchingFile.MatchingFile readPairs;
		internal Peldador.TransApplet80.SignatureFile.SignatureFile readSignatures;
		internal Peldador.TransApplet80.ImageSignature80.ImageSignature80 x;
		internal Peldador.TransApplet80.ImageSignaturList80.ImageSignatureList y;
		internal DataStructureNFMatchPair x1;
		internal DataStructureNFMatchPairArray y1;
		internal long N;
		internal long N1;
		internal int M;
		public	int[][] advSWArray;
		public	int[][] advSWArray_percent;
		public	int iAdvArray;
		internal string[] tempList;
		/// <summary>
		/// Only msg and p are set here. Every other field keeps its default of null, zero or false
		/// until assigned, so code reading them must allow for null.
		/// </summary>
		public Step0_DataPacket(Peldador.TransApplet80.Helper80.MessageWindow msg1, MatchingEngineTraingLayer p1)
		{
			msg = msg1;
			p = p1;
		}
	}
}
