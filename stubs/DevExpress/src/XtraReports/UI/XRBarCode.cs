// Stand-in for DevExpress.XtraReports.UI.XRBarCode: a bar code in a report; the stand-in renderer draws
// the encoded data through the symbology.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraReports.UI
{
    public class XRBarCode : XRControl
    {
        public BarCodeGeneratorBase Symbology { get; set; } = new QRCodeGenerator();
        public bool AutoModule { get; set; }
        public float Module { get; set; } = 2f;
        public bool ShowText { get; set; } = true;
        public TextAlignment Alignment { get; set; }

        protected override void DrawContent(Graphics g, Rectangle r, object row)
        {
            (Symbology ?? new QRCodeGenerator()).Draw(g, r, GetText(row), Font ?? Control.DefaultFont, ShowText);
        }
    }
}
