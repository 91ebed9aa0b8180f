/*
 * Tests writing image representations to text files and reading them back. The read helper parses
 * the format these writers share: three header lines (count, width, height) followed by
 * tab-separated values. Two 100x100 fixtures with black squares in opposite corners give value
 * counts and sums that can be predicted.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Peldador.TransApplet80.BungyNorthSegment1;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.KMeans;
using Xunit;

public class RepresentationFileTests
{
    /// <summary>
    /// A representation file: the header (count, W, H) and then every value.
    /// </summary>
    static int[] read(string file, out int[] header)
    {
        // Values may run over many tab-separated lines. Empty entries from trailing tabs are
        // dropped before parsing.
        string[] lines = File.ReadAllLines(file);
        header = lines.Take(3).Select(int.Parse).ToArray();
        return lines.Skip(3).SelectMany(l => l.Split(new[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries)).Select(int.Parse).ToArray();
    }

    static string imageFolder()
    {
        string folder = TestUtil.newFolder();
        // a.png has a 20x20 square at the origin, and b.png has a 40x40 square at (60, 60).
        TestUtil.drawRect(100, 100, 0, 0, 20, 20).Save(folder + "a.png", ImageFormat.Png);
        TestUtil.drawRect(100, 100, 60, 60, 40, 40).Save(folder + "b.png", ImageFormat.Png);
        return folder;
    }

    [Fact]
    public void SegmentFilesCountTheBlocksTheyHold()
    {
        string folder = imageFolder();
        I_ImageSegToRepresentationFile f = new ImageSegToRepresentationFile();
        int[] header;
        // With these settings the header counts 16 blocks per image, so 32 for the two images.
        // Each block holds 20 × 20 = 400 values.
        Assert.True(f.folderToSegmentFile(folder, folder + "grey.txt", 20, 20, 20, 20));
        int[] v = read(folder + "grey.txt", out header);
        Assert.Equal(new[] { 2 * 16, 20, 20 }, header);
        Assert.Equal(header[0] * 400, v.Length);
        // The first block covers a.png's square, and every value in it is 9. The next block starts
        // with 0.
        Assert.All(v.Take(400), x => Assert.Equal(9, x));
        Assert.Equal(0, v[400]);

        ImageSegToRepresentationFile f2 = new ImageSegToRepresentationFile(new EntryPoint80());
        // Only b.png is used. The header counts four 40x40 blocks; the last 1600 values are all
        // ones and the three blocks before them are all zeros.
        Assert.True(f2.folderToSegmentFileBinary(new[] { folder + "b.png" }, folder + "bin.txt", 40, 40, 0, 61, 60, 0, 61, 60));
        v = read(folder + "bin.txt", out header);
        Assert.Equal(new[] { 4, 40, 40 }, header);
        Assert.All(v.Skip(3 * 1600), x => Assert.Equal(1, x));
        Assert.Equal(0, v.Take(3 * 1600).Sum());
        // A missing folder or file makes the call fail and leaves a message.
        Assert.False(f2.folderToSegmentFile(folder + "missing", folder + "m.txt", 20, 20, 20, 20));
        Assert.NotEqual("", f2.getMessage());

        Assert.False(f.folderToSegmentFile(new[] { folder + "missing.png" }, folder + "x.txt", 20, 20, 20, 20));
        Assert.NotEqual("", ((ImageSegToRepresentationFile)f).getMessage());
    }

    [Fact]
    public void NormalRepresentationAsTextFilesAndFolders()
    {
        string folder = imageFolder();
        ImageToRepresentationFileBungyNorth r = new ImageToRepresentationFileBungyNorth(new EntryPoint80());
        Bitmap a = new Bitmap(folder + "a.png");
        // The non-binary forms expect 57 and 9 at the square's start. toStringBinary writes one
        // line per row: 20 ones for the square, 80 zeros, then CRLF.
        Assert.Equal(57, r.imageToNormalRepresentation(a)[0]);
        Assert.StartsWith("9\t9\t", r.toString(folder + "a.png"));
        Assert.StartsWith(new string('1', 20) + new string('0', 80) + "\r\n", r.toStringBinary(a));

        int[] header;
        Assert.True(r.imageToFileBinary(a, folder + "a1.txt"));
        // The binary file of one image holds exactly the 100x100 0/1 grid with the square set,
        // under the header 1, 100, 100.
        Assert.Equal(TestUtil.grid(100, 100, 0, 0, 20, 20), read(folder + "a1.txt", out header));
        Assert.Equal(new[] { 1, 100, 100 }, header);
        Assert.True(r.imageToFile(folder + "a.png", folder + "a2.txt"));
        // The non-binary file sums to 9 per ink pixel: 9 × 400 for the 20x20 square.
        Assert.Equal(9 * 400, read(folder + "a2.txt", out header).Sum());

        Assert.True(r.folderToFileBinary(folder, folder + "all.txt"));
        // The folder file holds both images: 2 × 100 × 100 = 20000 values.
        Assert.Equal(20000, read(folder + "all.txt", out header).Length);
        Assert.Equal(2, header[0]);
        Assert.True(r.folderToFile(new[] { folder + "b.png" }, folder + "b.txt"));
        // The 40x40 square of b.png gives 9 × 1600.
        Assert.Equal(9 * 1600, read(folder + "b.txt", out header).Sum());
        Assert.False(r.imageToFile((Bitmap)null, folder + "n.txt"));
    }

    [Fact]
    public void WithASegmenterTheImageIsCutToItsContentFirst()
    {
        // Without a segmenter the bars image is used as it is. None of the first 100 values, the
        // top row, exceeds 48.
        ImageToRepresentationFileBungyNorth r = new ImageToRepresentationFileBungyNorth();
        Bitmap b = Drawn.bars(200, 200, 60, 60, 80, 80);
        Assert.Equal(0, r.imageToNormalRepresentation(b).Take(100).Count(x => x > 48));
        // Once BungyNorthSegment1 is set, the image is cut to its content first, so the first
        // binary row is all ones.
        Assert.True(r.setBungyNorthSegment(new BungyNorthSegment1()));
        Assert.Equal(new string('1', 100), r.toStringBinary(b).Substring(0, 100));
        // A null image gives a null segment.
        Assert.Null(new BungyNorthSegment1().getImageSegment(null));
    }
}
