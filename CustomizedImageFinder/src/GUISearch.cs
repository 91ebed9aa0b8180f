using System;
using System.Drawing;
using Peldador.TransApplet80.InputList80;

namespace CustomizedImageFinder
{
    /// <summary>
    /// Steps through the images of the search source, starting from the first.
    /// </summary>
    class GUISearch
    {
        private MainForm f;
        private InputList inputList;
        private string[] imagePaths;

        public GUISearch(MainForm f1)
        {
            f = f1;
        }

        public void setInput(InputList list)
        {
            inputList = list;
        }

        /// <summary>
        /// True when a list with at least one image is held.
        /// </summary>
        public bool getStatus()
        {
            return inputList != null && inputList.imageAbsoultePath != null && inputList.imageAbsoultePath.Length > 0;
        }

        public void setLists()
        {
            imagePaths = inputList.imageAbsoultePath;
        }

        /// <summary>
        /// Shows the first image and logs its number and path; false when there is none.
        /// </summary>
        public bool Button_First(bool b)
        {
            if (imagePaths == null || imagePaths.Length == 0)
            {
                f.h80.appendText("No image!\n");
                return false;
            }
            f.h80.setPicture(new Bitmap(imagePaths[0]), f.pictureBox1);
            f.h80.appendText("1: " + imagePaths[0] + "\n");
            return true;
        }
    }
}
