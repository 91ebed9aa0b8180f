using System;
using System.Drawing;
using System.IO;
using System.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Temporary folders and drawn images for the tests.
/// </summary>
static class TestUtil
{
    /// <summary>
    /// A new empty folder; the returned path ends with a separator, as the library expects.
    /// </summary>
    public static string newFolder()
    {
        string d = Path.Combine(Path.GetTempPath(), "pta80_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// A white bitmap with a black rectangle.
    /// </summary>
    public static Bitmap drawRect(int w, int h, int x, int y, int rw, int rh)
    {
        Bitmap b = new Bitmap(w, h);
        using (Graphics g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Black, x, y, rw, rh);
        }
        return b;
    }

    /// <summary>
    /// A 0/1 grid of w x h with ones in the given rectangle.
    /// </summary>
    public static int[] grid(int w, int h, int x, int y, int rw, int rh)
    {
        int[] a = new int[w * h];
        for (int j = y; j < y + rh; j++)
            for (int i = x; i < x + rw; i++)
                a[j * w + i] = 1;
        return a;
    }
}

static class Drawn
{
    /// <summary>
    /// A white w x h bitmap with a text-like shape: black horizontal bars, 3 pixels high with
    /// 1-pixel gaps, filling the rectangle (x, y, rw, rh).
    /// </summary>
    public static Bitmap bars(int w, int h, int x, int y, int rw, int rh)
    {
        Bitmap b = TestUtil.drawRect(w, h, 0, 0, 0, 0);
        using (Graphics g = Graphics.FromImage(b))
            for (int j = y; j < y + rh; j += 4)
                g.FillRectangle(Brushes.Black, x, j, rw, System.Math.Min(3, y + rh - j));
        return b;
    }
}

static class Features
{
    /// <summary>
    /// Writes the means as feature files f0.txt … with KMeansOutput; returns the folder.
    /// </summary>
    public static string write(string folder, int w, int h, params int[][] means)
    {
        System.IO.Directory.CreateDirectory(folder);
        Peldador.TransApplet80.KMeans.KMeansOutput o = new Peldador.TransApplet80.KMeans.KMeansOutput();
        o.W = w;
        o.H = h;
        o.setMeans(means);
        o.saveFilesToFolder(folder);
        return folder;
    }

    public static int[] fill(int n, int v)
    {
        return System.Linq.Enumerable.Repeat(v, n).ToArray();
    }

    public static int[] repeat(int times, params int[] v)
    {
        return System.Linq.Enumerable.Range(0, times * v.Length).Select(i => v[i % v.Length]).ToArray();
    }

    /// <summary>
    /// Level-1 templates of size x size: all ink, no ink.
    /// </summary>
    public static string level1(string root, int size)
    {
        return write(root + "l" + System.IO.Path.DirectorySeparatorChar, size, size, fill(size * size, 1), fill(size * size, 0));
    }

    /// <summary>
    /// Templates over four concatenated two-value vectors: all first, all second.
    /// </summary>
    public static string upper(string root, string name)
    {
        return write(root + name + System.IO.Path.DirectorySeparatorChar, 8, 1, repeat(4, 100, 0), repeat(4, 0, 100));
    }

    public static Peldador.TransApplet80.KMeans.DataLayer2B layer2B(string root)
    {
        string l = level1(root, 50);
        return new Peldador.TransApplet80.KMeans.DataLayer2B { sFolderl11 = l, sFolderl12 = l, sFolderl21 = l, sFolderl22 = l, sFolderm11 = upper(root, "m") };
    }

