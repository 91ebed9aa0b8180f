/*
 * Contract for loading a feature folder, checking that image data fits it, and reading attribute
 * vectors per region or the single best one, in binary or gray form.
 */
using System.Collections.Generic;

namespace Peldador.TransApplet80.KMeans
{
    public interface I_KAttributorLayer2Middle
    {
        bool setFeatureEngineeringFolder(string sFolder1);
        int getNumberOfFeatures();

        bool getStatus();

        System.Collections.Generic.List<int[]> getKAttributesBinary();
        System.Collections.Generic.List<int[]> getKAttributes();

        int[] getTheAttributesBinary();
        int[] getTheAttributes();


    }
}
