using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using ralraRex.ARMUtils;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Основа драйверов ККМ: настройки подключения (задаёт KkmWrapper), общий разбор и печать
    /// нефискальных документов и отчётов, реквизиты кассира, кэш результатов проверки кодов
    /// маркировки. Драйвер переопределяет вывод строки, QR-кода и нефискального документа.
    /// </summary>
    public abstract class DefaultKKMDriver
    {
        private const string QRCodePrefix = "QR:";

        /// <summary>
        /// Результаты проверки кодов маркировки на ККМ по ключу KIZ_MARK.GetKiz.
        /// </summary>
        protected readonly Dictionary<string, KizValidationResult> kizValidationResults = new Dictionary<string, KizValidationResult>();

        #region Настройки подключения (драйвер берёт нужные)

        public virtual int PortNumber { set { } }

        public virtual long PortBaudRate { set { } }

        public virtual string Password { set { } }

        public virtual string ConnectionType { set { } }

        public virtual string IpAddress { set { } }

        public virtual int IpPortNumber { set { } }

        public virtual bool WriteLog { set { } }

        public virtual int SleepTime { set { } }

        public virtual int Timeout { set { } }

        #endregion

        /// <summary>Печать без фискализации.</summary>
        public virtual bool NonFiscalMode
        {
            get { return false; }
        }

        /// <summary>Дата последнего чека; DateTime.MinValue — драйвер её не сообщает.</summary>
        public virtual DateTime LastChequeDate
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>Имя текущего кассира.</summary>
        protected string OperatorName
        {
            get { return KkmWrapper.OperatorName; }
        }

        /// <summary>ИНН текущего кассира.</summary>
        protected string OperatorInn
        {
            get { return KkmWrapper.OperatorInn; }
        }

        #region Вывод на устройство

        protected abstract void DrawString(string data);

        protected abstract void PrintQRCode(string qrCode);

        protected abstract void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader = false);

        /// <summary>
        /// Нефискальный документ из текста: строки по переводам строк.
        /// </summary>
        public virtual void PrintNonFiscalDoc(string dataString, bool printHeader)
        {
            PrintNonFiscalDoc(SplitLines(dataString), printHeader);
        }

        /// <summary>
        /// Строка с переносом по словам на ширину 42 символа.
        /// </summary>
        protected virtual void PrintStringWrap(string data)
        {
            foreach (string line in UtilsArm.Splice(data, 42, true))
                DrawString(line);
        }

        /// <summary>
        /// Печатает непустой текст построчно.
        /// </summary>
        protected void PrintIfNotEmpty(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;
            foreach (string line in SplitLines(text))
                DrawString(line);
        }

        /// <summary>
        /// Строка — QR-код для печати (начинается с "QR:").
        /// </summary>
        protected bool CheckForQRCode(string line)
        {
            return line != null && line.StartsWith(QRCodePrefix, StringComparison.OrdinalIgnoreCase);
        }

        protected void ThrowKKMOffException()
        {
            throw new KKMOffException(KKMSysMessageUtils.GetMessageNoConnection());
        }

        #endregion

        #region Тексты документов

        /// <summary>
        /// Копия чека для печати нефискальным документом.
        /// </summary>
        protected IEnumerable<string> GetChequeCopyToPrint(KKM_CHEQUE cheque)
        {
            List<string> lines = new List<string>();
            lines.Add("КОПИЯ ЧЕКА");
            lines.Add(cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return ? "ВОЗВРАТ ПРИХОДА" : "ПРИХОД");
            if (cheque.KkmChequeNumber != 0)
                lines.Add(string.Format("Чек № {0}", cheque.KkmChequeNumber));
            lines.Add(cheque.ChequeDate.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture));
            foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                lines.Add(string.IsNullOrEmpty(item.TITLE) ? item.GOODS_NAME : item.TITLE);
                lines.Add(string.Format("  {0} x {1} = {2}", item.QUANTITY.ToString("0.###", CultureInfo.InvariantCulture),
                    item.LOT_PRICE_VAT.FormatDecimal(2), (item.SUMM + item.SUMM_DISCOUNT).FormatDecimal(2)));
                if (item.SUMM_DISCOUNT != 0)
                    lines.Add(string.Format("  Скидка: {0}", item.SUMM_DISCOUNT.FormatDecimal(2)));
            }
            if (cheque.SUM_DISCOUNT != 0)
                lines.Add(string.Format("Скидка: {0}", cheque.SUM_DISCOUNT.FormatDecimal(2)));
            lines.Add(string.Format("ИТОГ: {0}", cheque.SUMM.FormatDecimal(2)));
            if (cheque.SUM_CASH != 0)
                lines.Add(string.Format("Наличными: {0}", cheque.SUM_CASH.FormatDecimal(2)));
            if (cheque.SUM_CARD != 0)
                lines.Add(string.Format("Безналичными: {0}", cheque.SUM_CARD.FormatDecimal(2)));
            if (cheque.SUM_CREDIT != 0)
                lines.Add(string.Format("В кредит: {0}", cheque.SUM_CREDIT.FormatDecimal(2)));
            if (cheque.SUM_PREPAYMENT != 0)
                lines.Add(string.Format("Предоплатой: {0}", cheque.SUM_PREPAYMENT.FormatDecimal(2)));
            return lines;
        }

        /// <summary>
        /// Отчёт по секциям; summTotal — сумма аннулированных документов.
        /// </summary>
        protected IEnumerable<string> GetSectionReportToPrint(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            List<string> lines = new List<string>();
            lines.Add("ОТЧЕТ ПО СЕКЦИЯМ");
            foreach (KKM_SectionReportData data in reportData)
            {
                lines.Add(string.Format("Секция {0}", data.SECTION_NUMBER));
                lines.Add(string.Format("  Сумма: ={0}", data.SUMM.FormatDecimal(2)));
                lines.Add(string.Format("  Скидка: ={0}", data.SUMM_DISCOUNT.FormatDecimal(2)));
                lines.Add(string.Format("  Итого: ={0}", data.SUMM_RESULT.FormatDecimal(2)));
            }
            lines.Add(string.Format("ИТОГО: ={0}", reportData.Sum(d => d.SUMM_RESULT).FormatDecimal(2)));
            lines.Add(string.Format("Аннулировано: ={0}", summTotal.FormatDecimal(2)));
            return lines;
        }

        /// <summary>
        /// Суточный отчёт по налоговым группам.
        /// </summary>
        protected IEnumerable<string> GetYReportData(IEnumerable<KKM_YReportData> reportData)
        {
            List<string> lines = new List<string>();
            lines.Add("СУТОЧНЫЙ ОТЧЕТ ПО НГ");
            decimal total = 0;
            foreach (KKM_YReportData data in reportData)
            {
                lines.Add(data.TAX_RATE_NAME);
                lines.Add(string.Format("  Сумма: ={0}", data.SUM.FormatDecimal(2)));
                lines.Add(string.Format("  Сумма налога: ={0}", data.SUM_TAX.FormatDecimal(2)));
                total += data.SUM;
            }
            lines.Add(string.Format("ИТОГО: ={0}", total.FormatDecimal(2)));
            return lines;
        }

        /// <summary>
        /// Суммы НДС по ставкам: "НДС 20%" слева, сумма справа, в строку ширины width.
        /// </summary>
        protected void PrintVAT(KKM_CHEQUE cheque, int width)
        {
            if (!KkmWrapperSettings.PrintVatTaxValues)
                return;
            foreach (KeyValuePair<int, decimal> vat in cheque.GetVatSum().OrderByDescending(v => v.Key))
            {
                string left = string.Format("НДС {0}%", vat.Key);
                string right = vat.Value.FormatDecimal(2);
                DrawString(left.PadRight(Math.Max(left.Length + 1, width - right.Length)) + right);
            }
        }

        /// <summary>
        /// Строки о дисконтных картах из параметров чека (узлы DISCOUNT_INFO) и объявления
        /// (ANNOUNCE_INFO); withAnnounce — добавлять объявления. Без сведений — null.
        /// </summary>
        protected IEnumerable<string> GetDiscountInfo(XmlDocument parameters, bool withAnnounce)
        {
            if (parameters == null || parameters.DocumentElement == null)
                return null;
            List<string> lines = new List<string>();
            foreach (XmlNode node in parameters.DocumentElement.SelectNodes("DISCOUNT_INFO"))
            {
                AddLine(lines, node, "CARD_NUMBER", "Дисконтная карта: {0}");
                AddLine(lines, node, "ACCUMULATION_SUM", "Накоплено: {0}");
                AddLine(lines, node, "NEXT_ACCUMULATION_SUM", "До следующего уровня: {0}");
                AddLine(lines, node, "BONUS_ADDED", "Начислено бонусов: {0}");
                AddLine(lines, node, "BONUS_REMAIN", "Остаток бонусов: {0}");
                XmlNodeList dontApply = node.SelectNodes("GOODS_BONUS_DONT_APPLY/GOOD_BONUS_DONT_APPLY");
                if (dontApply.Count > 0)
                {
                    lines.Add("Бонусы не начислены на товары:");
                    foreach (XmlNode goods in dontApply)
                        AddLine(lines, goods, "GOOD_NAME", " {0}");
                }
            }
            if (withAnnounce)
            {
                XmlNode announce = parameters.DocumentElement.SelectSingleNode("ANNOUNCE_INFO");
                if (announce != null)
                    lines.AddRange(SplitLines(announce.InnerText).Where(l => l.Length > 0));
            }
            return lines.Count > 0 ? lines : null;
        }

        /// <summary>
        /// Печатает сведения о дисконтных картах и объявления из параметров чека.
        /// </summary>
        protected void PrintDiscountInfo(XmlDocument parameters)
        {
            IEnumerable<string> lines = GetDiscountInfo(parameters, true);
            if (lines == null)
                return;
            foreach (string line in lines)
                DrawString(line);
        }

        /// <summary>
        /// Позиции чека текстом (драйверы, что регистрируют чек одной суммой): номер, единица и
        /// наименование, для делимого товара серия и срок годности, скидка по настройкам печати;
        /// затем количество x цена = сумма без скидки.
        /// </summary>
        internal static IEnumerable<string> GetChequeItemLines(KKM_CHEQUE cheque)
        {
            int number = 1;
            foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                string line = string.Format("{0}.{1} {2}", number++, item.UNIT_NAME,
                    string.IsNullOrEmpty(item.TITLE) ? item.GOODS_NAME : item.TITLE);
                if (item.SCALING_RATIO_FACTOR)
                    line += string.Format(" Серия:{0} СГ:{1}", string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES,
                        string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE);
                if (item.SUMM_DISCOUNT != 0)
                {
                    if (KkmWrapperSettings.PrintDiscountPercent)
                        line += string.Format("(Скидка:{0}%={1})", (100 * item.SUMM_DISCOUNT / (item.SUMM + item.SUMM_DISCOUNT)).FormatDecimal(),
                            item.SUMM_DISCOUNT.FormatDecimal());
                    else if (KkmWrapperSettings.PrintDiscountSumm)
                        line += string.Format("(Скидка:{0})", item.SUMM_DISCOUNT.FormatDecimal());
                }
                yield return line;
                yield return string.Format("  {0} x {1} = {2}", item.QUANTITY.ToString("0.###", CultureInfo.InvariantCulture),
                    item.LOT_PRICE_VAT.FormatDecimal(2), (item.SUMM + item.SUMM_DISCOUNT).FormatDecimal(2));
            }
        }

        /// <summary>
        /// Печатает позиции чека текстом внутри открытого чека (чек зарегистрирован одной суммой).
        /// </summary>
        protected void PrintChequeItemsATOL(KKM_CHEQUE cheque)
        {
            foreach (string line in GetChequeItemLines(cheque))
                DrawString(line);
        }

        /// <summary>
        /// Конец чека до закрытия: скидка на чек (в процентах или суммой, по настройкам), доля
        /// льготы или страховой компании, сведения о дисконтных картах из параметров, суммы НДС
        /// в строку ширины lineLength.
        /// </summary>
        protected void PrintChequeFooterATOL(KKM_CHEQUE cheque, XmlDocument parameters, int lineLength)
        {
            if (cheque.SUM_DISCOUNT > 0)
            {
                if (KkmWrapperSettings.PrintDiscountPercent)
                    DrawString(string.Format("СКИДКА НА ЧЕК: {0}%",
                        (100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal(2)));
                else if (KkmWrapperSettings.PrintDiscountSumm)
                    DrawString(string.Format("СКИДКА НА ЧЕК: {0}", cheque.SUM_DISCOUNT.FormatDecimal(2)));
            }
            if (KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_CREDIT > 0 && cheque.SUMM != 0)
                DrawString(string.Format(cheque.RegisterCreditPaymentsInKKM
                        ? "Скидка на сумму чека по СК:{0}%" : "Скидка на сумму чека по льготе:{0}%",
                    (100 * cheque.SUM_CREDIT / cheque.SUMM).FormatDecimal(2)));
            if (parameters != null)
                PrintDiscountInfo(parameters);
            PrintVAT(cheque, lineLength);
        }

        #endregion

        #region Реквизиты ФФД

        /// <summary>
        /// Дополнительный реквизит предмета расчёта (тег 1191): для части упаковки — доля.
        /// </summary>
        protected string GetAdditionalChequeItemInfo(KKM_CHEQUE_ITEM item)
        {
            return item.IsKiz && item.Denominator > 0 && item.Numerator < item.Denominator
                ? string.Format("{0}/{1}", item.Numerator, item.Denominator)
                : string.Empty;
        }

        /// <summary>
        /// Наименование дополнительного реквизита пользователя (тег 1085): льготный рецепт.
        /// </summary>
        protected string GetAdditionalChequeInfoHeader(KKM_CHEQUE cheque)
        {
            return cheque.LgotaInfo != null ? "Рецепт" : string.Empty;
        }

        /// <summary>
        /// Значение дополнительного реквизита пользователя (тег 1086): серия и номер рецепта.
        /// </summary>
        protected string GetAdditionalChequeInfoValue(KKM_CHEQUE cheque)
        {
            return cheque.LgotaInfo != null ? cheque.LgotaInfo.SeriaNumber ?? string.Empty : string.Empty;
        }

        /// <summary>
        /// Значение отраслевого реквизита (тег 1265): серия и номер рецепта.
        /// </summary>
        protected string GetAdditionalChequeItemInfoValue(KKM_CHEQUE cheque)
        {
            return GetAdditionalChequeInfoValue(cheque);
        }

        /// <summary>
        /// Код товара (тег 1162): по коду маркировки (GTIN и серийный номер), иначе по штрихкоду.
        /// </summary>
        protected byte[] GetGoodsCodeTagValueBytes(KKM_CHEQUE_ITEM item)
        {
            if (!string.IsNullOrEmpty(item.GTIN) && !string.IsNullOrEmpty(item.SGTIN))
                return UtilsArm.ConvertGtin(item.GTIN, item.SGTIN);
            return UtilsArm.ConvertGtinFromBarcode(item.BARCODE);
        }

        #endregion

        #region Коды маркировки

        /// <summary>
        /// Проверка кода маркировки на ККМ; драйвер без такой проверки принимает код.
        /// </summary>
        public virtual bool CheckKizMark(KIZ_MARK kizMark)
        {
            return true;
        }

        public virtual void RemoveKizMark(string kizBarcode)
        {
            kizValidationResults.Remove(KIZ_MARK.GetKiz(kizBarcode));
        }

        /// <summary>
        /// Код уже успешно проверен на ККМ.
        /// </summary>
        public bool GetKizMarkProcessStatus(KIZ_MARK kizMark)
        {
            KizValidationResult result;
            return kizMark != null
                && kizValidationResults.TryGetValue(KIZ_MARK.GetKiz(kizMark.Kiz), out result)
                && result.Status == ProcessStatus.Successful;
        }

        protected void SetKizValidationResult(string kiz, KizValidationResult result, ProcessStatus status)
        {
            result.Status = status;
            kizValidationResults[KIZ_MARK.GetKiz(kiz)] = result;
        }

        protected void ClearKizValidationResults()
        {
            kizValidationResults.Clear();
        }

        /// <summary>
        /// Разбор результата проверки (тег 2106): бит 0 — код проверен ФН, бит 1 — проверка ФН
        /// положительна, бит 2 — получен ответ ОИСМ, бит 3 — ответ ОИСМ положителен.
        /// Отрицательный результат — исключение.
        /// </summary>
        protected void CheckKizValidationResults(long validationResult)
        {
            if ((validationResult & 0x1) != 0 && (validationResult & 0x2) == 0)
                throw new KKMException("Код маркировки не прошёл проверку фискальным накопителем");
            if ((validationResult & 0x4) != 0 && (validationResult & 0x8) == 0)
                throw new KKMException("Код маркировки не прошёл проверку в системе маркировки");
        }

        #endregion

        private static IEnumerable<string> SplitLines(string text)
        {
            return (text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
        }

        private static void AddLine(List<string> lines, XmlNode node, string name, string format)
        {
            XmlNode value = node.SelectSingleNode(name);
            if (value != null && !string.IsNullOrEmpty(value.InnerText))
                lines.Add(string.Format(format, value.InnerText));
        }
    }
}
