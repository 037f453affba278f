/*
 * Metadata column that shows its value in the grid as a check box column, so the value is toggled
 * rather than typed.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Колонка признака: флажок.</summary>
    [Serializable]
    public class MetaGeColumnBoolean : MetaGeColumn
    {
        protected override DataGridViewColumn CreateColumn()
        {
            return new DataGridViewCheckBoxColumn();
        }
    }
}
