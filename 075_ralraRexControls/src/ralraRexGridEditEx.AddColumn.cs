using DevExpress.XtraGrid.Views.BandedGrid;

namespace ralraRex.Controls
{
    public partial class ralraRexGridEditEx
    {
        /// <summary>
        /// Столбец только для просмотра (136, ImportDigitalInvoiceForm: предпросмотр строк накладной).
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn AddColumn(GridBand gridBand, int bandRowIndex, int width, string fieldName, string caption)
        {
            return AddColumn(gridBand, bandRowIndex, width, fieldName, caption, false);
        }
    }
}
