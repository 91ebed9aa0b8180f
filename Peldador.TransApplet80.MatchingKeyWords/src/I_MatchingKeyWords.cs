/*
 * Declares a single check that decides whether a key string matches an image signature.
 */
using Peldador.TransApplet80.ImageSignature80;
using System.Drawing.Imaging;

namespace Peldador.TransApplet80.MatchingKeyWords
{
    public interface I_MatchingKeyWords
    {
         bool matchKey(string key, ImageSignature80.ImageSignature80 y);
    }
}
