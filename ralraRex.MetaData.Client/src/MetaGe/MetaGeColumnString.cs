/*
 * Metadata column shown as a plain text box column, so its value is edited as free text.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Колонка строки: значение правится в поле ввода.</summary>
    [Serializable]
    public class MetaGeColumnString : MetaGeColumn
    {
        protected override DataGridViewColumn CreateColumn()
        {
            return new DataGridViewTextBoxColumn();
        }
    }
}
