using System.Windows.Forms;

namespace ralraRex.ARMCommon.Controls
{
    /// <summary>
    /// Поле ввода рабочего места кассира.
    /// </summary>
    public class ARMTextBox : TextBox
    {
    }
}
