// Stand-in for DevExpress.XtraPrinting.Preview.PreviewBar: a toolbar of a print preview.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class PreviewBar : Bar
    {
    }
}
