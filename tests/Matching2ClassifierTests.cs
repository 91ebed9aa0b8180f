/*
 * Tests the two-vector classifier. setData takes two arrays of equal length, getAttribute reads
 * derived values, and a rejected pair leaves the previous pair in place.
 */
using Peldador.TransApplet80.Matching2Classifier;
using Xunit;

public class Matching2ClassifierTests
{
    [Fact]
    public void SixteenAttributesOfTwoVectors()
    {
        Matching2Classifier c = new Matching2Classifier();
        int[] a = { 0, 30, 40, 2, 0 };
        Assert.True(c.setData(a, (int[])a.Clone()));
        Assert.Equal(100, c.getAttribute(0));
        for (int i = 1; i < 4; i++) Assert.Equal(0, c.getAttribute(i));
        // The 2 at index 3 is dropped from getArray2, while 30 and 40 stay and are marked 1 in
        // getArray4.
        Assert.Equal(new[] { 0, 30, 40, 0, 0 }, c.getArray2());
        Assert.Equal(new[] { 0, 1, 1, 0, 0 }, c.getArray4());

        Assert.True(c.setData(new[] { 0, 10, 0 }, new[] { 0, 0, 10 }));
        Assert.Equal(0, c.getAttribute(0));
        Assert.Equal(100, c.getAttribute(1));
        // For disjoint vectors, attribute 0 is 0, attributes 1 to 3 are 100, 200 and 20000, and
        // code 16 answers 0.
        Assert.Equal(200, c.getAttribute(2));
        Assert.Equal(20000, c.getAttribute(3));
        Assert.Equal(0, c.getAttribute(16));

        // The first element counts, and large values do not overflow.
        Assert.True(c.setData(new[] { 3, 4 }, new[] { 4, 3 }));
        // For 3*4 + 4*3 = 24 with both lengths 5, 100 * 24 / 25 = 96.
        Assert.Equal(96, c.getAttribute(0));
        Assert.True(c.setData(new[] { 30000, 40000 }, new[] { 30000, 40000 }));
        // The squared sum 30000² + 40000² = 2.5e9 is larger than the int maximum, yet the score
        // stays 100.
        Assert.Equal(100, c.getAttribute(0));
    }

    [Fact]
    public void UnequalNullOrZeroVectorsKeepThePreviousPair()
    {
        Matching2Classifier c = new Matching2Classifier();
        Assert.True(c.setData(new[] { 0, 3, 4 }, new[] { 0, 3, 4 }));
        // Unequal lengths, a null array and an all-zero first vector are each rejected.
        Assert.False(c.setData(new[] { 0, 1 }, new[] { 0, 1, 2 }));
        Assert.False(c.setData(null, new[] { 0 }));
        Assert.False(c.setData(new[] { 0, 0, 0 }, new[] { 0, 3, 4 }));
        Assert.Equal(100, c.getAttribute(0));
        Assert.Equal(new[] { 0, 3, 4 }, c.getArray2());
    }
}
