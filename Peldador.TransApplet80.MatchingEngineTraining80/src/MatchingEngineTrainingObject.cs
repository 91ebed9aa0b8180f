/*
 * Drives neural-filter training for a single file pair, for a whole folder of pairs, and for a
 * batch over data already held. Results go into four DataStructureNF objects on the shared layer
 * (data.p). Every training path follows the same order: step1.getData reads a template and a match
 * file, step2 builds the pair structures and trains, and step3 extracts gap arrays. Folder
 * training makes two passes: the first collects folder-wide gap extremes in the max/min fields,
 * and the second extracts gaps using those extremes. Any failing step returns false at once and
 * skips the disk save that most paths end with.
 */
using System;
using Peldador.TransApplet80.MatchingEngineTraining80.TrainingObject;

namespace Peldador.TransApplet80.MatchingEngineTraining80
{
	using Peldador.TransApplet80.DataStructureNF;
	
	internal class MatchingEngineTrainingObject:MatchingEngineTrainingObjectLow
	{
		/// <summary>
		/// Running extremes across a folder, seeded at the start of every first pass so the
		/// first file's getMax/getMin always replace them.
		/// </summary>
		internal int max = 0, min = 10000;

		/// <summary>
		/// Everything used below (data, step1 to step3, TList, MatchList) is not declared in this
		/// class and is reached through the base class.
		/// </summary>
		public MatchingEngineTrainingObject(MatchingEngineTraingLayer p1) : base(p1)
		{
		}

		//---------------------------------------------------------------------
		// First step Neural Filter Training
		//---------------------------------------------------------------------

		public bool train(String s1, String s2, int Ninterval, int Nsize)
		{
			//---------------------------------------------------------------------
			// Initialize 
			//---------------------------------------------------------------------

			data.msg.appendText("Training Neural Filter!\n");
			// A read failure returns false before any of the four structures are touched, so
			// earlier results in memory and on disk stay as they were.
			bool cErr = step1.getData(s1, s2);
			if (!cErr)
			{
				return false;
			}
			// Both init calls must come before startTraining. The second takes the same Ninterval
			// and Nsize that the structures below are built with.
			step2.init_pairs_dataStructure();

			if (data.canPrint)
			{
				data.msg.appendText(" NInterval, Nsize = " + Ninterval + " " + Nsize + "\n");
			}
			step2.init_pairs_dataStructure2(Ninterval, Nsize);

			//---------------------------------------------------------------------
			// Start Training 
			//---------------------------------------------------------------------

			cErr = step2.startTraining();
			if (!cErr)
			{
				return false;
			}

			if (data.canPrint) step2.print_AdvArray();

			// The four structures are replaced only after training succeeds, each sized from
			// data.M, Ninterval and Nsize, and just before the step3 gap calls run.
			data.p.abmtga = new DataStructureNF(data.M,Ninterval,data.p.a.msg);
			data.p.abmtga1 = new DataStructureNF(data.M,Ninterval,data.p.a.msg);
			data.p.abmtga.setSize(Nsize);
			data.p.abmtga1.setSize(Nsize);

			data.p.abmtga_Scaled = new DataStructureNF(data.M,Ninterval,data.p.a.msg);
			data.p.abmtga1_Scaled = new DataStructureNF(data.M,Ninterval,data.p.a.msg);
			data.p.abmtga_Scaled.setSize(Nsize);
			data.p.abmtga1_Scaled.setSize(Nsize);

			//---------------------------------------------------------------------
			// Get the gap array
			//---------------------------------------------------------------------

			step3.get_gap_array();
			step3.get_gap_array_Scaled();

			data.msg.appendText("\nNeural Filter Training Completed!\n");

			// Every successful run ends with this save, which overwrites p1.txt to p4.txt.
			data.p.quickLoad.saveDataStructure();

			return true;
		}
        /// <summary>
        /// Same sequence as train, except the disk save is optional: tCode 1 saves, and any other
        /// value leaves the new structures only in memory.
        /// </summary>
        public bool train_WithOrWithoutSaving(String s1, String s2, int Ninterval, int Nsize, int tCode)
        {
            //---------------------------------------------------------------------
            // Initialize 
            //---------------------------------------------------------------------

            data.msg.appendText("Training Neural Filter!\n");
            bool cErr = step1.getData(s1, s2);
            if (!cErr)
            {
                return false;
            }
            step2.init_pairs_dataStructure();

            if (data.canPrint)
            {
                data.msg.appendText(" NInterval, Nsize = " + Ninterval + " " + Nsize + "\n");
            }
            step2.init_pairs_dataStructure2(Ninterval, Nsize);

            //---------------------------------------------------------------------
            // Start Training 
            //---------------------------------------------------------------------

            cErr = step2.startTraining();
            if (!cErr)
            {
                return false;
            }

            if (data.canPrint) step2.print_AdvArray();

            data.p.abmtga = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
            data.p.abmtga1 = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
            data.p.abmtga.setSize(Nsize);
            data.p.abmtga1.setSize(Nsize);

            data.p.abmtga_Scaled = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
            data.p.abmtga1_Scaled = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
            data.p.abmtga_Scaled.setSize(Nsize);
            data.p.abmtga1_Scaled.setSize(Nsize);

            //---------------------------------------------------------------------
            // Get the gap array
            //---------------------------------------------------------------------

            step3.get_gap_array();
            step3.get_gap_array_Scaled();

            data.msg.appendText("\nNeural Filter Training Completed!\n");

            if (tCode == 1)
            {
                data.p.quickLoad.saveDataStructure();
            }

            return true;
        }

