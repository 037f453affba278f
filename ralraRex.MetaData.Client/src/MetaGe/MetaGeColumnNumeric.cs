/*
 * Metadata column built on a DataGridViewNumericCell template with right-aligned values; unlike
 * MetaGeColumnNumeric2, it has no per-column decimal setting.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Числовая колонка: число вводится полем DataGridViewNumericEditingControl.</summary>
    [Serializable]
    public class MetaGeColumnNumeric : MetaGeColumn
    {
        protected override DataGridViewColumn CreateColumn()
        {
            DataGridViewColumn column = new DataGridViewColumn(new DataGridViewNumericCell());
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            return column;
        }
    }
}
