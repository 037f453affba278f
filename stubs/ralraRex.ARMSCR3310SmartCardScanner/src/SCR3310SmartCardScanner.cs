// Stand-in for ralraRex.ARMSCR3310SmartCardScanner, the cash desk's wrapper of the SCR3310
// smart-card reader (a device that can't be had here). It finds no reader, as on a till without
// one: the sales screen then works with the keyboard scanner alone.
using System;
using System.ComponentModel;

namespace ralraRex.ARMSCR3310SmartCardScanner
{
    /// <summary>
    /// Считыватель смарт-карт SCR3310: номер вставленной карты передаётся обработчику штрихкода формы.
    /// </summary>
    public class SCR3310SmartCardScanner : Component
    {
        /// <summary>
        /// Подключается к считывателю; null — считыватель не найден.
        /// </summary>
        /// <param name="cardRead">Получает номер вставленной карты.</param>
        public static SCR3310SmartCardScanner Initialize(Action<string> cardRead)
        {
            return null;
        }
    }
}
