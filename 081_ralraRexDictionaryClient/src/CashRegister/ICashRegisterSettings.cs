using System;

using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.XtraEditors;


namespace ralraRex.Dictionary.Client.CashRegister
{
    /// <summary>
    /// Интерфейс для настроек контрола.
    /// </summary>
    interface ICashRegisterSettings
    {
        /// <summary>
        /// Инициализация настроек контрола из XML.
        /// </summary>
        /// <param name="xmlValue">Строка в формате XML.</param>
        void Init(String xmlValue);

        /// <summary>
        /// Сериализация в столку XML.
        /// </summary>
        /// <returns>Строка XML.</returns>
        String ToXml();

        /// <summary>
        /// Событие, оповещающее об изменении состояния настроек.
        /// </summary>
        event EventHandler<EventArgs> Changed;

        /// <summary>
        /// Создать контрол для вывода его в UI.
        /// </summary>
        /// <returns>Экземпляр контрола.</returns>
        Control GetControl();
    }
}
