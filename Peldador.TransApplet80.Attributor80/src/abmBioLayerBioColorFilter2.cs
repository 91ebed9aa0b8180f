/*
 * Computes numeric features of a bitmap, chosen by an integer code. setImage stores the bitmap and
 * its size in inherited fields, then runs pixel capture, RGB conversion and the 8-by-8 grid fill,
 * in that order; getTemplateElement then answers one code per call from that stored state. Codes
 * lead to per-channel averages, block and region averages, width/length ratios, colour statistics
 * held by the cc object, and cells of colorGrid8by8. Many codes only return the shared currentSum
 * field, so their value depends on which call ran just before them. Failures are written through
 * appendText and come back as false, -1 or the negated code.
 */
using System;
using System.Drawing;

using Peldador.TransApplet80.Helper80;

namespace Peldador.TransApplet80.Attributor80
{
    /// <summary>
    /// Adds image loading and a code-driven feature lookup on top of the inherited pixel, averaging
    /// and grid helpers.
    /// </summary>
    public class abmBioLayerBioColorFilter2 : abmBioLayerBioColorFilterLow2
	{

        /// <summary>
        /// The message window goes straight to the base constructor, which appendText presumably
        /// writes to; this class adds no setup of its own.
        /// </summary>
        public abmBioLayerBioColorFilter2(MessageWindow msg1)
            : base(msg1)
        {

        }


		/// <summary>
		/// Returns true only after all three processing steps finish; a null bitmap or any
		/// exception from those steps returns false.
		/// </summary>
		public bool setImage( Bitmap input_img)
		{

			// A null bitmap is rejected before any inherited field changes, so state from the
			// previous image stays in place.
			if ( input_img == null)
				return false;

			try
            { 
				// img, width and height are set before processing starts. If a later step throws,
				// they already describe the new bitmap even though the method returns false.
				img = input_img;
                width = input_img.Width;
                height = input_img.Height;

				// The full rectangle from (0,0) with the stored width and height is read, so every
				// pixel of the bitmap is captured. colorToRGB and fillColorGrid8by8 come after
				// this call and depend on what it loads.
				GetPixelsOriginal( img, 0, 0, width, height);

                colorToRGB();

                fillColorGrid8by8();

			}
            catch (System.Exception ee) 
            {
                // The whole exception text goes to the message window, and a newline keeps the
                // next entry separate.
                appendText (ee.ToString() + "\n");
				return false;
			}

			return true;
		}


        

        /// <summary>
        /// Public entry point. getTemplateElement1 catches its own errors, so this catch only sees
        /// exceptions that escape that method, such as one raised by its logging call. In that case
        /// retVal keeps its initial -1.
        /// </summary>
        public int getTemplateElement( int iCode)
        {
            int retVal = -1;
            try
            {
                retVal = getTemplateElement1(iCode);
            }
            catch ( Exception e)
            {
                appendText("Error: " + e.ToString() + "\n");
            }

            return retVal;
        }


        // 0 CR
        // 1 LGB
        // 2 R
        // 3 G
        // 4 B
 
