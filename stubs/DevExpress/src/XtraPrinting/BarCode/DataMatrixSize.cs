// Stand-in for the DevExpress enum DevExpress.XtraPrinting.BarCode.DataMatrixSize: the Data Matrix symbol size.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum DataMatrixSize { MatrixAuto }
}
