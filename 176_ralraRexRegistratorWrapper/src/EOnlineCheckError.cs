/*
 * Lists the results of an online status change for a marking code, each with a Russian Description
 * text.
 */
using System.ComponentModel;

namespace ralraRex.RegistratorWrapper
{
    public enum EOnlineCheckError
    {
        /// <summary>
        /// Success is value 0 here, and the error values run from 1 to 4.
        /// </summary>
        [Description("Статус успешно изменён")]
        StatusSuccessfullyChanged,
        [Description("КИЗ отсутствует в базе АС «Серверы СКЗКМ» или ИС МП")]
        KIZNotExists,
        [Description("Некорректный формат КИЗ")]
        KIZFormatInvalid,
        [Description("Не прошла криптографическая проверка КПКИЗ")]
        KIZCriptoProveCancel,
        [Description("КИЗ имеет в базе АС «Серверы СКЗКМ» статус не совместимый с запрашиваемым изменением")]
        KIZStatesInconsistent,
    }
}
