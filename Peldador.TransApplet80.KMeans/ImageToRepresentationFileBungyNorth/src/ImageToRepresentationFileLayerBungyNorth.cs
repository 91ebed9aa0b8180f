/*
 * Writes representation files: a header line with the image count, then W, then H, followed by the
 * text of each image. Single-image methods convert first and write the header afterwards, so W and
 * H match that image. List methods write the header before converting anything. The folder methods
 * gather the paths, the text variant with Directory.GetFiles and the binary one through
 * inputModuleFeatures, and pass them to the list overloads. Every method catches exceptions,
 * stores their text in message and returns false.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.ImageToNormalRepresentation;

using Peldador.TransApplet80.BungyNorthSegment1;


namespace Peldador.TransApplet80.KMeans
{
    class ImageToRepresentationFileLayerBungyNorth : ImageToRepresentationFileLayerLowBungyNorth
    {
        /// <summary>
        /// Each constructor builds its own ImageToNormalRepresentation, and this one passes script
        /// to it.
        /// </summary>
        public ImageToRepresentationFileLayerBungyNorth(EntryPoint80.EntryPoint80 script)
        {
            this.obj_ImageToNormalRepresentation = new ImageToNormalRepresentation.ImageToNormalRepresentation(script);
        }
        /// <summary>
        /// Also stores the helper used for progress lines and the picture box used for previews in
        /// toStringBinaryFile.
        /// </summary>
        public ImageToRepresentationFileLayerBungyNorth(EntryPoint80.EntryPoint80 script, PictureBox p1, Helper80.Helper80 h1)
        {
            this.obj_ImageToNormalRepresentation = new ImageToNormalRepresentation.ImageToNormalRepresentation(script);
            this.h80 = h1;
            this.pictureBox1 = p1;
        }
        public ImageToRepresentationFileLayerBungyNorth()
        {
            this.obj_ImageToNormalRepresentation = new ImageToNormalRepresentation.ImageToNormalRepresentation();
        }
        public string getMessage()
        {
            return this.message;
        }
        
        public bool imageToFile(Bitmap b, string outputFile)
        {
            try
            {
                if (b == null)
                {
                    return false;
                }

                //calculate the normalized image
                string imageFileText = toString(b);

                // The header is written after toString has run, so W and H are the values reported
                // for this image. The count of 1 matches the count line that the list overloads
                // write.
                StreamWriter imageFileWriter = new StreamWriter(outputFile);
                imageFileWriter.WriteLine("1"); //one Cluster
                imageFileWriter.WriteLine(W);
                imageFileWriter.WriteLine(H);

                imageFileWriter.Write(imageFileText);
                imageFileWriter.Close();

                return true;
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return false;
            }
        }
       
        public bool imageToFile(string imageFileName, string outputFile)
        {
            try
            {
                this.b1 = null;
                System.GC.Collect();
                this.b1 = (Bitmap)Bitmap.FromFile(imageFileName);

                return imageToFile(this.b1, outputFile);
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Same layout as imageToFile, but the body comes from toStringBinaryFile, so each value is
        /// a tab-separated 0 or 1.
        /// </summary>
        public bool imageToFileBinary(Bitmap b, string outputFile)
        {
            try
            {
                if (b == null)
                {
                    return false;
                }


                //calculate the normalized image
                string imageFileText = toStringBinaryFile(b);

                StreamWriter imageFileWriter = new StreamWriter(outputFile);
                imageFileWriter.WriteLine("1"); //one Cluster
                imageFileWriter.WriteLine(W);
                imageFileWriter.WriteLine(H);

                imageFileWriter.Write(imageFileText);
                imageFileWriter.Close();


                return true;
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return false;
            }
        }

       
       
        public bool imageToFileBinary(string imageFileName, string outputFile)
        {
            try
            {
                this.b1 = null;
                System.GC.Collect();
                this.b1 = (Bitmap)Bitmap.FromFile(imageFileName);

                return imageToFileBinary(this.b1, outputFile);
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return false;
            }
        }
        public bool folderToFile(string folderName, string outputFile)
        {
            try
            {
                // Directory.GetFiles lists every file directly inside the folder, with no filter
                // on type and no subfolders.
                string[] fileList = Directory.GetFiles(folderName);
               
                return folderToFile(fileList, outputFile);
                
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return false;
            }
        }

        public bool folderToFileBinary(string folderName, string outputFile)
        {
            try
            {
                // The binary variant takes its paths from inputModuleFeatures instead.
                // setSubDirList is given the folder, and imageAbsoultePath of getList() supplies
                // the list.
                this.inputModuleFeatures.setSubDirList(folderName);

                string[] fileList = this.inputModuleFeatures.getList().imageAbsoultePath;

                return folderToFileBinary(fileList, outputFile);

            }
            catch (Exception e)
            {
                this.message = outputFile+"-"+e.ToString();
                return false;
            }
        }
       
        public bool folderToFile(string[] fileList, string outputFile)
        {
            try
            {
                if (fileList == null)
                {
                    return false;
                }
                // The count line equals the number of paths, including any whose conversion later
                // fails.
                StreamWriter imageFileWriter = new StreamWriter(outputFile);
                imageFileWriter.WriteLine(fileList.Length);
                // W and H are written before any image in the list is converted. They are
                // therefore the values left by the last conversion on this instance, or 100 by 100
                // if none has run.
                imageFileWriter.WriteLine(W);
                imageFileWriter.WriteLine(H);
              
                for (int i = 0; i < fileList.Length; i++)
                {
                    // With a helper set, each path is logged as "index. path". setText is called
                    // with an empty string after indices 9, 19, 29 and so on, once per ten files.
                    if (h80 != null)
                    {
                        h80.appendLine(i + ". " + fileList[i]);
                        if (i % 10 == 9)
                        {
                            h80.setText("");
                        }
                    }

                    //each file is a feauture of several classes
                    string imageFileText = toString(fileList[i]);

                    // A file that fails to convert makes toString return null, and Write adds
                    // nothing for it. The loop then goes on with the next file, leaving the reason
                    // in message.
                    imageFileWriter.Write(imageFileText);
                    // Forces a collection after every file, so memory from the previous image's
                    // bitmaps can be reclaimed before the next one is loaded.
                    System.GC.Collect();

                }
                imageFileWriter.Close();
                


                return true;
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return false;
            }
        }
       
        /// <summary>
        /// Binary counterpart of the list overload, with the same header order and progress
        /// logging. Each body comes from toStringBinaryFile, which also previews each segment when
        /// a picture box is set.
        /// </summary>
        public bool folderToFileBinary(string[] fileList, string outputFile)
        {
            try
            {
                if (fileList == null)
                {
                    return false;
                }
                StreamWriter imageFileWriter = new StreamWriter(outputFile);
                imageFileWriter.WriteLine(fileList.Length); 
                imageFileWriter.WriteLine(W);
                imageFileWriter.WriteLine(H);


                for (int i = 0; i < fileList.Length; i++)
                {
                    if (h80 != null)
                    {
                        h80.appendLine(i + ". " + fileList[i]);
                        if (i % 10 == 9)
                        {
                            h80.setText("");
                        }
                    }

                    //each file is a feauture of several classes
                    string imageFileText = toStringBinaryFile(fileList[i]);

                    imageFileWriter.Write(imageFileText);
                    System.GC.Collect();

                }
                imageFileWriter.Close();



                return true;
            }
            catch (Exception e)
            {
                this.message = e.ToString();
                return false;
            }
        }


    }
}
