/*
 * Names the device modes that ShtrihFRDriver gets by casting the driver's ECRMode integer. Members
 * take implicit values 0 to 12 in declaration order, so reordering them changes every cast; for
 * example OpenDocument is 8, the value Annulate tests as a raw number. The Description texts are
 * shown in error messages through GetAttributeDescription.
 */
using System.ComponentModel;

namespace ralraRex.ARMCasher.ShtrihFRDriverEx
{
    internal enum ECRModes
    {
        [Description("Принтер в рабочем режиме")] PrinterIsOK,
        [Description("Выдача данных")] ReturningData,
        [Description("Открытая смена, 24 часа не кончились")] OpenChangingBefore24,
        [Description("Открытая смена, 24 часа кончились")] OpenChangingAfter24,
        [Description("Закрытая смена")] ClosedChanging,
        [Description("Блокировка по неправильному паролю налогового инспектора")] InvalidTaxOffierPassword,
        [Description("Ожидание подтверждения ввода даты")] WaitingForDate,
        [Description("Разрешение изменения положения десятичной точки")] WaitingForChangeDecimalPoint,
        [Description("Открытый документ")] OpenDocument,
        [Description("Режим разрешения технологического обнуления")] Nulling,
        [Description("Тестовый прогон")] Testint,
        [Description("Печать полного фискального отчета")] PrintingFullReport,
        [Description("Печать длинного отчета ЭКЛЗ")] PrintLongReportEKLZ
    }
}
