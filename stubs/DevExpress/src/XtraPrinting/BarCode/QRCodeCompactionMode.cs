// Stand-in for the DevExpress enum DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode: the QR data mode.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum QRCodeCompactionMode { AlphaNumeric, Byte }
}
