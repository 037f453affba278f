using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Колонка выбора из списка; список (Items ячеек или колонки) заполняет форма.</summary>
    [Serializable]
    public class MetaGeColumnComboBox : MetaGeColumn
    {
        protected override DataGridViewColumn CreateColumn()
        {
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
            column.CellTemplate = new ComboBoxCell();
            return column;
        }
    }
}
