/*
 * Lists invoice line properties that can take priority under the settings; SysFlag ties four of
 * them to system option constants, and Description names them for display.
 */
using System.ComponentModel;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Приоритетный тип свойства строки накладной в соответствии с настройками
    /// </summary>
    internal enum PriorityPropertyType
    {
        [SysFlag(Const.C_SYS_FLAG_DATESORT)]
        [Description("Срок годности")]
        BestBefore,
        /// <summary>
        /// Uses the same constant as DateOfGovContract; only the numeric argument differs.
        /// </summary>
        [SysFlag(Const.C_SYS_FLAG_DATESORT_COME, 2d, null)]
        [Description("Дата поступления")]
        DateOfAcceptance,
        [SysFlag(Const.C_SYS_FLAG_DATESORT_COME, 1d, null)]
        [Description("Дата контракта")]
        DateOfGovContract,
        [SysFlag(Const.C_SYS_FLAG_KARTSORT_COME)]
        [Description("Поставщик")]
        IdSupplier,
        Denominator,
        CureFormAccordance
    }
}
