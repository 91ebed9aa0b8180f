/*
 * Holds the state that a training run shares: one Step0_DataPacket built from the layer and its
 * message window, three step objects that each receive that packet, and the pair and signature
 * file readers attached to it. The two fifty-entry name tables pair each t file with the match
 * file at the same index. getMatchFileN walks those tables to find how many consecutive pairs a
 * folder holds.
 */
using Peldador.TransApplet80.MatchingEngineTraining80;
using Peldador.TransApplet80.MatchingFile;
using Peldador.TransApplet80.SignatureFile;
using Peldador.TransApplet80.Helper80;
using System.IO;

namespace Peldador.TransApplet80.MatchingEngineTraining80.TrainingObject
{
    class MatchingEngineTrainingObjectData
    {
        internal Step0_DataPacket data;
        internal Step1_Data step1;
        internal Step2_Pairs step2;
        internal Step3_Train step3;
        internal int matchFileN = 0; 
        
        

        internal string MatchFoldername = "";  


            

        /// <summary>
        /// Index i here pairs with index i of MatchList; both tables must keep the same length,
        /// since the scan reads MatchList with TList's index.
        /// </summary>
        internal string[] TList = 
            {"t1.txt", "t2.txt", "t3.txt", "t4.txt", "t5.txt", "t6.txt", "t7.txt", "t8.txt", "t9.txt", "t10.txt", 
            "t11.txt", "t12.txt", "t13.txt", "t14.txt", "t15.txt", "t16.txt", "t17.txt", "t18.txt", "t19.txt", "t20.txt",
            "t21.txt", "t22.txt", "t23.txt", "t24.txt", "t25.txt", "t26.txt", "t27.txt", "t28.txt", "t29.txt", "t30.txt",
            "t31.txt", "t32.txt", "t33.txt", "t34.txt", "t35.txt", "t36.txt", "t37.txt", "t38.txt", "t39.txt", "t40.txt",
            "t41.txt", "t42.txt", "t43.txt", "t44.txt", "t45.txt", "t46.txt", "t47.txt", "t48.txt", "t49.txt", "t50.txt"};
        internal string[] MatchList = 
            {"match1.txt", "match2.txt", "match3.txt", "match4.txt", "match5.txt", "match6.txt", "match7.txt", "match8.txt", "match9.txt", "match10.txt", 
            "match11.txt", "match12.txt", "match13.txt", "match14.txt", "match15.txt", "match16.txt", "match17.txt", "match18.txt", "match19.txt", "match20.txt",
            "match21.txt", "match22.txt", "match23.txt", "match24.txt", "match25.txt", "match26.txt", "match27.txt", "match28.txt", "match29.txt", "match30.txt",
            "match31.txt", "match32.txt", "match33.txt", "match34.txt", "match35.txt", "match36.txt", "match37.txt", "match38.txt", "match39.txt", "match40.txt",
            "match41.txt", "match42.txt", "match43.txt", "match44.txt", "match45.txt", "match46.txt", "match47.txt", "match48.txt", "match49.txt", "match50.txt"};
            

        


        public MatchingEngineTrainingObjectData(MatchingEngineTraingLayer p1)
        {
            // The packet is built first because each step object below takes it in its
            // constructor.
            this.data = new TrainingObject.Step0_DataPacket(p1.a.msg, p1);

            this.step1 = new Step1_Data(this.data);
            this.step2 = new Step2_Pairs(this.data);
            this.step3 = new Step3_Train(this.data);

            // Both readers are attached to the packet after the steps are made and write to the
            // message window's display3.
            this.data.readPairs = new MatchingFile.MatchingFile(p1.a.msg.display3);
            this.data.readSignatures = new SignatureFile.SignatureFile(p1.a.msg.display3);
           
        }

        /// <summary>
        /// Returns the highest index of an unbroken run of pairs starting at t1.txt/match1.txt.
        /// Example: t1 to t3 and match1 to match3 present, t4 missing, gives 2; a first pair alone
        /// gives 0. Both an absent folder and a first pair missing give -1.
        /// </summary>
        internal int getMatchFileN(string MatchFoldername1)
        {
            // Reset on each call, so an earlier folder's count never survives a failed or short
            // scan.
            this.matchFileN = -1;


            if (!Directory.Exists(MatchFoldername1))
            {
                data.msg.appendText(MatchFoldername1 + " does not exist!\n");
                return this.matchFileN;
            }


            for (int iCode = 0; iCode < TList.Length; iCode++)
            {
                // Names are joined by plain concatenation, so the folder string must end in a path
                // separator; without it a folder named data gives datat1.txt.
                string trainingFile1 = MatchFoldername1 + TList[iCode];
                string matchFile1 = MatchFoldername1 + MatchList[iCode];
                bool flag1, flag2;
                flag1 = File.Exists(trainingFile1);
                flag2 = File.Exists(matchFile1);

                // With canPrint set, each probed pair and both of its existence results are logged
                // before the decision.
                if (data.canPrint)
                    data.msg.appendText(trainingFile1 + ", " + matchFile1 + " " + flag1 + " " + flag2 + "\n");

                // The first index missing either file ends the scan, so a gap hides all later
                // pairs; with all fifty pairs present the result is 49, one less than the pair
                // count.
                if (flag1 && flag2)
                {
                    this.matchFileN = iCode;
                }
                else
                {
                    return this.matchFileN;
                }
            }

            return this.matchFileN;
        }
        


    }
}
