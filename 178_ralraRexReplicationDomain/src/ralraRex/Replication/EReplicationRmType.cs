using System.ComponentModel;

namespace ralraRex.Replication
{
    /// <summary>
    /// Тип выгрузки для репликации ralraRex_RM.
    /// </summary>
    public enum EReplicationRmType
    {
        /// <summary>
        /// Ничего не выгружать
        /// </summary>
        [Description("Ничего не выгружать")]
        None,

        /// <summary>
        /// Полная выгрузка до глобального кода (модификатора).
        /// </summary>
        [Description("Полная выгрузка по глобальному коду")]
        FullToGlobalCode,

        /// <summary>
        /// Частичная выгрузка.
        /// </summary>
        [Description("Частичная выгрузка")]
        Partial,

        /// <summary>
        /// Выгрузка изменений с сохранением отметок (TS) последней выгрузки.
        /// </summary>
        [Description("Выгрузка изменений")]
        Sender,

        /// <summary>
        /// Выгрузка всех данных с нулевых отметок, отметки не сохраняются.
        /// </summary>
        [Description("Выгрузка всех данных")]
        Sender2,

        /// <summary>
        /// Рассылка всем участникам: выгрузка изменений (Sender).
        /// </summary>
        RMSendAll = Sender,

        /// <summary>
        /// Отправка одному получателю: выгрузка всех данных (Sender2).
        /// </summary>
        RMSingle = Sender2
    }
}