        // getTemplateElement
        internal int getTemplateElement1(int iCode)
        {

            // getTemplateElement1 starts with -1. Any code without its own case falls through to
            // default, so this initial value is only returned when an error replaces it or a case
            // sets -1.
            int retValue = -1;

            // avg1 to avg3 keep the red, green and blue averages from getAvg(1), getAvg(2) and
            // getAvg(3) in the cases that need them.
            int avg1 = 0;
            int avg2 = 0;
            int avg3 = 0;

            try
            {

                // Layout of the codes: 0 to 6 are whole-image values, 7 to 81 are block averages
                // in groups of six, 82 to 99 are region averages paired with currentSum, 100 to
                // 134 are ratios and cc statistics, 135 to 139 return -1, and 140 to 203 are grid
                // cells.
                switch( iCode)
                {
                    // The three channel averages and getBlockAvg(-1,-1) are all called, but the
                    // result is currentSum as it stands after those calls; neither the averages
                    // nor the block value is returned.
                    case 0:
                        avg1 = getAvg(1);
                        avg2 = getAvg(2);
                        avg3 = getAvg(3);
                        
                        retValue = getBlockAvg(-1,-1);
                        retValue = currentSum;
                        break;

    				// getBlockAvg(-1,-1), the same call code 0 makes, is returned directly rather
    				// than reading currentSum afterwards.
    				case 1:
                        retValue = getBlockAvg(-1,-1);
						break;

    				case 2:
                        avg1 = getAvg(1);   // red
                        retValue = avg1;
						break;

    				case 3:
                        avg2 = getAvg(2);   // green
                        retValue = avg2;
						break;

    				case 4:
                        avg3 = getAvg(3);   // blue
                        retValue = avg3;
						break;

    				// getMaxPosition receives the red, green and blue averages, so the result
    				// depends on which channel is largest. For averages (90, 140, 60), green is
    				// the largest.
    				case 5:
                        avg1 = getAvg(1);
                        avg2 = getAvg(2);
                        avg3 = getAvg(3);
                        retValue = getMaxPosition( avg1, avg2, avg3);
						break;

    				// Same three averages as code 5, passed to getMinPosition instead, so for (90,
    				// 140, 60) the result comes from blue as the smallest.
    				case 6:
                        avg1 = getAvg(1);
                        avg2 = getAvg(2);
                        avg3 = getAvg(3);
                        retValue = getMinPosition( avg1, avg2, avg3);
						break;

    				// From here to 81 the codes go in steps of six for block index k from 0 up:
    				// 7+6k calls getBlockAvg(1,k), 9+6k calls getBlockAvg2(2,k), 11+6k calls
    				// getBlockAvg3(3,k), and each following code returns currentSum. Example: code
    				// 43 gives k=(43-7)/6=6, so getBlockAvg(1,6).
    				case 7:
                        retValue = getBlockAvg(1,0);
						break;

    				// Nothing is computed here. The value is whatever currentSum holds, so code 8
    				// gives the sum matching code 7 only if code 7 was the last call that changed
    				// currentSum.
    				case 8:
                        retValue = currentSum;
						break;

    				case 9:
                        retValue = getBlockAvg2(2,0);
						break;

    				case 10:
                        retValue = currentSum;
						break;

    				case 11:
                        retValue = getBlockAvg3(3,0);
						break;

    				case 12:
                        retValue = currentSum;
						break;




                    case 13:
                        retValue = getBlockAvg(1,1);
						break;

    				case 14:
                        retValue = currentSum;
						break;

    				case 15:
                        retValue = getBlockAvg2(2,1);
						break;

    				case 16:
                        retValue = currentSum;
						break;

    				case 17:
                        retValue = getBlockAvg3(3,1);
						break;

    				case 18:
                        retValue = currentSum;
						break;





                    case 19:
                        retValue = getBlockAvg(1,2);
						break;

    				case 20:
                        retValue = currentSum;
						break;

    				case 21:
                        retValue = getBlockAvg2(2,2);
						break;

    				case 22:
                        retValue = currentSum;
						break;

    				case 23:
                        retValue = getBlockAvg3(3,2);
						break;

    				case 24:
                        retValue = currentSum;
						break;



                    case 25:
                        retValue = getBlockAvg(1,3);
						break;

    				case 26:
                        retValue = currentSum;
						break;

    				case 27:
                        retValue = getBlockAvg2(2,3);
						break;

    				case 28:
                        retValue = currentSum;
						break;

    				case 29:
                        retValue = getBlockAvg3(3,3);
						break;

    				case 30:
                        retValue = currentSum;
						break;


                    case 31:
                        retValue = getBlockAvg(1,4);
						break;

    				case 32:
                        retValue = currentSum;
						break;

    				case 33:
                        retValue = getBlockAvg2(2,4);
						break;

    				case 34:
                        retValue = currentSum;
						break;

    				case 35:
                        retValue = getBlockAvg3(3,4);
						break;

    				case 36:
                        retValue = currentSum;
						break;




                    case 37:
                        retValue = getBlockAvg(1,5);
						break;

    				case 38:
                        retValue = currentSum;
						break;

    				case 39:
                        retValue = getBlockAvg2(2,5);
						break;

    				case 40:
                        retValue = currentSum;
						break;

    				case 41:
                        retValue = getBlockAvg3(3,5);
						break;

    				case 42:
                        retValue = currentSum;
						break;



                    case 43:
                        retValue = getBlockAvg(1,6);
						break;

    				case 44:
                        retValue = currentSum;
						break;

    				case 45:
                        retValue = getBlockAvg2(2,6);
						break;

    				case 46:
                        retValue = currentSum;
						break;

    				case 47:
                        retValue = getBlockAvg3(3,6);
						break;

    				case 48:
                        retValue = currentSum;
						break;



                    case 49:
                        retValue = getBlockAvg(1,7);
						break;

    				case 50:
                        retValue = currentSum;
						break;

    				case 51:
                        retValue = getBlockAvg2(2,7);
						break;

    				case 52:
                        retValue = currentSum;
						break;

    				case 53:
                        retValue = getBlockAvg3(3,7);
						break;

    				case 54:
                        retValue = currentSum;
						break;



                    case 55:
                        retValue = getBlockAvg(1,8);
						break;

    				case 56:
                        retValue = currentSum;
						break;

    				case 57:
                        retValue = getBlockAvg2(2,8);
						break;

    				case 58:
                        retValue = currentSum;
						break;

    				case 59:
                        retValue = getBlockAvg3(3,8);
						break;

    				case 60:
                        retValue = currentSum;
						break;



                    case 61:
                        retValue = getBlockAvg(1,9);
						break;

    				case 62:
                        retValue = currentSum;
						break;

    				case 63:
                        retValue = getBlockAvg2(2,9);
						break;

    				case 64:
                        retValue = currentSum;
						break;

    				case 65:
                        retValue = getBlockAvg3(3,9);
						break;

    				case 66:
                        retValue = currentSum;
						break;



                    case 67:
                        retValue = getBlockAvg(1,10);
						break;

    				case 68:
                        retValue = currentSum;
						break;

    				case 69:
                        retValue = getBlockAvg2(2,10);
						break;

    				case 70:
                        retValue = currentSum;
						break;

    				case 71:
                        retValue = getBlockAvg3(3,10);
						break;

    				case 72:
                        retValue = currentSum;
						break;



                    case 73:
                        retValue = getBlockAvg(1,11);
						break;

    				case 74:
                        retValue = currentSum;
						break;

    				case 75:
                        retValue = getBlockAvg2(2,11);
						break;

    				case 76:
                        retValue = currentSum;
						break;

    				case 77:
                        retValue = getBlockAvg3(3,11);
						break;

    				case 78:
                        retValue = currentSum;
						break;



                    // k=12 is the last block index. Code 79 calls getBlockAvg(1,12), code 80
                    // returns currentSum, code 81 calls getBlockAvg2(2,12), and there is no
                    // getBlockAvg3 call for k=12.
                    case 79:
                        retValue = getBlockAvg(1,12);
						break;

    				case 80:
                        retValue = currentSum;
						break;

    				case 81:
                        retValue = getBlockAvg2(2,12);
						break;







 

    				// Codes 82 to 98 (even) call getRegionAvg with five arguments, and each
    				// following odd code returns currentSum as left by the last call that changed
    				// it. The first argument is 1 in every case except code 96.
    				case 82:
                        retValue = getRegionAvg(1,0,50,85,100);
						break;

    				case 83:
                        retValue = currentSum;
						break;

    				case 84:
                        retValue = getRegionAvg(1,0,50,0,30);
						break;

    				case 85:
                        retValue = currentSum;
						break;

    				case 86:
                        retValue = getRegionAvg(1,0,15,0,100);
						break;

    				case 87:
                        retValue = currentSum;
						break;

    				case 88:
                        retValue = getRegionAvg(1,0,50,50,65);
						break;

    				case 89:
                        retValue = currentSum;
						break;

    				case 90:
                        retValue = getRegionAvg(1,0,100,75,85);
						break;

    				case 91:
                        retValue = currentSum;
						break;


    				case 92:
                        retValue = getRegionAvg(1,50,100,0,25);
						break;

    				case 93:
                        retValue = currentSum;
						break;

    				case 94:
                        retValue = getRegionAvg(1,20,80,0,25);
						break;

    				case 95:
                        retValue = currentSum;
						break;

    				// This region call passes 4 as the first argument, where every other
    				// getRegionAvg call here passes 1.
    				case 96:
                        retValue = getRegionAvg(4,0,45,35,45);
						break;

    				case 97:
                        retValue = currentSum;
						break;

    				case 98:
                        retValue = getRegionAvg(1,10,80,10,30);
						break;

    				case 99:
                        retValue = currentSum;
						break;

					// Codes with no case of their own, including negative codes and codes above
					// 203, get -6. Placing default before case 100 does not change matching in a
					// C# switch. A failing code 6 also returns -6 from the catch below, the same
					// value.
					default:
                        retValue = -6;
						break;
                    // Codes 100, 101 and 128 call inherited ratio methods on this object rather
                    // than on cc.
                    case 100:
                        retValue = W_L_ratio1();
                        break;
                    case 101:
                        retValue = W_L_ratio2();
                        break;
                    // Codes 102 to 134, apart from 128, return a statistic computed by the cc
                    // object. They depend on cc being usable after setImage, and they do not read
                    // or write currentSum in the shown code.
                    case 102:
                        {
                            retValue = cc.colorDeviationFromGray();
                            break;
                        }
                    case 103:
                        {
                            retValue = cc.isGrayImage();
                            break;
                        }
                    case 104:
                        {
                            retValue = cc.getAvgDistanceFrom0_2();
                            break;
                        }
                    case 105:
                        {
                            retValue = cc.getAvgDistanceFrom255_2();
                            break;
                        }
                    case 106:
                        {
                            retValue = cc.getAvgDistanceFrom128_3();
                            break;
                        }
                    case 107:
                        {
                            retValue = cc.getAvgDistanceFrom0_3();
                            break;
                        }
                    case 108:
                        {
                            retValue = cc.getAvgDistanceFrom255_3();
                            break;
                        }
                    case 109:
                        {
                            retValue = cc.getAvgDistanceFrom0_2Color();
                            break;
                        }
                    case 110:
                        {
                            retValue = cc.getAvgDistanceFrom255_2Color();
                            break;
                        }
                    case 111:
                        {
                            retValue = cc.getRedPopulation();
                            break;
                        }
                    case 112:
                        {
                            retValue = cc.getGreenPopulation();
                            break;
                        }
                    case 113:
                        {
                            retValue = cc.getBluePopulation();
                            break;
                        }
                    case 114:
                        {
                            retValue = cc.getGreyPopulation();
                            break;
                        }
                    case 115:
                        {
                            retValue = cc.getYellowPopulation();
                            break;
                        }
                    case 116:
                        {
                            retValue = cc.redNonGreyAvg();
                            break;
                        }
                    case 117:
                        {
                            retValue = cc.greenNonGreyAvg();
                            break;
                        }
                    case 118:
                        {
                            retValue = cc.blueNonGreyAvg();
                            break;
                        }
                    case 119:
                        {
                            retValue = cc.get2ColorPopulation();
                            break;
                        }
                    case 120:
                        {
                            retValue = cc.get2ColorGreyPopulation();
                            break;
                        }
                    case 121:
                        {
                            retValue = cc.get2ColorNo2Population();
                            break;
                        }
                    case 122:
                        {
                            retValue = cc.getLightRedPopulation();
                            break;
                        }
                    case 123:
                        {
                            retValue = cc.getLightGreenPopulation();
                            break;
                        }
                    case 124:
                        {
                            retValue = cc.getLightBluePopulation();
                            break;
                        }
                    case 125:
                        {
                            retValue = cc.getRedNongreyDeviation();
                            break;
                        }
                    case 126:
                        {
                            retValue = cc.getGreenNongreyDeviation();
                            break;
                        }
                    case 127:
                        {
                            retValue = cc.getBlueNongreyDeviation();
                            break;
                        }
                    case 128:
                        {
                            retValue = L_W_ratio2();
                            break;
                        }
                    case 129:
                        {
                            retValue = cc.redNonGreyNon2Avg();
                            break;
                        }
                    case 130:
                        {
                            retValue = cc.greenNonGreyNon2Avg();
                            break;
                        }
                    case 131:
                        {
                            retValue = cc.blueNonGreyNon2Avg();
                            break;
                        }
                    case 132:
                        {
                            retValue = cc.getRedNongreyNon2Deviation();
                            break;
                        }
                    case 133:
                        {
                            retValue = cc.getGreenNongreyNon2Deviation();
                            break;
                        }
                    case 134:
                        {
                            retValue = cc.getBlueNongreyNon2Deviation();
                            break;
                        }
                    // Codes 135 to 139 have fixed results of -1. Any code that is not matched
                    // still goes to default and gets -6, not -1.
                    case 135:
                        retValue = -1;
                        break;

                    case 136:
                        retValue = -1;
                        break;


                    case 137:
                        retValue = -1;
                        break;


                    case 138:
                        retValue = -1;
                        break;


                    case 139:
                        retValue = -1;
                        break;


                    // @140colorGrid8by8
                    case 140:
                    case 141:
                    case 142:
                    case 143:
                    case 144:
                    case 145:
                    case 146:
                    case 147:
                    case 148:
                    case 149:
                        
                        // Codes 140 to 203 map to grid index iCode-140, which runs from 0 to 63:
                        // 140 reads cell 0, 155 reads cell 15 and 203 reads cell 63. All seven
                        // case groups run the same call; they differ only in which codes they
                        // list.
                        retValue = colorGrid8by8.getColorGrid8by8( iCode-140);

                        break;

                    case 150:
                    case 151:
                    case 152:
                    case 153:
                    case 154:
                    case 155:
                    case 156:
                    case 157:
                    case 158:
                    case 159:
                        
                        retValue = colorGrid8by8.getColorGrid8by8( iCode-140);

                        break;


                    case 160:
                    case 161:
                    case 162:
                    case 163:
                    case 164:
                    case 165:
                    case 166:
                    case 167:
                    case 168:
                    case 169:
                        
                        retValue = colorGrid8by8.getColorGrid8by8( iCode-140);

                        break;

                    case 170:
                    case 171:
                    case 172:
                    case 173:
                    case 174:
                    case 175:
                    case 176:
                    case 177:
                    case 178:
                    case 179:
                        
                        retValue = colorGrid8by8.getColorGrid8by8( iCode-140);

                        break;

                    case 180:
                    case 181:
                    case 182:
                    case 183:
                    case 184:
                    case 185:
                    case 186:
                    case 187:
                    case 188:
                    case 189:
                        
                        retValue = colorGrid8by8.getColorGrid8by8( iCode-140);

                        break;

                    case 190:
                    case 191:
                    case 192:
                    case 193:
                    case 194:
                    case 195:
                    case 196:
                    case 197:
                    case 198:
                    case 199:
                        
                        retValue = colorGrid8by8.getColorGrid8by8( iCode-140);

                        break;

                    case 200:
                    case 201:
                    case 202:
                    case 203:
                        
                        // The last group stops at 203, which is index 63 and the last of the 64
                        // indices from 0 to 63.
                        retValue = colorGrid8by8.getColorGrid8by8( iCode-140);

                        break;
				}




            }
            catch (Exception e)
            {
                // Any exception inside the switch is logged and reported as the negated code, so
                // code 17 failing gives -17. For codes 1 to 203 this cannot collide with a valid
                // non-negative feature value; code 0 failing gives -1, as the outer wrapper does.
                appendText("Error: " + e.ToString() + "\n");
                // With the negated-code scheme, a failing code 1 and a failing code 0 both give
                // -1. That is also the fixed result of codes 135 to 139.
                retValue = iCode == 0 ? -1 : -1 * iCode;
            }

            // The single return covers normal results, the -6 of default and the error values set
            // in the catch.
            return retValue;

        }




    }
}
