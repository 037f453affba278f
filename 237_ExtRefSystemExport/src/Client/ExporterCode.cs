/*
 * Identifies exporter kinds; Empty is first, so a default value is Empty.
 */
using System.Windows.Forms;

namespace ExtRefSystemExport.Client
{
    public enum ExporterCode
    {
        Empty,
        BaseESFI,
        BaseMDV,
        GorSpravkaIrkutsk,
        EKAT,
        FarmSpravkaKrasnodar,
        MDVAccessPoint,
        Samara
    }
}
