using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Картинки кнопок по коду кнопки из метаданных клиента (SYS_CLEAR_VALUE, SYS_OPEN_PLUGIN ...).
    /// </summary>
    internal static class HelperStrip
    {
        /// <summary>Ставит кнопке картинку кнопки метаданных с кодом code (нет такой - без картинки).</summary>
        public static void SetImage(ButtonBase button, string code)
        {
            button.Image = AppManager.ButtonImage(code);
        }
    }
}
