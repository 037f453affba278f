// Stand-in for DevExpress.XtraPrinting.BarCode.QRCodeGenerator: the QR code symbology.
namespace DevExpress.XtraPrinting.BarCode
{
    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        protected override string Name { get { return "QR"; } }

        /// <summary>
        /// This stub ignores all three when drawing, unlike DevExpress.
        /// </summary>
        public QRCodeCompactionMode CompactionMode { get; set; }
        public QRCodeVersion Version { get; set; }
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; }
    }
}
