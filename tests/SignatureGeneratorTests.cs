/*
 * Tests the signature generator against feature files written by Features.write. Each test loads
 * its means from a new temporary folder and then compares the signatures of drawn squares. The
 * first attribute is the image's ink count, followed by one value per feature.
 */
using System.Drawing;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignatureFilterDL;
using Xunit;

public class SignatureGeneratorTests
{
    /// <summary>
    /// Three 100x100 features: the 40x40 square at (20, 20), a 10-pixel horizontal band through the
    /// middle, and a 10-pixel vertical band.
    /// </summary>
    static ImageSignatureGeneratorDL_IxmeTor loaded()
    {
        return loaded(TestUtil.grid(100, 100, 20, 20, 40, 40), TestUtil.grid(100, 100, 0, 45, 100, 10), TestUtil.grid(100, 100, 45, 0, 10, 100));
    }

    static ImageSignatureGeneratorDL_IxmeTor loaded(params int[][] means)
    {
        string folder = Features.write(TestUtil.newFolder(), 100, 100, means);
        ImageSignatureGeneratorDL_IxmeTor g = new ImageSignatureGeneratorDL_IxmeTor(new EntryPoint80());
        // The folder must be set before loadFeatureFiles, and both calls must succeed before
        // getSignature can work.
        Assert.True(g.setFeatureEngineeringFolder(folder));
        Assert.True(g.loadFeatureFiles(), g.getMessage());
        return g;
    }

    [Fact]
    public void SignatureHoldsTheInkCountAndPeaksAtTheDrawnFeature()
    {
        ImageSignatureGeneratorDL_IxmeTor g = loaded();
        Bitmap square = TestUtil.drawRect(100, 100, 20, 20, 40, 40);
        int[] a = g.getSignature(square).getSignatureAttributes();
        Assert.Equal(4, a.Length);
        // Four attributes: the ink count 1600 = 40 × 40, then one value per feature. The square's
        // own feature must beat each band by more than ten times.
        Assert.Equal(1600, a[0]);
        Assert.True(a[1] > 10 * a[2] && a[1] > 10 * a[3]);

        // Type 1 with argument 0 gives the same attributes as the default call.
        g.ImageSignatureType = 1;
        Assert.Equal(a, g.getSignature(square, 0).getSignatureAttributes());
        g.ImageSignatureType = 2;
        // With type 2 and threshold a[2], a[2] becomes 0 and a[3] is kept only when it is larger
        // than a[2]. The ink count and a[1] are unchanged.
        g.ImageSignatureThreshold = a[2];
        Assert.Equal(new[] { 1600, a[1], 0, a[3] > a[2] ? a[3] : 0 }, g.getSignature(square).getSignatureAttributes());
    }

    [Fact]
    public void BestFitFindsTheShiftedFeatureAgain()
    {
        ImageSignatureGeneratorDL_IxmeTor g = loaded();
        int[] plain = g.getSignature(TestUtil.drawRect(100, 100, 20, 20, 40, 40), 0).getSignatureAttributes();
        // Shifting the square by 5 pixels in x and y changes the plain signature.
        Bitmap shifted = TestUtil.drawRect(100, 100, 25, 25, 40, 40);
        Assert.NotEqual(plain, g.getSignature(shifted, 0).getSignatureAttributes());
        // With arguments 3, 3 and 5 the best fit recovers the unshifted signature. With 1, 1 and 5
        // it equals the plain signature of the shifted image.
        Assert.Equal(plain, g.getSignatureBestFit(shifted, 0, 3, 3, 5).getSignatureAttributes());
        Assert.Equal(g.getSignature(shifted, 0).getSignatureAttributes(), g.getSignatureBestFit(shifted, 0, 1, 1, 5).getSignatureAttributes());
    }

    [Fact]
    public void BlankImageAgainstHalfInkTemplatesScoresZero()
    {
        // Every window of a blank image scores 0 against these: nothing to scale by, and the
        // best fit keeps the first window.
        ImageSignatureGeneratorDL_IxmeTor g = loaded(TestUtil.grid(100, 100, 0, 0, 50, 100), TestUtil.grid(100, 100, 0, 0, 100, 50));
        // A zero-size rectangle leaves the image blank. The result is three zeros: the ink count
        // and the two features.
        Bitmap blank = TestUtil.drawRect(100, 100, 0, 0, 0, 0);
        Assert.Equal(new int[3], g.getSignature(blank).getSignatureAttributes());
        Assert.Equal(new int[3], g.getSignatureBestFit(blank, 0, 3, 3, 5).getSignatureAttributes());
    }

    [Fact]
    public void SignatureErrorPaths()
    {
        ImageSignatureGeneratorDL_IxmeTor g = new ImageSignatureGeneratorDL_IxmeTor(new EntryPoint80());
        // Without loaded features, getSignature returns null and asks for features.
        Assert.Null(g.getSignature(TestUtil.drawRect(10, 10, 0, 0, 5, 5)));
        Assert.Equal("Please load features!", g.getMessage());
        Assert.False(g.setFeatureEngineeringFolder(TestUtil.newFolder() + "missing"));
        // An existing empty folder is accepted, but loading from it fails with a zero count.
        Assert.True(g.setFeatureEngineeringFolder(TestUtil.newFolder()));
        Assert.False(g.loadFeatureFiles());
        Assert.Equal(" N = 0", g.getMessage());
    }
}
