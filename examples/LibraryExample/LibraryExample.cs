/*
 * Runs one command-line pass over a folder of images. It reads each image into a
 * normal-representation binary array and writes those arrays as k-means feature files in a new
 * temporary folder. It loads those files into the deep-learning signature generator and writes
 * every image's signature as one line of a library file in the same folder. That file is loaded as
 * a signature-type-1 library into a matching engine, which then matches the first image's
 * signature. Exit code 0 means success, 1 means no images or a failed load, and 2 means bad
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet80.EntryPoint80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.ImageSignatureFilterDL;
using Peldador.TransApplet80.ImageToNormalRepresentation;
using Peldador.TransApplet80.InputModule80;
using Peldador.TransApplet80.KMeans;
using Peldador.TransApplet80.MatchingEngine80;
using Peldador.TransApplet80.Results_1N80;

/// <summary>
/// The library's main path on a folder of images: normal representations, used as the k-means
/// means of the feature files, every image's signature, the signatures as an image library, and
/// the first image's 1:N matches with their scores.
/// </summary>
static class LibraryExample
{
    static int Main(string[] args)
    {
        // A wrong argument count or a missing folder gives exit code 2, kept apart from 1, which
        // means a run that could not proceed.
        if (args.Length != 1 || !Directory.Exists(args[0]))
        {
            Console.WriteLine("Usage: LibraryExample FOLDER_OF_IMAGES");
            return 2;
        }
        RichTextBox log = new RichTextBox();
        InputModule input = new InputModule(log);
        input.setSubDirList(args[0]);
        string[] images = input.getList().imageAbsoultePath;
        // An empty folder has to stop here, because the first image's signature is the later match
        // query.
        if (images.Length == 0)
        {
            Console.WriteLine("No image in " + args[0]);
            return 1;
        }

        EntryPoint80 script = new EntryPoint80();
        ImageToNormalRepresentation normal = new ImageToNormalRepresentation(script);
        List<int[]> means = new List<int[]>();
        foreach (string image in images)
            using (Bitmap b = new Bitmap(image))
                means.Add(normal.getSignatureBinary(b));

        // A Guid-named folder keeps each run's files apart, and the trailing separator lets later
        // code add "library.txt" by plain concatenation.
        string features = Path.Combine(Path.GetTempPath(), "LibraryExample_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(features);
        KMeansOutput output = new KMeansOutput();
        // There is one mean per image, in image order, and saveFilesToFolder writes them as the
        // feature files that the generator loads next.
        output.setMeans(means.ToArray());
        output.saveFilesToFolder(features);
        Console.WriteLine(images.Length + " images, " + means.Count + " feature files in " + features);

        ImageSignatureGeneratorDL_IxmeTor generator = new ImageSignatureGeneratorDL_IxmeTor(script);
        // Because of short-circuiting, loadFeatureFiles runs only after the folder is accepted,
        // and getMessage reports whichever step failed.
        if (!generator.setFeatureEngineeringFolder(features) || !generator.loadFeatureFiles())
        {
            Console.WriteLine(generator.getMessage());
            return 1;
        }
        List<string> libraryLines = new List<string>();
        ImageSignature80 first = null;
        foreach (string image in images)
        {
            ImageSignature80 s;
            using (Bitmap b = new Bitmap(image))
                s = generator.getSignature(b);
            // This signature is the query for findMatch, so images[0] in the printed header is the
            // same image.
            if (first == null) first = s;
            string name = Path.GetFileNameWithoutExtension(image);
            // Each line is the file name plus "_1", the path, four fixed numbers, ten empty fields
            // (string.Join writes the null entries as empty text), and then the signature
            // attributes, all tab-separated.
            libraryLines.Add(name + "_1\t" + image + "\t0\t0\t100\t100\t" + string.Join("\t", new string[10]) + "\t" + string.Join("\t", s.getSignatureAttributes()));
        }
        File.WriteAllLines(features + "library.txt", libraryLines);

        ImageLibrary library = new ImageLibrary(log);
        library.setSignatureType(1);
        MatchingEngine engine = new MatchingEngine(log);
        // setLibrary runs only if loading succeeded, and both report to the RichTextBox, so its
        // text is printed on failure.
        if (!library.loadLibraryList(new[] { features + "library.txt" }) || !engine.setLibrary(library))
        {
            Console.WriteLine(log.Text);
            return 1;
        }
        Results_1N matches = engine.findMatch(first);
        Console.WriteLine("Matches of " + images[0] + ":");
        // Each match is printed on one line: score, ID and path.
        for (int i = 0; i < matches.getNumberOfMatches(); i++)
            Console.WriteLine(matches.getScore(i) + "\t" + matches.getImageID(i) + "\t" + matches.getImagePath(i));
        return 0;
    }
}