		//---------------------------------------------------------------------
		// Retrain for single template and match file
		//---------------------------------------------------------------------
		public bool retrain(String s1, String s2, int Ninterval, int Nsize)
		{
			//---------------------------------------------------------------------
			// Initialize 
			//---------------------------------------------------------------------

			data.msg.appendText("Training Neural Filter!\n");

			// Unlike train, this method never recreates the four structures. The _retrain gap
			// steps work on whatever structures the layer already holds from an earlier train or
			// load.
			bool cErr = step1.getData(s1, s2);
			if (!cErr)
			{
				return false;
			}

			// When printing is on, this also dumps the raw signatures and pairs just read, before
			// the pair structures are built.
			if (data.canPrint)
			{
				data.readSignatures.printArray();
				data.readPairs.printArray();
				data.msg.appendText(" NInterval, Nsize = " + Ninterval + " " + Nsize + "\n");
			}
			step2.init_pairs_dataStructure();
			step2.init_pairs_dataStructure2(Ninterval, Nsize);

			//---------------------------------------------------------------------
			//  Start Training
			//---------------------------------------------------------------------

			cErr = step2.startTraining();
			if (!cErr)
			{
				return false;
			}

			if (data.canPrint) step2.print_AdvArray();

			//---------------------------------------------------------------------
			// Get the gap array
			//---------------------------------------------------------------------

			step3.get_gap_array_retrain();
			step3.get_gap_array_Scaled_retrain();

			data.msg.appendText("\nNeural Filter Training Completed!\n");

			data.p.quickLoad.saveDataStructure();

			return true;
		}
		//---------------------------------------------------------------------
		// Reverse Training
		//---------------------------------------------------------------------
		public bool reverseTrain(String s1, String s2, int Ninterval, int Nsize)
		{
			//---------------------------------------------------------------------
			// Initialize 
			//---------------------------------------------------------------------
			data.msg.appendText("Reverse Training Neural Filter!\n");
			// Same flow as retrain, keeping the existing structures, but gap extraction uses the
			// _reverse variants.
			bool cErr = step1.getData(s1, s2);
			if (!cErr)
			{
				return false;
			}

			if (data.canPrint)
			{
				data.readSignatures.printArray();
				data.readPairs.printArray();
				data.msg.appendText(" NInterval, Nsize = " + Ninterval + " " + Nsize + "\n");
			}
			step2.init_pairs_dataStructure();
			step2.init_pairs_dataStructure2(Ninterval, Nsize);

			//---------------------------------------------------------------------
			//  Start Training
			//---------------------------------------------------------------------

			cErr = step2.startTraining();
			if (!cErr)
			{
				return false;

			}

			if (data.canPrint) step2.print_AdvArray();

			//---------------------------------------------------------------------
			// Get the gap array
			//---------------------------------------------------------------------

			step3.get_gap_array_reverse();
			step3.get_gap_array_Scaled_reverse();

			data.msg.appendText("\nNeural Filter Training Completed!\n");

			data.p.quickLoad.saveDataStructure();

			return true;
		}

		/// <summary>
		/// First pass: trains each pair in the folder only to read its gap extremes, keeping the
		/// largest max and the smallest min. The loop is inclusive, so MatchFileN is the last index
		/// and MatchFileN + 1 pairs are read. For example, pairs giving (max1, min1) = (40, 5) and
		/// then (55, 12) leave max = 55 and min = 5.
		/// </summary>
		private bool findMaxMin(String folderName, int MatchFileN, int Ninterval, int Nsize)
		{
			bool cErr;
			// Reset on every call so that extremes from an earlier folder do not carry over.
			max = 0;
			min = 10000;

			//----------------------------------------------------------------------
			// Start Training
			//----------------------------------------------------------------------
			for (int i = 0; i <= MatchFileN; i++)
			{
				// TList and MatchList are indexed together, so entry i pairs a template with its
				// match file. Names are appended straight to folderName, so folderName needs its
				// own trailing separator.
				String t1 = folderName + TList[i];
				String t2 = folderName + MatchList[i];
				cErr = step1.getData(t1, t2);
				if (!cErr)
				{
					// The first failing pair stops the pass; max and min then reflect only the
					// pairs read so far.
					return false;
				}

				if (data.canPrint)
				{
					data.readSignatures.printArray();
					data.readPairs.printArray();
				}
				step2.init_pairs_dataStructure();
				step2.init_pairs_dataStructure2(Ninterval, Nsize);

				cErr = step2.startTraining();
				if (!cErr)
				{
					return false;
				}

				if (data.canPrint) step2.print_AdvArray();


				//----------------------------------------------------------------------
				// Get the gap array
				//----------------------------------------------------------------------

				int max1 = step3.getMax();
				int min1 = step3.getMin();

				if (max < max1) max = max1;
				if (min > min1) min = min1;
				if (data.canPrint) data.msg.appendText(max + " " + min + " " + max1 + " " + min1 + "\n");
			}
			return true;
		}

