/*
 * Lists the device's operating modes, numbered 0x0 through 0xc, each tagged with a Description
 * attribute that holds its Russian display text.
 */
namespace ralraRex.ARMCasher.ShtrihFRDriver_FFD_1_2
{
    using ralraRex.ARMCommon;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Values are explicit and contiguous from 0 to 12, so a number in that range cast to this type
    /// lands on a named member, while a number outside it, such as 13, becomes an unnamed value
    /// with no Description.
    /// </summary>
    internal enum ECRModes
    {
        [Description("Принтер в рабочем режиме")]
        PrinterIsOK = 0x0,
        [Description("Выдача данных")]
        ReturningData = 0x1,
        [Description("Открытая смена, 24 часа не кончились")]
        OpenChangingBefore24 = 0x2,
        /// <summary>
        /// Per its description, this differs from OpenChangingBefore24 only in that the open
        /// shift's 24 hours have run out.
        /// </summary>
        [Description("Открытая смена, 24 часа кончились")]
        OpenChangingAfter24 = 0x3,
        [Description("Закрытая смена")]
        ClosedChanging = 0x4,
        [Description("Блокировка по неправильному паролю налогового инспектора")]
        InvalidTaxOffierPassword = 0x5,
        [Description("Ожидание подтверждения ввода даты")]
        WaitingForDate = 0x6,
        [Description("Разрешение изменения положения десятичной точки")]
        WaitingForChangeDecimalPoint = 0x7,
        [Description("Открытый документ")]
        OpenDocument = 0x8,
        [Description("Режим разрешения технологического обнуления")]
        Nulling = 0x9,
        [Description("Тестовый прогон")]
        Testint = 0xa,
        [Description("Печать полного фискального отчета")]
        PrintingFullReport = 0xb,
        [Description("Печать длинного отчета ЭКЛЗ")]
        PrintLongReportEKLZ = 0xc
    }
}
