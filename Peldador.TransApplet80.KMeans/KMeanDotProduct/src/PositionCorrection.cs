/*
 * Turns a flat row-major index on a grid 100 wide into column and row, and returns 1.2, 1.1 or 1.0
 * for the center, middle or outer square zone.
 */
namespace Peldador.TransApplet80.KMeans {
    class PositionCorrection {
        private int W = 100;
        private int H = 100;

        private double correction_center = 1.2;
        private double correction_middle = 1.1;
        private double correction_edge = 1.0;

        /// <summary>
        /// Position 4550 gives x=50 and y=45, which lies in the center zone.
        /// </summary>
        private int getX(int position) {
            return position % this.W;
        }

        private int getY(int position) {
            return position / this.W;
        }

        internal double getPositionCorrection(int position) {
            int x = this.getX(position);
            int y = this.getY(position);

            // Bounds are inclusive, and the center square lies inside the middle one, so center
            // must be tested first.
            bool isCenter = x >= 40 && x <= 60 && y >= 40 && y <= 60;
            bool isMiddle = x >= 20 && x <= 80 && y >= 20 && y <= 80;

            if (isCenter) {
                return this.correction_center;
            } else {
                if (isMiddle) {
                    return this.correction_middle;
                } else {
                    return this.correction_edge;
                }
            }
        }
    }
}
