/*
 * Connects a folder choice on the form to the search component. The folder comes from the dialog
 * or from a caller-supplied path; it is shown in textBox1 and scanned into the form's input
 * module. The resulting list goes to guiSearch, which is then asked to show its first item.
 * Exceptions are written to the form's text output and reported as false.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace CustomizedImageFinder
{
    class GUI
    {
        protected MainForm f;

        /// <summary>
        /// Holds the most recent scan result, which is assigned before guiSearch checks its status,
        /// so it changes even when the source is rejected.
        /// </summary>
        internal Peldador.TransApplet80.InputList80.InputList inputListSource;

        public GUI(MainForm f1)
        {
            f = f1;

        }
        public bool Button_Source()
        {
            return button_Source();
        }

        internal bool button_Source()
        {
            try
            {
                // Cancelling returns false before textBox1 or any list changes.
                if (f.folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                string cDir = f.folderBrowserDialog1.SelectedPath;
                f.textBox1.Text = cDir;
                return searchSource(cDir);
            }
            catch (Exception ex)
            {
                f.appendText(ex.ToString() + "\n");
                return false;
            }


        }

        private bool searchSource(string cDir)
        {
            try
            {
                f.inputModuleSource.setSubDirList(cDir);
                inputListSource = f.inputModuleSource.getList();


                // Fetches the list from the module a second time instead of passing
                // inputListSource.
                f.guiSearch.setInput(f.inputModuleSource.getList());
                if (!f.guiSearch.getStatus())
                {
                    f.h80.appendText("Data Source fails!\n");
                    return false;
                }
                f.guiSearch.setLists();
            }
            catch (Exception exception)
            {
                f.h80.appendText(exception.ToString() + "\n");
                return false;
            }
            // Reached only when setLists did not throw, and the result is whatever Button_First
            // reports.
            return (f.guiSearch.Button_First(false));

        }

        internal bool button_Source(string cDir)
        {
            try
            {
                // A missing folder returns false and leaves textBox1 unchanged.
                if (!Directory.Exists(cDir))
                {
                    f.appendText("Invalid Folder!\n");
                    return false;
                }

                f.textBox1.Text = cDir;

                return searchSource(cDir);
            }
            catch (Exception ex)
            {
                f.appendText(ex.ToString() + "\n");
                return false;
            }

        }


    }
}
