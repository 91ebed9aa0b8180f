/*
 * Tests template matching on binary patterns stored as a header of count 1, width and height,
 * followed by one tab-separated row per line. The templates are a filled 20x20 square and a 20x20
 * cross made of two 6-pixel bars. The search image holds the same cross at (100, 60) on a 200x200
 * canvas. The segment filter trains on template files and scans the image, the single manual
 * segment picks the best window, and ObtaVik's block arithmetic is tested on small pixel
 * structures.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Peldador.TransApplet80.BungyNorthSegmentFilter;
using Peldador.TransApplet80.BungyNorthSingleManualSegment;
using Peldador.TransApplet80.DalteviaDirectMatching;
using Xunit;

public class TemplateMatchingTests
{
    /// <summary>
    /// Cross template: columns 7 to 12 and rows 7 to 12 set across the whole 20x20 grid.
    /// </summary>
    static int[] cross = crossGrid();

    static int[] crossGrid()
    {
        int[] a = TestUtil.grid(20, 20, 7, 0, 6, 20);
        int[] b = TestUtil.grid(20, 20, 0, 7, 20, 6);
        return a.Select((v, i) => v | b[i]).ToArray();
    }

    /// <summary>
    /// Writes a template file as ImageToRepresentationFileBungyNorth writes a binary representation, plus an optional line.
    /// </summary>
    static string template(string folder, string name, int[] a, int w, int h, string extra)
    {
        // Each row is written with a trailing tab, and the optional extra line follows the last
        // row.
        List<string> lines = new List<string> { "1", "" + w, "" + h };
        for (int j = 0; j < h; j++)
            lines.Add(string.Join("\t", a.Skip(j * w).Take(w)) + "\t");
        if (extra != null) lines.Add(extra);
        File.WriteAllLines(folder + name, lines);
        return folder + name;
    }

    static Bitmap crossImage()
    {
        // A 6x20 bar at (107, 60) and a 20x6 bar at (100, 67) form the cross template moved by
        // (100, 60).
        Bitmap b = TestUtil.drawRect(200, 200, 107, 60, 6, 20);
        using (Graphics g = Graphics.FromImage(b))
            g.FillRectangle(Brushes.Black, 100, 67, 20, 6);
        return b;
    }

    static string[] twoTemplates()
    {
        string folder = TestUtil.newFolder();
        // The square file has no extra line. The cross file ends with the line "1 0 0 0 80 1".
        return new[] {
            template(folder, "square.txt", TestUtil.grid(20, 20, 0, 0, 20, 20), 20, 20, null),
            template(folder, "cross.txt", cross, 20, 20, "1 0 0 0 80 1") };
    }

    [Fact]
    public void SegmentFilterFindsTheTrainedShapeBestFirst()
    {
        I_BungyNorthSegmentFilter f = new BungyNorthSegmentFilter();
        // train reads both files, and its message is the failure text.
        Assert.True(f.train(twoTemplates()), f.getMessage());
        // The square, trained without an extra line, has threshold 80, and the cross has one bad
        // spot.
        Assert.Equal(80, f.getTrainDataStructure()[0].threshold);
        Assert.Equal(1, f.getTrainDataStructure()[1].NumberOfbadSpots);
        Assert.True(f.setImage(crossImage()), f.getMessage());
        // The processed image keeps its 200x200 size.
        Assert.Equal(new Size(200, 200), f.getProcessedImage().Size);

        // All five hits are for sample 1, the cross. The first hit starts with the cross's exact
        // position (100, 60) and size 20x20.
        List<XYScore> hits = f.match11_List();
        Assert.Equal(5, hits.Count);
        Assert.All(hits, h => Assert.Equal(1, h.ID_Sample));
        Assert.Equal("100 60 20 20 1000 1", string.Join(" ", hits[0].toString().Split(' ').Take(6)));
        Assert.Contains("Filter: 1 Number of matches  = 5", f.getMessage());
        Assert.Equal(5, f.match11());

        // A thin 150x2 bar matches neither template, so there are no hits.
        Assert.True(f.setImage(TestUtil.drawRect(200, 200, 20, 100, 150, 2)));
        Assert.Empty(f.match11_List());
        Assert.Equal(0, f.match11());
    }

    [Fact]
    public void SingleManualSegmentGivesTheBestWindowAndDropsDuplicates()
    {
        string[] files = twoTemplates();
        I_BungyNorthSingleManualSegment s0 = new BungyNorthSingleManualSegment();
        BungyNorthSingleManualSegment s = (BungyNorthSingleManualSegment)s0;
        // process fails until the sample data has been set.
        Assert.False(s.process());
        Assert.Equal("Please set sample data structure!", s.getMessage());
        // The cross file is given twice, and both copies load. resultsList then holds 2 × 5 = 10
        // entries, while getList keeps 5.
        Assert.True(s.setSampleDataStructure(new[] { files[1], files[1] }), s.getMessage());
        Assert.True(s.setImage(crossImage()));
        Assert.True(s.process(), s.getMessage());
        // The best window is the cross's position (100, 60) with size 20x20.
        Assert.Equal(new[] { 100, 60, 20, 20 }, new[] { s0.getX(), s0.getY(), s0.getW(), s0.getH() });
        Assert.Equal(10, s.resultsList.Count);
        Assert.Equal(5, s.getList().Count);
    }

    [Fact]
    public void TemplatesThatCannotBeReadFailTraining()
    {
        string folder = TestUtil.newFolder();
        BungyNorthSegmentFilter f = new BungyNorthSegmentFilter();
        // A missing file fails, and its name appears in the message.
        Assert.False(f.train(new[] { folder + "missing.txt" }));
        Assert.Contains("missing.txt", f.getMessage());
        // The header says 3 wide and 2 high, but row 1, counted from 0, has only 2 cells.
        File.WriteAllLines(folder + "short.txt", new[] { "1", "3", "2", "111", "11" });
        Assert.False(f.train(new[] { folder + "short.txt" }));
        Assert.Contains("Row 1 has 2 cells, not 3!", f.getMessage());
        // A 2x1 template with no ones cannot be trained.
        File.WriteAllLines(folder + "empty.txt", new[] { "1", "2", "1", "00" });
        Assert.False(f.train(new[] { folder + "empty.txt" }));

        // Pattern 110 over 011. Cutting 2x2 at (1, 0) takes columns 1 and 2, giving 1,0 then 1,1,
        // with S = 3 ones.
        File.WriteAllLines(folder + "plain.txt", new[] { "1", "3", "2", "110", "011" });
        Assert.True(f.cutPattern(new[] { folder + "plain.txt" }, 1, 0, 2, 2));
        PixelDataStructure p = f.getTrainDataStructure()[0];
        Assert.Equal(new[] { 1, 0, 1, 1 }, p.data);
        Assert.Equal(3, p.S);
        // At x = 2, a 2-wide cut would need column 3 of a 3-wide pattern, so it fails.
        Assert.False(f.cutPattern(new[] { folder + "plain.txt" }, 2, 0, 2, 2));
    }

    [Fact]
    public void ObtaVikBlocksAndMatchSums()
    {
        ObtaVik o = new ObtaVik();
        // A 3x2 sample with ones at indices 0, 2 and 4, and a 4x3 unknown image.
        PixelDataStructure sample = new PixelDataStructure { W = 3, H = 2, S = 3, data = new[] { 1, 0, 1, 0, 1, 0 } };
        PixelDataStructure unknown = new PixelDataStructure { W = 4, H = 3, data = new[] { 0, 0, 0, 0, 0, 1, 1, 1, 0, 0, 1, 0 } };
        int[] one = o.getSampleBlockOne(sample);
        // Block-one holds the indices of the sample's ones, and block-zero the indices of its
        // zeros.
        Assert.Equal(new[] { 0, 2, 4 }, one);
        Assert.Equal(new[] { 1, 3, 5 }, o.getSampleBlockZero(sample));
        // The 3x2 window at (1, 1) covers rows 1 and 2, columns 1 to 3, which gives 1,1,1 then
        // 0,1,0.
        int[] block = o.getCurrentBlock(sample, 1, 1, unknown);
        Assert.Equal(new[] { 1, 1, 1, 0, 1, 0 }, block);
        // The sum counts the 4 ones. match11 counts the block's ones at the sample-one indices 0,
        // 2 and 4: 1 + 1 + 1 = 3.
        Assert.Equal(4, o.getSum(block));
        Assert.Equal(3, o.match11(one, block));
        // Null input gives -1, and a sample with no data gives null.
        Assert.Equal(-1, o.getSum(null));
        Assert.Equal(-1, o.match11(null, block));
        Assert.Null(o.getSampleBlockOne(new PixelDataStructure()));
    }
}
