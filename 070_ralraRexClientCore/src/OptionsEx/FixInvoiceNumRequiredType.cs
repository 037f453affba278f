using System;
using System.ComponentModel;

namespace ralraRex.Client.Core.OptionsEx
{
    /// <summary>
    /// Values start at bit 1, so no member is 1 and no zero member exists; a value of 0 means none
    /// is set.
    /// </summary>
    [Flags]
    public enum FixInvoiceNumRequiredType
    {
        /// <summary>
        /// Фиксировать номер накладной
        /// </summary>
        [Description("Фиксировать номер накладной")]
        Yes = 1 << 1,
        /// <summary>
        /// Не фиксировать номер накладной
        /// </summary>
        [Description("Не фиксировать номер накладной")]
        No = 1 << 2,
        /// <summary>
        /// Предупреждать при сохранении накладной
        /// </summary>
        [Description("Предупреждать при сохранении накладной")]
        Warning = 1 << 3,
        /// <summary>
        /// Учитывать свойство "Беззалоговая"
        /// </summary>
        [Description("Учитывать свойство \"Беззалоговая\"")]
        ConsideringFreeOfNDS = 1 << 4,
        /// <summary>
        /// Акт возврата: проверять поля корректировочного счета-фактуры всегда, не читая признак НДС поставщика
        /// </summary>
        [Description("Проверять всегда, без учета НДС поставщика")]
        ALWAYS_VAT = 1 << 5,

        // Синонимы, которыми флаги называет акт возврата поставщику (те же значения).
        [Description("Фиксировать номер накладной")]
        NO_MARK = Yes,
        [Description("Предупреждать при сохранении накладной")]
        DOCUMENT_ACTUALIZATION = Warning
    }
}
