/*
 * Cell-formatting event arguments that also carry a search string and a colour-setting source.
 * Formatting handlers use them to highlight rows that match the current search and to pick a
 * colour scheme.
 */
namespace ralraRex.ARMCasherNew.Forms.GridFormatter
{
    public class CustomDataGridViewCellFormattingEventArgs : System.Windows.Forms.DataGridViewCellFormattingEventArgs
    {
        public CustomDataGridViewCellFormattingEventArgs(int columnIndex, int rowIndex, object value, System.Type desiredType,
            System.Windows.Forms.DataGridViewCellStyle cellStyle)
            : base(columnIndex, rowIndex, value, desiredType, cellStyle)
        {
        }

        /// <summary>
        /// Builds these arguments from ordinary formatting arguments. SearchString and
        /// SourceColorSetting start out null.
        /// </summary>
        public CustomDataGridViewCellFormattingEventArgs(System.Windows.Forms.DataGridViewCellFormattingEventArgs eventArgs)
            : this(eventArgs.ColumnIndex, eventArgs.RowIndex, eventArgs.Value, eventArgs.DesiredType, eventArgs.CellStyle)
        {
        }

        /// <summary>
        /// Handlers compare this with a row's internal barcode.
        /// </summary>
        public string SearchString { get; set; }

        public ralraRex.ARMBusinessLogic.ColorSettingsUtils.SourceColorSetting SourceColorSetting { get; set; }
    }
}
