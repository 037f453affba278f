// Stand-in for the DevExpress enum DevExpress.XtraPrinting.BarCode.Code128Charset: the Code 128 character set.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum Code128Charset { CharsetA, CharsetAuto }
}
