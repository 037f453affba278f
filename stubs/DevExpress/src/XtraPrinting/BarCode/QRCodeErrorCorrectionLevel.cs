// Stand-in for the DevExpress enum DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel: the error correction of a QR code.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum QRCodeErrorCorrectionLevel { L, H }
}
