// Stand-in for DevExpress.XtraPrinting.BarCode.DataMatrixGenerator: the Data Matrix symbology.
namespace DevExpress.XtraPrinting.BarCode
{
    public class DataMatrixGenerator : BarCodeGeneratorBase
    {
        protected override string Name { get { return "DataMatrix"; } }

        /// <summary>
        /// This stub ignores both when drawing, unlike DevExpress.
        /// </summary>
        public DataMatrixSize MatrixSize { get; set; }
        public DataMatrixCompactionMode CompactionMode { get; set; }
    }
}
