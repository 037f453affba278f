/*
 * Metadata column for dates: when Format is empty, the column returned by the base class gets the
 * dd.MM.yyyy pattern, so only the date part is shown.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Колонка даты; без заданного формата показывается как dd.MM.yyyy.</summary>
    [Serializable]
    public class MetaGeColumnDateTime : MetaGeColumn
    {
        public override DataGridViewColumn GetColumn()
        {
            DataGridViewColumn column = base.GetColumn();
            if (string.IsNullOrEmpty(Format))
                column.DefaultCellStyle.Format = "dd.MM.yyyy";
            return column;
        }
    }
}
