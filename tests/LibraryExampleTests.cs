/*
 * Runs the built example under mono as a child process on three drawn images. It checks the
 * summary line, that the first reported image matches itself at score 100, and that a call without
 * a folder prints the usage and exits with 2.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;

public class LibraryExampleTests
{
    [Fact]
    public void ExampleFindsTheFirstImageAsItsOwnBestMatch()
    {
        string folder = TestUtil.newFolder();
        TestUtil.drawRect(120, 120, 30, 30, 60, 60).Save(folder + "a_square.png", ImageFormat.Png);
        TestUtil.drawRect(120, 120, 0, 50, 120, 20).Save(folder + "b_bar.png", ImageFormat.Png);
        Drawn.bars(120, 120, 10, 10, 100, 100).Save(folder + "c_lines.png", ImageFormat.Png);
        int exitCode;
        // The quotes keep a folder path with spaces as one argument.
        string output = Child.mono("LibraryExample.exe", "\"" + folder + "\"", out exitCode);
        Assert.True(exitCode == 0, output);
        string[] lines = output.Split('\n');
        Assert.StartsWith("3 images, 3 feature files", lines[0]);
        Assert.Equal("Matches of " + folder + "a_square.png:", lines[1]);
        Assert.Equal("100\ta_square_1\t" + folder + "a_square.png", lines[2]);
        int missing;
        // An empty argument list gets the usage text and exit code 2.
        Assert.Contains("Usage", Child.mono("LibraryExample.exe", "", out missing));
        Assert.Equal(2, missing);
    }
}
