using System.Windows.Forms;

namespace ralraRex.ARMCommon.Controls
{
    /// <summary>
    /// Группа элементов рабочего места кассира.
    /// </summary>
    public class ARMGroupBox : GroupBox
    {
    }
}
