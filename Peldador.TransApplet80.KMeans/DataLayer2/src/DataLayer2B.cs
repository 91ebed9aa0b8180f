using System.Runtime.Serialization.Json;

namespace Peldador.TransApplet80.KMeans
{
    /// <summary>
    /// Holds the settings for one 50×50 segment split into a 2×2 grid of sampling rectangles, plus
    /// the folder paths of the search-tree feature files built for them. In each suffix the first
    /// digit picks the column band and the second digit picks the row band.
    /// </summary>
    public class DataLayer2B
    {
        // KdTreeFeature files.
        public string sFolderl11 = "";
        /// <summary>
        /// The l-paths use the same two-digit suffixes as the rectangles below.
        /// </summary>
        public string sFolderl12 = "";
        public string sFolderl21 = "";
        public string sFolderl22 = "";

        // Another KdTreeFeature file.
        public string sFolderm11 = "";

        // ========================================
        // Segment dimensions
        // ========================================
        public int mySegmentW = 50;
        /// <summary>
        /// The rectangle bounds below start 5 in from the edge and sit 30 apart (5 and 35).
        /// </summary>
        public int mySegmentH = 50;

        // ========================================
        // Rectangle-1
        // ========================================
        public int myStartX11 = 5;      // Column range and stride (x-dim).
        public int myEndX11 = 20;       // Column range and stride (x-dim).
        /// <summary>
        /// All eight stride defaults copy the static myStride, so changing myStride changes every
        /// one of them at once.
        /// </summary>
        public int myStrideX11 = myStride; // 4, 8, 16, 32, ...
        public int myStartY11 = 5;      // Row range and stride (y-dim).
        public int myEndY11 = 20;       // Row range and stride (y-dim).
        public int myStrideY11 = myStride; // 4, 8, 16, 32, ...

        // ========================================
        // Rectangle-2
        // ========================================
        public int myStartX12 = 5;      // Column range and stride (x-dim).
        public int myEndX12 = 20;       // Column range and stride (x-dim).
        /// <summary>
        /// Rectangle-2 shares its columns with Rectangle-1 and moves only the rows, from 5 to 35.
        /// </summary>
        public int myStrideX12 = myStride; // 4, 8, 16, 32, ...
        public int myStartY12 = 35;     // Row range and stride (y-dim).
        public int myEndY12 = 50;       // Row range and stride (y-dim).
        public int myStrideY12 = myStride; // 4, 8, 16, 32, ...

        // ========================================
        // Rectangle-3
        // ========================================
        public int myStartX21 = 35;     // Column range and stride (x-dim).
        public int myEndX21 = 50;       // Column range and stride (x-dim).
        /// <summary>
        /// Rectangle-3 shares its rows with Rectangle-1 and moves only the columns, from 5 to 35.
        /// </summary>
        public int myStrideX21 = myStride; // 4, 8, 16, 32, ...
        public int myStartY21 = 5;      // Row range and stride (y-dim).
        public int myEndY21 = 20;       // Row range and stride (y-dim).
        public int myStrideY21 = myStride; // 4, 8, 16, 32, ...

        // ========================================
        // Rectangle-4
        // ========================================
        public int myStartX22 = 35;     // Column range and stride (x-dim).
        public int myEndX22 = 50;       // Column range and stride (x-dim).
        public int myStrideX22 = myStride; // 4, 8, 16, 32, ...
        public int myStartY22 = 35;     // Row range and stride (y-dim).
        public int myEndY22 = 50;       // Row range and stride (y-dim).
        public int myStrideY22 = myStride; // 4, 8, 16, 32, ...

        /// <summary>
        /// Static initializers run before any instance field initializer, so the strides above read
        /// 4 even though this line comes after them.
        /// </summary>
        private static int myStride = 4;
    }
}
