using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Тип чека
    /// </summary>
    public enum ChequeType : int
    {
        /// <summary>
        /// Description gives the display label; EnumDbStoreValue gives the string form used for
        /// storage.
        /// </summary>
        [Description("Продажа")]
        [EnumDbStoreValue("SALE")]
        Sale = 0,

        [Description("Возврат")]
        [EnumDbStoreValue("RETURN")]
        Return = 1,

        [Description("Внесение")]
        [EnumDbStoreValue("CASH_IN")]
        CashIn = 2,

        [Description("Изъятие")]
        [EnumDbStoreValue("CASH_OUT")]
        CashOut = 3,

        /// <summary>
        /// Тип не определён (в БД не хранится).
        /// </summary>
        [Description("Неизвестный")]
        Unknown = -1,
    }
}
