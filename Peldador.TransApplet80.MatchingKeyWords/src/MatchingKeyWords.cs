/*
 * Matches a key against the part of a signature's ID before its first underscore.
 */
using System;
using System.Drawing.Imaging;
using Peldador.TransApplet80.ImageSignature80;

namespace Peldador.TransApplet80.MatchingKeyWords
{
    public class MatchingKeyWords : I_MatchingKeyWords
    {
        public bool matchKey(string key, ImageSignature80.ImageSignature80 y)
        {
            string id = y.getID();
            int ind = id.IndexOf('_');
            string priName = "";
            // Without an underscore the whole ID is the prefix; "cat_02" gives "cat".
            if (ind == -1)
            {
                priName = id;
            }
            else
            {
                priName = id.Substring(0, ind);
            }
            // The comparison is ordinal and case-sensitive, and a null key throws.
            if (key.Equals(priName))
            {
               return true;
            }
            return false;
        }
    }
}
