/*
 * Builds the fixed Russian message texts used for KKM errors, cashier prompts and test-driver log
 * lines. Each method returns a new string and holds no state. The ones with parameters fill them
 * in with string.Format under the current culture, so numbers follow that culture's separators.
 */
namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Тексты сообщений фискальных регистраторов для кассира и журнала.
    /// </summary>
    public static class KKMSysMessageUtils
    {
        public static string GetMessageCheckSizeExceeded()
        {
            return "Превышен допустимый размер чека";
        }

        public static string GetMessageCommandIsNotSupportedInThisMode()
        {
            return "Команда не поддерживается в данном режиме ККМ";
        }

        /// <summary>
        /// Same text as the method above, but with the mode appended after a colon; a null mode
        /// gives an empty tail, since string.Format prints null as empty.
        /// </summary>
        public static string GetMessageCommandIsNotSupportedInThisModeWithCode(string mode)
        {
            return string.Format("Команда не поддерживается в режиме ККМ: {0}", mode);
        }

        public static string GetMessageEmptyPaymentTypeExternalId()
        {
            return "Не задан внешний код вида оплаты ККМ";
        }

        public static string GetMessageEmptyPaymentTypeName()
        {
            return "Не задано наименование вида оплаты ККМ";
        }

        /// <summary>
        /// The unrecognised code is inserted exactly as passed, so the caller decides how it is
        /// rendered.
        /// </summary>
        public static string GetMessageErrorCodeCannotBeRecognized(string code)
        {
            return string.Format("Не удалось распознать код ошибки ККМ: {0}", code);
        }

        /// <summary>
        /// The value that could not be brought to GTIN form is inserted unchanged, so the message
        /// shows exactly what failed.
        /// </summary>
        public static string GetMessageFailedChangeValueInGtinFormat(string value)
        {
            return string.Format("Не удалось преобразовать значение {0} в формат GTIN", value);
        }

        public static string GetMessageFailedCheckDocumentStatus()
        {
            return "Не удалось проверить состояние документа в ККМ";
        }

        public static string GetMessageFailedCheckMarkingCodeUsingKkm()
        {
            return "Не удалось проверить код маркировки средствами ККМ";
        }

        /// <summary>
        /// dataType names the target type and is inserted verbatim.
        /// </summary>
        public static string GetMessageFailedConvertDataReceivedFromCashRegister(string dataType)
        {
            return string.Format("Не удалось преобразовать данные, полученные от ККМ, в тип {0}", dataType);
        }

        public static string GetMessageFailedReceiveResponseFromCashRegister()
        {
            return "Не удалось получить ответ от ККМ";
        }

        public static string GetMessageFailedToEstablishConnectionWithKkm()
        {
            return "Не удалось установить связь с ККМ";
        }

        public static string GetMessageFailedToEstablishConnectionWithKkmDriver()
        {
            return "Не удалось установить связь с драйвером ККМ";
        }

        /// <summary>
        /// Variant of the connection message that appends the given description after a colon.
        /// </summary>
        public static string GetMessageFailedToEstablishConnectionWithKkmWithDescription(string description)
        {
            return string.Format("Не удалось установить связь с ККМ: {0}", description);
        }

        public static string GetMessageHashesReceivedDataDoNotMatch()
        {
            return "Контрольная сумма полученных от ККМ данных не совпадает";
        }

        /// <summary>
        /// The mode is shown as passed in.
        /// </summary>
        public static string GetMessageInvalidMode(string mode)
        {
            return string.Format("Неверный режим ККМ: {0}", mode);
        }

        public static string GetMessageInvalidPaymentTypeExternalId()
        {
            return "Неверный внешний код вида оплаты ККМ";
        }

        /// <summary>
        /// The status is inserted as given.
        /// </summary>
        public static string GetMessageInvalidStatus(string status)
        {
            return string.Format("Неверное состояние ККМ: {0}", status);
        }

        /// <summary>
        /// The placeholders are in reverse order: {1} takes the rate and {0} the goods name, so
        /// ("Milk", 20) gives "Неверная ставка НДС 20% у товара Milk". The rate is an int, so
        /// fractional rates cannot be shown.
        /// </summary>
        public static string GetMessageInvalidVatSal(string goodsName, int vatSal)
        {
            return string.Format("Неверная ставка НДС {1}% у товара {0}", goodsName, vatSal);
        }

        public static string GetMessageKizMarkProcessStatusIsUnknown()
        {
            return "Не определён планируемый статус товара с кодом маркировки";
        }

        public static string GetMessageNoConnection()
        {
            return "Нет связи с ККМ";
        }

        public static string GetMessageNoPaper()
        {
            return "В ККМ нет бумаги";
        }

        public static string GetMessageNotImplementedAnnulate()
        {
            return "Аннулирование чека не поддерживается драйвером ККМ";
        }

        /// <summary>
        /// The error comes first, then a CR LF break and a question, so the whole text reads as a
        /// yes/no prompt.
        /// </summary>
        public static string GetMessageReprintAfterError(string error)
        {
            return string.Format("Ошибка при печати: {0}\r\nПовторить печать?", error);
        }

        public static string GetMessageReturnedEmptyValue()
        {
            return "ККМ вернула пустое значение";
        }

        /// <summary>
        /// Text for refusing the calculation-state report while a shift is open; it states the
        /// closed-shift condition itself.
        /// </summary>
        public static string GetMessageShiftOpenedForCalcStateReport()
        {
            return "Отчёт о состоянии расчётов печатается только при закрытой смене";
        }

        public static string GetMessageTestDriverAnnulate()
        {
            return "Тестовый драйвер: чек аннулирован";
        }

        public static string GetMessageTestDriverCalcStateReportPrinted()
        {
            return "Тестовый драйвер: напечатан отчёт о состоянии расчётов";
        }

        public static string GetMessageTestDriverCashDrawerOpening()
        {
            return "Тестовый драйвер: открытие денежного ящика";
        }

        /// <summary>
        /// The whole cheque text follows the header on a new line, so multi-line cheque content
        /// stays intact.
        /// </summary>
        public static string GetMessageTestDriverChequePrinted(string cheque)
        {
            return string.Format("Тестовый драйвер: напечатан чек\r\n{0}", cheque);
        }

        /// <summary>
        /// The 0.00 format always shows two decimals: 1500 becomes "1500.00" and 7.1 becomes
        /// "7.10", with the culture's decimal separator.
        /// </summary>
        public static string GetMessageTestDriverDepositForAmount(decimal summ)
        {
            return string.Format("Тестовый драйвер: внесение на сумму {0:0.00}", summ);
        }

        public static string GetMessageTestDriverErrorModePrintCheque()
        {
            return "Тестовый драйвер: режим ошибки, чек не напечатан";
        }

        /// <summary>
        /// The document text is appended after a CR LF, as in the printed-cheque message.
        /// </summary>
        public static string GetMessageTestDriverNonFiscalDocumentBeenPrinted(string document)
        {
            return string.Format("Тестовый драйвер: напечатан нефискальный документ\r\n{0}", document);
        }

        public static string GetMessageTestDriverTaxReportPrinted()
        {
            return "Тестовый драйвер: напечатан налоговый отчёт";
        }

        /// <summary>
        /// Same two-decimal format as the deposit message.
        /// </summary>
        public static string GetMessageTestDriverWithdrawalForAmount(decimal summ)
        {
            return string.Format("Тестовый драйвер: изъятие на сумму {0:0.00}", summ);
        }

        public static string GetMessageTestDriverXReportPrinted()
        {
            return "Тестовый драйвер: напечатан X-отчёт";
        }

        public static string GetMessageTestDriverZReportPrinted()
        {
            return "Тестовый драйвер: напечатан Z-отчёт";
        }
    }
}
