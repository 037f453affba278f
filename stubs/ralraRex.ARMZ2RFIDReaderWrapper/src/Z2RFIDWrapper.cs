// Stand-in for ralraRex.ARMZ2RFIDReaderWrapper, the cash desk's wrapper of the Z-2 RFID card
// reader (a device that can't be had here). It finds no reader, as on a till without one: the
// sales screen then works with the keyboard scanner alone.
using System;
using System.ComponentModel;

namespace ralraRex.ARMZ2RFIDReaderWrapper
{
    /// <summary>
    /// Считыватель карт Z-2: номер приложенной карты передаётся обработчику штрихкода формы.
    /// </summary>
    public class Z2RFIDWrapper : Component
    {
        /// <summary>
        /// Подключается к считывателю; null — считыватель не найден.
        /// </summary>
        /// <param name="cardRead">Получает номер приложенной карты.</param>
        /// <param name="connectionChanged">Получает состояние связи со считывателем.</param>
        public static Z2RFIDWrapper Initialize(Action<string> cardRead, Action<bool> connectionChanged)
        {
            return null;
        }
    }
}
