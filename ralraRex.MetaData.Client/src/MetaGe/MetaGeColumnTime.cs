/*
 * Metadata column for time spans: when Format is empty it shows hours and minutes, with the colon
 * escaped as TimeSpan custom formats require.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Колонка времени (TimeSpan); без заданного формата показывается как чч:мм.</summary>
    [Serializable]
    public class MetaGeColumnTime : MetaGeColumn
    {
        public override DataGridViewColumn GetColumn()
        {
            DataGridViewColumn column = base.GetColumn();
            if (string.IsNullOrEmpty(Format))
                column.DefaultCellStyle.Format = "hh\\:mm";
            return column;
        }
    }
}
