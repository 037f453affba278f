/*
 * Colors grid rows by document state: rows whose DOC_STATE reads "DEL" are red whether selected or
 * not, and all other rows get the system window-text and highlight-text colors.
 */
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Стиль отображения удаленных строк
    /// </summary>
    public class DeleteRowStyle : IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent style)
        {
            if (Utils.GetString(row["DOC_STATE"]) == "DEL")
            {
                style.ForeColor = style.SelectedForeColor = Color.Red;
            }
            else
            {
                style.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                style.SelectedForeColor = Color.FromKnownColor(KnownColor.HighlightText);
            }
        }
    }
}
