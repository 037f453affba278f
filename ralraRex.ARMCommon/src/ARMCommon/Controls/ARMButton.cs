using System.Windows.Forms;

namespace ralraRex.ARMCommon.Controls
{
    /// <summary>
    /// Кнопка рабочего места кассира.
    /// </summary>
    public class ARMButton : Button
    {
    }
}
