using System.Windows.Forms;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Ячейка выбора из списка, который заполняет форма перед правкой (Items).
    /// </summary>
    public class ComboBoxCell : DataGridViewComboBoxCell
    {
        public ComboBoxCell()
        {
            DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            FlatStyle = FlatStyle.Standard;
        }
    }
}
