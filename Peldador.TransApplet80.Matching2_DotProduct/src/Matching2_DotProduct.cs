/*
 * Re-checks a first-pass list of 1:N match results against an unknown image signature and returns
 * a filtered result set. A caller first passes setData the unknown signature, the first results,
 * and either a signature list or the path of a library list file; dot_Product then walks each
 * first-pass entry. Entries scoring at or above the passing score are copied straight across;
 * lower ones have their library signature found by image name, compared with the unknown vector
 * through the classifier, and kept only if enough of sixteen threshold tests pass. The public
 * class forwards every call to a chain of internal layers (data, helpers, algorithm) that share
 * one set of fields, including sMessage, which holds the latest status or error text.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Peldador.TransApplet80.Matching2Classifier;
using Peldador.TransApplet80.ImageSignature80;
using Peldador.TransApplet80.Results_1N80;
using Peldador.TransApplet80.ImageLibrary80;
using Peldador.TransApplet80.ImageSignaturList80;


namespace Peldador.TransApplet80.Matching2_DotProduct
{
    /// <summary>
    /// Matching2_DotProduct
    /// </summary>
    public interface I_Matching2_DotProduct
    {
      Results_1N  dot_Product();
    }

/// <summary>
/// Matching2_DotProduct
/// </summary>
    public class Matching2_DotProduct : I_Matching2_DotProduct
    {
        /// <summary>
        /// Holds all state for this wrapper, so a setData call and a later dot_Product call on the
        /// same instance work on the same data.
        /// </summary>
        private Matching2_DotProductLayer matching2_DotProductLayer;

        public Matching2_DotProduct()
        {
         matching2_DotProductLayer = new Matching2_DotProductLayer();
        }
        //setData
        public bool setData(ImageSignature80.ImageSignature80 unknownSignature, Results_1N matching1_R80, string a1)
        {
            // Returns false without a message if a1 is not an existing file; a failed library load
            // or an exception leaves its text in sMessage.
            return matching2_DotProductLayer.setData(unknownSignature, matching1_R80, a1);
        }
       
        //setData
        public bool setData(ImageSignature80.ImageSignature80 unknownSignature, Results_1N matching1_R80, ImageSignatureList imageSignatureList1)
        {
            // Rejects any null argument and stores a message saying which one was missing.
            return matching2_DotProductLayer.setData(unknownSignature, matching1_R80, imageSignatureList1);
        }

        public Results_1N dot_Product()
        {
            // Returns null if no setData call has succeeded yet or if the run throws.
            return matching2_DotProductLayer.dot_Product();
        }

        public string toString()
        {
            // Returns the text left by the last operation: either a status or error message, or
            // the per-entry log built by dot_Product.
            return  matching2_DotProductLayer.sMessage;
        }
    } 

    //-------------------------------------------------------

   internal class Matching2_DotProductLayerData
    {
       internal ImageSignature80.ImageSignature80 unknownSignature = null;
       internal Results_1N matching1_R80 = null;
       internal Results_1N matching2_R80 = null;
       internal ImageLibrary imageLibrary = null;
       internal ImageSignatureList imageSignatureList = null;
       /// <summary>
       /// First-pass scores are parsed as integers and compared with this value: a score of 72 is
       /// copied directly, while 71 goes through the classifier.
       /// </summary>
       internal int passingscore = 72;
       /// <summary>
       /// Created once and reused; each comparison overwrites its input vectors through setData.
       /// </summary>
       internal Matching2Classifier.Matching2Classifier matching2Classifier = new Matching2Classifier.Matching2Classifier();
       internal string sMessage = "";

       //setData
       internal bool setData(ImageSignature80.ImageSignature80 unknownSignature1, Results_1N matching1_R80A, ImageSignatureList imageSignatureList1)
       {
           // The checks run in order, so the first null argument decides the message, and on
           // failure the previously stored data stays in place.
           if (matching1_R80A == null)
           {
               this.sMessage = "Input results empty!";
               return false;
           }

           if (unknownSignature1 == null)
           {
               this.sMessage = "Key signature empty!";
               return false;
           }

           if (imageSignatureList1 == null)
           {
               this.sMessage = "Signature List empty!";
               return false;
           }

           this.unknownSignature = null;
           this.unknownSignature = unknownSignature1;

           this.matching1_R80 = null;
           this.matching1_R80 = matching1_R80A;

           this.imageSignatureList = null;
           this.imageSignatureList = imageSignatureList1;
                     
           return true;

       }

       //setData
       internal bool setData(ImageSignature80.ImageSignature80 unknownSignature1, Results_1N matching1_R80A, string a1_txt)
       {
           // Unlike the other overload, these early returns leave sMessage unchanged, so toString
           // may still show text from an earlier call.
           if (matching1_R80A == null) { return false; }
           if (unknownSignature1 == null) { return false; }
           if (File.Exists(a1_txt) == false) { return false; }

           // The fields are replaced before the load is tried, so after a failed load
           // imageSignatureList stays null and dot_Product returns null until a later setData
           // succeeds.
           this.unknownSignature = null;
           this.unknownSignature = unknownSignature1;

           this.matching1_R80 = null;
           this.matching1_R80 = matching1_R80A;

           this.imageSignatureList = null;
           this.imageLibrary =null;

           try
           {
               // The library is given signature type 1 before loading; loadLibraryList takes an
               // array of list files, here holding just the one path.
               this.imageLibrary = new ImageLibrary();
               this.imageLibrary.setSignatureType(1);
               string[] a = { a1_txt };
               bool r1 = this.imageLibrary.loadLibraryList(a);
               if (r1 == true)
               {
                   this.sMessage = "Library List loaded!" + "\n";
               }
               else
               {
                   this.sMessage = "Library List Fail!" + "\n" + a1_txt + "\n";
                   return false;
               }
               // The list used for the name lookups in getArrayFromLibrary comes from the freshly
               // loaded library.
               this.imageSignatureList = this.imageLibrary.getList();
           }
           catch (Exception  ae)
           { sMessage = ae.ToString()+"\n";
               return false;
           }

           return true;
       }

    }

   //-------------------------------------------------------

   internal class Matching2_DotProductLayerLow : Matching2_DotProductLayerData
   {
       /// <summary>
       /// Appends entry i of r to matching2_R80, copying every field except S, which is always
       /// written as "100". It returns silently when r is null, when i is past the last entry, or
       /// when matching2_R80 has not yet been created by dot_Product.
       /// </summary>
       internal void addResults(int i, Results_1N r)
       {
           if (r == null) { return; }

           if (i > r.getNumberOfMatches() - 1) { return; }

           if (this.matching2_R80 == null) { return; }

           // An exception from any getter or adder is recorded in sMessage and not rethrown, so
           // the caller carries on with the next entry.
           try
           {

               matching2_R80.addScore(r.getScore(i));
               matching2_R80.addImagePath(r.getImagePath(i));
               matching2_R80.addImageName(r.getImageName(i));
               matching2_R80.addImageID(r.getImageID(i));

               matching2_R80.addX(r.getX(i));
               matching2_R80.addY(r.getY(i));
               matching2_R80.addW(r.getW(i));
               matching2_R80.addH(r.getH(i));
               matching2_R80.addR(r.getR(i));
               matching2_R80.addS("100");

               matching2_R80.addKey0(r.getKey0(i));
               matching2_R80.addKey1(r.getKey1(i));
               matching2_R80.addKey2(r.getKey2(i));
               matching2_R80.addKey3(r.getKey3(i));
               matching2_R80.addKey4(r.getKey4(i));
               matching2_R80.addKey5(r.getKey5(i));
               matching2_R80.addKey6(r.getKey6(i));
               matching2_R80.addKey7(r.getKey7(i));
               matching2_R80.addKey8(r.getKey8(i));
               matching2_R80.addKey9(r.getKey9(i));

           }
           catch (Exception ac)
           { sMessage = ac.ToString(); }

       }
    
       //getArrayFromLibrary
       internal int[] getArrayFromLibrary(string sImageName)
       {           
           // Scans the list from its start and compares names with string.Equals, which is exact
           // and case-sensitive. It returns the attributes of the first name that matches, or null
           // when no name matches or the scan throws. The cursor is left on the match, which is
           // why every call resets first.
           try
           {
               this.imageSignatureList.Reset();

               while (this.imageSignatureList.EndOfList() == false)
               {
                   string imageName = this.imageSignatureList.CurrentItem().getImageName();

                   bool eq = sImageName.Equals(imageName);
                   if (eq == true)
                   {
                       return this.imageSignatureList.CurrentItem().getSignatureAttributes();
                   }

                   this.imageSignatureList.Advance();
               }

               return null;
           }
           catch (Exception ae)
           {
               sMessage = "getArrayFromLibrary " + ae.ToString();
               return null;
           }
       }
    }

    //-------------------------------------------------------

    /// <summary>
    /// Matching2_DotProductLayer
    /// </summary>
    internal class Matching2_DotProductLayer : Matching2_DotProductLayerLow
    {
        // Matching2_DotProductLayer
        // dot_Product
        internal Results_1N dot_Product()
        {
            // These fields are set only by a successful setData, so without one the method returns
            // null at once.
            if (this.matching1_R80 == null) { return null; }
            if (this.unknownSignature == null) { return null; }
            if (this.imageSignatureList == null) { return null; }

            try
            {

                int nLibrary = this.imageSignatureList.getM();

                int nMax = this.matching1_R80.getNumberOfMatches();

                // A new result set on each call keeps results from an earlier run from being mixed
                // in.
                matching2_R80 = new Results_1N();

                int[] uvector = this.unknownSignature.getSignatureAttributes();
                // Element 0 of both vectors is zeroed before the comparison, so it adds nothing to
                // the classifier's measures.
                uvector[0] = 0;

                // The log is cleared here, and each entry below adds one line to it.
                sMessage = "";

                for (int i = 0; i < nMax; i++)
                {
                    // int.Parse throws on a score that is not a whole number; the catch below then
                    // drops all results and returns null.
                    int score = int.Parse(this.matching1_R80.getScore(i));
                    if (score >= this.passingscore)
                    {
                        this.addResults(i, this.matching1_R80);
                        sMessage += i + "\t" + "high score!" + "\n";
                    }
                    else
                    {
                        string scoreimageName = this.matching1_R80.getImageName(i);

                        // An entry whose image name is not in the signature list is dropped
                        // without a log line.
                        int[] svector = getArrayFromLibrary(scoreimageName);
                        if (svector != null)
                        {
                            svector[0] = 0;
                            // After the pair is set, sixteen attributes are read in four groups of
                            // four, each group being a dot product followed by Linf, L1 and L2
                            // distances.
                            this.matching2Classifier.setData(uvector, svector);

                            int dp = this.matching2Classifier.getAttribute(0);
                            int li = this.matching2Classifier.getAttribute(1);
                            int L1 = this.matching2Classifier.getAttribute(2);
                            int L2 = this.matching2Classifier.getAttribute(3);

                            int dp1 = this.matching2Classifier.getAttribute(4);
                            int li1 = this.matching2Classifier.getAttribute(5);
                            int L11 = this.matching2Classifier.getAttribute(6);
                            int L21 = this.matching2Classifier.getAttribute(7);

                            int dp2 = this.matching2Classifier.getAttribute(8);
                            int li2 = this.matching2Classifier.getAttribute(9);
                            int L12 = this.matching2Classifier.getAttribute(10);
                            int L22 = this.matching2Classifier.getAttribute(11);

                            int dp3 = this.matching2Classifier.getAttribute(12);
                            int li3 = this.matching2Classifier.getAttribute(13);
                            int L13 = this.matching2Classifier.getAttribute(14);
                            int L23 = this.matching2Classifier.getAttribute(15);


                            // Each dot product must reach at least its threshold, while each
                            // distance must not go above the threshold with the same suffix.
                            bool dp_bool = dp >= matching2Classifier.threshold_DotProduct_ab;
                            bool li_bool = li <= matching2Classifier.threshold_LinfDistance_ab;
                            bool L1_bool = L1 <= matching2Classifier.threshold_L1Distance_ab;
                            bool L2_bool = L2 <= matching2Classifier.threshold_L2Distance_ab;

                            bool dp1_bool = dp1 >= matching2Classifier.threshold_DotProduct_aabb;
                            bool li1_bool = li1 <= matching2Classifier.threshold_LinfDistance_aabb;
                            bool L11_bool = L11 <= matching2Classifier.threshold_L1Distance_aabb;
                            bool L21_bool = L21 <= matching2Classifier.threshold_L2Distance_aabb;

                            bool dp2_bool = dp2 >= matching2Classifier.threshold_DotProduct_aaabbb;
                            bool li2_bool = li2 <= matching2Classifier.threshold_LinfDistance_aaabbb;
                            bool L12_bool = L12 <= matching2Classifier.threshold_L1Distance_aaabbb;
                            bool L22_bool = L22 <= matching2Classifier.threshold_L2Distance_aaabbb;

                            bool dp3_bool = dp3 >= matching2Classifier.threshold_DotProduct_a4b4;
                            bool li3_bool = li3 <= matching2Classifier.threshold_LinfDistance_a4b4;
                            bool L13_bool = L13 <= matching2Classifier.threshold_L1Distance_a4b4;
                            bool L23_bool = L23 <= matching2Classifier.threshold_L2Distance_a4b4;


                            // Every passed test counts as +1 and every failed test as -1.
                            int dp_i = (dp_bool == true) ? 1 : -1;
                            int li_i = (li_bool == true) ? 1 : -1;
                            int L1_i = (L1_bool == true) ? 1 : -1;
                            int L2_i = (L2_bool == true) ? 1 : -1;

                            int dp1_i = (dp1_bool == true) ? 1 : -1;
                            int li1_i = (li1_bool == true) ? 1 : -1;
                            int L11_i = (L11_bool == true) ? 1 : -1;
                            int L21_i = (L21_bool == true) ? 1 : -1;

                            int dp2_i = (dp2_bool == true) ? 1 : -1;
                            int li2_i = (li2_bool == true) ? 1 : -1;
                            int L12_i = (L12_bool == true) ? 1 : -1;
                            int L22_i = (L22_bool == true) ? 1 : -1;

                            int dp3_i = (dp3_bool == true) ? 1 : -1;
                            int li3_i = (li3_bool == true) ? 1 : -1;
                            int L13_i = (L13_bool == true) ? 1 : -1;
                            int L23_i = (L23_bool == true) ? 1 : -1;

                            // With p passed tests the sum is 2p - 16, so it ranges from -16 to 16
                            // in steps of 2.
                            int dllp = dp_i + li_i + L1_i + L2_i + dp1_i + li1_i + L11_i + L21_i + dp2_i + li2_i + L12_i + L22_i + dp3_i + li3_i + L13_i + L23_i;
                            // The vote total is logged whether or not the entry is kept.
                            sMessage += dllp + "\n";

                            // A sum of at least 12 needs at least 14 passes: 14 passes and 2
                            // failures give 12 and the entry is kept, while 13 passes give 10 and
                            // it is dropped.
                            bool dllp_bool = dllp >= 12;
                            if (dllp_bool == true)
                            {
                                addResults(i, this.matching1_R80);
                            }
                        }
                    }
                }

                // The cursor is put back at the start so any later walk of the list begins at the
                // first item.
                this.imageSignatureList.Reset();

                // Kept entries appear in the same order as in the first-pass results.
                return this.matching2_R80;

            }
            catch (Exception local_Matching2_DotProductLayer)
            {
                // Any exception throws away the partial results, and only the exception text is
                // left in sMessage.
                sMessage = local_Matching2_DotProductLayer.ToString();
                return null;
            }
        }
    }
}
