/*
 * Lists the cheque kinds of the cashier workstation. Each kind carries a display description and,
 * through EnumDbStoreValue, the code stored in the database, and two kinds also have an alias
 * name.
 */
using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Тип чека рабочего места кассира; в БД хранится код (CHEQUE.CHEQUE_TYPE). Синонимы — имена,
    /// которыми тип называют вызывающие.
    /// </summary>
    public enum ChequeType
    {
        [Description("Продажа")]
        [EnumDbStoreValue("SALE")]
        Sale = 0,
        /// <summary>
        /// Armsale has no attributes and the same value 0 as Sale, so comparisons treat the two as
        /// one. A lookup of the attributes by member name can land on either field.
        /// </summary>
        Armsale = Sale,

        [Description("Возврат")]
        [EnumDbStoreValue("RETURN")]
        Refund = 1,
        /// <summary>
        /// ReturnSale has the same value 1 as Refund and carries no attributes of its own.
        /// </summary>
        ReturnSale = Refund,

        [Description("Внесение")]
        [EnumDbStoreValue("CASH_IN")]
        CASH_IN = 2,

        [Description("Изъятие")]
        [EnumDbStoreValue("CASH_OUT")]
        CASH_OUT = 3,

        [Description("X-отчёт")]
        [EnumDbStoreValue("X_REPORT")]
        X_REPORT = 4,

        [Description("Z-отчёт")]
        [EnumDbStoreValue("Z_REPORT")]
        Z_REPORT = 5,

        [Description("Предзаказ")]
        [EnumDbStoreValue("PREORDER")]
        Preorder = 6,

        [Description("Льготный рецепт")]
        [EnumDbStoreValue("CALROREX")]
        CALROREX = 7,

        [Description("Внесение неинкассированной наличности")]
        [EnumDbStoreValue("EXCHANGE_CASH_NONMERCH")]
        ExchangeCashNonmerch = 8
    }
}
