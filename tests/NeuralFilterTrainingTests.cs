/*
 * Tests training of the neural-filter tables. train reads a template file and a match file, fills
 * the tables returned by getAbmtga and getAbmtga1, and saves p1 to p4 in the data folder, which a
 * new instance on that folder reloads. The tests also cover folder training, retrain, reverse
 * training, parameter training, deletion and setting limits.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet80.DataStructureNF;
using Peldador.TransApplet80.MatchingEngineTraining80;
using Xunit;

public class NeuralFilterTrainingTests
{
    /// <summary>
    /// These are two pairs, a_1/a_2 and b_1/b_2, each close inside itself.
    /// </summary>
    static readonly object[][] sigs = {
        new object[] { "a_1", 10, 20, 30 }, new object[] { "a_2", 12, 18, 33 },
        new object[] { "b_1", 50, 60, 70 }, new object[] { "b_2", 52, 55, 80 } };

    /// <summary>
    /// Reads the Y data of a gap's max or min cell, which must be a basic cell.
    /// </summary>
    static int[] y(DataStructureNF t, int gap, bool max)
    {
        return ((DataStructureNFBasicCell)(max ? t.getGap(gap).getMax() : t.getGap(gap).getMin())).getDataY();
    }

    [Fact]
    public void TrainFillsSavesAndReloadsTheTables()
    {
        string folder = NF.dataFolder();
        string t = NF.templates(folder, "t.txt", sigs);
        string m = NF.matches(folder, "m.txt", "a_1\ta_2", "b_1\tb_2");
        I_MatchingEnginerTraining nf = new MatchingEngineTraining80(new RichTextBox(), folder);
        Assert.True(nf.train(t, m));
        Assert.True(nf.isTrained());
        Assert.Equal(0, nf.check());
        DataStructureNF a = nf.getAbmtga();
        // The table has one gap per attribute, so 3 here, and each X axis has 50 points.
        Assert.Equal(3, a.getN());
        Assert.Equal(50, ((DataStructureNFBasicCell)a.getGap(0).getMax()).getDataX().Length);
        // Attribute 0 ranges over all templates, from a_1's 10 to b_2's 52.
        Assert.Equal(new[] { 10, 52 }, new[] { a.getXMin(0), a.getXMax(0) });
        // a_1's attribute 0 is 10 and a_2's is 12, a difference of 2. b_1's attribute 1 is 60 and
        // b_2's is 55, a difference of -5.
        Assert.True(NF.inGap(a, 0, 10, 2));
        Assert.True(NF.inGap(a, 1, 60, -5));
        // The second table's check uses a_2's 33 and the drop of 3 to a_1's 30.
        Assert.True(NF.inGap(nf.getAbmtga1(), 2, 33, -3));
        // No trained pair has a difference of 30 from 10.
        Assert.False(NF.inGap(a, 0, 10, 30));
        foreach (string p in new[] { "p1.txt", "p2.txt", "p3.txt", "p4.txt" }) Assert.True(File.Exists(folder + p));

        MatchingEngineTraining80 again = new MatchingEngineTraining80(new RichTextBox(), folder);
        // A new instance on the same folder reloads equal tables from the saved files.
        Assert.Equal(y(a, 1, false), y(again.getAbmtga(), 1, false));
        Assert.Equal(y(nf.getAbmtga1(), 2, true), y(again.getAbmtga1(), 2, true));
        Assert.Equal(a.getXMax(2), again.getAbmtga().getXMax(2));
    }

    [Fact]
    public void FolderTrainingRetrainAndReverseTrain()
    {
        string folder = NF.dataFolder();
        string pairs = TestUtil.newFolder();
        NF.templates(pairs, "t1.txt", sigs);
        NF.matches(pairs, "match1.txt", "a_1\ta_2");
        MatchingEngineTraining80 nf = new MatchingEngineTraining80(new RichTextBox(), folder);
        // MultipleTrain reads t/match file pairs from the folder, and a later call also learns the
        // newly added pair.
        Assert.True(nf.MultipleTrain(pairs));
        Assert.True(NF.inGap(nf.getAbmtga(), 0, 10, 2));
        NF.templates(pairs, "t2.txt", sigs);
        NF.matches(pairs, "match2.txt", "b_1\tb_2");
        Assert.True(nf.MultipleTrain(pairs));
        Assert.True(NF.inGap(nf.getAbmtga(), 1, 60, -5));
        // A folder without pairs is rejected.
        Assert.False(nf.MultipleTrain(TestUtil.newFolder()));
        // A second folder is scaled on its own range, not on the earlier folder's.
        string higher = TestUtil.newFolder();
        NF.templates(higher, "t1.txt", new object[] { "c_1", 100, 110, 120 }, new object[] { "c_2", 102, 112, 125 });
        NF.matches(higher, "match1.txt", "c_1\tc_2");
        Assert.True(nf.MultipleTrain(higher));
        // The range comes only from c_1's 100 and c_2's 125.
        Assert.Equal(new[] { 100, 125 }, new[] { nf.getAbmtga().getXMin(0), nf.getAbmtga().getXMax(0) });

        string t = NF.templates(folder, "t.txt", sigs.Concat(new[] { new object[] { "a_3", 10, 28, 31 }, new object[] { "a_4", 11, 10, 30 } }).ToArray());
        Assert.True(nf.train(t, NF.matches(folder, "m.txt", "a_1\ta_2")));
        // Before retraining, a_3's rise of 8 on attribute 1 (20 to 28) is not learned.
        Assert.False(NF.inGap(nf.getAbmtga(), 1, 20, 8));
        Assert.True(nf.retrain(t, NF.matches(folder, "m2.txt", "a_1\ta_3")));
        Assert.True(NF.inGap(nf.getAbmtga(), 1, 20, 8));
        Assert.True(NF.inGap(nf.getAbmtga(), 0, 10, 1));
        // a_4's attribute 0 differs from a_1's by 11 - 10 = 1. Reverse training on that pair takes
        // out the difference of 1 that was inside before, and the difference of 8 on attribute 1
        // stays.
        Assert.True(nf.reverseTrain(t, NF.matches(folder, "m3.txt", "a_1\ta_4")));
        Assert.False(NF.inGap(nf.getAbmtga(), 0, 10, 1));
        Assert.True(NF.inGap(nf.getAbmtga(), 1, 20, 8));
    }

    [Fact]
    public void ParameterTrainAndDeleteTrainAndSave()
    {
        string folder = NF.dataFolder();
        MatchingEngineTraining80 nf = new MatchingEngineTraining80(new RichTextBox(), folder);
        Assert.True(nf.train(NF.templates(folder, "t.txt", sigs), NF.matches(folder, "m.txt", "a_1\ta_2", "b_1\tb_2")));
        // After deleting and saving, a reloaded instance has all-zero Y values for the three gaps,
        // while the X axis is unchanged.
        Assert.True(nf.DeleteTrainAndSave());
        MatchingEngineTraining80 deleted = new MatchingEngineTraining80(new RichTextBox(), folder);
        Assert.All(Enumerable.Range(0, 3), i => Assert.Equal(0, y(deleted.getAbmtga(), i, true).Sum(v => v * v) + y(deleted.getAbmtga(), i, false).Sum(v => v * v)));
        Assert.Equal(((DataStructureNFBasicCell)nf.getAbmtga().getGap(0).getMax()).getDataX(), ((DataStructureNFBasicCell)deleted.getAbmtga().getGap(0).getMax()).getDataX());

        int[][] rows = { new[] { 1, 2, 3, 4 } };
        Assert.True(nf.setParameterData1(rows));
        Assert.True(nf.setParameterData2(rows));
        // Null parameter data is rejected.
        Assert.False(nf.setParameterData1(null));
        Assert.True(nf.setParameterM(2));
        Assert.True(nf.setParameterN(1));
        Assert.True(nf.parameterTrain(10, 1));
        Assert.Equal(2, nf.getAbmtga().getN());
        Assert.Equal(1, nf.getAbmtga().getSize());
        // parameterTrain(10, 1) with M = 2 and N = 1 gives 2 gaps, size 1 and 10 Y values.
        Assert.Equal(10, ((DataStructureNFBasicCell)nf.getAbmtga1().getGap(1).getMin()).getDataY().Length);
    }

    [Fact]
    public void SettingsClampAndReport()
    {
        RichTextBox box = new RichTextBox();
        MatchingEngineTraining80 nf = new MatchingEngineTraining80(box, NF.dataFolder());
        // Out-of-range settings end at 5 for the filter, 0 for the mode, 2 for the size and 100
        // for the scale.
        nf.setNeuralFilter(9);
        Assert.Equal(5, nf.getNeuralFilter());
        Assert.Equal(200, nf.getNeurons(1));
        Assert.Equal(50, nf.getNeurons(-1));
        nf.setNeuralFilterMode(3);
        Assert.Equal(0, nf.getNeuralFilterMode());
        nf.setNeuralFilterMode(1);
        Assert.Contains("NeuralFilter Mode: Used", box.Text);
        nf.setNeuralFilterSize(7);
        Assert.Equal(2, nf.getNeuralFilterSize());
        nf.setNeuralFilterScale(150);
        Assert.Equal(100, nf.getNeuralFilterScale());
        // A newly made instance reports trained, yet setIsTrained(false) returns false.
        Assert.True(nf.isTrained());
        Assert.False(nf.setIsTrained(false));
    }

    [Fact]
    public void TrainingFailsOnMissingFilesAndUnknownIds()
    {
        string folder = NF.dataFolder();
        RichTextBox box = new RichTextBox();
        MatchingEngineTraining80 nf = new MatchingEngineTraining80(box, folder);
        string t = NF.templates(folder, "t.txt", sigs);
        // A missing template file fails training, logs the reason and clears the trained flag.
        Assert.False(nf.train(folder + "missing.txt", NF.matches(folder, "m.txt", "a_1\ta_2")));
        Assert.Contains("Template file fails", box.Text);
        Assert.False(nf.isTrained());
        Assert.False(nf.train(t, folder + "missing.txt"));
        // A match file naming an ID that is not in the templates fails, and none of these failed
        // runs saves p2.txt.
        Assert.False(nf.train(t, NF.matches(folder, "bad.txt", "a_1\tz_9")));
        Assert.Contains("Unknown ID z_9", box.Text);
        Assert.False(File.Exists(folder + "p2.txt"));
    }
}
