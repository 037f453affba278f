/*
 * Enumerates the device fault conditions a registrator can report, each member carrying a Russian
 * Description text; values run from 0 for None to 8 for DisconnectServerEmmission.
 */
using System.ComponentModel;

namespace ralraRex.RegistratorWrapper
{
    public enum EDeviceError
    {
        [Description("Нет ошибок")]
        None,
        [Description("Устройство недоступно")]
        NotAccessible,
        [Description("Устройство не функционирует")]
        OutOfService,
        [Description("Отсутствует МБ РВ")]
        MBNotExists,
        [Description("Истек срок использования МБ РВ")]
        MBUseExpired,
        [Description("МБ РВ блокирован")]
        MBBlocked,
        [Description("МБ РВ не функционален")]
        MBOutOfService,
        [Description("РВ не зарегистрирован")]
        NotRegistered,
        [Description("Отсутствует связь с СЭ")]
        DisconnectServerEmmission
    }
}
