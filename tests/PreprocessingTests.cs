/*
 * Tests the image preprocessing stages on drawn images: border skipping, the content-box filter,
 * the in-place threshold, clean-up and edge chain, and the reduction sums. Each test builds its
 * input with the TestUtil or Drawn helpers, so the expected sizes and coordinates follow from the
 * drawn rectangle. Objects that log take a fresh RichTextBox, whose text is either the assertion
 * message or is searched for error text.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.BungyNorthFilter;
using Peldador.TransApplet80.ImagePreProcessing80;
using Peldador.TransApplet80.ImageProcessing80;
using Peldador.TransApplet80.ReductionFilter80;
using Xunit;

public class PreprocessingTests
{
    [Fact]
    public void SkipWhiteBorderCropsToTheShapeForEveryType()
    {
        // A 300x200 white image with a black 100x80 rectangle at (100, 60). The border ranges
        // below bracket 100/300 ≈ 33 and (60 + 80)/200 = 70, the rectangle's left and bottom edges
        // as percentages.
        Bitmap img = TestUtil.drawRect(300, 200, 100, 60, 100, 80);
        // Each skip type from 1 to 6 must crop to roughly the 100x80 rectangle. Type 6 also needs
        // a threshold filter value set before processing.
        for (int type = 1; type <= 6; type++)
        {
            RichTextBox log = new RichTextBox();
            SkipWhiteBorder s = new SkipWhiteBorder(log);
            s.setSkipEmptySpaceType(type);
            s.setSkipEmptySpacePercentage(2);
            if (type == 6) s.setSkipEmptySpaceThresholdFilter(29);
            Bitmap r = s.getPreProcessingImage(img);
            // A new bitmap must come back. The log text is the failure message, so a processing
            // error shows up in the test output.
            Assert.True(!ReferenceEquals(img, r), log.Text);
            Assert.InRange(r.Width, 90, 110);
            Assert.InRange(r.Height, 72, 88);
            Assert.InRange(s.getEmptyBorderX1(), 30, 34);
            Assert.InRange(s.getEmptyBorderY2(), 66, 71);
        }
        // Type 0 turns skipping off: the same instance is returned, and null input gives null.
        SkipWhiteBorder s0 = new SkipWhiteBorder(new RichTextBox());
        s0.setSkipEmptySpaceType(0);
        Assert.Same(img, s0.getPreProcessingImage(img));
        Assert.Null(s0.getPreProcessingImage(null));
    }

    [Fact]
    public void SkipWhiteBorderGetImageCropsOrFallsBack()
    {
        Bitmap img = TestUtil.drawRect(300, 200, 100, 60, 100, 80);
        SkipWhiteBorder s = new SkipWhiteBorder(new RichTextBox());
        // Arguments are x, y, width and height in pixels. Cutting exactly the rectangle gives a
        // black result, which may be up to one pixel smaller in each direction.
        Bitmap r = s.getImage(img, 100, 60, 100, 80);
        Assert.InRange(r.Width, 99, 100);
        Assert.InRange(r.Height, 79, 80);
        Assert.Equal(0, r.GetPixel(5, 5).R);
        // A region that fits inside the 300x200 image is cut to the requested 100x100, even though
        // part of it is white.
        Assert.Equal(new Size(100, 100), s.getImage(img, 200, 100, 100, 100).Size);
        // A start point outside the image makes getImage return a bitmap the size of the whole
        // image.
        Bitmap whole = s.getImage(img, 400, 300, 10, 10);
        Assert.Equal(new Size(300, 200), whole.Size);
    }

    [Fact]
    public void BungyNorthFilterFindsTheContentBox()
    {
        // Bars fill the 80x80 box at (60, 60) of a 200x200 image. 60/200 gives 30 percent. The
        // last bar starts at row 136 and covers rows 136 to 138, so the bottom pixel is 138, and
        // 138/200 truncates to 69 percent.
        Bitmap img = Drawn.bars(200, 200, 60, 60, 80, 80);
        RichTextBox log = new RichTextBox();
        BungyNorthFilter f = new BungyNorthFilter(log);
        Assert.True(f.setImage(img));
        // process depends on setImage having succeeded. The log is the failure message.
        Assert.True(f.process(), log.Text);
        Assert.Equal(30, f.getInPercentX1());
        Assert.Equal(69, f.getInPercentX2());
        Assert.Equal(30, f.getInPercentY1());
        Assert.Equal(69, f.getInPercentY2());
        Assert.Equal(60, f.getInPixelX1());
        Assert.Equal(138, f.getInPixelY2());
        // The cut image is the 80x80 content box, and its corner pixel lies on a black bar.
        Bitmap box = f.getImage();
        Assert.Equal(new Size(80, 80), box.Size);
        Assert.Equal(0, box.GetPixel(0, 0).R);
    }

    [Fact]
    public void BungyNorthFilterFailsWithoutAnImage()
    {
        RichTextBox log = new RichTextBox();
        BungyNorthFilter f = new BungyNorthFilter(log);
        // A null image is refused. process then fails and writes its prompt to the log.
        Assert.False(f.setImage(null));
        Assert.False(f.process());
        Assert.Contains("Please select an image!", log.Text);
    }

    [Fact]
    public void FiltersWorkInPlaceAndReductionSumsAgree()
    {
        // A 20x20 image with a black 10x10 square at (5, 5), plus two grey pixels of different
        // levels in the white top corners.
        Bitmap b = TestUtil.drawRect(20, 20, 5, 5, 10, 10);
        b.SetPixel(1, 1, Color.FromArgb(100, 100, 100));
        b.SetPixel(18, 1, Color.FromArgb(140, 140, 140));
        ImageProcessing80 ip = new ImageProcessing80();
        // All three filters are switched on. imageProcess writes its result back into b itself,
        // and the pixel checks below read from b.
        ip.setThresholdFilter(5);
        ip.setCleanUpFilter(1);
        ip.setEdgeFilter(1);
        ip.setImage(b);
        Assert.True(ip.imageProcess());
        // The grey pixel at (1, 1) ends up white, the square's corner stays black, and the pixel
        // (8, 8) inside the square turns white.
        Assert.Equal(255, b.GetPixel(1, 1).R);
        Assert.Equal(0, b.GetPixel(5, 5).R);
        Assert.Equal(255, b.GetPixel(8, 8).R);

        ReductionFilter80 rd = new ReductionFilter80();
        rd.setImage(b);
        Assert.True(rd.getReductionFilterStatus());
        // 36 is 4 × 10 − 4, the number of pixels on the edge of a 10x10 square. The x, y and full
        // arrays must each sum to the same total.
        Assert.Equal(36, rd.getS());
        Assert.Equal(rd.getS(), rd.getArrayX().Sum());
        Assert.Equal(rd.getS(), rd.getArrayY().Sum());
        Assert.Equal(rd.getS(), rd.getArray().Sum());
        Assert.Equal(10, rd.getArrayX()[25]);

        // Clearing the image makes both objects report failure. ImageProcessing80 also leaves a
        // non-empty message.
        rd.setImage(null);
        Assert.False(rd.getReductionFilterStatus());
        ip.setImage(null);
        Assert.False(ip.imageProcess());
        Assert.NotEqual("", ip.getMessage());
    }
}
