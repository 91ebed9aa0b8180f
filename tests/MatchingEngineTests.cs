/*
 * Tests the matching engine and the neural group filter on a library of four signatures. The
 * engine needs a library before it matches. Linked to a training object, it returns more matches
 * once the filter mode is on, and it follows sensitivity, threshold and relative scoring. The
 * group filter scenario runs in a child process.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.MatchingEngine80;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.NeuralGroupFilter;
using Peldador.TransApplet80.Results_1N80;
using Xunit;

public class MatchingEngineTests
{
    /// <summary>
    /// a_1 and a_2 lie close together, while b_1 and c_1 are far from both. Each row is an ID
    /// followed by three attributes.
    /// </summary>
    static readonly object[][] sigs = {
        new object[] { "a_1", 10, 20, 30 }, new object[] { "a_2", 13, 16, 34 },
        new object[] { "b_1", 50, 60, 70 }, new object[] { "c_1", 90, 5, 12 } };

    static ImageLibrary library(string folder)
    {
        ImageLibrary lib = new ImageLibrary();
        lib.setSignatureType(1);
        Assert.True(lib.loadLibraryList(new[] { NF.templates(folder, "lib.txt", sigs) }));
        return lib;
    }

    static string[] ids(Results_1N r)
    {
        return Enumerable.Range(0, r.getNumberOfMatches()).Select(i => r.getImageID(i) + ":" + r.getScore(i)).ToArray();
    }

    [Fact]
    public void EngineMatchesWithUntrainedAndTrainedTables()
    {
        string folder = NF.dataFolder();
        RichTextBox box = new RichTextBox();
        MatchingEngineTraining80 nf = new MatchingEngineTraining80(box, folder);
        MatchingEngine e = new MatchingEngine(box);
        e.setNFTraining(nf);
        // Before setLibrary, findMatch returns null and logs why.
        Assert.Null(e.findMatch(Signatures.of(10, 20, 30)));
        Assert.Contains("No Image Library!", box.Text);
        Assert.True(e.setLibrary(library(folder)));
        // Untrained, only the exact a_1 is found.
        Assert.Equal(new[] { "a_1:100" }, ids(e.findMatch(Signatures.of(10, 20, 30))));

        Assert.True(nf.train(NF.templates(folder, "t.txt", sigs), NF.matches(folder, "m.txt", "a_1\ta_2")));
        nf.setNeuralFilterMode(1);
        Results_1N r = e.findMatch(Signatures.of(10, 20, 30));
        // Training on the pair a_1/a_2 with mode 1 adds a_2 at 100, and each result carries the
        // library's path and key fields.
        Assert.Equal(new[] { "a_1:100", "a_2:100" }, ids(r));
        Assert.Equal("/img/a_2.png", r.getImagePath(1));
        Assert.Equal("k", r.getKey9(1));
        e.setSensitivity(40);
        nf.setNeuralFilterMode(0);
        Assert.Equal(new[] { "a_1:100", "a_2:100" }, ids(e.findMatch(Signatures.of(10, 20, 30))));
        e.setSensitivity(15);
        e.setThreshold(30);
        // With sensitivity 15 and threshold 30, a_2 stays but scores 33.
        Assert.Equal(new[] { "a_1:100", "a_2:33" }, ids(e.findMatch(Signatures.of(10, 20, 30))));
        e.setUseRelativeScore(1);
        // With relative scoring, the nearby query (11,19,31) scores 100.
        Assert.Equal("100", e.findMatch(Signatures.of(11, 19, 31)).getScore(0));

        // A query with two attributes against three-attribute signatures gives null and a message
        // naming both counts.
        Assert.Null(e.findMatch(Signatures.of(10, 20)));
        Assert.Contains("has 3 attributes, the query 2!", box.Text);
        Assert.False(e.setLibrary(new ImageLibrary()));
    }

    [Fact]
    public void GroupFilterMergesEveryEnginesMatches()
    {
        // The separate process makes Application.StartupPath the program's folder, where the group
        // folders lie.
        Child.run(typeof(MatchingEngineTests), "groupFilterScenario");
    }

    /// <summary>
    /// Runs in a child process: the group folders lie beside the program.
    /// </summary>
    static void groupFilterScenario()
    {
        string group = Application.StartupPath + Path.DirectorySeparatorChar + "group" + Path.DirectorySeparatorChar;
        string folder = TestUtil.newFolder();
        MatchingEngineTraining80 nf = new MatchingEngineTraining80(new RichTextBox(), group + "data0" + Path.DirectorySeparatorChar);
        // The training tables are written into group/data0.
        Assert.True(nf.train(NF.templates(folder, "t.txt", sigs), NF.matches(folder, "m.txt", "a_1\ta_2")));

        RichTextBox box = new RichTextBox();
        NeuralGroupFilter g = new NeuralGroupFilter(box);
        // Without a library, the group filter returns an empty result instead of null.
        Assert.Equal(0, g.findMatch1N(Signatures.of(10, 20, 30)).getNumberOfMatches());
        Assert.True(g.setLibrary(library(folder)));
        Results_1N r = g.findMatch1N(Signatures.of(10, 20, 30));
        // The merged list has 29 entries, and all are a_1 at 100.
        Assert.Equal(29, r.getNumberOfMatches());
        Assert.All(ids(r), s => Assert.Equal("a_1:100", s));
        Assert.Equal(new[] { "/img/a_1.png", "a_1.png", "1", "2", "3", "4", "0", "100", "k" },
            new[] { r.getImagePath(5), r.getImageName(5), r.getX(5), r.getY(5), r.getW(5), r.getH(5), r.getR(5), r.getS(5), r.getKey0(5) });

        g.setNeuralFilterMode(1);
        Assert.Equal(new[] { "a_1:100", "a_2:100" }, ids(g.findMatch1N(Signatures.of(10, 20, 30))).Take(2));
        // Mode 1 adds a_2 and brings the list to 30 entries.
        Assert.Equal(30, g.findMatch1N(Signatures.of(10, 20, 30)).getNumberOfMatches());
        g.setThreshold(101);
        // A threshold of 101 is above the highest score, 100, so nothing is left, and a
        // wrong-length query also gives an empty result.
        Assert.Equal(0, g.findMatch1N(Signatures.of(10, 20, 30)).getNumberOfMatches());
        Assert.Equal(0, g.findMatch1N(Signatures.of(10, 20)).getNumberOfMatches());
    }
}
