/*
 * Tests the k-attributor family on feature folders written by the test helpers. A single-layer
 * KAttributor compares inputs with templates, and the middle layer scores a window at each grid
 * position of a larger image. The layer-two and layer-three attributors are built from folder sets
 * or from layer parameter objects. Each test writes the features, sets counts and folders, sets an
 * array, and reads the attributes. Failures answer false or null and leave a message.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.KMeans;
using Xunit;

public class KAttributorTests
{
    /// <summary>
    /// These two 10x10 arrays serve both as templates and as inputs, so an input can equal a
    /// template exactly.
    /// </summary>
    static readonly int[] square = TestUtil.grid(10, 10, 2, 2, 6, 6);
    static readonly int[] bar = TestUtil.grid(10, 10, 0, 4, 10, 2);

    [Fact]
    public void KAttributorScoresHighestForTheTemplateTheInputEquals()
    {
        string folder = Features.write(TestUtil.newFolder(), 10, 10, square, bar);
        KAttributor k = new KAttributor();
        Assert.True(k.setN(2));
        Assert.True(k.setInputFolder(folder), k.getMessage());
        Assert.Equal(10, k.getFeatureW());
        int[] a = k.getKAttributesBinary(square);
        // The square scores 100 against its own template and lower against the bar's.
        Assert.Equal(100, a[0]);
        Assert.True(a[1] < a[0]);
        Assert.Equal(100, k.getKAttributesBinary(bar, 1)[1]);
        int[] g = k.getKAttributes(bar);
        Assert.Equal(100, g[1]);
        // The graded form scores the bar at 44 against the square template, although it still gets
        // 100 against its own.
        Assert.Equal(44, g[0]);
        Assert.True(k.setArray(square));
        Assert.Equal(100, k.getTemplateElement(0));
        // Index 2 is past N = 2 and answers -1.
        Assert.Equal(-1, k.getTemplateElement(2));
    }

    [Fact]
    public void KAttributorErrorPaths()
    {
        string folder = Features.write(TestUtil.newFolder(), 10, 10, square);
        KAttributor k = new KAttributor();
        // A count of 0 is rejected, and the message starts with a space.
        Assert.False(k.setN(0));
        Assert.Equal(" N = 0", k.getMessage());
        Assert.True(k.setN(2));
        // N must be set before the folder, which has to hold f0 to f(N-1). With only one template
        // written, f1.txt is missing and is named in the message.
        Assert.False(k.setInputFolder(folder));
        Assert.Equal("File Not Exist: " + folder + "f1.txt", k.getMessage());
        Assert.True(k.setN(1));
        Assert.True(k.setInputFolder(folder));
        // An input of 5 values against 10x10 features gives null and an error message.
        Assert.Null(k.getKAttributesBinary(new int[5]));
        Assert.StartsWith("Error: Input length 5", k.getMessage());
        // Rewriting f0.txt with only two values after its header makes the reload fail.
        File.WriteAllText(folder + "f0.txt", "1\n10\n10\n1\t0\n");
        Assert.False(k.setInputFolder(folder));
    }

    [Fact]
    public void MiddleLayerGivesTheBestWindowOverTheGrid()
    {
        string folder = Features.write(TestUtil.newFolder(), 10, 10, square, bar);
        I_KAttributorLayer2Middle m0 = new KAttributorLayer2Middle();
        KAttributorLayer2Middle m = (KAttributorLayer2Middle)m0;
        Assert.True(m0.setFeatureEngineeringFolder(folder), m.getMessage());
        Assert.Equal(2, m0.getNumberOfFeatures());
        int[] image = TestUtil.grid(30, 30, 10, 14, 10, 2);
        m.setArray(image, 30, 30);
        // Windows are 10x10 with x and y from 0 to 30 in steps of 10, so the offsets are 0, 10 and
        // 20 on each axis, giving 9 windows.
        m.setRectangleList(30, 30, 10, 10, 0, 30, 10, 0, 30, 10);
        Assert.True(m0.getStatus());
        Assert.Equal(9, m0.getKAttributesBinary().Count);
        // The result matches the centre window's (index 4) score for the first template and 100
        // for the second.
        Assert.Equal(new[] { m.getKAttributesBinary()[4][0], 100 }, m0.getTheAttributesBinary());

        // A 12-wide window is wider than the 10-wide features, so the status fails and the message
        // names both widths.
        m.setRectangleList(30, 30, 12, 12, 0, 30, 10, 0, 30, 10);
        Assert.False(m0.getStatus());
        Assert.Contains("segmentW = 12  featureW = 10", m.getMessage());
        // Without an array the status fails with its own message.
        m.setArray(null, 30, 30);
        Assert.False(m0.getStatus());
        Assert.Equal("No Image Array!\n", m.getMessage());
    }

    [Fact]
    public void LayerTwoConcatenatesTheFourQuartersAndRunsABatch()
    {
        string root = TestUtil.newFolder();
        string l = Features.level1(root, 50);
        KAttributorLayer2 k = new KAttributorLayer2();
        // The same level-one folder serves all four quarters.
        Assert.True(k.setFeatureEngineeringFolder(l, l, l, l));
        Assert.True(k.setSegment(50, 50, 5, 20, 4, 5, 20, 4));
        Assert.True(k.setArray(Features.fill(10000, 1), 100, 100));
        // The result is the four quarters' vectors joined together. They are identical here
        // because the quarters share a folder and the image is uniform.
        Assert.Equal(Features.repeat(4, 100, -100), k.getKAttributes(0));
        Assert.Equal(9, k.getNumberOfFeatures());

        DataLayer2B d = new DataLayer2B();
        int[][] images = { Features.fill(10000, 1), new int[10000] };
        RichTextBox log = new RichTextBox();
        // The batch uses DataLayer2B's default start, end and stride for each quarter and logs
        // progress per image through Helper80.
        int[][] batch = k.getKAttributeFolder(images, new Peldador.TransApplet80.Helper80.Helper80(log), 0,
            d.myStartX11, d.myEndX11, d.myStrideX11, d.myStartY11, d.myEndY11, d.myStrideY11,
            d.myStartX12, d.myEndX12, d.myStrideX12, d.myStartY12, d.myEndY12, d.myStrideY12,
            d.myStartX21, d.myEndX21, d.myStrideX21, d.myStartY21, d.myEndY21, d.myStrideY21,
            d.myStartX22, d.myEndX22, d.myStrideX22, d.myStartY22, d.myEndY22, d.myStrideY22);
        Assert.Equal(Features.repeat(4, 100, 0), batch[0]);
        // The all-zero image gives eight zeros.
        Assert.Equal(new int[8], batch[1]);
        Assert.Contains("Image 1", log.Text);

        // A single missing folder fails the whole set.
        Assert.False(k.setFeatureEngineeringFolder(l, l, l, root + "missing"));
        Assert.False(k.setArray(null, 100, 100));
    }

    [Fact]
    public void KAttributor2GivesTheTwoLevelVector()
    {
        string root = TestUtil.newFolder();
        DataLayer2B d = Features.layer2B(root);
        KAttributor2 k = new KAttributor2();
        Assert.True(k.SetLayerParameters(d), k.getMessage());
        Assert.True(k.isFeatureLoaded());
        Assert.Equal(2, k.getNumberOfAttributes());
        Assert.True(k.setArray(Features.fill(10000, 1), 100, 100));
        Assert.Equal(new[] { 100, 0 }, k.getKAttributes2(0, d));

        // An existing but empty folder for m11 is enough to make SetLayerParameters fail.
        d.sFolderm11 = root + "empty" + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(d.sFolderm11);
        Assert.False(new KAttributor2().SetLayerParameters(d));
    }

    [Fact]
    public void KAttributor3GivesTheThreeLevelVector()
    {
        string root = TestUtil.newFolder();
        DataLayer2C_3x3 d = Features.layer2C(root);
        KAttributor3 k = new KAttributor3();
        RichTextBox log = new RichTextBox();
        // setH comes before loading, so progress text reaches the log that is checked below.
        k.setH(new Peldador.TransApplet80.Helper80.Helper80(log));
        Assert.True(k.setLayerParameters(d), k.getMessage());
        Assert.Equal(2, k.getNumberOfAttributes());
        Assert.True(k.setArray(Features.fill(10000, 1), 100, 100));
        Assert.Equal(new[] { 100, 0 }, k.getKAttributes3());
        Assert.NotEqual("", log.Text);

        KAttributorLayer3 k3 = new KAttributorLayer3();
        Assert.True(k3.setLayerParameters(d));
        Assert.True(k3.setArray(Features.fill(10000, 1), 100, 100));
        Assert.Equal(Features.repeat(4, 100, 0), k3.getKAttributes3(0));

        // A missing l22 folder is still accepted by setLayerParameters. The failure shows only
        // when getKAttributes3 returns null with a message.
        d.sFolderl22 = root + "missing";
        Assert.True(k3.setLayerParameters(d));
        Assert.Null(k3.getKAttributes3(0));
        Assert.Contains("does not exit!", k3.getMessage());
    }
}
