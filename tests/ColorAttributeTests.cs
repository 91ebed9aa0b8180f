/*
 * Checks the colour filter's template codes on solid and half-black bitmaps. Each bitmap is drawn
 * with GDI+, passed to setImage and read back code by code through getTemplateElement, which
 * answers negative numbers for missing images and bad codes.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.Attributor80;
using Peldador.TransApplet80.Helper80;
using Xunit;

public class ColorAttributeTests
{
    /// <summary>
    /// The bitmap is 40x20, or 800 pixels, and the sum codes below depend on this size.
    /// </summary>
    static Bitmap filled(Color c)
    {
        Bitmap b = new Bitmap(40, 20);
        using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
        return b;
    }

    static int[] allCodes(Bitmap b)
    {
        abmBioLayerBioColorFilter2 f = new abmBioLayerBioColorFilter2(new MessageWindow(new RichTextBox()));
        Assert.True(f.setImage(b));
        return Enumerable.Range(0, 204).Select(f.getTemplateElement).ToArray();
    }

    [Fact]
    public void ColourCodesDescribeTheImage()
    {
        int[] red = allCodes(filled(Color.FromArgb(255, 0, 0)));
        // The last test shows that a code answers -code when no image is set, so this checks that
        // every code from 2 to 203 reads the image.
        Assert.All(Enumerable.Range(2, 202), c => Assert.NotEqual(-c, red[c]));
        Assert.Equal(new[] { 255, 0, 0, 1, 2 }, new[] { red[2], red[3], red[4], red[5], red[6] });
        Assert.Equal(100, red[111]);
        Assert.Equal(0, red[114]);
        Assert.Equal(new[] { 2, 200, 50 }, new[] { red[100], red[101], red[128] });
        Assert.Equal(85, red[140]);

        int[] grey = allCodes(filled(Color.FromArgb(120, 120, 120)));
        Assert.Equal(1, grey[103]);
        Assert.Equal(100, grey[114]);
        Assert.Equal(0, grey[102]);
        Assert.Equal(0, grey[111] + grey[112] + grey[113]);

        Bitmap half = filled(Color.White);
        // The left 20 columns turn black and the right 20 stay white, so each half has 400 pixels.
        using (Graphics g = Graphics.FromImage(half)) g.FillRectangle(Brushes.Black, 0, 0, 20, 20);
        int[] h = allCodes(half);
        Assert.Equal(0, h[86]);
        Assert.Equal(255, h[92]);
        Assert.Equal(0, h[7]);
        Assert.Equal(255, h[11 + 6 * 2]);
        Assert.Equal(new[] { 0, 255 }, new[] { h[140], h[147] });
        Assert.Equal(127, h[1]);
        // The white half gives 255 * 400 = 102000, and code 1 gives 102000 / 800 = 127 with
        // integer division.
        Assert.Equal(255 * 400, h[0]);
    }

    [Fact]
    public void EvenCodesReturnTheSumOfThePrecedingAverage()
    {
        abmBioLayerBioColorFilter2 f = new abmBioLayerBioColorFilter2(new MessageWindow(new RichTextBox()));
        Assert.True(f.setImage(filled(Color.FromArgb(10, 0, 0))));
        // Code 82 is the average, 10, and code 83 is the sum over 20 * 3 = 60 pixels, which is
        // 600.
        Assert.Equal(10, f.getTemplateElement(82));
        Assert.Equal(10 * 20 * 3, f.getTemplateElement(83));
        Assert.Equal(10, f.getTemplateElement(7));
        // The region here is (40/3) * (20/3) = 13 * 6 = 78 pixels, so the sum is 780.
        Assert.Equal(10 * (40 / 3) * (20 / 3), f.getTemplateElement(8));
    }

    [Fact]
    public void UnknownCodesAndMissingImages()
    {
        RichTextBox box = new RichTextBox();
        abmBioLayerBioColorFilter2 f = new abmBioLayerBioColorFilter2(new MessageWindow(box));
        // After a null image is rejected, each code answers its own negative value.
        Assert.False(f.setImage(null));
        Assert.Equal(-2, f.getTemplateElement(2));
        Assert.Equal(-150, f.getTemplateElement(150));
        Assert.True(f.setImage(filled(Color.Blue)));
        // Codes above or below the range both answer -6, while code 137 answers -1 on a blue
        // image.
        Assert.Equal(-6, f.getTemplateElement(204));
        Assert.Equal(-6, f.getTemplateElement(-1));
        Assert.Equal(-1, f.getTemplateElement(137));
    }
}
