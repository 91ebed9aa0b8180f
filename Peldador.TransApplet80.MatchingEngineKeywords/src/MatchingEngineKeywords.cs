/*
 * Runs a keyword search over an image library and collects every matching record into a
 * Results_1N, logging progress text to a RichTextBox through a message window.
 * MatchingEngineKeywords is the public entry point. It owns a MatchingEngineKeyWordsLayer, which
 * in turn owns a MatchingEngineObject, and both keep a back-reference to the engine for text
 * output and settings. A findMatch call flows down these layers: the layer stores the keyword and
 * checks that the library is set, loaded and not empty. The object then walks the library list,
 * tests each signature with matchKey and appends each hit with a fixed score. setLibrary must
 * succeed before findMatch, or the search returns an empty result.
 */
using Peldador.TransApplet80.Helper80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignaturList80;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.MatchingKeyWords;
using Peldador.TransApplet80.Results_1N80;
using System;
using System.Windows.Forms;

namespace Peldador.TransApplet80.MatchingEngineKeywords
{
    /// <summary>
    /// Holds the result list for the scans. The same results_1N instance is cleared and refilled by
    /// every scan and handed out by getOutput, so a result returned by an earlier findMatch is
    /// changed by a later search.
    /// </summary>
    class MatchingEngineObjectData
    {
        internal bool canPrint = false;
        private int iOutputType = 0;
        internal MatchingKeyWords.MatchingKeyWords matchKey = new MatchingKeyWords.MatchingKeyWords();
        public MatchingEngineKeywords abmbiln;
        public Results_1N results_1N;
        //default constructer
        public MatchingEngineObjectData(MatchingEngineKeywords abmbiln1)
        {
            abmbiln = abmbiln1;
            results_1N = new Results_1N(abmbiln1.display);
        }
        //output functions
        protected void outputRecordWithKey(ImageSignature80.ImageSignature80 imgSigTmp, long matchingScore)
        {
            // Each add call appends one entry to a parallel column of the result. Null coordinates
            // and keywords become empty strings so that every column gains exactly one entry per
            // record. R and S are fixed at "0", and keyword slots 0 to 9 give ten keyword columns.
            results_1N.addImagePath(imgSigTmp.getImagePath());
            results_1N.addImageName(imgSigTmp.getImageName());
            results_1N.addImageID(imgSigTmp.getID());
            // String.Concat on a long gives its decimal text, so a score of 100 is stored as
            // "100".
            results_1N.addScore(String.Concat(matchingScore));
            results_1N.addX(imgSigTmp.getImageX() ?? "");
            results_1N.addY(imgSigTmp.getImageY() ?? "");
            results_1N.addW(imgSigTmp.getImageW() ?? "");
            results_1N.addH(imgSigTmp.getImageH() ?? "");
            results_1N.addR("0");
            results_1N.addS("0");
            results_1N.addKey0(imgSigTmp.getKeyWords(0) ?? "");
            results_1N.addKey1(imgSigTmp.getKeyWords(1) ?? "");
            results_1N.addKey2(imgSigTmp.getKeyWords(2) ?? "");
            results_1N.addKey3(imgSigTmp.getKeyWords(3) ?? "");
            results_1N.addKey4(imgSigTmp.getKeyWords(4) ?? "");
            results_1N.addKey5(imgSigTmp.getKeyWords(5) ?? "");
            results_1N.addKey6(imgSigTmp.getKeyWords(6) ?? "");
            results_1N.addKey7(imgSigTmp.getKeyWords(7) ?? "");
            results_1N.addKey8(imgSigTmp.getKeyWords(8) ?? "");
            results_1N.addKey9(imgSigTmp.getKeyWords(9) ?? "");
        }
        protected void outputRecordWithoutKey(ImageSignature80.ImageSignature80 imgSigTmp, long matchingScore)
        {
            // Fills only the first eight columns, so the R, S and keyword columns get no entry for
            // records written this way.
            results_1N.addImagePath(imgSigTmp.getImagePath());
            results_1N.addImageName(imgSigTmp.getImageName());
            results_1N.addImageID(imgSigTmp.getID());
            results_1N.addScore(String.Concat(matchingScore));
            results_1N.addX(imgSigTmp.getImageX() ?? "");
            results_1N.addY(imgSigTmp.getImageY() ?? "");
            results_1N.addW(imgSigTmp.getImageW() ?? "");
            results_1N.addH(imgSigTmp.getImageH() ?? "");
        }
        internal void appendText(string s) { abmbiln.appendText(s); }
        internal void setText(string s) { abmbiln.setText(s); }
    }
    class MatchingEngineObjectLow : MatchingEngineObjectData
    {
        //constructors
        public MatchingEngineObjectLow(MatchingEngineKeywords abmbiln1) : base(abmbiln1)
        {
        }
    }
    class MatchingEngineObject : MatchingEngineObjectLow
    {
        //constructors
        public MatchingEngineObject(MatchingEngineKeywords abmbiln1) : base(abmbiln1)
        {
        }
        //match functions
        public bool match_1ToN(string sig)
        {
            // A collection is forced after each scan. Any exception is written to the display and
            // reported as false rather than thrown to the caller.
            try
            {
                bool boolTemp = neuralFilterMatch_1ToN(sig);
                GC.Collect();
                return boolTemp;
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }
        }
        public bool neuralFilterMatch_1ToN(string sig)
        {
            int i;
            int matchedFiles = 0;
            int totalFilesFound = 0;
            ImageSignature80.ImageSignature80 imgSigTmp;
            int position = 0;
            string imgSig;
            ImageSignatureList g;
            long numberOfIso;
            int matchingScores;

            try
            {
                // position records the last step reached, and the catch below prints it; for
                // example, a failure while reading the list reports position 4.
                position = 1;
                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return false;
                }
                imgSig = sig;
                position = 2;
                if (imgSig == null)
                {
                    appendText("Key words fails! \n");
                    return false;
                }
                appendText(imgSig + "\n");
                position = 3;
                // Reads the library through the engine's layer, which is either the library passed
                // to setLibrary or the default one the layer creates in its constructor.
                if (abmbiln.meLayer.imgLib == null)
                {
                    appendText("No Image Library! \n");
                    return false;
                }
                position = 4;
                g = abmbiln.meLayer.imgLib.getList();
                if (g == null)
                {
                    appendText("Image Library fails! \n");
                    return false;
                }
                if (canPrint) appendText("2. Lib: " + g.getN() + "\n");

                matchedFiles = 0;
                g.Reset();
                position = 5;

                position = 6;
                results_1N.clear();
                numberOfIso = g.getN();

                position = 7;
                // The list is used as a cursor: Reset moves to the start, CurrentItem reads the
                // current signature, and Advance steps forward until EndOfList.
                for (i = 0, g.Reset(); !g.EndOfList(); g.Advance(), ++i)
                {
                    if (canPrint) appendText(".");
                    imgSigTmp = g.CurrentItem();
                    if (matchKey.matchKey(imgSig, imgSigTmp))
                    {
                        // Every keyword hit gets the same score of 100, so hits are not ranked
                        // against each other.
                        matchingScores = 100;
                        if (matchingScores >= 0)
                        {
                            ++matchedFiles;
                            // Signature type 1 writes the full record with keywords; after
                            // clamping, the only other value is 0, which writes the short record.
                            if (abmbiln.getSignatureType() == 1) outputRecordWithKey(imgSigTmp, matchingScores);
                            else outputRecordWithoutKey(imgSigTmp, matchingScores);
                            appendText(imgSigTmp.getID() + " " + imgSigTmp.getImageName() + "\n" + matchingScores + "\n");
                        }
                    }
                }
                totalFilesFound += matchedFiles;
                appendText("Total Number of Matches = " + totalFilesFound + "\n");
            }
            catch (Exception e)
            {
                appendText("Error Position: " + position + "\n" + e.ToString() + "\n");
                return false;
            }
            // Returns true once the scan finishes, including when no record matched.
            return true;
        }
        public Results_1N getOutput() { return results_1N; }
    }
    /// <summary>
    /// Shared state for the layer. imgLib starts as a fresh ImageLibrary, but hasLibrary stays
    /// false until setLibrary accepts a library, so the default library alone never passes the
    /// library check.
    /// </summary>
    class MatchingEngineKeyWordsLayerData
    {
        protected MatchingEngineKeywords abmbln;
        protected bool hasLibrary = false;
        protected bool hasKeyWord = false;
        //image library
        internal ImageLibrary imgLib = null;
        //image signature
        internal string imgSig = null;
        internal bool canPrint = false;
        private int signatureType = 0;
        public MatchingEngineKeyWordsLayerData(MatchingEngineKeywords abmbln1)
        {
            abmbln = abmbln1;
            imgLib = new ImageLibrary(abmbln.display);
        }

        //set and get
        public bool HasLibrary { get { return hasLibrary; } set { hasLibrary = value; } }
        public bool HasKeyWord { get { return hasKeyWord; } set { hasKeyWord = value; } }
        public int getSignatureType() { return signatureType; }
        /// <summary>
        /// Clamps the input into 0..1: -3 gives 0, 5 gives 1, and 1 stays 1.
        /// </summary>
        public void setSignatureType(int x)
        {
            if (x < 0) signatureType = 0;
            else if (x > 1) signatureType = 1;
            else signatureType = x;
        }
        internal void appendText(string s) { abmbln.appendText(s); }
        internal void setText(string s) { abmbln.setText(s); }
    }
    /// <summary>
    /// Public entry point that callers construct with the display box and then drive through
    /// setLibrary and findMatch.
    /// </summary>
    public class MatchingEngineKeywords : I_MatchingEngineKeywords
    {
        internal System.Windows.Forms.RichTextBox display;
        internal Helper80.MessageWindow msg;

        //this is the matching engine layer
        internal MatchingEngineKeyWordsLayer meLayer;
        internal bool canPrint = false;
        public MatchingEngineKeywords(System.Windows.Forms.RichTextBox display1)
        {
            // display must be assigned before the layer is built, because the layer and object
            // constructors read it to create their ImageLibrary and Results_1N.
            display = display1;
            msg = new Helper80.MessageWindow(display);
            meLayer = new MatchingEngineKeyWordsLayer(this);
        }
        public bool setLibrary(ImageLibrary lib)
        {
            return meLayer.setLibrary(lib);
        }
        public Results_1N findMatch(string sig)
        {
            // A fresh empty result is returned for a null keyword or a failed search, so callers
            // get an empty list instead of null.
            Results_1N ret = new Results_1N(display);
            if (sig == null)  return ret;
            bool boolTemp = meLayer.findMatch(sig);
            if (!boolTemp) return ret;
            // On success this is the object's shared result list, not a copy.
            ret = meLayer.getOutput();
            return ret;
        }
        public int getSignatureType() { return meLayer.getSignatureType(); }
        public void setSignatureType(int x) { meLayer.setSignatureType(x); }
        public bool IsWindowsVersion { get { return msg.IsWindowsVersion; } set { msg.IsWindowsVersion = value; } }
        internal void appendText(string s) { msg.appendText(s); }
        internal void setText(string s) { msg.setText(s); }
    }
    class MatchingEngineKeyWordsLayerLow : MatchingEngineKeyWordsLayerData
    {
        public MatchingEngineKeyWordsLayerLow(MatchingEngineKeywords abmbiln1) : base(abmbiln1)
        {
        }
    }
    class MatchingEngineKeyWordsLayer : MatchingEngineKeyWordsLayerLow
    {
        private MatchingEngineObject meo;
        public MatchingEngineKeyWordsLayer(MatchingEngineKeywords abmbln1) : base(abmbln1)
        {
            meo = new MatchingEngineObject(abmbln1);
        }
        //set library
        public bool setLibrary(ImageLibrary imgLib1)
        {
            // A null library is rejected and the previously set library is kept; setText replaces
            // the display text instead of appending to it.
            if (imgLib1 == null)
            {
                setText("Set Library fails!\n");
                return false;
            }
            imgLib = imgLib1;
            HasLibrary = true;
            return HasLibrary;
        }
        /// <summary>
        /// The steps run in order: store the keyword, validate the library, then scan. A failure at
        /// any step stops the search with false.
        /// </summary>
        public bool findMatch(string sig)
        {
            bool boolTemp;
            if (canPrint) abmbln.appendText("Step 1. Check signature.\n");
            boolTemp = setKeyWord(sig);
            if (!boolTemp)
            {
                abmbln.appendText("Invalid Image Signature!\n");
                return false;
            }
            if (canPrint) abmbln.appendText("Step 2. Check library.\n");
            boolTemp = check_Train_Lib();
            if (!boolTemp) return false;
            if (canPrint) abmbln.appendText("Step 3. matching.\n");
            return match_1ToN(sig);
        }
        /// <summary>
        /// Returns the engine's result: false when the scan failed, true when it completed, with
        /// or without a match.
        /// </summary>
        public bool match_1ToN(string sig)
        {
            bool boolTemp;

            int intTemp;
            intTemp = check();
            if (intTemp < 0)
            {
                appendText("1:N Checking: Filters are not trained! " + intTemp + "!\n");
                return false;
            }
            try
            {
                boolTemp = meo.match_1ToN(sig);
            }catch (Exception e)
            {
              appendText(e.ToString() + "\n");
                return false;
            }
            return boolTemp;
        }
        private int check() { return 0; }
        public Peldador.TransApplet80.Results_1N80.Results_1N getOutput() { return meo.getOutput(); }
        /// <summary>
        /// Stores the keyword and sets HasKeyWord; a null keyword clears HasKeyWord and leaves the
        /// previously stored keyword in place.
        /// </summary>
        public bool setKeyWord(string imgSig1)
        {
            if (imgSig1 == null) { HasKeyWord = false; return false; }
            imgSig = imgSig1; HasKeyWord = true; return HasKeyWord;
        }
        /// <summary>
        /// Passes only when the engine reference exists, a library was set, its list is loaded and
        /// getNUsed is not zero. Any exception thrown during these checks counts as a failed check,
        /// and a null engine fails without writing a message.
        /// </summary>
        private bool check_Train_Lib()
        {
            bool exi = false;
                try
            {
                if (abmbln == null) return exi;
                if (!HasLibrary) { abmbln.appendText("No Master Image Library!\n"); return false; }
                long upper = 0;
                if (imgLib.getList() == null) { abmbln.appendText("Master Image Library not Loaded!\n"); return false; }
                upper = imgLib.getList().getNUsed();
                if (upper == 0) { abmbln.appendText("Master Image Library is empty!\n"); return false; }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
