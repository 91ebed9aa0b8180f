/*
 * Stores the four neural-filter structures held on the training layer (abmtga, abmtga1 and their
 * _Scaled counterparts) as text files p1.txt to p4.txt in the application's data folder, and reads
 * them back. Each file starts with a four-line header: the gap-loop count, the cell length, N and
 * size. In the newline layout, N XMin/XMax pairs follow, then, for each gap, the X and Y arrays of
 * its max cell and then of its min cell, one integer per line. Loading rebuilds all four
 * structures from p1.txt's header and then fills each one from its own file. Errors inside the
 * save and per-file load methods are written to the layer's message output, and those methods
 * still return true.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace Peldador.TransApplet80.MatchingEngineTraining80
{
	using Peldador.TransApplet80.DataStructureNF;
	internal class QuickLoad
	{
		/// <summary>
		/// Fixed folder for p1.txt to p4.txt. File names are appended directly, so the trailing
		/// backslash is required.
		/// </summary>
		internal string dataDir = Application.StartupPath + "\\data\\";
		private MatchingEngineTraingLayer p;
		
		/// <summary>
		/// Selects the tab layout when true. It is private and never changed within this class, so
		/// saves use the newline layout.
		/// </summary>
		private bool readable = false;
		public QuickLoad(MatchingEngineTraingLayer p1)
		{
			p = p1;
		}
		/// <summary>
		/// Each structure always goes to the same file, p1 to p4 in this order, which
		/// loadDataStructure relies on when it reads them back.
		/// </summary>
		internal bool saveDataStructure()
		{
			if (readable)
			{
				saveSingledataStructureTab(p.abmtga, dataDir + "p1.txt");
				saveSingledataStructureTab(p.abmtga1, dataDir + "p2.txt");
				saveSingledataStructureTab(p.abmtga_Scaled, dataDir + "p3.txt");
				saveSingledataStructureTab(p.abmtga1_Scaled, dataDir + "p4.txt");
			}
			else
			{
				saveSingledataStructureNewLine(p.abmtga, dataDir + "p1.txt");
				saveSingledataStructureNewLine(p.abmtga1, dataDir + "p2.txt");
				saveSingledataStructureNewLine(p.abmtga_Scaled, dataDir + "p3.txt");
				saveSingledataStructureNewLine(p.abmtga1_Scaled, dataDir + "p4.txt");
			}
			return true;
		}
		/// <summary>
		/// Writes the same newline layout as a normal save, but with every Y value replaced by 0
		/// and the X values kept.
		/// </summary>
		internal bool DeleteTrainAndSave()
		{
			saveDeleteddataStructureNewLine(p.abmtga, dataDir + "p1.txt");
			saveDeleteddataStructureNewLine(p.abmtga1, dataDir + "p2.txt");
			saveDeleteddataStructureNewLine(p.abmtga_Scaled, dataDir + "p3.txt");
			saveDeleteddataStructureNewLine(p.abmtga1_Scaled, dataDir + "p4.txt");
			return true;

		}
		/// <summary>
		/// Tab layout: for each gap, four tab-separated rows (max X, max Y, min X, min Y), each
		/// ending with a trailing tab. The gap loop runs to getSize.
		/// </summary>
		internal bool saveSingledataStructureTab(DataStructureNF abmtga, string fileName)
		{
			try
			{
				StreamWriter out1 = new StreamWriter(fileName);


				//
				//      store line 1 - size
				//      store line 2 - length
				//      store line 3 - n
				//      store line 4 - res
				//

				int x = abmtga.getSize();
				// The row length is taken from gap 0 alone. Longer arrays in other cells are cut
				// to it, and shorter ones raise an index error, which the catch reports.
				int y = ((DataStructureNFBasicCell) abmtga.getGap(0).getMax()).getDataX().Length;

				out1.WriteLine("" + x);
				out1.WriteLine("" + y);

				out1.WriteLine("" + abmtga.getN());
				out1.WriteLine("" + abmtga.getSize());

				DataStructureNFGapCell myGap;
				DataStructureNFSingleCell gapmax, gapmin;
				int[] xarray;
				int[] yarray;
				for (int i = 0; i < x; i++)
				{
					myGap = abmtga.getGap(i);
					gapmax = myGap.getMax();
					gapmin = myGap.getMin();


					xarray = ((DataStructureNFBasicCell) gapmax).getDataX();
					yarray = ((DataStructureNFBasicCell) gapmax).getDataY();
					for (int j = 0; j < y; j++) out1.Write(xarray[j] + "\t");
					out1.WriteLine("");
					for (int j = 0; j < y; j++) out1.Write(yarray[j] + "\t");
					out1.WriteLine("");

					xarray = ((DataStructureNFBasicCell) gapmin).getDataX();
					yarray = ((DataStructureNFBasicCell) gapmin).getDataY();
					for (int j = 0; j < y; j++) out1.Write(xarray[j] + "\t");
					out1.WriteLine("");
					for (int j = 0; j < y; j++) out1.Write(yarray[j] + "\t");
					out1.WriteLine("");
				}
				out1.Close();
			}
			catch (Exception fe)
			{
				p.a.appendText(fe.ToString() + "\n");
			}
			return true;
		}
		/// <summary>
		/// Newline layout, the one loadSingledataStructure reads: the header, then N XMin/XMax line
		/// pairs, then 4·y values for each of the N gaps. For example, N = 2 and y = 3 give 4 + 4 +
		/// 2·12 = 32 lines.
		/// </summary>
		internal bool saveSingledataStructureNewLine(DataStructureNF myDataStructure, string fileName)
		{
			StreamWriter out1 = null;
			try
			{
				out1 = new StreamWriter(fileName);

				// Here the gap-loop count is N, not size as in the tab layout, so the first and
				// third header lines are equal.
				int x = myDataStructure.getN();
				int y = ((DataStructureNFBasicCell) myDataStructure.getGap(0).getMax()).getDataX().Length;

				out1.WriteLine("" + x);
				out1.WriteLine("" + y);

				out1.WriteLine("" + myDataStructure.getN());
				out1.WriteLine("" + myDataStructure.getSize());

				for (int i = 0; i < myDataStructure.getN(); i++)
				{
					out1.WriteLine("" + myDataStructure.getXMin(i));
					out1.WriteLine("" + myDataStructure.getXMax(i));
				}
				DataStructureNFGapCell myGap;
				DataStructureNFSingleCell gapmax, gapmin;

				int[] xarray;
				int[] yarray;
				for (int i = 0; i < x; i++)
				{
					myGap = myDataStructure.getGap(i);
					gapmax = myGap.getMax();
					gapmin = myGap.getMin();

					xarray = ((DataStructureNFBasicCell) gapmax).getDataX();
					yarray = ((DataStructureNFBasicCell) gapmax).getDataY();
					for (int j = 0; j < y; j++) out1.WriteLine("" + xarray[j]);
					for (int j = 0; j < y; j++) out1.WriteLine("" + yarray[j]);

					xarray = ((DataStructureNFBasicCell) gapmin).getDataX();
					yarray = ((DataStructureNFBasicCell) gapmin).getDataY();
					for (int j = 0; j < y; j++) out1.WriteLine("" + xarray[j]);
					for (int j = 0; j < y; j++) out1.WriteLine("" + yarray[j]);
				}
			}
			catch (Exception fe)
			{
				p.a.appendText(fe.ToString() + "\n");
			}
			finally
			{
				// Closing in finally flushes and releases the file even when writing fails
				// partway, which leaves a truncated file.
				if (out1 != null) out1.Close();
			}
			return true;
		}

		/// <summary>
		/// Produces a file that loads like a normal save; after reloading, every max and min cell
		/// has Y arrays of zeros.
		/// </summary>
		internal bool saveDeleteddataStructureNewLine(DataStructureNF myDataStructure, string fileName)
		{
			StreamWriter out1 = null;
			try
			{
				out1 = new StreamWriter(fileName);

				int x = myDataStructure.getN();
				int y = ((DataStructureNFBasicCell) myDataStructure.getGap(0).getMax()).getDataX().Length;

				out1.WriteLine("" + x);
				out1.WriteLine("" + y);

				out1.WriteLine("" + myDataStructure.getN());
				out1.WriteLine("" + myDataStructure.getSize());

				for (int i = 0; i < myDataStructure.getN(); i++)
				{
					out1.WriteLine("" + myDataStructure.getXMin(i));
					out1.WriteLine("" + myDataStructure.getXMax(i));
				}
				DataStructureNFGapCell myGap;
				DataStructureNFSingleCell gapmax, gapmin;

				int[] xarray;
				int[] yarray;
				for (int i = 0; i < x; i++)
				{
					myGap = myDataStructure.getGap(i);
					gapmax = myGap.getMax();
					gapmin = myGap.getMin();

					xarray = ((DataStructureNFBasicCell) gapmax).getDataX();
					yarray = ((DataStructureNFBasicCell) gapmax).getDataY();
					for (int j = 0; j < y; j++) out1.WriteLine("" + xarray[j]);
					// Each Y value is written as 0, giving the same line count as the normal
					// newline save.
					for (int j = 0; j < y; j++) out1.WriteLine("" + 0);

					xarray = ((DataStructureNFBasicCell) gapmin).getDataX();
					yarray = ((DataStructureNFBasicCell) gapmin).getDataY();
					for (int j = 0; j < y; j++) out1.WriteLine("" + xarray[j]);
					for (int j = 0; j < y; j++) out1.WriteLine("" + 0);
				}
			}
			catch (Exception fe)
			{
				p.a.appendText(fe.ToString() + "\n");
			}
			finally
			{
				if (out1 != null) out1.Close();
			}
			return true;
		}
		
		/// <summary>
		/// Reads only the first two header lines (gap-loop count m and cell length n) and replaces
		/// all four layer structures with new ones built from them. An unparsable line leaves its
		/// value at 0. The reader is opened outside any try, so a missing file throws to the
		/// caller.
		/// </summary>
		private void init_AdvBatch(string fileName)
		{
			StreamReader in1 = new StreamReader(fileName);
			
			int m = 0, n = 0;
			try
			{
				m = Int32.Parse(in1.ReadLine());
			}
			catch (System.Exception)
			{
			}
			try
			{
				n = Int32.Parse(in1.ReadLine());
			}
			catch (System.Exception)
			{
			}

			p.abmtga = new DataStructureNF(m, n, p.a.msg);
			p.abmtga1 = new DataStructureNF(m, n, p.a.msg);
			p.abmtga_Scaled = new DataStructureNF(m, n, p.a.msg);
			p.abmtga1_Scaled = new DataStructureNF(m, n, p.a.msg);
			in1.Close();
		}
		
		/// <summary>
		/// Fills an existing structure from one newline-layout file. The first two lines set the
		/// loop sizes: m gaps, each read as 4n lines. Header parse failures are swallowed. A bad
		/// line in the bounds or cell data jumps to the outer catch, which reports it and leaves
		/// the structure partly filled.
		/// </summary>
		internal bool loadSingledataStructure(DataStructureNF abmtga, string fileName)
		{
			StreamReader in1 = null;
			try
			{
				in1 = new StreamReader(fileName);
				
				int m = 0, n = 0;
				try
				{
					m = Int32.Parse(in1.ReadLine());
				}
				catch (System.Exception)
				{
				}
				try
				{
					n = Int32.Parse(in1.ReadLine());
				}
				catch (System.Exception)
				{
				}
				
				int n1 = 0;
				try
				{
					n1 = Int32.Parse(in1.ReadLine());
				}
				catch (System.Exception)
				{
				}
				abmtga.setN(n1);
				
				try
				{
					// If this parse fails, n1 keeps the N just read, so size is then set equal to
					// N.
					n1 = Int32.Parse(in1.ReadLine());
				}
				catch (System.Exception)
				{
				}
				abmtga.setSize(n1);
				
				for (int i = 0; i < abmtga.getN(); i++)
				{
					n1 = Int32.Parse(in1.ReadLine());
					abmtga.setXMin(i, n1);
					
					n1 = Int32.Parse(in1.ReadLine());
					abmtga.setXMax(i, n1);
				}
				
				DataStructureNFSingleCell gapmax, gapmin;
				DataStructureNFGapCell myGap;
				for (int i = 0; i < m; i++)
				{
					myGap = abmtga.getGap(i);
					gapmax = myGap.getMax();
					gapmin = myGap.getMin();
					
					// New arrays of length n, taken from this file's header, are built for each
					// cell and handed over through setDataX and setDataY.
					int[] xarray = new int[n];
					int[] yarray = new int[n];

					for (int j = 0; j < n; j++)
					{
						xarray[j] = Int32.Parse(in1.ReadLine());
					}
					for (int j = 0; j < n; j++)
					{
						yarray[j] = Int32.Parse(in1.ReadLine());
					}
					
					((DataStructureNFBasicCell) gapmax).setDataX(xarray);
					((DataStructureNFBasicCell) gapmax).setDataY(yarray);

					
					int[] xarray1 = new int[n];
					int[] yarray1 = new int[n];
					for (int j = 0; j < n; j++)
					{
						xarray1[j] = Int32.Parse(in1.ReadLine());
					}
					for (int j = 0; j < n; j++)
					{
						yarray1[j] = Int32.Parse(in1.ReadLine());
					}
					
					((DataStructureNFBasicCell) gapmin).setDataX(xarray1);
					((DataStructureNFBasicCell) gapmin).setDataY(yarray1);
				}
			}
			catch (Exception fe)
			{
				p.a.appendText(fe.ToString() + "\n");
			}
			finally
			{
				if (in1 != null) in1.Close();
			}
			return true;
		}
		
		internal bool loadDataStructure()
		{
			// This must run first. It swaps in new structures sized from p1.txt's header, and the
			// p.abmtga arguments below are read only afterwards, so they refer to the new objects.
			// All four structures use p1.txt's sizes.
			init_AdvBatch(dataDir + "p1.txt");

			loadSingledataStructure(p.abmtga, dataDir + "p1.txt");
			loadSingledataStructure(p.abmtga1, dataDir + "p2.txt");
			loadSingledataStructure(p.abmtga_Scaled, dataDir + "p3.txt");
			loadSingledataStructure(p.abmtga1_Scaled, dataDir + "p4.txt");

			return true;
		}
	}
}
