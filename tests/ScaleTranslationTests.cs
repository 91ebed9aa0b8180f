/*
 * Tests the scaled representation, the rectangle resampler and two KMeans scale-translation entry
 * points. The entry points read template folders written by Features: level-1 templates with all
 * ink or no ink, and upper templates of repeated (100, 0) or (0, 100) pairs. The tests follow the
 * order of layer parameters, image and rectangle list, and also check what happens when a step is
 * missing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.ImageToNormalRepresentation;
using Peldador.TransApplet80.KMeans;
using Xunit;

public class ScaleTranslationTests
{
    [Fact]
    public void NormalRepresentationMarksTheSquaresScaledArea()
    {
        ImageToNormalRepresentation r = new ImageToNormalRepresentation(new EntryPoint80());
        // A 200x100 image is mapped into a 100x100 grid, which halves x and keeps y. The 60x40
        // rectangle at (40, 20) becomes 30x40 at (20, 20).
        Bitmap b = TestUtil.drawRect(200, 100, 40, 20, 60, 40);
        Assert.Equal(TestUtil.grid(100, 100, 20, 20, 30, 40), r.getSignatureBinary(b));
        Assert.Equal(100, r.getW());
        // After x is halved, pixels (0, 0) and (2, 0) fall into cells 0 and 1. Grey levels 127 and
        // 128 are expected to give 49 and 48 there.
        b.SetPixel(0, 0, Color.FromArgb(127, 127, 127));
        b.SetPixel(2, 0, Color.FromArgb(128, 128, 128));
        int[] s = r.getSignature(b);
        Assert.Equal(new[] { 49, 48 }, new[] { s[0], s[1] });
        // Cell (20, 20), the scaled rectangle's top-left corner, is expected to hold 57.
        Assert.Equal(57, s[20 * 100 + 20]);
        Assert.Null(new ImageToNormalRepresentation().getSignature(null));
    }

    [Fact]
    public void ScaleTranslationArrayResamplesTheRectangle()
    {
        ScaleTranslationArray a = new ScaleTranslationArray();
        // A 4x4 grid with ones in columns 2 and 3 of rows 0 and 1.
        int[] src = TestUtil.grid(4, 4, 2, 0, 2, 2);
        // The 2x4 rectangle at (2, 0) is resampled to 4 wide and 2 high. Output row 0 takes source
        // rows 0 and 1, which are ones; row 1 takes rows 2 and 3, which are zeros.
        Assert.Equal(new[] { 1, 1, 1, 1, 0, 0, 0, 0 }, a.getArray(src, new Rectangle(2, 0, 2, 4), 4, 4, 4, 2));
        // A rectangle that reaches past column 3 is refused, with a message that says it is
        // outside.
        Assert.Null(a.getArray(src, new Rectangle(3, 0, 2, 2), 4, 4, 4, 4));
        Assert.Contains("outside", a.getMessage());
    }

    [Fact]
    public void EntryPoint2GivesOneVectorPerRectangleAndTheMaximum()
    {
        KMeansScaleTranslationEntryPoint2 e = new KMeansScaleTranslationEntryPoint2(new EntryPoint80());
        // layer2B points all four level-1 folders at the same 50x50 templates. Until these
        // parameters are set, no attributes exist.
        Assert.True(e.SetLayerParameters(Features.layer2B(TestUtil.newFolder())), e.getMessage());
        Assert.Null(e.getRawAttributesList(0));
        Assert.True(e.setImage(TestUtil.drawRect(200, 200, 0, 0, 80, 80)));
        // With an image set but no rectangle list, getMaxAttributes fails with "No rec list!".
        Assert.Null(e.getMaxAttributes(0));
        Assert.Contains("No rec list!", e.getMessage());
        // setRectangleList(0) builds 19 rectangles, and each one yields a two-value vector.
        Assert.True(e.setRectangleList(0));
        List<int[]> list = e.getRawAttributesList(0);
        Assert.Equal(19, list.Count);
        Assert.All(list, v => Assert.Equal(2, v.Length));
        // The original ink sum is the 80x80 square's 1600 pixels.
        Assert.Equal(1600, e.getOriginalSum());
        int[] max = e.getMaxAttributes(0);
        // The maximum is rectangle 10, at (4, 4) with size 84x84, which also has the largest sum.
        Assert.Equal(new Rectangle(4, 4, 84, 84), e.getRectangle());
        Assert.Equal(list[10], max);
        Assert.Equal(e.getSumList().Max(), e.getSumList()[10]);

        // The second rectangle, at (50, 50) with size 50x50, covers ink only in its top-left
        // 30x30, up to the square's edge at 80.
        Assert.True(e.setRectangleList(new List<Rectangle> { new Rectangle(0, 0, 100, 100), new Rectangle(50, 50, 50, 50) }));
        // An empty rectangle: level 1 gives (-5, 100) per quarter, closest to the second template.
        Assert.Equal(new[] { -3, 99 }, e.getRawAttributesList(0)[1]);
    }

    [Fact]
    public void EntryPoint3GivesOneVectorPerRectangleAndTheMaximum()
    {
        KMeansScaleTranslationEntryPoint3 e = new KMeansScaleTranslationEntryPoint3(new EntryPoint80());
        // The rectangle list is set before the layer parameters, so no attributes can be computed
        // yet.
        Assert.True(e.setImage(TestUtil.drawRect(100, 100, 0, 0, 50, 50)));
        e.setRectangleList(new List<Rectangle> { new Rectangle(0, 0, 100, 100), new Rectangle(0, 0, 50, 50) });
        Assert.Null(e.getRawAttributesList());
        // layer2C uses 32x32 level-1 templates in a 3x3 layout, with four middle folders and one
        // top folder.
        Assert.True(e.SetLayerParameters(Features.layer2C(TestUtil.newFolder())), e.getMessage());
        List<int[]> list = e.getRawAttributesList();
        // The 50x50 rectangle is all ink, which gives (100, 0), and it is also the maximum.
        Assert.Equal(new[] { 100, 0 }, list[1]);
        Assert.Equal(list[1], e.getMaxAttributes());
        Assert.Equal(new Rectangle(0, 0, 50, 50), e.getRectangle());
    }
}
