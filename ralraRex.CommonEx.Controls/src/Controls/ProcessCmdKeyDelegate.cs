using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Клавиша-команда поля (ProcessCmdKey); true - клавиша обработана.
    /// </summary>
    public delegate bool ProcessCmdKeyDelegate(ref Message msg, Keys keyData);
}
