// Stand-in for the DevExpress enum DevExpress.XtraPrinting.BarCode.DataMatrixCompactionMode: the Data Matrix data mode.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum DataMatrixCompactionMode { Text, Binary }
}
