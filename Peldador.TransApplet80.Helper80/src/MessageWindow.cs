using System;
using System.Windows.Forms;

namespace Peldador.TransApplet80.Helper80
{
    /// <summary>
    /// Message sink of the training and matching parts. Text goes to the box while
    /// IsWindowsVersion is true, else to the console.
    /// </summary>
    public class MessageWindow
    {
        /// <summary>
        /// The box that file readers report to: the same box as the window's.
        /// </summary>
        public RichTextBox display3 = null;

        public bool IsWindowsVersion { get; set; } = true;

        public MessageWindow(RichTextBox richTextBox)
        {
            display3 = richTextBox;
        }

        public void appendText(String s)
        {
            if (IsWindowsVersion) display3.AppendText(s);
            else Console.Write(s);
        }

        public void setText(String s)
        {
            if (IsWindowsVersion) display3.Text = s;
            else Console.WriteLine(s);
        }
    }
}
