using System.Runtime.Serialization.Json;

namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// Holds the settings for one 32×32 segment split into a 3×3 grid of sampling rectangles. In
    /// each suffix the first digit picks the column band and the second digit picks the row band.
    /// The rectangle bounds here are the same as in DataLayer2C_3x3. Only the strides differ, 2
    /// here and 4 there.
    /// </summary>
    public class DataLayer2C_Old
    {
        // KdTreeFeature files.
        public string sFolderl11 = "";
        /// <summary>
        /// There is one l-path for each of the nine rectangles, matched by suffix. The four m-paths
        /// and one n-path do not follow the 3×3 suffixes.
        /// </summary>
        public string sFolderl12 = "";
        public string sFolderl13 = "";
        public string sFolderl21 = "";
        public string sFolderl22 = "";
        public string sFolderl23 = "";
        public string sFolderl31 = "";
        public string sFolderl32 = "";
        public string sFolderl33 = "";

        // Another KdTreeFeature file.
        public string sFolderm11 = "";
        public string sFolderm12 = "";
        public string sFolderm21 = "";
        public string sFolderm22 = "";

        // Another KdTreeFeature files.
        public string sFoldern11 = "";

        // ========================================
        // Segment dimensions
        // ========================================
        public int mySegmentW = 32;
        /// <summary>
        /// Each band spans 9 (3 to 12, 29 to 38, 59 to 68). Band starts are 3, 29 and 59, so the
        /// step from the first to the second band is 26 and from the second to the third is 30.
        /// </summary>
        public int mySegmentH = 32;

        // ========================================
        // Rectangle-11
        // ========================================
        public int myStartX11 = 3;      // Column range and stride (x-dim).
        public int myEndX11 = 12;       // Column range and stride (x-dim).
        /// <summary>
        /// Every stride in this class is the literal 2. None of them reads myStride, so changing
        /// myStride has no effect here.
        /// </summary>
        public int myStrideX11 = 2;
        public int myStartY11 = 3;      // Row range and stride (y-dim).
        public int myEndY11 = 12;       // Row range and stride (y-dim).
        public int myStrideY11 = 2;

        // ========================================
        // Rectangle-12
        // ========================================
        public int myStartX12 = 3;      // Column range and stride (x-dim).
        public int myEndX12 = 12;       // Column range and stride (x-dim).
        public int myStrideX12 = 2;
        /// <summary>
        /// Rectangles 11, 12 and 13 share columns 3 to 12 and differ only in their row band.
        /// </summary>
        public int myStartY12 = 29;     // Row range and stride (y-dim).
        public int myEndY12 = 38;       // Row range and stride (y-dim).
        public int myStrideY12 = 2;

        // ========================================
        // Rectangle-13
        // ========================================
        public int myStartX13 = 3;      // Column range and stride (x-dim).
        public int myEndX13 = 12;       // Column range and stride (x-dim).
        public int myStrideX13 = 2;
        public int myStartY13 = 59;     // Row range and stride (y-dim).
        public int myEndY13 = 68;       // Row range and stride (y-dim).
        public int myStrideY13 = 2;

        // ========================================
        // Rectangle-21
        // ========================================
        public int myStartX21 = 29;     // Column range and stride (x-dim).
        /// <summary>
        /// The second column band starts at 29. Rectangles 21, 22 and 23 share it.
        /// </summary>
        public int myEndX21 = 38;       // Column range and stride (x-dim).
        public int myStrideX21 = 2;
        public int myStartY21 = 3;      // Row range and stride (y-dim).
        public int myEndY21 = 12;       // Row range and stride (y-dim).
        public int myStrideY21 = 2;

        // ========================================
        // Rectangle-22
        // ========================================
        public int myStartX22 = 29;     // Column range and stride (x-dim).
        public int myEndX22 = 38;       // Column range and stride (x-dim).
        public int myStrideX22 = 2;
        public int myStartY22 = 29;     // Row range and stride (y-dim).
        public int myEndY22 = 38;       // Row range and stride (y-dim).
        public int myStrideY22 = 2;

        // ========================================
        // Rectangle-23
        // ========================================
        public int myStartX23 = 29;     // Column range and stride (x-dim).
        public int myEndX23 = 38;       // Column range and stride (x-dim).
        public int myStrideX23 = 2;
        public int myStartY23 = 59;     // Row range and stride (y-dim).
        public int myEndY23 = 68;       // Row range and stride (y-dim).
        public int myStrideY23 = 2;

        // ========================================
        // Rectangle-31
        // ========================================
        public int myStartX31 = 59;     // Column range and stride (x-dim).
        /// <summary>
        /// The third column band starts at 59. Rectangles 31, 32 and 33 share it.
        /// </summary>
        public int myEndX31 = 68;       // Column range and stride (x-dim).
        public int myStrideX31 = 2;
        public int myStartY31 = 3;      // Row range and stride (y-dim).
        public int myEndY31 = 12;       // Row range and stride (y-dim).
        public int myStrideY31 = 2;

        // ========================================
        // Rectangle-32
        // ========================================
        public int myStartX32 = 59;     // Column range and stride (x-dim).
        public int myEndX32 = 68;       // Column range and stride (x-dim).
        public int myStrideX32 = 2;
        public int myStartY32 = 29;     // Row range and stride (y-dim).
        public int myEndY32 = 38;       // Row range and stride (y-dim).
        public int myStrideY32 = 2;

        // ========================================
        // Rectangle-33
        // ========================================
        public int myStartX33 = 59;     // Column range and stride (x-dim).
        public int myEndX33 = 68;       // Column range and stride (x-dim).
        public int myStrideX33 = 2;
        public int myStartY33 = 59;     // Row range and stride (y-dim).
        public int myEndY33 = 68;       // Row range and stride (y-dim).
        public int myStrideY33 = 2;

        /// <summary>
        /// No field in this class reads this value. Each stride above is set on its own.
        /// </summary>
        private static int myStride = 4;
    }
}
