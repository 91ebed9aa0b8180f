/*
 * Checks the k-means building blocks: the dot-product score, writing means as feature files and
 * images, random threshold patterns, and the rectangle lists for scale and translation.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.KMeans;
using Xunit;

public class KMeansBasicsTests
{
    [Fact]
    public void DotProductScoresAgreementPlainAndByPosition()
    {
        KMeanDotProduct d = new KMeanDotProduct();
        // Equal ones give 1 and three against one gives 4. Two zeros earn a small 0.05, a
        // one-sided value costs 0.05, and 2 against 0 costs 1.
        Assert.Equal(1.0, d.dot(1, 1, 0), 6);
        Assert.Equal(4.0, d.dot(3, 1, 1), 6);
        Assert.Equal(1.0, d.dot(1, 1, 7), 6);
        Assert.Equal(0.05, d.dot(0, 0, 1), 6);
        Assert.Equal(-0.05, d.dot(1, 0, 0), 6);
        Assert.Equal(-0.05, d.dot(0, 1, 1), 6);
        Assert.Equal(-1.0, d.dot(2, 0, 0), 6);
        // The four-argument form scales by position. At 0 it leaves 1.0 unchanged, at 5050
        // agreement becomes 4.8, and at 2525 the -0.05 becomes -0.055.
        Assert.Equal(4.8, d.dot(1, 1, 1, 5050), 6);
        Assert.Equal(-0.055, d.dot(1, 0, 0, 2525), 6);
        Assert.Equal(1.0, d.dot(1, 1, 0, 0), 6);
    }

    [Fact]
    public void KMeansOutputWritesFeatureFilesImagesAndTenValues()
    {
        string folder = TestUtil.newFolder();
        KMeansOutput o = new KMeansOutput();
        // W and H must be set before saving, because they shape the rows.
        o.W = 3; o.H = 2;
        o.setMeans(new int[][] { new int[] { 1, 2, 3, 4, 5, 6 }, new int[] { 0, 0, 0, 0, 0, 255 } });
        o.saveFilesToFolder(folder);
        string[] lines = File.ReadAllLines(folder + "f1.txt").Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        // f1.txt holds the second mean: a header carrying W = 3 and H = 2, then its six values as
        // two tab-separated rows of three.
        Assert.Equal(new[] { "1", "3", "2", "0\t0\t0", "0\t0\t255" }, lines);

        // The second mean's 0 at (0,0) shows as red 255, and its 255 at index 5, which is (2,1),
        // shows as 0.
        Assert.True(o.createImage(folder, "img", 3, 2));
        using (Bitmap b = new Bitmap(folder + "img1.jpg"))
        {
            Assert.Equal(255, b.GetPixel(0, 0).R);
            Assert.Equal(0, b.GetPixel(2, 1).R);
        }
        // Five values do not fill 3 * 2 = 6 pixels, so the bitmap is null and the message gives
        // the length.
        Assert.Null(o.getBitmap(new int[5]));
        Assert.Equal("Pixel array length = 5", o.getMessage());

        o.setMeans(new int[][] { Enumerable.Range(0, 20).ToArray() });
        RichTextBox box = new RichTextBox();
        Assert.True(o.printMean(box));
        // The second printed line holds 10 of the 20 values.
        Assert.Equal(10, box.Lines[1].Trim().Split(' ').Length);
    }

    [Fact]
    public void RandomPatternsThinOutWithTheIndex()
    {
        KMeansOutput o = new KMeansOutput();
        Assert.True(o.createRandomPatterns());
        Assert.Equal(10, o.randomForThreshold.Length);
        Assert.All(o.randomForThreshold, p => Assert.Equal(10000, p.Length));
        // The last pattern is empty, and the first has more set cells than the ninth.
        Assert.Equal(0, o.randomForThreshold[9].Sum());
        Assert.True(o.randomForThreshold[0].Sum() > o.randomForThreshold[8].Sum());
    }

    [Fact]
    public void ScaleTranslationListsHoldEachRectangleOnce()
    {
        ScaleTranslationLoop loop = new ScaleTranslationLoop();
        List<Rectangle> noCut = loop.getList(1);
        // With 1 the list has 1 + 9 + 16 + 16 + 25 = 67 distinct rectangles, and only one of them
        // is 100 wide.
        Assert.Equal(1 + 9 + 16 + 16 + 25, noCut.Count);
        Assert.Equal(noCut.Count, noCut.Distinct().Count());
        Assert.Single(noCut, r => r.Width == 100);

        List<Rectangle> cut = loop.getList(0);
        // With 0 the list has 19 rectangles, including the inset (2,2,96,96).
        Assert.Equal(1 + 1 + 4 + 4 + 9, cut.Count);
        Assert.Contains(new Rectangle(2, 2, 96, 96), cut);

        // When the window is the full 100x100 image, only one rectangle fits, whatever the start.
        Assert.Equal(new[] { new Rectangle(0, 0, 100, 100) }, loop.getTranslationList(100, 100, 100, 100, 0, 50, 20, 0, 50, 20));
        Assert.Equal(new[] { new Rectangle(0, 0, 100, 100) }, loop.getTranslationList(100, 100, 100, 100, 40, 50, 20, 40, 50, 20));
        // For 90x90 windows on 100x100, only the offsets 0, 5 and 10 keep x + 90 <= 100 on each
        // axis, giving 3 * 3.
        Assert.Equal(3 * 3, loop.getTranslationList(100, 100, 90, 90, 0, 50, 5, 0, 50, 5).Count);
        Assert.Single(loop.getTranslationList(100, 100, 96, 96, 2, 2));
        Assert.Equal(5, new ScalingList().getList().Count);
    }
}
