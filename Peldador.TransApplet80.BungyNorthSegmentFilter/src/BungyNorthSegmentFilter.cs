/*
 * Slides trained binary templates across a processed image and scores each window position by
 * weighted counts of agreeing and disagreeing pixels. The public BungyNorthSegmentFilter forwards
 * every call to one BungyNorthSegmentFilterLayer. That layer owns one trainer, one image setter
 * and one matcher, and after most calls it copies the component's message into its own message.
 * Training (train or cutPattern) and setImage must run before matching, because match11 and
 * match11_List pass the matcher the current training array, image pattern and gray arrays through
 * setData on each call. Matching either counts accepted windows per template or collects XYScore
 * hits, at most MAXCOUNT per template, while PixelArrayFromFile builds PixelDataStructure objects
 * from files or from arrays in memory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Peldador.TransApplet80.DalteviaDirectMatching;
using System.Drawing;

namespace Peldador.TransApplet80.BungyNorthSegmentFilter
{
    /// <summary>
    /// Base holder that creates the three components once per layer; the same instances live as
    /// long as the layer, so training results and the last image persist between calls.
    /// </summary>
    class BungyNorthSegmentFilterLayerData
    {
        internal BungyNorthSegmentFilterTrain bungyNorthSegmentFilterTrain;
        internal BungyNorthSegmentFilterSetImage bungyNorthSegmentFilterSetImage;
        internal BungyNorthSegmentFilterMatch bungyNorthSegmentFilterMatch;
        /// <summary>
        /// Status text copied from whichever component ran last; the facade's getMessage returns
        /// it.
        /// </summary>
        internal String message = "";
        public BungyNorthSegmentFilterLayerData()
        {
            bungyNorthSegmentFilterTrain = new BungyNorthSegmentFilterTrain();
            bungyNorthSegmentFilterSetImage = new BungyNorthSegmentFilterSetImage();
            bungyNorthSegmentFilterMatch = new BungyNorthSegmentFilterMatch();
        }
    }

    class BungyNorthSegmentFilterLayerLow : BungyNorthSegmentFilterLayerData
    {
        public BungyNorthSegmentFilterLayerLow()
        {
        }
    }

    class BungyNorthSegmentFilterLayer : BungyNorthSegmentFilterLayerLow
    {
        /// <summary>
        /// Holds the list returned by the latest match11_List call; it is the matcher's own list
        /// object and is replaced, not appended to, on the next call.
        /// </summary>
        public List<XYScore> resultsList;
        /// <summary>
        /// Loads templates from the given files into the trainer's trainDataStructure, which
        /// match11 and match11_List read later; returns the trainer's success flag.
        /// </summary>
        public bool train(string[] inputFiles)
        {
            bool check = bungyNorthSegmentFilterTrain.getSampleArrayFromFile(inputFiles);
            message = bungyNorthSegmentFilterTrain.message;
            return check;
        }

        public bool printTrainPattern(int i)
        {
            bool check = bungyNorthSegmentFilterTrain.printTrainPattern(i);
            message = bungyNorthSegmentFilterTrain.message;
            return check;
        }

        public bool printTrainDataStructure(int i)
        {
            bool check = bungyNorthSegmentFilterTrain.printTrainDataStructure(i);
            message = bungyNorthSegmentFilterTrain.message;
            return check;
        }

        /// <summary>
        /// Same as train, but passes the rectangle x1, y1, w1, h1 on to the trainer's file reader.
        /// </summary>
        public bool cutPattern(string[] inputFiles, int x1, int y1, int w1, int h1)
        {
            bool check = bungyNorthSegmentFilterTrain.getSampleArrayFromFile(inputFiles, x1, y1, w1, h1);
            message = bungyNorthSegmentFilterTrain.message;
            return check;
        }

        /// <summary>
        /// After loading, the matcher's xArray and yArray are pointed at the setter's gray arrays;
        /// this happens whether or not the load succeeded.
        /// </summary>
        public bool setImage(string fileName)
        {
            bool check = bungyNorthSegmentFilterSetImage.setImage(fileName);
            message = bungyNorthSegmentFilterSetImage.message;
            bungyNorthSegmentFilterMatch.xArray = bungyNorthSegmentFilterSetImage.xGrayArray;
            bungyNorthSegmentFilterMatch.yArray = bungyNorthSegmentFilterSetImage.yGrayArray;
            return check;
        }
        public bool setImage(Bitmap imageName)
        {
            bool check = bungyNorthSegmentFilterSetImage.setImage(imageName);
            message = bungyNorthSegmentFilterSetImage.message;
            bungyNorthSegmentFilterMatch.xArray = bungyNorthSegmentFilterSetImage.xGrayArray;
            bungyNorthSegmentFilterMatch.yArray = bungyNorthSegmentFilterSetImage.yGrayArray;
            return check;
        }
        /// <summary>
        /// Returns the setter's processed image directly and leaves message unchanged.
        /// </summary>
        public Bitmap getProcessedImage()
        {
            return bungyNorthSegmentFilterSetImage.getProcessedImage();
        }
        public bool printImagePixelArrayBinary()
        {
            bool check = bungyNorthSegmentFilterSetImage.printImagePixelArray_ConvertToBinary();
            message = bungyNorthSegmentFilterSetImage.message;
            return check;
        }

        /// <summary>
        /// The print helpers return the setter's success flag and copy its message, which is where
        /// the printed text ends up.
        /// </summary>
        public bool printUnknownPattern()
        {
            bool check = bungyNorthSegmentFilterSetImage.printUnknownPattern();
            message = bungyNorthSegmentFilterSetImage.message;
            return check;
        }

        public bool printDataStructure()
        {
            bool check = bungyNorthSegmentFilterSetImage.printDataStructure();
            message = bungyNorthSegmentFilterSetImage.message;
            return check;
        }

        /// <summary>
        /// setData runs on every match, so the matcher always sees the current training array and
        /// the latest image; with no training the sample array is null and the count is -1 after
        /// "Please train!".
        /// </summary>
        public int match11()
        {
            bungyNorthSegmentFilterMatch.setData(bungyNorthSegmentFilterSetImage.imagePattern,
                bungyNorthSegmentFilterTrain.trainDataStructure, bungyNorthSegmentFilterSetImage.theBinaryArray,
                bungyNorthSegmentFilterSetImage.xGrayArray, bungyNorthSegmentFilterSetImage.yGrayArray,
                bungyNorthSegmentFilterSetImage.W,
                bungyNorthSegmentFilterSetImage.H, bungyNorthSegmentFilterSetImage.theSum);
            // Count of accepted windows for the first template that reaches its NumberOfbadSpots
            // target, 0 if none does, -1 on missing data or an exception.
            int count = bungyNorthSegmentFilterMatch.match11_returnCount();
            message = bungyNorthSegmentFilterMatch.message;
            return count;
        }

        public List<XYScore> match11_List()
        {
            bungyNorthSegmentFilterMatch.setData(bungyNorthSegmentFilterSetImage.imagePattern,
                bungyNorthSegmentFilterTrain.trainDataStructure, bungyNorthSegmentFilterSetImage.theBinaryArray,
                bungyNorthSegmentFilterSetImage.xGrayArray, bungyNorthSegmentFilterSetImage.yGrayArray,
                bungyNorthSegmentFilterSetImage.W,
                bungyNorthSegmentFilterSetImage.H, bungyNorthSegmentFilterSetImage.theSum);
            message = "";
            resultsList = null;
            // Null when there is no training data or an exception occurred; otherwise the merged
            // hits of all templates.
            resultsList = bungyNorthSegmentFilterMatch.match11_x_y_w_h_Percent_MultipleSample();
            message = bungyNorthSegmentFilterMatch.message;
            return resultsList;
        }

        /// <summary>
        /// Turns window corners into scan margins: left and top margins are x1 and y1, right and
        /// bottom margins are the distances from x2 and y2 to the window edges, e.g. Window_W 640
        /// and x2 600 give x2_cut 40. Both axes share one step, the smaller increment, so 4 and 3
        /// give 3. These settings stay on the matcher and also apply to later match11 and
        /// parameterless match11_List calls.
        /// </summary>
        public List<XYScore> match11_List(int x1, int y1, int x2, int y2, int x_increment, int y_increment, int Window_W, int Window_H)
        {
            bungyNorthSegmentFilterMatch.x1_cut = x1;
            bungyNorthSegmentFilterMatch.x2_cut = Window_W - x2;
            bungyNorthSegmentFilterMatch.y1_cut = y1;
            bungyNorthSegmentFilterMatch.y2_cut = Window_H - y2;
            bungyNorthSegmentFilterMatch.increment = Math.Min(x_increment, y_increment);
            return match11_List();
        }



        public Bitmap getSegment()
        {
            return bungyNorthSegmentFilterMatch.getSegment();
        }

        public int[] getArray()
        {
            return bungyNorthSegmentFilterMatch.getArray();
        }

        public int getX()
        {
            return bungyNorthSegmentFilterMatch.getX();
        }

        public int getY()
        {
            return bungyNorthSegmentFilterMatch.getY();
        }

        public int getW()
        {
            return bungyNorthSegmentFilterMatch.getW();
        }

        public int getH()
        {
            return bungyNorthSegmentFilterMatch.getH();
        }

    }

    /// <summary>
    /// Scanning core for both match modes: holds margins, step, rejection percentage, the data set
    /// by setData, and scratch blocks reused across windows.
    /// </summary>
    class BungyNorthSegmentFilterMatchLow
    {
        /// <summary>
        /// When true, per-window diagnostics are appended to message as a text grid; bool fields
        /// start as false.
        /// </summary>
        internal bool canPrint;
        /// <summary>
        /// Margins in pixels trimmed from the left, right, top and bottom of the unknown image
        /// before scanning.
        /// </summary>
        internal int x1_cut;
        internal int x2_cut;
        internal int y1_cut;
        internal int y2_cut;
        internal PixelDataStructure unknownDataStructure;
        internal PixelDataStructure[] sampleDataStructure;
        internal int[] aImgOriginal;
        internal int[] xArray;
        internal int[] yArray;
        internal int W;
        internal int H;
        internal int sum;
        internal int[] currentBlock;
        internal int[] sampleBlock1;
        internal int[] sampleBlock0;
        internal ObtaVik obtaVik;
        /// <summary>
        /// Percentage of the template area above which a window's sum rejects it; with 85 and a
        /// 20x10 template the limit is 170.
        /// </summary>
        internal int ignorePercent = 85;
        int XStartThreshold = 20;
        /// <summary>
        /// Public hit list; match11_x_y_w_h_Percent replaces it with a new list on each scan that
        /// gets past its null checks.
        /// </summary>
        public List<XYScore> xyscoreList = new List<XYScore>();
        XYScore xyScore = new XYScore();
        /// <summary>
        /// Step in pixels between tried origins, used on both axes.
        /// </summary>
        public int increment = 2;
        internal String message = "";
        public BungyNorthSegmentFilterMatchLow()
        {
            message = "";
            obtaVik = new ObtaVik();
        }

        /// <summary>
        /// Slides one template over unknown and returns the windows scoring at least ten times
        /// sample.threshold, each tagged with ID_Sample so hits from several templates can be
        /// merged. If any input or its data is null, it returns the current xyscoreList without
        /// scanning.
        /// </summary>
        public List<XYScore> match11_x_y_w_h_Percent(PixelDataStructure sample, PixelDataStructure unknown, int ID_Sample)
        {
            if (unknown == null)
            {
                return xyscoreList;
            }

            if (unknown.data == null)
            {
                return xyscoreList;
            }
            if (sample == null)
            {
                return xyscoreList;
            }
            if (sample.data == null)
            {
                return xyscoreList;
            }

            currentBlock = null;
            sampleBlock1 = null;
            sampleBlock0 = null;
            // Both sample blocks are computed once per template and reused for every window.
            sampleBlock1 = obtaVik.getSampleBlockOne(sample);
            sampleBlock0 = obtaVik.getSampleBlockZero(sample);

            if (canPrint)
            {
                appendLine(unknown.H + " " + sample.H);
                appendLine(unknown.W + " " + sample.W);
            }

            // A new list per scan, so a caller holding the previous list keeps its own object.
            xyscoreList = null;
            xyscoreList = new List<XYScore>();

            int count = 0;
            int position = 0;
            int i;
            int j;


            // Both bounds are exclusive, so the last tried origin stays strictly below unknown.H -
            // sample.H - y2_cut. Rows and columns step by the same increment. If the template
            // plus margins does not fit, the loop body never runs and the result list stays empty.
            for (j = y1_cut; j < (unknown.H - sample.H - y2_cut); j += increment)
            {
                for (i = x1_cut; i < (unknown.W - sample.W - x2_cut); i += increment)
                {
                    // currentBlock is the template-sized window at origin (i, j) taken via
                    // obtaVik, and sumBlock is its sum.
                    currentBlock = obtaVik.getCurrentBlock(sample, i, j, unknown);
                    int sumBlock = obtaVik.getSum(currentBlock);
                    // Windows whose sum exceeds twice the template's S are skipped before scoring,
                    // and skipped windows do not advance position.
                    if (sumBlock > sample.S * 2)
                    {
                        if (canPrint)
                        {
                            appendText("0");
                        }
                        continue;
                    }
                    // Second filter: the sum may not exceed ignorePercent of the template area,
                    // e.g. 30x20 at 85 percent gives 510.
                    int badSpot = (sample.W * sample.H * ignorePercent) / 100;
                    if (sumBlock > badSpot)
                    {
                        if (canPrint)
                        {
                            appendText("0");
                        }
                        continue;
                    }

                    // one_one and one_zero are obtaVik.match11 results of the window against the
                    // two sample blocks; zero_one and zero_zero are what remains of each block's
                    // length, clamped to 0 so a result longer than the block cannot make them
                    // negative.
                    int one_one = obtaVik.match11(sampleBlock1, currentBlock);
                    int one_zero = obtaVik.match11(sampleBlock0, currentBlock);
                    int zero_one = sampleBlock1.Length - one_one;
                    if (zero_one < 0)
                    {
                        zero_one = 0;
                    }
                    int zero_zero = sampleBlock0.Length - one_zero;
                    if (zero_zero < 0)
                    {
                        zero_zero = 0;
                    }

                    // Weighted sum in which the one_one and zero_zero terms add and the other two
                    // subtract, cast to int with truncation toward zero.
                    int result = (int)(sample.weight_sample1_current1 * one_one
                        - sample.weight_sample0_current1 * one_zero
                        - sample.weight_sample1_current0 * zero_one
                        + sample.weight_sample0_current0 * zero_zero);
                    // Scaled to parts per thousand of S: S 50 and result 45 give 900. A zero S
                    // throws here, and the public wrappers catch it.
                    int score1 = (result * 1000) / sample.S;


                    // Acceptance compares against threshold times 10 because the score is per
                    // mille; threshold 81 accepts 810 and up, so 900 passes.
                    if (score1 >= sample.threshold * 10)
                    {
                        xyScore = new XYScore();
                        xyScore.x = i;
                        xyScore.y = j;
                        xyScore.score = score1;
                        // Width and height are the template size, so each hit describes the
                        // rectangle (x, y, w, h) in the unknown image.
                        xyScore.w = sample.W;
                        xyScore.h = sample.H;
                        xyScore.ID_Sample = ID_Sample;
                        // ID_Position counts only windows that passed both sum filters, in
                        // row-major scan order, not the raster index of the origin.
                        xyScore.ID_Position = position;
                        xyscoreList.Add(xyScore);
                        count++;
                    }

                    // Diagnostics use the unscaled threshold, so they show more windows than are
                    // accepted.
                    if (canPrint)
                    {
                        if (score1 >= sample.threshold)
                        {
                            appendText("(" + one_one + ", " + one_zero + ", " + sumBlock + ")");
                            appendText(" " + score1 + " ");
                        }
                        else
                        {
                            appendText("0");
                        }
                    }
                    if ((canPrint) && (score1 >= sample.threshold))
                    {
                        appendText("(i,j), score = " + i + " " + j + " " + score1 + "\n");
                        appendText("sum1, sum0, block 1's, sample 1's " + one_one + ", " + one_zero + ", " + sumBlock + ", " + sample.S + "\n");
                    }
                    position++;
                }
                if (canPrint)
                {
                    appendLine("");
                }
            }
            // The count line is appended even when canPrint is false, so message always ends with
            // the number of hits.
            appendLine("" + count);

            return xyscoreList;
        }

        /// <summary>
        /// Averages five consecutive xArray entries at even starting indexes and stops at the first
        /// average above XStartThreshold; the step runs before the exit test, so a hit at 4 returns
        /// 6, and 30 is returned when none is found.
        /// </summary>
        int getXStart()
        {
            int sum = 0;
            bool goOn = true;
            int i;

            for (i = 0; (i < 30) && (goOn != false); i += 2)
            {
                sum = (xArray[i] + xArray[i + 1] + xArray[i + 2] + xArray[i + 3] + xArray[i + 4]) / 5;
                if (sum > XStartThreshold)
                {
                    goOn = false;
                }
            }
            return i;
        }

        /// <summary>
        /// Writes a W x H array row by row, index i + j*W, as digits without separators; any
        /// exception text is appended to message instead of being thrown.
        /// </summary>
        public void printArrayBinary(int[] aImg, int W, int H)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("W = " + W + "\nH = " + H + "\n");
                for (int j = 0; j < H; j++)
                {
                    for (int i = 0; i < W; i++)
                    {
                        int value = aImg[i + j * W];
                        stringBuilder.Append("" + value);
                    }
                    stringBuilder.Append("\n");
                }
                stringBuilder.Append("\n");
                appendText(stringBuilder.ToString());
            }
            catch (Exception ee)
            {
                appendText(ee.ToString());
            }
        }// end of printArrayBinary//
        public int getIgnorePercent()
        {
            return ignorePercent;
        }

        public void setIgnorePercent(int x)
        {
            ignorePercent = x;
        }

        public int getX1Cut()
        {
            return x1_cut;
        }

        public void setX1Cut(int x)
        {
            x1_cut = x;
        }

        public int getX2Cut()
        {
            return x2_cut;
        }

        public void setX2Cut(int x)
        {
            x2_cut = x;
        }

        public int getY1Cut()
        {
            return y1_cut;
        }

        public void setY1Cut(int x)
        {
            y1_cut = x;
        }

        public int getY2Cut()
        {
            return y2_cut;
        }

        public void setY2Cut(int x)
        {
            y2_cut = x;
        }

        public int getIncrement()
        {
            return increment;
        }

        public void setIncrement(int x)
        {
            increment = x;
        }

        /// <summary>
        /// message keeps growing until a caller resets it; the match entry points clear it first.
        /// </summary>
        internal void appendLine(String s)
        {
            message = message + s + "\n";
        }

        internal void appendText(String s)
        {
            message += s;
        }

    }

    /// <summary>
    /// Adds setData, the multi-template loops and the entry points the layer calls.
    /// </summary>
    class BungyNorthSegmentFilterMatch : BungyNorthSegmentFilterMatchLow
    {
        /// <summary>
        /// Maximum number of hits kept per template in match11_Multiple.
        /// </summary>
        public int MAXCOUNT = 10;
        /// <summary>
        /// Running total built by match11 across templates; reset only by match11_returnCount and
        /// the single-sample wrapper.
        /// </summary>
        public int secondaryscore;
        /// <summary>
        /// Index of the template that met its target in match11; stays 0 when none does.
        /// </summary>
        public int theFilter;
        List<XYScore> xyscoreListMultiple;
        List<XYScore> xyscoreListTemp;
        public BungyNorthSegmentFilterMatch()
        {
          }

        /// <summary>
        /// Assigns references only, so the matcher sees later changes to these arrays; always
        /// returns true.
        /// </summary>
        public bool setData(PixelDataStructure unknownDataStructure1,
            PixelDataStructure[] sampleDataStructure1, int[] aImgOriginal1,
            int[] xArray1, int[] yArray1, int W1, int H1, int sum1)
        {
            unknownDataStructure = unknownDataStructure1;
            sampleDataStructure = sampleDataStructure1;
            aImgOriginal = aImgOriginal1;
            xArray = xArray1;
            yArray = yArray1;
            W = W1;
            H = H1;
            sum = sum1;
            return true;
        }

        /// <summary>
        /// Resets message and secondaryscore, then counts; any exception becomes -1 with its text
        /// in message.
        /// </summary>
        public int match11_returnCount()
        {
            try
            {
                message = "";
                secondaryscore = 0;
                return match11(sampleDataStructure, unknownDataStructure);
            }
            catch (Exception ee)
            {
                appendText(ee.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Scans only the first template, with ID 0; a null or empty template array throws into the
        /// catch and yields null.
        /// </summary>
        public List<XYScore> match11_x_y_w_h_Percent_SingleSample()
        {
            try
            {
                message = "";
                secondaryscore = 0;
                xyscoreList = null;
                xyscoreList = new List<XYScore>();
                return match11_x_y_w_h_Percent(sampleDataStructure[0], unknownDataStructure,0);
            }
            catch (Exception ee)
            {
                appendText(ee.ToString());
                return null;
            }
        }

        public List<XYScore> match11_x_y_w_h_Percent_MultipleSample()
        {
            try
            {
                message = "";
                xyscoreList = null;
                xyscoreList = new List<XYScore>();
                return match11_Multiple(sampleDataStructure, unknownDataStructure);
            }
            catch (Exception ee)
            {
                appendText(ee.ToString());
                return null;
            }
        }

        /// <summary>
        /// Tries templates in order and stops at the first whose count ct reaches its
        /// NumberOfbadSpots, storing its index in theFilter and returning ct; returns 0 when none
        /// reach it and -1 as soon as one template's check fails.
        /// </summary>
        int match11(PixelDataStructure[] sample, PixelDataStructure unknown)
        {
            if (sample == null)
            {
                appendLine("Please train!");
                return -1;
            }
            theFilter = 0;
            int i;
            for (i = 0; i < sample.Length; i++)
            {
                int ct = match11(sample[i], unknownDataStructure);
                if (ct == -1)
                {
                    return -1;
                }
                appendLine("Filter: " + i + " results = " + ct + " vs " + sample[i].NumberOfbadSpots);
                if (sample[i].NumberOfbadSpots > 0)
                {
                // Integer division, so ct 3 against a target of 5 adds 6; with a target of 0 or
                // less the raw count is added, and the next test always passes, ending the loop.
                secondaryscore += ct*10 / (sample[i].NumberOfbadSpots);
                }
                else
                {
                    secondaryscore += ct;
                }
                if (ct >= sample[i].NumberOfbadSpots)
                {
                    theFilter = i;
                    return ct;
                }
            }
            return 0;
        }

        /// <summary>
        /// For each template, scans the image and keeps up to MAXCOUNT hits after sorting;
        /// templates with no hits add nothing. A null or empty template array returns null after
        /// "Please train!".
        /// </summary>
        public List<XYScore> match11_Multiple(PixelDataStructure[] sample, PixelDataStructure unknown)
        {
            xyscoreListMultiple = null;
            xyscoreListMultiple = new List<XYScore>();
            if (sample == null)
            {
                appendLine("Please train!");
                return null;
            }
            if (sample.Length == 0)
            {
                appendLine("Please train!");
                return null;
            }

            theFilter = 0;
            int i;
            for (i = 0; i < sample.Length; i++)
            {
                xyscoreListTemp = null;
                xyscoreListTemp = match11_x_y_w_h_Percent(sample[i], unknownDataStructure,i);
                if ((xyscoreListTemp != null) && (xyscoreListTemp.Count != 0))
                {
                    appendLine("Filter: " + i + " Number of matches  = " + xyscoreListTemp.Count);
                    // Sort uses XYScore's own comparison, which decides which hits fall inside the
                    // first MAXCOUNT.
                    xyscoreListTemp.Sort();
                    int count = Math.Min(MAXCOUNT , xyscoreListTemp.Count);
                    int j;
                    for (j = 0; j < count; j++)
                    {
                        // Hits are appended template by template, so the result stays grouped by
                        // ID_Sample.
                        xyscoreListMultiple.Add(xyscoreListTemp[j]);
                    }
                }
            }
            appendLine("Used" + xyscoreListMultiple.Count);
            return xyscoreListMultiple;
        }

        /// <summary>
        /// Same scan, filters and scoring as match11_x_y_w_h_Percent, but it only counts windows at
        /// or above ten times threshold instead of recording them; returns -1 when any input or its
        /// data is null.
        /// </summary>
        int match11(PixelDataStructure sample, PixelDataStructure unknown)
        {
            if (unknown == null)
            {
                return -1;
            }

            if (unknown.data == null)
            {
                return -1;
            }
            if (sample == null)
            {
                return -1;
            }
            if (sample.data == null)
            {
                return -1;
            }

            currentBlock = null;
            sampleBlock1 = null;
            sampleBlock0 = null;
            sampleBlock1 = obtaVik.getSampleBlockOne(sample);
            sampleBlock0 = obtaVik.getSampleBlockZero(sample);

            if (canPrint)
            {
                appendLine(unknown.H + " " + sample.H);
                appendLine(unknown.W + " " + sample.W);
            }

            int count = 0;
            int i;
            int j;


            for (j = y1_cut; j < (unknown.H - sample.H - y2_cut); j += increment)
            {
                for (i = x1_cut; i < (unknown.W - sample.W - x2_cut); i += increment)
                {
                    currentBlock = obtaVik.getCurrentBlock(sample, i, j, unknown);
                    int sumBlock = obtaVik.getSum(currentBlock);
                    if (sumBlock > sample.S * 2)
                    {
                        if (canPrint)
                        {
                            appendText("0");
                        }
                        continue;
                    }
                    int badSpot = (sample.W * sample.H * ignorePercent) / 100;
                    if (sumBlock > badSpot)
                    {
                        if (canPrint)
                        {
                            appendText("0");
                        }
                        continue;
                    }
                    int one_one = obtaVik.match11(sampleBlock1, currentBlock);
                    int one_zero = obtaVik.match11(sampleBlock0, currentBlock);
                    int zero_one = sampleBlock1.Length - one_one;
                    if (zero_one < 0)
                    {
                        zero_one = 0;
                    }
                    int zero_zero = sampleBlock0.Length - one_zero;
                    if (zero_zero < 0)
                    {
                        zero_zero = 0;
                    }

                    int result = (int)(sample.weight_sample1_current1 * one_one
                        - sample.weight_sample0_current1 * one_zero
                        - sample.weight_sample1_current0 * zero_one
                        + sample.weight_sample0_current0 * zero_zero);
                    int score1 = (result * 1000) / sample.S;

                    if (score1 >= sample.threshold * 10)
                    {
                        count++;
                    }

                    if (canPrint)
                    {
                        if (score1 >= sample.threshold)
                        {
                            appendText(" " + score1 + " ");
                        }
                        else
                        {
                            appendText("0");
                        }
                    }

                    if ((!canPrint) && (score1 >= sample.threshold))
                    {
                        appendText("(i,j), score = " + i + " " + j + " " + score1 + "\n");
                    }

                }
                if (canPrint)
                {
                    appendLine("");
                }

            }
            // As in the list scan, the count line is always appended to message.
            appendLine("" + count);
            return count;
        }// end of match//

        public Bitmap getSegment()
        {
            return null;
        }

        public int[] getArray()
        {
            return null;
        }

        public int getX()
        {
            return 0;
        }

        public int getY()
        {
            return 0;

        }

        public int getW()
        {
            return 0;
        }

        public int getH()
        {
            return 0;
        }

    }

    /// <summary>
    /// Public entry point implementing I_BungyNorthSegmentFilter by forwarding each call to the one
    /// layer created in the constructor.
    /// </summary>
    public class BungyNorthSegmentFilter : I_BungyNorthSegmentFilter
    {
        BungyNorthSegmentFilterLayer myLayer;
        public BungyNorthSegmentFilter()
        {
            myLayer = new BungyNorthSegmentFilterLayer();
        }

        /// <summary>
        /// Returns the status text from the most recent layer call that sets it; getters such as
        /// getProcessedImage leave it unchanged.
        /// </summary>
        public string getMessage()
        {
            return myLayer.message;
        }

        public bool train(string[] inputFiles)
        {
            return myLayer.train(inputFiles);
        }

        public bool printTrainPattern(int i)
        {
            return myLayer.printTrainPattern(i);
        }

        public bool printTrainDataStructure(int i)
        {
            return myLayer.printTrainDataStructure(i);
        }

        public bool cutPattern(string[] inputFiles, int x1, int y1, int w1, int h1)
        {
            return myLayer.cutPattern(inputFiles, x1, y1, w1, h1);
        }

        public bool setImage(string fileName)
        {
            return myLayer.setImage(fileName);
        }

        public bool setImage(Bitmap imageName)
        {
            return myLayer.setImage(imageName);
        }
        public Bitmap getProcessedImage()
        {
            return myLayer.getProcessedImage();
        }
        public bool printImagePixelArrayBinary()
        {
            return myLayer.printImagePixelArrayBinary();
        }

        public bool printUnknownPattern()
        {
            return myLayer.printUnknownPattern();
        }

        public bool printDataStructure()
        {
            return myLayer.printDataStructure();
        }

        public int match11()
        {
            return myLayer.match11();
        }

        public List<XYScore> match11_List(int x1, int y1, int x2, int y2, int x_increment, int y_increment, int Window_W, int Window_H)
        {
            return myLayer.match11_List(x1, y1, x2, y2, x_increment, y_increment, Window_W, Window_H);
        }

        public List<XYScore> match11_List()
        {
            return myLayer.match11_List();
        }

        public Bitmap getSegment()
        {
            return myLayer.getSegment();
        }

        public int[] getArray()
        {
            return myLayer.getArray();
        }

        /// <summary>
        /// Reads the setter's gray array directly, bypassing the layer.
        /// </summary>
        public int[] getArrayX()
        {
            return myLayer.bungyNorthSegmentFilterSetImage.xGrayArray;
        }

        public int[] getArrayY()
        {
            return myLayer.bungyNorthSegmentFilterSetImage.yGrayArray;
        }

        public int getX()
        {
            return myLayer.getX();
        }

        public int getY()
        {
            return myLayer.getY();

        }

        public int getW()
        {
            return myLayer.getW();
        }

        public int getH()
        {
            return myLayer.getH();
        }

        /// <summary>
        /// Returns the trainer's template array, the same array that matching reads.
        /// </summary>
        public PixelDataStructure[] getTrainDataStructure()
        {
            return myLayer.bungyNorthSegmentFilterTrain.trainDataStructure;
        }
    }

    /// <summary>
    /// Builds PixelDataStructure and PixelDataStructure2 objects, either by copying fields from a
    /// file reader or from arrays in memory; each call replaces aPattern or aPattern2 with a new
    /// object and returns it.
    /// </summary>
    class PixelArrayFromFile
    {
        ReadPattern readPattern = new ReadPattern();
        ReadPattern2 readPattern2 = new ReadPattern2();
        public PixelDataStructure aPattern;
        public PixelDataStructure2 aPattern2;
        public String message = "";
        /// <summary>
        /// Copies size, S, the four weights, threshold, NumberOfbadSpots and message from
        /// readPattern after getArray; no success check is made here, and callers can inspect the
        /// copied message.
        /// </summary>
        public PixelDataStructure generatePattern(String textFile)
        {
            aPattern = new PixelDataStructure();
            aPattern.data = null;
            aPattern.data = readPattern.getArray(textFile);
            aPattern.W = readPattern.W;
            aPattern.H = readPattern.H;
            aPattern.S = readPattern.S;
            aPattern.weight_sample1_current1 = readPattern.weight_sample1_current1;
            aPattern.weight_sample0_current1 = readPattern.weight_sample0_current1;
            aPattern.weight_sample1_current0 = readPattern.weight_sample1_current0;
            aPattern.weight_sample0_current0 = readPattern.weight_sample0_current0;
            aPattern.threshold = readPattern.threshold;
            aPattern.NumberOfbadSpots = readPattern.NumberOfbadSpots;
            aPattern.message = readPattern.message;
            return aPattern;
        }
        /// <summary>
        /// On a failed read returns null and keeps the reader's message here; otherwise copies both
        /// the primary fields and the second set (W1, H1, data1, S1, the weight1 values,
        /// threshold1, NumberOfbadSpots1).
        /// </summary>
        public PixelDataStructure2 generatePattern2(String textFile)
        {
            aPattern2 = new PixelDataStructure2();
            aPattern2.data = null;
            bool check = readPattern2.getArray(textFile);
            if (!check)
            {
                message = readPattern2.message;
                return null;
            }
            aPattern2.data = readPattern2.a;
            aPattern2.W = readPattern2.W;
            aPattern2.H = readPattern2.H;
            aPattern2.S = readPattern2.S;
            aPattern2.weight_sample1_current1 = readPattern2.weight_sample1_current1;
            aPattern2.weight_sample0_current1 = readPattern2.weight_sample0_current1;
            aPattern2.weight_sample1_current0 = readPattern2.weight_sample1_current0;
            aPattern2.weight_sample0_current0 = readPattern2.weight_sample0_current0;
            aPattern2.threshold = readPattern2.threshold;
            aPattern2.NumberOfbadSpots = readPattern2.NumberOfbadSpots;
            aPattern2.W1 = readPattern2.W1;
            aPattern2.H1 = readPattern2.H1;
            aPattern2.data1 = readPattern2.a1;
            aPattern2.S1 = readPattern2.S1;
            aPattern2.weight1_sample1_current1 = readPattern2.weight1_sample1_current1;
            aPattern2.weight1_sample0_current1 = readPattern2.weight1_sample0_current1;
            aPattern2.weight1_sample1_current0 = readPattern2.weight1_sample1_current0;
            aPattern2.weight1_sample0_current0 = readPattern2.weight1_sample0_current0;
            aPattern2.threshold1 = readPattern2.threshold1;
            aPattern2.NumberOfbadSpots1 = readPattern2.NumberOfbadSpots1;

            aPattern2.message = readPattern2.message;
            return aPattern2;
        }

        /// <summary>
        /// In-memory template with threshold 81, so scans accept scores of 810 and above; weights
        /// and NumberOfbadSpots are not assigned here and keep PixelDataStructure's defaults.
        /// </summary>
        public PixelDataStructure generatePattern(int W1, int H1, int[] data1, int S1)
        {
            aPattern = new PixelDataStructure();
            aPattern.W = W1;
            aPattern.H = H1;
            aPattern.data = data1;
            aPattern.S = S1;
            aPattern.threshold = 81;
            aPattern.message = "";
            return aPattern;
        }

        /// <summary>
        /// Same as the overload above, but with the threshold t1 chosen by the caller.
        /// </summary>
        public PixelDataStructure generatePattern(int W1, int H1, int[] data1, int S1, int t1)
        {
            aPattern = new PixelDataStructure();
            aPattern.W = W1;
            aPattern.H = H1;
            aPattern.data = data1;
            aPattern.S = S1;
            aPattern.threshold = t1;
            aPattern.message = "";
            return aPattern;
        }

        /// <summary>
        /// Like generatePattern(textFile), but passes the rectangle x1, y1, w1, h1 to the reader.
        /// </summary>
        public PixelDataStructure generatePattern(String textFile, int x1, int y1, int w1, int h1)
        {
            aPattern = new PixelDataStructure();
            aPattern.data = null;
            aPattern.data = readPattern.getArray(textFile, x1, y1, w1, h1);
            aPattern.W = readPattern.W;
            aPattern.H = readPattern.H;
            aPattern.S = readPattern.S;
            aPattern.weight_sample1_current1 = readPattern.weight_sample1_current1;
            aPattern.weight_sample0_current1 = readPattern.weight_sample0_current1;
            aPattern.weight_sample1_current0 = readPattern.weight_sample1_current0;
            aPattern.weight_sample0_current0 = readPattern.weight_sample0_current0;
            aPattern.threshold = readPattern.threshold;
            aPattern.NumberOfbadSpots = readPattern.NumberOfbadSpots;
            aPattern.message = readPattern.message;
            return aPattern;
        }
    }
}
