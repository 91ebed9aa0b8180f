/*
 * Declares the single indexed-attribute lookup the classifier class exposes.
 */
namespace Peldador.TransApplet80.Matching2Classifier
{
    interface I_Matching2Classifier
    {
        int getAttribute(int i);
    }
}
