/*
 * Builds the main window in code: a Source button, a read-only path box, a zoomed picture box and
 * a log box, all laid out at fixed positions. It then creates the helpers that write to that log
 * and the GUISearch and GUI objects, which reach back into this form for the controls and helpers
 * they use. Finally it routes the Source button to the GUI, and once the window is shown it opens
 * the folder given at start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomizedImageFinder
{
    /// <summary>
    /// The main window: a Source button with the chosen folder beside it, the current image and
    /// the log.
    /// </summary>
    public class MainForm : Form
    {
        internal FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
        internal TextBox textBox1 = new TextBox();
        internal Button buttonSource = new Button();
        internal PictureBox pictureBox1 = new PictureBox();
        internal RichTextBox richTextBox1 = new RichTextBox();

        internal Peldador.TransApplet80.Helper80.Helper80 h80;
        internal Peldador.TransApplet80.InputModule80.InputModule inputModuleSource;
        internal GUISearch guiSearch;
        internal GUI gui;

        private string startFolder;

        public MainForm(string startFolder1)
        {
            startFolder = startFolder1;
            Text = "Customized Image Finder";
            ClientSize = new Size(640, 480);

            buttonSource.Text = "Source";
            buttonSource.SetBounds(8, 8, 80, 24);
            // The path box starts 8 pixels to the right of the 80-wide button and ends at 632,
            // leaving an 8-pixel margin inside the 640-wide client area.
            textBox1.SetBounds(96, 8, 536, 24);
            textBox1.ReadOnly = true;
            pictureBox1.SetBounds(8, 40, 400, 432);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            richTextBox1.SetBounds(416, 40, 216, 432);
            Controls.AddRange(new Control[] { buttonSource, textBox1, pictureBox1, richTextBox1 });

            // Both helpers take the log box, so they can only be created after it exists.
            h80 = new Peldador.TransApplet80.Helper80.Helper80(richTextBox1);
            inputModuleSource = new Peldador.TransApplet80.InputModule80.InputModule(richTextBox1);
            // GUISearch only stores the form here and reads h80 and pictureBox1 through it later,
            // when its methods run.
            guiSearch = new GUISearch(this);
            gui = new GUI(this);

            buttonSource.Click += (sender, e) => gui.Button_Source();
            // Opening the start folder is left until Shown, so it runs once the window and its
            // controls are on screen rather than inside the constructor.
            Shown += (sender, e) =>
            {
                // startFolder is null when the program got no argument, and then nothing is
                // opened.
                if (startFolder != null) gui.button_Source(startFolder);
            };
        }

        internal void appendText(string s)
        {
            richTextBox1.AppendText(s);
        }
    }
}
