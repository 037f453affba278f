/*
 * Metadata column shown as a text box column whose default cell style turns word wrapping on, so
 * long values take several lines in the cell.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Колонка многострочного текста: текст переносится по словам.</summary>
    [Serializable]
    public class MetaGeColumnMultiLineText : MetaGeColumn
    {
        protected override DataGridViewColumn CreateColumn()
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            return column;
        }
    }
}
