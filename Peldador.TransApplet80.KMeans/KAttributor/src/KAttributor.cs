/*
 * Wraps a KMeansAttributor behind a public facade that validates its settings and turns a raw int
 * array into an attribute array. Callers set N first and then the input folder, because the folder
 * check and the loading of the means both use the current N. The data fields live in a base class
 * that each layer inherits. Each attribute call stores its result in singleAttribute, and a
 * failure writes a text that getMessage returns.
 */
using System;
using System.IO;

namespace Peldador.TransApplet80.KMeans
{
	public class KAttributor : I_KAttributor
	{
		/// <summary>
		/// Holds all state, so each KAttributor keeps its own N, folder, last result and message.
		/// </summary>
		KAttributorLayer kAttributorLayer = new KAttributorLayer();
		public KAttributor(){
		}
		public bool setN(int N1){
			return kAttributorLayer.setN(N1);
		}

		public int getN(){
			return kAttributorLayer.N;
		}

		public bool setInputFolder(String f1){
			return kAttributorLayer.setInputFolder(f1);
		}

		public bool setArray(int[] singleRawData1){
			return kAttributorLayer.setArray(singleRawData1);
		}

		/// <summary>
		/// Returns -1 when no attributes have been computed, when the last run failed, or when the
		/// index is outside the stored array.
		/// </summary>
		public int getTemplateElement(int i){
			if(kAttributorLayer.singleAttribute == null) return -1;
			if(i < 0) return -1;
			if(i >= kAttributorLayer.singleAttribute.Length) return -1;
			return kAttributorLayer.singleAttribute[i];
		}

		public int[] getKAttributesBinary(int[] singleRawData){
			return kAttributorLayer.getKAttributesBinary(singleRawData);
		}

		public int[] getKAttributesBinary(int[] singleRawData, int dotProductCode){
			return kAttributorLayer.getKAttributesBinary(singleRawData,dotProductCode);
		}

		public int[] getKAttributes(int[] singleRawData){
			return kAttributorLayer.getKAttributes(singleRawData);
		}


		public int getFeatureW(){
			return kAttributorLayer.kMeansAttributor.getFeatureW();
		}

		public int getFeatureH(){
			return kAttributorLayer.kMeansAttributor.getFeatureH();
		}


		public String getMessage(){
			return kAttributorLayer.message;
		}
	}

	/// <summary>
	/// Shared fields. singleAttribute keeps the most recent result for getTemplateElement.
	/// </summary>
	internal class KAttributorLayerData{
		internal int N          = 0;
		internal String folderName   = "";

		internal int[] singleRawData = null;
		internal int[] singleAttribute = null;
		internal int[] singleAttributeThreshold = null;

		internal String message = "";

	}

	internal class KAttributorLayerLow : KAttributorLayerData{
		internal bool checkFiles(){
			int i = 0;
			while(i < N){
				// The path is built by plain concatenation. With folder "data/" and N=2 it checks
				// data/f0.txt and data/f1.txt. The first missing file stops the check.
				String f2 = folderName + "f" + i + ".txt";
				if(!File.Exists(f2)){
					message = "File Not Exist: " + f2;
					return false;
				}
				i++;
			}
			return true;
		}

	}

	internal class KAttributorLayer : KAttributorLayerLow{

		internal KMeansAttributor kMeansAttributor;

		public KAttributorLayer (){
			kMeansAttributor  = new KMeansAttributor();
		}

		internal bool setN(int N1){
			// Zero and negative counts are rejected and N keeps its earlier value.
			if(N1 <= 0){
				message = " N = " + N1;
				return false;
			}
			N = N1;
			return true;
		}

		internal bool setInputFolder(String f1){
			if(!Directory.Exists(f1)){
				message = "File Not Exist: " + f1;
				return false;
			}
			// The folder name is stored before the file check, so it stays even if the later steps
			// fail.
			folderName = f1;

			bool b;
			b = checkFiles();
			if(!b) return false;

			b = kMeansAttributor.setMean(N, folderName);
			if(!b){
				message = kMeansAttributor.getMessage();
				return false;
			}
			return true;
		}


		internal bool setArray(int[] singleRawData1){
			if(singleRawData1 == null) return false;
			singleRawData = singleRawData1;
			// The result goes only into singleAttribute. The return value reflects only the null
			// check on the input.
			getKAttributesBinary(singleRawData1);
			return true;
		}

		internal int[] getKAttributesBinary(int[] singleRawData){
			kMeansAttributor.setIsBinary(true);
			// Clearing the old result first means a failed run leaves null, not an earlier result.
			singleAttribute = null;		
			singleAttribute = kMeansAttributor.startSingle(singleRawData);
			if(singleAttribute == null){
				message = "Error: " + kMeansAttributor.getMessage();
				return null;
			}

			return singleAttribute;
		}

		internal int[] getKAttributesBinary(int[] singleRawData, int dotProductCode){
			kMeansAttributor.setIsBinary(true);
			singleAttribute = null;

			// The dotProductCode is passed to the attributor unchanged.
			singleAttribute = kMeansAttributor.startSingle(singleRawData, dotProductCode);
			if(singleAttribute == null){
				message = "Error: " + kMeansAttributor.getMessage();
				return null;
			}
			return singleAttribute;
		}

		internal int[] getKAttributes(int[] singleRawData){
			// Non-binary mode. Apart from that, the steps match the binary overload.
			kMeansAttributor.setIsBinary(false);
			singleAttribute = null;	
			singleAttribute = kMeansAttributor.startSingle(singleRawData);
			if(singleAttribute == null){
				message = "Error: " + kMeansAttributor.getMessage();
				return null;
			}
			return singleAttribute;
		}		

	}


	/// <summary>
	/// Declares only setup and binary attribution. The other getters are reachable only through
	/// KAttributor.
	/// </summary>
	public interface I_KAttributor{
		bool setN(int N1);
		bool setInputFolder(String f1);
		int[] getKAttributesBinary(int[] singleRawData);
	}

}
