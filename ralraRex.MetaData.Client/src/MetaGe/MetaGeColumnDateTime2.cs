using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Колонка даты и времени; без заданного формата показывается как dd.MM.yyyy HH:mm.</summary>
    [Serializable]
    public class MetaGeColumnDateTime2 : MetaGeColumn
    {
        public override DataGridViewColumn GetColumn()
        {
            DataGridViewColumn column = base.GetColumn();
            if (string.IsNullOrEmpty(Format))
                column.DefaultCellStyle.Format = "dd.MM.yyyy HH:mm";
            return column;
        }
    }
}
