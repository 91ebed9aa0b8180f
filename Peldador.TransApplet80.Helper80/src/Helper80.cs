using System;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.TransApplet80.Helper80
{
    /// <summary>
    /// Text sink over the RichTextBox given to the constructor, plus a picture helper.
    /// </summary>
    public class Helper80
    {
        RichTextBox richTextBox1 = null;

        public Helper80(RichTextBox richTextBox)
        {
            richTextBox1 = richTextBox;
        }

        /// <summary>
        /// Appends the text as given; callers add their own line breaks.
        /// </summary>
        public void appendText(String s)
        {
            richTextBox1.AppendText(s);
        }

        public void appendLine(String s)
        {
            richTextBox1.AppendText(s + "\n");
        }

        /// <summary>
        /// Replaces the whole text; setText("") clears the box.
        /// </summary>
        public void setText(String s)
        {
            richTextBox1.Text = s;
        }

        /// <summary>
        /// Replaces the whole text with one line.
        /// </summary>
        public void setLine(String s)
        {
            richTextBox1.Text = s + "\n";
        }

        public void setPicture(Bitmap b, PictureBox pictureBox1)
        {
            pictureBox1.Image = b;
            pictureBox1.Refresh();
        }
    }
}
