using System.ComponentModel;

namespace ralraRex.Controls.Controls
{
    /// <summary>
    /// Сетка ralraRexGridEdit.
    /// </summary>
    [ToolboxItem(false)]
    public class ralraRexGridControl : DevExpress.XtraGrid.GridControl
    {
    }
}
