/*
 * Tests the main form and the input module against a temporary folder. The folder holds one PNG at
 * the top level, one JPEG in a subfolder and one text file. The form is driven through its public
 * controls and its gui object, and results are read back from the text box, the picture box and
 * the log.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CustomizedImageFinder;
using Peldador.TransApplet80.InputModule80;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// The upper-case extension on b.PNG and the non-image notes.txt check which files are listed
    /// as images.
    /// </summary>
    static string imageFolder()
    {
        string folder = TestUtil.newFolder();
        Directory.CreateDirectory(folder + "sub");
        TestUtil.drawRect(40, 30, 5, 5, 10, 10).Save(folder + "b.PNG", ImageFormat.Png);
        TestUtil.drawRect(40, 30, 5, 5, 10, 10).Save(folder + "sub" + Path.DirectorySeparatorChar + "a.jpg", ImageFormat.Jpeg);
        File.WriteAllText(folder + "notes.txt", "x");
        return folder;
    }

    [Fact]
    public void StartWithAFolderShowsAndLogsTheFirstImage()
    {
        string folder = imageFolder();
        // A folder passed to the constructor is loaded at start. DoEvents lets the shown form
        // handle its pending messages before the checks run.
        using (MainForm f = new MainForm(folder))
        {
            f.Show();
            Application.DoEvents();
            Assert.Equal(folder, f.textBox1.Text);
            Assert.NotNull(f.pictureBox1.Image);
            // The log numbers images from 1, so the first listed image is b.PNG.
            Assert.Contains("1: " + folder + "b.PNG", f.richTextBox1.Text);
        }
    }

    [Fact]
    public void SourceSearchRejectsMissingAndEmptyFolders()
    {
        using (MainForm f = new MainForm(null))
        {
            f.textBox1.Text = "before";
            // A failed search leaves the previous text box value in place.
            Assert.False(f.gui.button_Source(TestUtil.newFolder() + "missing"));
            Assert.Contains("Invalid Folder!", f.richTextBox1.Text);
            Assert.Equal("before", f.textBox1.Text);

            // A folder holding only a text file has no images, so the data source fails and no
            // image is shown.
            string empty = TestUtil.newFolder();
            File.WriteAllText(empty + "notes.txt", "x");
            Assert.False(f.gui.button_Source(empty));
            Assert.Contains("Data Source fails!", f.richTextBox1.Text);
            Assert.Null(f.pictureBox1.Image);
        }
    }

    [Fact]
    public void InputModuleListsImagesOfSubfoldersSortedByPath()
    {
        string folder = imageFolder();
        InputModule m = new InputModule(new RichTextBox());
        // The list starts empty. After loading, paths are sorted, so the top-level b.PNG comes
        // before sub/a.jpg.
        Assert.Empty(m.getList().imageAbsoultePath);
        m.setSubDirList(folder);
        Assert.Equal(new[] { folder + "b.PNG", folder + "sub" + Path.DirectorySeparatorChar + "a.jpg" }, m.getList().imageAbsoultePath);
        // A missing folder throws DirectoryNotFoundException, and the earlier list is not kept.
        Assert.Throws<DirectoryNotFoundException>(() => m.setSubDirList(folder + "missing"));
        Assert.Empty(m.getList().imageAbsoultePath);
    }
}
