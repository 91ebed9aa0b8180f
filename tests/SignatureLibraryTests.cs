/*
 * Tests keyword matching and the second-stage dot-product matcher over signature libraries written
 * as tab-separated lines by Signatures. A line holds an ID, a path, a fixed box of 1, 2, 3, 4,
 * optionally ten keywords, and then the attributes. Type-1 libraries here are given lines with
 * keywords, and type-0 libraries lines without them. Results come back as Results_1N, with fields
 * read as strings.
 */
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.Matching2_DotProduct;
using Peldador.TransApplet80.MatchingEngineKeywords;
using Peldador.TransApplet80.MatchingKeyWords;
using Peldador.TransApplet80.Results_1N80;
using Xunit;

public class SignatureLibraryTests
{
    /// <summary>
    /// The keywords k0 to k9, written into each type-1 library line.
    /// </summary>
    static readonly string[] keys = Enumerable.Range(0, 10).Select(i => "k" + i).ToArray();

    /// <summary>
    /// Writes the lines to a new file and loads it. Loading must succeed even when there are no
    /// lines.
    /// </summary>
    static ImageLibrary library(int type, params string[] lines)
    {
        ImageLibrary lib = new ImageLibrary(new RichTextBox());
        lib.setSignatureType(type);
        Assert.True(lib.loadLibraryList(new[] { Signatures.file(TestUtil.newFolder(), "lib.txt", lines) }));
        return lib;
    }

    [Fact]
    public void KeyMatchesTheIdBeforeItsFirstUnderscore()
    {
        // The key is compared, case-sensitively, with the ID part before its first underscore. An
        // ID with no underscore is compared as a whole.
        I_MatchingKeyWords m = new MatchingKeyWords();
        ImageSignature80 s = Signatures.of(1);
        s.setID("cat_01_b");
        Assert.True(m.matchKey("cat", s));
        Assert.False(m.matchKey("Cat", s));
        Assert.False(m.matchKey("cat_01", s));
        s.setID("dog");
        Assert.True(m.matchKey("dog", s));
    }

    [Fact]
    public void KeywordSearchReturnsEverySignatureOfTheKeyword()
    {
        ImageLibrary lib = library(1,
            Signatures.line("cat_1", "/img/c1.png", keys, 5, 1, 2),
            Signatures.line("dog_1", "/img/d1.png", keys, 5, 1, 2),
            Signatures.line("cat_2", "/img/sub/c2.png", keys, 5, 3, 4));
        RichTextBox box = new RichTextBox();
        I_MatchingEngineKeywords e = new MatchingEngineKeywords(box);
        // Until a library is set, a search finds nothing.
        Assert.Equal(0, e.findMatch("cat").getNumberOfMatches());
        Assert.True(e.setLibrary(lib));
        Results_1N r = e.findMatch("cat");
        Assert.Equal(2, r.getNumberOfMatches());
        Assert.Equal(new[] { "cat_1", "cat_2" }, new[] { r.getImageID(0), r.getImageID(1) });
        // For the second cat, the path and file name come back, the score is 100, and getH reads
        // the fourth box value, 4.
        Assert.Equal("/img/sub/c2.png", r.getImagePath(1));
        Assert.Equal("c2.png", r.getImageName(1));
        Assert.Equal("100", r.getScore(1));
        Assert.Equal("4", r.getH(1));
        // Keywords stay empty until the engine's signature type is set to 1.
        Assert.Equal("", r.getKey0(0));

        ((MatchingEngineKeywords)e).setSignatureType(1);
        // After the type is set, key 9 of cat_2 reads k9 and S of cat_1 reads 0.
        r = e.findMatch("cat");
        Assert.Equal("k9", r.getKey9(1));
        Assert.Equal("0", r.getS(0));
        Assert.Equal(0, e.findMatch("cow").getNumberOfMatches());
        // An unknown or null keyword gives an empty result rather than failing.
        Assert.Equal(0, e.findMatch(null).getNumberOfMatches());
    }

    [Fact]
    public void KeywordSearchFailsOnAnEmptyOrBrokenLibrary()
    {
        RichTextBox box = new RichTextBox();
        MatchingEngineKeywords e = new MatchingEngineKeywords(box);
        // An empty library is accepted, but a search logs that it is empty.
        Assert.True(e.setLibrary(library(0)));
        Assert.Equal(0, e.findMatch("cat").getNumberOfMatches());
        Assert.Contains("Master Image Library is empty!", box.Text);

        // A type-0 library of two lines, in which only cat_1 matches "cat".
        Assert.True(e.setLibrary(library(0, Signatures.line("cat_1", "/a.png", null, 1, 2), "x\t/b.png\t1\t2\t3\t4\t1")));
        Assert.Equal(1, e.findMatch("cat").getNumberOfMatches());
        // Loading fails for a missing file, and for a line that ends inside the box fields.
        Assert.False(new ImageLibrary().loadLibraryList(new[] { TestUtil.newFolder() + "missing.txt" }));
        Assert.False(new ImageLibrary().loadLibraryList(new[] { Signatures.file(TestUtil.newFolder(), "bad.txt", "id\t/a.png\t1\t2") }));
    }

    [Fact]
    public void SecondStageKeepsHighScoresAndRowsThatWinTheVote()
    {
        // Two library signatures with mirrored attribute profiles. The query below has the same
        // profile as a_1.
        string lib = Signatures.file(TestUtil.newFolder(), "lib.txt",
            Signatures.line("a_1", "/img/same.png", keys, 9, 50, 40, 30, 0, 0, 0, 0),
            Signatures.line("b_1", "/img/other.png", keys, 9, 0, 0, 0, 0, 30, 40, 50));
        Results_1N first = new Results_1N();
        // First-stage results: one high score of 80, then three scores of 50, identified by image
        // name.
        foreach (var row in new[] { new[] { "80", "x.png" }, new[] { "50", "same.png" }, new[] { "50", "other.png" }, new[] { "50", "none.png" } })
        {
            first.addScore(row[0]);
            first.addImageName(row[1]);
            first.addImageID("id-" + row[1]);
        }
        I_Matching2_DotProduct i2 = new Matching2_DotProduct();
        Matching2_DotProduct m = (Matching2_DotProduct)i2;
        ImageSignature80 query = Signatures.of(7, 50, 40, 30, 0, 0, 0, 0);
        // setData takes the query, the first-stage results and the library file path.
        Assert.True(m.setData(query, first, lib));
        Results_1N r = i2.dot_Product();
        // x.png stays because of its score of 80. Of the rows scoring 50, only same.png, whose
        // library profile equals the query, is kept, and its S is 100.
        Assert.Equal(new[] { "x.png", "same.png" }, new[] { r.getImageName(0), r.getImageName(1) });
        Assert.Equal(2, r.getNumberOfMatches());
        Assert.Equal("100", r.getS(1));
        // After matching, the query's first attribute reads 0 instead of 7, so dot_Product changes
        // the signature passed to it.
        Assert.Equal(0, query.getSignatureAttributes()[0]);

        // A null query, a missing library file or a null list each fail. The last one leaves
        // "Signature List empty!".
        Assert.False(m.setData(null, first, lib));
        Assert.False(m.setData(query, first, lib + ".missing"));
        Assert.False(m.setData(query, first, (Peldador.TransApplet80.ImageSignaturList80.ImageSignatureList)null));
        Assert.Equal("Signature List empty!", m.toString());
    }
}