		/// <summary>
		/// Second pass: repeats the read and training for the same pairs. It then extracts gaps
		/// using the folder-wide max and min from the first pass, so each pair is measured against
		/// the same extremes rather than its own.
		/// </summary>
		private bool secondPass(String folderName, int MatchFileN, int Ninterval, int Nsize)
		{
			bool cErr;
			//---------------------------------------------------------------------
			// Second Pass
			//---------------------------------------------------------------------
			for (int i = 0; i <= MatchFileN; i++)
			{
				String t1 = folderName + TList[i];
				String t2 = folderName + MatchList[i];
				cErr = step1.getData(t1, t2);
				if (!cErr)
				{
					return false;
				}

				if (data.canPrint)
				{
					data.readSignatures.printArray();
					data.readPairs.printArray();
				}
				step2.init_pairs_dataStructure();
				step2.init_pairs_dataStructure2(Ninterval, Nsize);

				cErr = step2.startTraining();
				if (!cErr)
				{
					return false;
				}

				if (data.canPrint) step2.print_AdvArray();

				
				//----------------------------------------------------------------------
				// Get the gap array with maximum and minimum
				//----------------------------------------------------------------------
				step3.get_gap_array(max, min);
				step3.get_gap_array_Scaled(max, min);
			}
			return true;
		}
		
		/// <summary>
		/// Order matters here. The extremes must be known before the structures are built and the
		/// second pass runs, and the save comes last. If the second pass fails partway, the new
		/// structures hold only part of the folder and are not saved.
		/// </summary>
		public bool multipleTrain(String folderName, int Ninterval, int Nsize)
		{
			bool cErr;
			//---------------------------------------------------------------------
			//    get file names
			//---------------------------------------------------------------------
			int MatchFileN = getMatchFileN(folderName);
			// A negative index means no usable pairs, and nothing is trained or saved.
			if (MatchFileN < 0) return false;

			cErr = findMaxMin(folderName, MatchFileN, Ninterval, Nsize);
			if (!cErr) return false;


			//---------------------------------------------------------------------
			// Initialize
			//---------------------------------------------------------------------

			data.p.abmtga = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
			data.p.abmtga1 = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
			data.p.abmtga.setSize(Nsize);
			data.p.abmtga1.setSize(Nsize);

			data.p.abmtga_Scaled = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
			data.p.abmtga1_Scaled = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
			data.p.abmtga_Scaled.setSize(Nsize);
			data.p.abmtga1_Scaled.setSize(Nsize);

			// The four structures above are created once for the whole folder; secondPass does not
			// recreate them for each pair.
			cErr = secondPass(folderName, MatchFileN, Ninterval, Nsize);
			if (!cErr) return false;

			data.p.quickLoad.saveDataStructure();

			return true;
		}
		/// <summary>
		/// Delegates to QuickLoad, which rewrites the four files keeping the X values and writing
		/// every Y value as 0. The in-memory structures are not changed here, and the method always
		/// returns true.
		/// </summary>
		public bool DeleteTrainAndSave()
		{
			data.p.quickLoad.DeleteTrainAndSave();
			return true;

		}

		/// <summary>
		/// Extracts gaps from the training data already held in data, without reading files or
		/// calling startTraining, and does not save. init_AdvBatch first resets iAdvArray and
		/// replaces the four structures.
		/// </summary>
		public bool batchRun(int Ninterval, int Nsize)
		{
			init_AdvBatch(Ninterval, Nsize);

			if (data.canPrint) step2.print_AdvArray();


			//---------------------------------------------------------------------
			// Get the gap array
			//---------------------------------------------------------------------

			step3.get_gap_array();
			step3.get_gap_array_Scaled();
			data.msg.appendText("\nNeural Filter Training Completed!\n");

			return true;
		}

		protected void init_AdvBatch(int Ninterval, int Nsize)
		{
			if (data.canPrint)
			{
				data.msg.appendText("Ninterval, NSie = " + Ninterval + " " + Nsize + "\n");
			}
			// Zeroed at the start of every batch run, before the structures are rebuilt.
			data.iAdvArray = 0;

			data.p.abmtga = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
			data.p.abmtga1 = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
			data.p.abmtga.setSize(Nsize);
			data.p.abmtga1.setSize(Nsize);

			data.p.abmtga_Scaled = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
			data.p.abmtga1_Scaled = new DataStructureNF(data.M, Ninterval, data.p.a.msg);
			data.p.abmtga_Scaled.setSize(Nsize);
			data.p.abmtga1_Scaled.setSize(Nsize);
		}
	}
}
