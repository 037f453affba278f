// Stand-in for the DevExpress enum DevExpress.XtraPrinting.BarCode.QRCodeVersion: the QR symbol size.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum QRCodeVersion { AutoVersion, Version4 }
}
