using System.Windows.Forms;

namespace ralraRex.ARMCommon.Controls
{
    /// <summary>
    /// Флажок рабочего места кассира.
    /// </summary>
    public class ARMCheckBox : CheckBox
    {
    }
}
