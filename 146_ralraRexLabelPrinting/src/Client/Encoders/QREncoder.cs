/*
 * Draws a QR code into a rectangle. It builds a one-band DevExpress report holding a barcode
 * control, exports that report as an EMF image and draws the image onto the caller's Graphics.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;

namespace ralraRex.LabelPrinting.Client.Encoders
{
    public class QREncoder : EANEncoderBase
    {
        /// <summary>
        /// Выводит QR код в заданный прямоугольник с помощью XtraReport.
        /// </summary>
        /// <param name="barcodeStr"></param>
        /// <param name="lineWidth"></param>
        /// <param name="lineLength"></param>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="font"></param>
        public override void DrawBarcodeOnGraphics(string barcodeStr, int lineWidth, int lineLength, Graphics g, Rectangle rect, Font font)
        {
            // Blank or whitespace content draws nothing; lineWidth, lineLength and font are not
            // used by this encoder.
            if (string.IsNullOrWhiteSpace(barcodeStr))
                return;

            using (var report = new XtraReport())
            {
                report.Bands.Add(new DetailBand());
                var bc = new XRBarCode
                         {
                             AutoModule = true
                         };

                report.Bands[BandKind.Detail].Controls.Add(bc);

                bc.Size = new Size(rect.Width, rect.Height);

                var qrCodeGenerator = new QRCodeGenerator();

                bc.Symbology = qrCodeGenerator;
                bc.Text = barcodeStr;
                bc.StylePriority.UsePadding = false;

                // At 254 dpi one unit is a tenth of a millimetre, so the zero padding and the 5.08
                // module are in those units, and the text under the symbol is turned off.
                bc.Dpi = 254f;
                bc.Module = 5.08f;
                bc.ShowText = false;
                bc.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254);

                using (var ms = new MemoryStream())
                {
                    report.ExportToImage(ms, ImageFormat.Emf);
                    ms.Position = 0;
                    var emf = System.Drawing.Image.FromStream(ms);
                    // The image is drawn at its own size from the rectangle's top-left corner and
                    // clipped to the rectangle, not scaled to fit.
                    g.DrawImageUnscaledAndClipped(emf, rect);
                }
            }
        }
    }
}
