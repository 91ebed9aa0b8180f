using System;
using System.IO;

namespace Peldador.TransApplet80.KMeans
{
	/// <summary>
	/// Scores an input against N k-means templates (feature files f0.txt … in the format that
	/// KMeansOutput.saveFilesToFolder writes). Binary mode sums KMeanDotProduct.dot over the pixels,
	/// as a percentage of the template's best possible sum; grey mode gives the normalised dot
	/// product times 100.
	/// </summary>
	internal class KMeansAttributor
	{
		private int[][] means = null;
		private int featureW = 0;
		private int featureH = 0;
		private bool isBinary = true;
		private String message = "";
		private KMeanDotProduct kMeanDotProduct = new KMeanDotProduct();

		internal bool setMean(int N, String folderName)
		{
			try
			{
				int[][] m = new int[N][];
				for (int i = 0; i < N; i++)
				{
					String fileName = folderName + "f" + i + ".txt";
					String[] v = File.ReadAllText(fileName).Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					int w = int.Parse(v[1]);
					int h = int.Parse(v[2]);
					if (v.Length - 3 < w * h)
					{
						message = fileName + ": " + (v.Length - 3) + " values for " + w + " x " + h;
						return false;
					}
					m[i] = new int[w * h];
					for (int j = 0; j < w * h; j++)
						m[i][j] = int.Parse(v[j + 3]);
					featureW = w;
					featureH = h;
				}
				means = m;
				return true;
			}
			catch (Exception e)
			{
				message = e.Message;
				return false;
			}
		}

		internal String getMessage()
		{
			return message;
		}

		internal void setIsBinary(bool b)
		{
			isBinary = b;
		}

		internal int getFeatureW()
		{
			return featureW;
		}

		internal int getFeatureH()
		{
			return featureH;
		}

		internal int[] startSingle(int[] raw)
		{
			return startSingle(raw, 0);
		}

		/// <summary>
		/// A new array of one score per template, or null with the reason in getMessage.
		/// </summary>
		internal int[] startSingle(int[] raw, int dotProductCode)
		{
			try
			{
				if (means == null)
				{
					message = "Please load the means!";
					return null;
				}
				int[] scores = new int[means.Length];
				for (int i = 0; i < means.Length; i++)
				{
					if (raw.Length != means[i].Length)
					{
						message = "Input length " + raw.Length + " differs from template length " + means[i].Length;
						return null;
					}
					scores[i] = isBinary ? binaryScore(raw, means[i], dotProductCode) : greyScore(raw, means[i]);
				}
				return scores;
			}
			catch (Exception e)
			{
				message = e.Message;
				return null;
			}
		}

		private int binaryScore(int[] raw, int[] template, int dotProductCode)
		{
			double sum = 0;
			double best = 0;
			for (int p = 0; p < raw.Length; p++)
			{
				sum += kMeanDotProduct.dot(raw[p], template[p], dotProductCode);
				best += kMeanDotProduct.dot(template[p], template[p], dotProductCode);
			}
			return (int)(100 * sum / best);
		}

		private int greyScore(int[] raw, int[] template)
		{
			double dot = 0, a = 0, b = 0;
			for (int p = 0; p < raw.Length; p++)
			{
				dot += (double)raw[p] * template[p];
				a += (double)raw[p] * raw[p];
				b += (double)template[p] * template[p];
			}
			if (a == 0 || b == 0) return 0;
			return (int)(100 * dot / Math.Sqrt(a * b));
		}
	}
}
