/*
 * Contract for training from a template file and a match file, checking training state, reading
 * two DataStructureNF results, and saving or loading training by file name and code.
 */
using System;

namespace Peldador.TransApplet80.MatchingEngineTraining80
{
	using Peldador.TransApplet80.DataStructureNF;
	public interface I_MatchingEnginerTraining
	{

		bool train(String templateFile, String matchFile);
		bool isTrained();
		int check();
		
		DataStructureNF getAbmtga();
		
		DataStructureNF getAbmtga1();

		bool saveNFTraining(string filename, int iCode);

		bool loadNFTraining(string filename, int iCode);
	}
}
