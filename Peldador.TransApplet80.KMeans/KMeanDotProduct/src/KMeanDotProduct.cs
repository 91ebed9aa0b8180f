/*
 * Scores a pair of integers with a fixed weight table and can scale that score by where a flat
 * position index falls on a grid. Both public dot overloads pick a scorer by dotCode, and the two
 * scorers differ only in the multiplier applied when both inputs are positive. The four-argument
 * overload runs the same scoring and then multiplies the result by a zone factor from the shared
 * PositionCorrection instance.
 */
namespace Peldador.TransApplet80.KMeans {
    public class KMeanDotProduct {
        /// <summary>
        /// Both positive earns value_1_1, both zero earns a small reward, exactly one of them equal
        /// to 1 with the other 0 costs a small penalty, and every other pair costs 1.
        /// </summary>
        private double value_1_1 = 1.0;
        private double value_0_0 = 0.05;
        private double value_0_1 = 0.05;
        private double value_1_0 = 0.05;

        /// <summary>
        /// factor0 applies for dotCode 0 and factor1 for dotCode 1, so x=3, y=2 scores 1.0 or 4.0.
        /// </summary>
        private double factor0 = 1.0;
        private double factor1 = 4.0;

        private PositionCorrection positionCorrection = new PositionCorrection();

        /// <summary>
        /// Any dotCode other than 1, for example 7, falls back to dot0.
        /// </summary>
        public double dot(int x, int y, int dotCode) {
            if (dotCode == 0) {
                return this.dot0(x, y);
            } else {
                if (dotCode == 1) {
                    return this.dot1(x, y);
                } else {
                    return this.dot0(x, y);
                }
            }
        }

        private double dot1(int x, int y) {
            double returnValue = 0;

            // The positive test runs first, and the small penalties need an exact 1 and 0, so
            // (1,0) gives -0.05 while (2,0) or (-1,-1) gives -1.
            if (x > 0 && y > 0) {
                returnValue += this.factor1 * this.value_1_1;
            } else {
                if (x == 0 && y == 0) {
                    returnValue += this.value_0_0;
                } else {
                    if (x == 1 && y == 0) {
                        returnValue -= this.value_1_0;
                    } else {
                        if (x == 0 && y == 1) {
                            returnValue -= this.value_0_1;
                        } else {
                            returnValue -= 1;
                        }
                    }
                }
            }

            return returnValue;
        }

        private double dot0(int x, int y) {
            double returnValue = 0;

            if (x > 0 && y > 0) {
                returnValue += this.factor0 * this.value_1_1;
            } else {
                if (x == 0 && y == 0) {
                    returnValue += this.value_0_0;
                } else {
                    if (x == 1 && y == 0) {
                        returnValue -= this.value_1_0;
                    } else {
                        if (x == 0 && y == 1) {
                            returnValue -= this.value_0_1;
                        } else {
                            returnValue -= 1;
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Same dotCode selection as the two-argument overload, with the position passed on for
        /// zone scaling.
        /// </summary>
        public double dot(int x, int y, int dotCode, int position) {
            if (dotCode == 0) {
                return this.dot0(x, y, position);
            } else {
                if (dotCode == 1) {
                    return this.dot1(x, y, position);
                } else {
                    return this.dot0(x, y, position);
                }
            }
        }

        private double dot1(int x, int y, int position) {
            double returnValue = 0;

            if (x > 0 && y > 0) {
                returnValue += this.factor1 * this.value_1_1;
            } else {
                if (x == 0 && y == 0) {
                    returnValue += this.value_0_0;
                } else {
                    if (x == 1 && y == 0) {
                        returnValue -= this.value_1_0;
                    } else {
                        if (x == 0 && y == 1) {
                            returnValue -= this.value_0_1;
                        } else {
                            returnValue -= 1;
                        }
                    }
                }
            }

            // Penalties are scaled as well, so -1 at a center position becomes -1.2, and dotCode 1
            // with (1,1) there gives 4.0 × 1.2 = 4.8.
            return returnValue * this.positionCorrection.getPositionCorrection(position); ;
        }

        private double dot0(int x, int y, int position) {
            double returnValue = 0;

            if (x > 0 && y > 0) {
                returnValue += this.factor0 * this.value_1_1;
            } else {
                if (x == 0 && y == 0) {
                    returnValue += this.value_0_0;
                } else {
                    if (x == 1 && y == 0) {
                        returnValue -= this.value_1_0;
                    } else {
                        if (x == 0 && y == 1) {
                            returnValue -= this.value_0_1;
                        } else {
                            returnValue -= 1;
                        }
                    }
                }
            }

            // Same zone scaling as dot1, here applied to the factor0 score.
            return returnValue * this.positionCorrection.getPositionCorrection(position); ;
        }

    }
}