    public static Peldador.TransApplet80.KMeans.DataLayer2C_3x3 layer2C(string root)
    {
        string l = level1(root, 32);
        string m = upper(root, "m");
        return new Peldador.TransApplet80.KMeans.DataLayer2C_3x3
        {
            sFolderl11 = l, sFolderl12 = l, sFolderl13 = l, sFolderl21 = l, sFolderl22 = l, sFolderl23 = l,
            sFolderl31 = l, sFolderl32 = l, sFolderl33 = l,
            sFolderm11 = m, sFolderm12 = m, sFolderm21 = m, sFolderm22 = m, sFoldern11 = upper(root, "n")
        };
    }
}

static class Signatures
{
    /// <summary>
    /// One line of a signature file: ID, path, box, the keywords when given, the attributes.
    /// </summary>
    public static string line(string id, string path, string[] keys, params int[] attributes)
    {
        string s = id + "\t" + path + "\t1\t2\t3\t4\t";
        if (keys != null) s += string.Join("\t", keys) + "\t";
        return s + string.Join("\t", attributes);
    }

    public static string file(string folder, string name, params string[] lines)
    {
        System.IO.File.WriteAllLines(folder + name, lines);
        return folder + name;
    }

    public static Peldador.TransApplet80.ImageSignature80.ImageSignature80 of(params int[] attributes)
    {
        Peldador.TransApplet80.ImageSignature80.ImageSignature80 s = new Peldador.TransApplet80.ImageSignature80.ImageSignature80(attributes.Length);
        for (int i = 0; i < attributes.Length; i++) s.setSignature_Element_Index(attributes[i], i);
        s.setStatus(1);
        return s;
    }
}

static class NF
{
    static readonly string[] keys = System.Linq.Enumerable.Range(0, 10).Select(i => "k").ToArray();

    /// <summary>
    /// A data folder holding the never-trained seed p1.txt, as the trainer needs.
    /// </summary>
    public static string dataFolder()
    {
        string folder = TestUtil.newFolder();
        File.WriteAllLines(folder + "p1.txt", new[] { "0", "0", "0", "0" });
        return folder;
    }

    /// <summary>
    /// A template file of type-1 signatures; each entry is an ID followed by its attributes.
    /// </summary>
    public static string templates(string folder, string name, params object[][] signatures)
    {
        return Signatures.file(folder, name, signatures.Select(s => Signatures.line((string)s[0], "/img/" + s[0] + ".png", keys, s.Skip(1).Cast<int>().ToArray())).ToArray());
    }

    public static string matches(string folder, string name, params string[] pairs)
    {
        return Signatures.file(folder, name, pairs);
    }

    /// <summary>
    /// Whether difference d (second minus first) lies in the gap of the scaled table at the
    /// interval of value v, for attribute i.
    /// </summary>
    public static bool inGap(Peldador.TransApplet80.DataStructureNF.DataStructureNF t, int i, int v, int d)
    {
        int k = t.getInterval(i, t.toPercent(i, v));
        int p = t.toPercentOfRange(i, d);
        int[] max = ((Peldador.TransApplet80.DataStructureNF.DataStructureNFBasicCell)t.getGap(i).getMax()).getDataY();
        int[] min = ((Peldador.TransApplet80.DataStructureNF.DataStructureNFBasicCell)t.getGap(i).getMin()).getDataY();
        return min[k] <= p && p <= max[k];
    }
}

/// <summary>
/// Runs a static method of the tests in a child process started from the test output
/// folder, for code that reads files beside the program (Application.StartupPath).
/// </summary>
static class Child
{
    public static int Main(string[] args)
    {
        try
        {
            System.Type.GetType(args[0]).GetMethod(args[1], System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
            return 0;
        }
        catch (System.Exception e)
        {
            System.Console.WriteLine((e.InnerException ?? e).ToString());
            return 1;
        }
    }

    public static void run(System.Type type, string method)
    {
        int exitCode;
        string output = mono("tests.exe", type.FullName + " " + method, out exitCode);
        Xunit.Assert.True(exitCode == 0, output);
    }

    /// <summary>
    /// Runs a program of the test output folder under mono; returns what it printed.
    /// </summary>
    public static string mono(string program, string arguments, out int exitCode)
    {
        string folder = System.IO.Path.GetDirectoryName(new System.Uri(typeof(Child).Assembly.CodeBase).LocalPath);
        System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("mono",
            "\"" + System.IO.Path.Combine(folder, program) + "\" " + arguments);
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(info))
        {
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            exitCode = p.ExitCode;
            return output;
        }
    }
}
