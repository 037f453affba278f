/*
 * Lists the import and replication operations as named values, each with a Russian Description
 * attribute giving its display text.
 */
using System.ComponentModel;

namespace ralraRex.Replication.Domain.AppLock
{
    /// <summary>
    /// Every value is set explicitly from 0 to 8, so each member keeps its number even if members
    /// are reordered.
    /// </summary>
    public enum EAppLockResource
    {
        [Description(@"Импорт АП")]
        AP_I = 0,
        [Description(@"Репликация импорт сессий")]
        R_IM = 1,
        [Description(@"Репликация экспорт сессий")]
        R_EX = 2,
        [Description(@"Репликация создание сессий")]
        R_CR = 3,
        [Description(@"Репликация изменение настроек")]
        R_CH = 4,
        [Description(@"Репликация RabbitM экспорт")]
        R_RS = 5,
        [Description(@"Репликация RabbitM импорт")]
        R_RR = 6,
        [Description(@"Репликация RabbitM выгрузка (ralraRex.Replication.Sender)")]
        ReplicationSender = 7,
        [Description(@"Репликация RabbitM загрузка (ralraRex.Replication.Receiver)")]
        ReplicationProcessing = 8
    }
}
