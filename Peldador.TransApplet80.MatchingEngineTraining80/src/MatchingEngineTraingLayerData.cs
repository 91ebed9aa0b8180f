/*
 * Holds one training layer's neural-filter settings (index, on/off status, mode, opening size,
 * fault scale) and four label/path pairs for links. The setters for index, mode, size and scale
 * force their input into a fixed range. The last three of those setters then pass a status line to
 * appendText on the MatchingEngineTraining80 given at construction, so that object must not be
 * null when they run. The fields are public, so writing them directly skips both the range check
 * and the status line.
 */
namespace Peldador.TransApplet80.MatchingEngineTraining80
{
	using Peldador.TransApplet80.DataStructureNF;
	public class MatchingEngineTraingLayerData
	{
		/// <summary>
		/// Count of filter indices; setNeuralFilterID keeps the index between 0 and
		/// NumberOfNeuralFilter - 1.
		/// </summary>
		internal const int NumberOfNeuralFilter = 6;
		internal MatchingEngineTraining80 a;
		public int iNeuralFilter;
		public bool trained;
		public bool bNeuralFilterTrained;
		internal DataStructureNF abmtga;
		internal DataStructureNF abmtga1;
		internal DataStructureNF abmtga_Scaled;
		internal DataStructureNF abmtga1_Scaled;
		private bool abmNeuralFilterStatus = true;
		public int iNeuralFilterPercent = 20;
		/// <summary>
		/// Starts at 2, a value setNeuralFilterMode never produces; com_mode reports it as Bypass,
		/// the same as 0.
		/// </summary>
		public int iNeuralFilterMode = 2;
		public int iNeuralFilterSize = 2;
		internal bool	useLinkLabel = false;
		internal string	linkLabel = "linkLabel";
		internal	string	linkPath = "linkPath";
		internal string	linkLabel1 = "linkLabel1";
		internal	string	linkPath1 = "linkPath1";
		internal string 	linkLabel2 = "Search Again";
		internal string	linkPath2 = "http://vendor.example";
		internal string	linkLabel3 = "Home";
		internal string	linkPath3 = "http://vendor.example";
		public MatchingEngineTraingLayerData(MatchingEngineTraining80 a1)
		{
			a = a1;
		}
		public int getNeuralFilterID()
		{
			return iNeuralFilter;
		}
		/// <summary>
		/// Clamps instead of rejecting: -3 gives 0, 7 gives 5, and 0 to 5 pass unchanged. Unlike
		/// the other setters, nothing is reported.
		/// </summary>
		public void  setNeuralFilterID(int iCode)
		{
			if (iCode < 0)
			{
				iNeuralFilter = 0;
				return;
			}
			if (iCode >= NumberOfNeuralFilter)
			{
				iNeuralFilter = NumberOfNeuralFilter - 1;
				return;
			}
			iNeuralFilter = iCode;
		}
		public void  setNeuralFilterStatus(bool b)
		{
			abmNeuralFilterStatus = b;
		}
		public bool getNeuralFilterStatus()
		{
			return abmNeuralFilterStatus;
		}
		/// <summary>
		/// Only 0 and 1 are kept; any other input, such as 2 or -1, resets the mode to 0 rather
		/// than clamping, and then the new mode is reported.
		/// </summary>
		public void  setNeuralFilterMode(int x)
		{
			if (x >= 0 && x <= 1)
				iNeuralFilterMode = x;
			else
				iNeuralFilterMode = 0;
			com_mode();
		}
		public int getNeuralFilterMode()
		{
			return iNeuralFilterMode;
		}
		private	void  com_mode()
		{
			if (iNeuralFilterMode == 0)
			{
				a.appendText("NeuralFilter Mode: Bypass\n");
			}
			else if (iNeuralFilterMode == 1)
			{
				a.appendText("NeuralFilter Mode: Used\n");
			}
			else
			{
				a.appendText("NeuralFilter Mode: Bypass\n");
			}
		}
		/// <summary>
		/// Accepts 0 to 4; anything outside falls back to 2 (Normal), not to the nearer bound, so 9
		/// gives 2 and the report reads Normal.
		/// </summary>
		public void setNeuralFilterSize(int x)
		{
			if (x >= 0 && x <= 4)
				iNeuralFilterSize = x;
			else
				iNeuralFilterSize = 2;
			com_size();
		}
		public int getNeuralFilterSize()
		{
			return iNeuralFilterSize;
		}
		/// <summary>
		/// Size 0 has no branch of its own and lands in the final else, reported as Very Small.
		/// </summary>
		private	void  com_size()
		{
			if (iNeuralFilterSize == 1)
				a.appendText("NeuralFilter Opening: Small\n");
			else if (iNeuralFilterSize == 2)
				a.appendText("NeuralFilter Opening: Normal\n");
			else if (iNeuralFilterSize == 3)
				a.appendText("NeuralFilter Opening: Large\n");
			else if (iNeuralFilterSize == 4)
				a.appendText("NeuralFilter Opening: Very Large\n");
			else
				a.appendText("NeuralFilter Opening: Very Small\n");
		}
		/// <summary>
		/// Clamps to 0..100: an input of 150 gives 100, and the report reads NeuralFilter Fault
		/// Scale: 100.
		/// </summary>
		public void  setNeuralFilterScale(int x)
		{
			if (x < 0)
				iNeuralFilterPercent = 0;
			else if (x > 100)
				iNeuralFilterPercent = 100;
			else
				iNeuralFilterPercent = x;
			com_scale();
		}
		public int getNeuralFilterScale()
		{
			return iNeuralFilterPercent;
		}
		private	void  com_scale()
		{
			a.appendText("NeuralFilter Fault Scale: " + iNeuralFilterPercent + "\n");
		}
		/// <summary>
		/// The link accessors store and return values exactly as given, with no check for null or
		/// empty strings.
		/// </summary>
		internal void setUseLinkLabel(bool x)
		{
			useLinkLabel = x;
		}
		internal bool getUseLinkLabel()
		{
			return useLinkLabel;
		}
		internal void setLinkLabel(string x)
		{
			linkLabel = x;
		}
		internal string getLinkLabel()
		{
			return linkLabel;
		}
		internal void setLinkPath(string x)
		{
			linkPath = x;
		}
		internal string getLinkPath()
		{
			return linkPath;
		}
		internal void setLinkLabel1(string x1)
		{
			linkLabel1 = x1;
		}
		internal string getLinkLabel1()
		{
			return linkLabel1;
		}
		internal void setLinkPath1(string x1)
		{
			linkPath1 = x1;
		}
		internal string getLinkPath1()
		{
			return linkPath1;
		}
		internal void setLinkLabel2(string x2)
		{
			linkLabel2 = x2;
		}
		internal string getLinkLabel2()
		{
			return linkLabel2;
		}
		internal void setLinkPath2(string x2)
		{
			linkPath2 = x2;
		}
		internal string getLinkPath2()
		{
			return linkPath2;
		}
		internal void setLinkLabel3(string x3)
		{
			linkLabel3 = x3;
		}
		internal string getLinkLabel3()
		{
			return linkLabel3;
		}
		internal void setLinkPath3(string x3)
		{
			linkPath3 = x3;
		}
		internal string getLinkPath3()
		{
			return linkPath3;
		}
	}
}
