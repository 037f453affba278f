/*
 * Declares the register's operating modes as numbered constants. Each one carries a Russian
 * Description attribute that can be read by reflection to get a readable mode name.
 */
namespace ralraRex.ARMCasher.ShtrihFRDriver_54FZ
{
    using System.ComponentModel;

    /// <summary>
    /// Режимы ККМ.
    /// Соответствует свойству ECRMode.
    /// </summary>
    internal enum ECRModes
    {
        /// <summary>
        /// Values are explicit from 0 to 12, so a numeric mode casts to the member with the same
        /// number; renumbering would change that mapping.
        /// </summary>
        [Description("Принтер в рабочем режиме")]
        PrinterIsOK = 0,
        [Description("Выдача данных")]
        ReturningData = 1,
        /// <summary>
        /// Modes 2 and 3 both mean an open shift and differ only in whether its 24 hours have run
        /// out.
        /// </summary>
        [Description("Открытая смена, 24 часа не кончились")]
        OpenChangingBefore24 = 2,
        [Description("Открытая смена, 24 часа кончились")]
        OpenChangingAfter24 = 3,
        [Description("Закрытая смена")]
        ClosedChanging = 4,
        [Description("Блокировка по неправильному паролю налогового инспектора")]
        InvalidTaxOffierPassword = 5,
        [Description("Ожидание подтверждения ввода даты")]
        WaitingForDate = 6,
        [Description("Разрешение изменения положения десятичной точки")]
        WaitingForChangeDecimalPoint = 7,
        [Description("Открытый документ")]
        OpenDocument = 8,
        [Description("Режим разрешения технологического обнуления")]
        Nulling = 9,
        [Description("Тестовый прогон")]
        Testint = 10,
        [Description("Печать полного фискального отчета")]
        PrintingFullReport = 11,
        [Description("Печать длинного отчета ЭКЛЗ")]
        PrintLongReportEKLZ = 12
    }
}
