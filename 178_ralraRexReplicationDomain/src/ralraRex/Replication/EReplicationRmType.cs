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
        Partial
    }
}
