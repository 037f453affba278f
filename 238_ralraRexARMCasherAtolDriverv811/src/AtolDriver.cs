/*
 * Drives a fiscal cash register through one shared COM driver object: properties are set on that
 * object, a driver method is called, and CheckResult turns a nonzero return or ResultCode into an
 * exception that carries the driver's description. PrintCheque is the main path. It cancels any
 * open check and opens a sale or return, or books a cash-in or cash-out. It then registers each
 * item, prints the discount and VAT lines, and hands over to CloseCheck, which books the payments
 * and closes the check. Report methods enter a device mode with SetMode and leave it with
 * ResetMode. Register reads pick a register and its filter properties before GetRegister, and the
 * Z-report path keeps a one-shot snapshot of counters taken just before the shift is closed.
 */
using Interop.ATOL_8_12;
using Logger = ralraRex.ARMCommon.Log.ARMLogger;
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.KKMWrapper;
using System.Diagnostics;
using System.Xml;
using ralraRex.ARMCommon.Config;

namespace ralraRex.ARMCasher.AtolDriver_v8_11
{
    /// <summary>
    /// Implements the register interface on top of DefaultKKMDriver. Every instance uses the static
    /// driver object, so Initialize must run before any other member, and calling Initialize again
    /// replaces that object for all instances.
    /// </summary>
    public class AtolDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        // Пароль доступа к режимам ККТ
        const string _password = "30";

        // Экземпляр драйвера ККМ
        static FprnM45Class driver;

        // Z-отчет, недоступный через драйвер Атола (заполняется из вне)
        KKMZReport preZReport;

        // Инициализация драйвера
        public void Initialize()
        {
            // DeviceEnabled is read back right after it is set. A false value means no connection
            // was made; the driver's code and description are logged before a localized exception
            // is thrown.
            driver = new FprnM45Class();

            driver.DeviceEnabled = true;

            if (!driver.DeviceEnabled)
            {
                Logger.Error(String.Format("Не удалось установить связь с ККМ: {0}, {1}", driver.ResultCode, driver.ResultDescription));
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm());
            }
        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get { return KkmDataValidateSupport.Full; }
        }


        #region Внутренние методы

        // Установка параметра драйвера.
        static void SetValue(int purpose, double value)
        {
            // ValuePurpose selects which value is written, so it must be assigned before Value and
            // before SetValue is called.
            driver.ValuePurpose = purpose;
            driver.Value = value;
            CheckResult(driver.SetValue());
        }

        // Проверка результата выполнения метода и генерация исключения с описанием ошибки.
        static void CheckResult(int resultCode)
        {
            // The call counts as failed if either the returned code or the driver's ResultCode is
            // nonzero, so a call that returns 0 but leaves an error code still throws. The
            // exception message is the driver's ResultDescription.
            if (resultCode != 0 || driver.ResultCode != 0)
            {
                Logger.Trace("Ошибка: {0} {1}", driver.ResultCode, driver.ResultDescription);
                throw new Exception(driver.ResultDescription);
            }
        }

        // Установка режима ККТ.
        static void SetMode(int mode)
        {
            Logger.Trace(String.Format("Переход в режим {0}", mode));

            // The fixed access password is sent again with every mode switch, so callers never set
            // Password themselves.
            driver.Mode = mode;
            driver.Password = _password;
            CheckResult(driver.SetMode());
        }

        // Сбрасывает режим работы ККТ, если он был установлен методом SetMode.
        static void ResetMode()
        {
            CheckResult(driver.ResetMode());
        }

        // Начинает печать чека продажи
        void OpenSale(bool noPrint)
        {
            // Sale and return checks are opened in mode 1 with TestMode off. CheckType 1 marks a
            // sale, and CheckMode is 0 when noPrint is set and 1 otherwise.
            SetMode(1);
            driver.TestMode = false;
            driver.CheckType = 1;
            driver.CheckMode = noPrint ? 0 : 1;

            Logger.Trace("Открываем чек продажи");
            CheckResult(driver.OpenCheck());
        }

        // Начинает печать чека возврата (см. OpenSale).
        void OpenReturn(bool noPrint)
        {
            // Follows the same sequence as OpenSale except CheckType 2, which matches the
            // CheckType 2 used when return totals are read from registers.
            SetMode(1);
            driver.TestMode = false;
            driver.CheckType = 2;
            driver.CheckMode = noPrint ? 0 : 1;

            Logger.Trace("Открываем чек возврата");
            CheckResult(driver.OpenCheck());
        }

        // Регистрация позиции продажи или возврата
        void RegisterItem(bool sale, KKM_CHEQUE_ITEM item)
        {
            // Null items and items with zero quantity return before anything is sent to the
            // driver, so they leave no line in the check.
            if (item == null || item.QUANTITY == 0)
                return;

            // The item discount and the credit discount are combined into one amount. For example,
            // 5.50 plus 4.50 gives 10.00, which is sent below as DiscountValue rounded to two
            // decimals.
            decimal summDiscount = item.SUMM_DISCOUNT + item.CREDIT_DISCOUNT;

            // When there is any discount, the price is printed as a separate field line (alignment
            // 2, font 3) before the item itself is registered.
            if (summDiscount > 0)
            {
                driver.Alignment = 2;
                driver.RecFont = 3;
                driver.Caption = string.Format("Цена: {0}", item.LOT_PRICE_VAT.FormatDecimal(2)) + '\t';
                driver.PrintField();
            }

            // The item name uses TextWrap 2, while DrawString sets it back to 1 for plain text
            // lines.
            driver.TextWrap = 2;

            StringBuilder sbItemName = new StringBuilder();
            sbItemName.Append(item.TITLE);

            // For items flagged with SCALING_RATIO_FACTOR, the series and best-before values are
            // appended to the name, and a row of underscores is printed in place of either one
            // that is empty.
            if (item.SCALING_RATIO_FACTOR)
            {
                sbItemName.Append(
                    string.Format(" Серия:{0} СГ:{1}",
                                  string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES,
                                  string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
            }

            driver.Name = sbItemName.ToString();
            Logger.Trace(string.Format("Наименование товара в чеке: {0}", driver.Name));

            // Price is rounded to 2 decimals and quantity to 3 before they go to the register. A
            // weighed quantity such as 0.456 is therefore sent as 0.456.
            driver.Price = Math.Round(Convert.ToDouble(item.LOT_PRICE_VAT), 2);
            Logger.Trace(string.Format("Цена товара в чеке: {0}", driver.Price));

            driver.Quantity = Math.Round(Convert.ToDouble(item.QUANTITY), 3);
            Logger.Trace(string.Format("Количество товара в чеке: {0}", driver.Quantity));

            // Department and discount type are fixed at 0 for every registered item.
            driver.AdvancedRegistration = true;
            driver.Department = 0;
            driver.DiscountType = 0;

            driver.DiscountValue = Math.Round(Convert.ToDouble(summDiscount), 2);

            // GetTaxType maps the item's VAT rate to the driver's tax number.
            driver.TaxTypeNumber = GetTaxType(item);
            Logger.Trace(string.Format("Налог товара в чеке: {0}", driver.TaxTypeNumber));

            Logger.Trace("Регистрация позиции чека");
            // The sale flag picks Registration or Return; PrintCheque passes true only for SALE
            // cheques.
            CheckResult(sale ? driver.Registration() : driver.Return());
        }

        // Закрытие чека продажи/возврата.
        void CloseCheck(KKM_CHEQUE cheque)
        {
            // Cash-in and cash-out documents have no check to close here, because PrintCheque
            // books them directly through CashIncome and CashOutcome.
            var type = cheque.CHEQUE_TYPE_ENUM;
            if (type == KKM_ChequeType.CASH_IN || type == KKM_ChequeType.CASH_OUT)
                return;

            // For an unprinted cheque with a client ID, that ID is written as attribute 1008 with
            // AttrPrint 0 before any payment is booked.
            if (cheque.NoPrint && !String.IsNullOrWhiteSpace(cheque.ClientID))
            {
                Logger.Trace("Отправка электронного чека на адрес покупателя: {0}", cheque.ClientID);
                driver.AttrNumber = 1008;
                driver.AttrPrint = 0;
                driver.AttrValue = cheque.ClientID;
                driver.WriteAttribute();
            }

            // Cash paid is the tendered amount when it exceeds the cheque total, otherwise
            // SUM_CASH. For example, SUMM 450 with Recive 500 books 500 in cash.
            decimal sumCash = cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUM_CASH;
            decimal sumCard = cheque.SUM_CARD;
            // Credit is booked as a payment only when RegisterCreditPaymentsInKKM is set.
            // sumCreditReturn keeps the full credit, so the informational line below is printed in
            // both cases and only its wording changes.
            decimal sumCredit = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0;
            decimal sumCreditReturn = cheque.SUM_CREDIT;
            var creditPaymentRegisterInKkm = cheque.RegisterCreditPaymentsInKKM;

            // EndText is printed only on sale cheques, not on returns.
            if (!string.IsNullOrWhiteSpace(EndText) && (type == KKM_ChequeType.SALE))
                DrawString(EndText, 0);

            if (sumCreditReturn > 0)
            {
                string starFormat = creditPaymentRegisterInKkm ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                DrawString(String.Format(starFormat, sumCreditReturn));
            }

            // Payments are booked in a fixed order: cash (TypeClose 0), then card (TypeClose 1),
            // then credit (TypeClose 3). Zero amounts are skipped, and each amount is rounded to
            // two decimals before it is sent.
            if (sumCash != 0)
            {
                driver.Summ = Math.Round(Convert.ToDouble(sumCash), 2);
                driver.TypeClose = 0;
                CheckResult(driver.Payment());
            }

            if (sumCard != 0)
            {
                driver.Summ = Math.Round(Convert.ToDouble(sumCard), 2);
                driver.TypeClose = 1;
                CheckResult(driver.Payment());
            }

            if (sumCredit != 0)
            {
                driver.Summ = Math.Round(Convert.ToDouble(sumCredit), 2);
                driver.TypeClose = 3;
                CheckResult(driver.Payment());
            }

            // Closing the check comes after every Payment call; a failure here throws through
            // CheckResult.
            CheckResult(driver.CloseCheck());
        }

        #endregion

        // Аннулирует активный чек, при необходимости.
        public void Annulate()
        {
            // Waits 100 ms before reading CheckState and again after annulling. A nonzero
            // CheckState means a document is open, and only then is Annulate called.
            System.Threading.Thread.Sleep(100);
            if (driver.CheckState != 0)
            {
                Logger.Trace("Аннулирование открытого документа");
                CheckResult(driver.Annulate());
                System.Threading.Thread.Sleep(100);
            }
        }

        public void CashIncome(decimal summ)
        {
            // A zero amount returns before any mode change, so no document is produced.
            if (summ == 0)
                return;

            // Cash movements are made in mode 1, the same mode used to open sale and return
            // checks.
            SetMode(1);
            driver.Summ = Math.Round(Convert.ToDouble(summ), 2);
            CheckResult(driver.CashIncome());
        }

        public void CashOutcome(decimal summ)
        {
            // Mirrors CashIncome: zero is ignored; otherwise mode 1 is entered and the amount,
            // rounded to two decimals, is paid out.
            if (summ == 0)
                return;

            SetMode(1);
            driver.Summ = Math.Round(Convert.ToDouble(summ), 2);
            CheckResult(driver.CashOutcome());
        }


        // Пробивает переданный чек.
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // Refreshes the status so that CheckState reflects the device. A check left open by an
            // earlier call is cancelled before anything new is printed.
            driver.GetStatus();

            if (driver.CheckState != 0)
                CheckResult(driver.CancelCheck());

            // The cheque number is read before the new check is opened, and that is the value the
            // method returns.
            var chequeNo = KKMChequeNumber;

            // HeaderText is printed before the check is opened.
            if (!string.IsNullOrWhiteSpace(HeaderText))
                DrawString(HeaderText);

            // Only these four cheque types are handled. For any other type no check is opened, but
            // the steps below still run.
            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                case KKM_ChequeType.SALE:
                    OpenSale(cheque.NoPrint);
                    break;
                case KKM_ChequeType.RETURN:
                    OpenReturn(cheque.NoPrint);
                    break;
                case KKM_ChequeType.CASH_IN:
                    CashIncome(cheque.SUMM);
                    break;
                case KKM_ChequeType.CASH_OUT:
                    CashOutcome(cheque.SUMM);
                    break;
            }

            // Items are registered through Registration for SALE cheques and through Return for
            // every other type.
            if (cheque.CHEQUE_ITEMS != null)
            {
                var saleType = cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.SALE;

                foreach (var item in cheque.CHEQUE_ITEMS)
                    RegisterItem(saleType, item);
            }

            // The check discount is printed as a percent of the pre-discount total when
            // PrintDiscountPercent is set, or as an amount when only PrintDiscountSumm is set. For
            // example, SUMM 90 with SUM_DISCOUNT 10 gives 100*10/(90+10) = 10.00%.
            if (cheque.SUM_DISCOUNT > 0)
            {
                if (KkmWrapperSettings.PrintDiscountPercent)
                {
                    DrawString(string.Format("СКИДКА НА ЧЕК: {0}%",
                                             (100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal(2)));
                }
                else if (KkmWrapperSettings.PrintDiscountSumm)
                {
                    DrawString(string.Format("СКИДКА НА ЧЕК: {0}", cheque.SUM_DISCOUNT.FormatDecimal(2)));
                }
            }

            // The credit share is printed as a percent of SUMM, independently of the discount
            // block above. For example, SUM_CREDIT 30 on SUMM 120 prints 25%.
            if(KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_CREDIT > 0)
            {
                string creditFormat = cheque.RegisterCreditPaymentsInKKM ? "Скидка на сумму чека по СК:{0:#.##}%" : "Скидка на сумму чека по льготе:{0:#.##}%";
                DrawString(string.Format(creditFormat,
                                            100 * cheque.SUM_CREDIT / cheque.SUMM));
            }

            // Extra discount information is printed only when a parameters document was passed.
            if (parameters != null)
                PrintDiscountInfo(parameters);

            // VAT lines are laid out using the device's CharLineLength.
            if (KkmWrapperSettings.PrintVatTaxValues)
                PrintVAT(cheque, driver.CharLineLength);

            // CloseCheck books the payments and closes the check; for cash-in and cash-out it
            // returns at once.
            CloseCheck(cheque);

            return chequeNo;
        }

        protected override void PrintQRCode(string qrCode) {
        }

        /// <summary>
        /// Maps VAT_SAL to a driver tax number: 0 gives 6, 10 gives 2, and any other rate, such as
        /// 18 or 20, gives 1.
        /// </summary>
        int GetTaxType(KKM_CHEQUE_ITEM item)
        {
            int taxType = 1;
            switch (item.VAT_SAL)
            {
                case 0:
                    taxType = 6;
                    break;
                case 10:
                    taxType = 2;
                    break;
                default:
                    taxType = 1;
                    break;
            }
            return taxType;
        }

        /// <summary>
        /// The base-class hook prints through the two-argument overload with alignment 0.
        /// </summary>
        protected override void DrawString(string str)
        {
            DrawString(str, 0);
        }

        /// <summary>
        /// Prints one line of text with TextWrap 1 and the given alignment; a failed PrintString
        /// throws through CheckResult.
        /// </summary>
        void DrawString(string str, int alignment = 0)
        {
            driver.TextWrap = 1;
            driver.Alignment = alignment;
            driver.Caption = str;
            CheckResult(driver.PrintString());
        }

        // Печатает X-отчет. если startReport == true, то сбрасывает накопления за смену.
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            // Cancels any open check and prints a short non-fiscal block with the cashier name. It
            // then runs report type 2 in mode 2 and leaves that mode.
            driver.GetStatus();

            if (driver.CheckState != 0)
                CheckResult(driver.CancelCheck());

            driver.BeginDocument();
            DrawString(" ");
            DrawString(String.Format("Кассир:{0}", OperatorName));
            DrawString(" ");
            driver.EndDocument();

            SetMode(2);
            driver.ReportType = 2;
            CheckResult(driver.Report());
            ResetMode();
        }

        // Печатает отчет о текущем состоянии расчетов (только при закрытой смене).
        public void PrintCurrentCalcStateReport()
        {
            driver.GetStatus();

            if (driver.CheckState != 0)
                CheckResult(driver.CancelCheck());

            // The report is refused with an exception while a shift is open; otherwise it runs as
            // report type 42 in mode 2.
            if (driver.SessionOpened)
                throw new Exception(KKMSysMessageUtils.GetMessageShiftOpenedForCalcStateReport());

            SetMode(2);
            driver.ReportType = 42;
            CheckResult(driver.Report());
            ResetMode();
        }

        // Печатает Z-отчет, с префиксом HeaderText и закрытием кассового дня
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            driver.GetStatus();

            if (driver.CheckState != 0)
                CheckResult(driver.CancelCheck());

            // The cashier name and HeaderText are printed as a separate non-fiscal block before
            // the fiscal report.
            driver.BeginDocument();
            DrawString(" ");
            DrawString(String.Format("Кассир:{0}", OperatorName));
            if (!String.IsNullOrWhiteSpace(HeaderText))
                DrawString(HeaderText);

            DrawString(" ");
            driver.EndDocument();

            // Order matters: mode 3 is entered, the counters are captured into preZReport while
            // the shift is still open, and then report type 1 closes the shift.
            SetMode(3);
            preZReport = ZReport; // Запоминаем показания счетчиков перед закрытием смены
            driver.ReportType = 1;
            CheckResult(driver.Report());
            ResetMode();

            // The non-reset total is read after the shift is closed and cached, so the next
            // NotResetSum read returns this value once instead of querying register 14.
            notResetSumAfterZReport = NotResetSum;

            // Печатаем X-отчет после закрытия смены
            PrintXReport(true, cashSession);
        }

        public void PrintTaxReport()
        {
            // Данная возможность атола не поддерживается
        }

        public void PrintYReport(List<KKM_YReportData> yReportData)
        {      
            // Y-report lines are built by GetYReportData and printed as a non-fiscal document
            // without the header.
            PrintNonFiscalDoc(GetYReportData(yReportData), false);          
        }

        // Читает/устанавливает дату на устройстве.
        public DateTime KkmDate
        {
            get
            {
                driver.GetStatus();

                // Date and time come from the status refreshed by GetStatus. An out-of-range
                // component from the device would make the DateTime constructor throw.
                return new DateTime(driver.Year, driver.Month, driver.Day,
                                    driver.Hour, driver.Minute, driver.Second);
            }
            set
            {
                driver.Year = value.Year;
                driver.Month = value.Month;
                driver.Day = value.Day;
                // Date and time are set separately. Any nonzero SetDate result other than -3893
                // throws at once with the driver description, and the time is set only after the
                // date has been accepted.
                var dateSetResult = driver.SetDate();
                if (dateSetResult == -3893)     // при ошибке -3893 повторяем установку даты
                    CheckResult(driver.SetDate());
                else if (dateSetResult != 0)
                    throw new Exception(driver.ResultDescription);

                driver.Hour = value.Hour;
                driver.Minute = value.Minute;
                driver.Second = value.Second;

                CheckResult(driver.SetTime());
            }
        }

        // Печатает копию указанного чека
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {          
            // The copy is printed as a non-fiscal document with HeaderText first.
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        void CloseNonFiscalDoc()
        {
            // Prints the footer and cuts the paper only when ForceCut is configured, trying a
            // partial cut first and a full cut if that returns nonzero. It then leaves the current
            // mode.
            driver.PrintFooter();

            if (AppConfigManager.ForceCut && driver.PartialCut() != 0)
                driver.FullCut();

            ResetMode();
        }

        // Открытие денежного ящика
        public void OpenDrawer()
        {
            driver.OpenDrawer();
        }

        // Текст, автоматически печатаемый перед каждым чеком.
        public string HeaderText { get; set; }

        // Читает состояние ККТ и возвращает массив состояний.
        public string GetKKMState()
        {
            // Always returns an empty string; no state is read from the device.
            return string.Empty;
        }

        // Текст, автоматически печатаемый после каждого чека.
        public string EndText { get; set; }

        // Читает номер последнего чека.
        public long KKMChequeNumber
        {
            get
            {
                long result = 0;
                // Register 19 is read and the number is taken from CheckNumber; a failed read
                // throws.
                driver.RegisterNumber = 19;
                CheckResult(driver.GetRegister());
                result = driver.CheckNumber;

                return result;
            }
        }

        // Сумма продаж за вычетом возвратов по регистру 1.
        public decimal KKMCashSessionSum
        {
            get
            {
                // Cancels any open check and opens a shift if none is open. It then reads register
                // 1 twice, once with CheckType 1 for sales and once with CheckType 2 for returns.
                // For example, sales of 1500 and returns of 200 give 1300.
                driver.GetStatus();

                if (driver.CheckState != 0)
                    CheckResult(driver.CancelCheck());

                OpenSession();

                driver.RegisterNumber = 1;
                driver.CheckType = 1;
                CheckResult(driver.GetRegister());
                decimal salesSum = Convert.ToDecimal(driver.Summ);

                driver.RegisterNumber = 1;
                driver.CheckType = 2;
                CheckResult(driver.GetRegister());
                decimal returnsSum = Convert.ToDecimal(driver.Summ);

                return salesSum - returnsSum;
            }
        }


        // Открывает новый 24-часовой сеанс
        static void OpenSession()
        {
            // Does nothing when a shift is already open; otherwise the current mode is reset and
            // mode 1 is entered before OpenSession is called.
            if (driver.SessionOpened) return;

            ResetMode();
            SetMode(1);
            driver.OpenSession();
        }

        // Печать отчета по секциям
        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            // Section report lines are built by GetSectionReportToPrint and printed as a
            // non-fiscal document without the header.
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), false);
        }


        // Сумма наличности в денежном ящике.
        public decimal GetCashSumm()
        {
            // A failed GetSumm returns 0, so a read error cannot be told apart from an empty
            // drawer.
            if (driver.GetSumm() != 0)
                return 0;

            return Convert.ToDecimal(driver.Summ);
        }

        // Заводской номер ККТ
        public string GetKKMNumber()
        {
            // The serial number comes from register 22; a failed read goes to
            // ThrowKKMOffException.
            driver.RegisterNumber = 22;
            if (driver.GetRegister() != 0)
                ThrowKKMOffException();

            var kkmNumber = driver.SerialNumber;

            Logger.Trace("Заводской номер ККМ: {0}", kkmNumber);

            return kkmNumber;
        }


        /// <summary>
        /// Fixed at false, so cheques are expected only inside an open cash session.
        /// </summary>
        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }


        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            // Lines are printed between BeginDocument and EndDocument, followed by PrintHeader and
            // a blank line. The paper is then cut with a partial cut, falling back to a full cut
            // when that returns nonzero, whatever the ForceCut setting is.
            driver.BeginDocument();

            if(printHeader)
                PrintIfNotEmpty(HeaderText);

            foreach (var line in lines)
                DrawString(line);

            driver.EndDocument();
            driver.PrintHeader();

            DrawString(" ");

            if (driver.PartialCut() != 0)
                driver.FullCut();
        }

        public bool OpenCashSessionIncrementDocNimber
        {
            get { return false; }
        }

        // Необнуляемая сумма
        decimal? notResetSumAfterZReport;
        /// <summary>
        /// Returns the value cached by PrintZReport once and clears it, so only the first read
        /// after a Z-report uses it. Otherwise register 14 is read with CounterType 1 and
        /// OperationType 0, and a failed read is logged and yields 0.
        /// </summary>
        decimal NotResetSum
        {
            get
            {
                decimal result = 0;

                if (notResetSumAfterZReport != null)
                {
                    result = notResetSumAfterZReport.Value;
                    notResetSumAfterZReport = null;
                    return result;
                }

                driver.RegisterNumber = 14;
                driver.CounterType = 1;
                driver.OperationType = 0;

                if (driver.GetRegister() == 0)
                    result = Convert.ToDecimal(driver.Summ);
                else
                    Logger.Error(string.Format("Ошибка при получении необнуляемой суммы (регистр 14): {0}", driver.ResultDescription));

                return result;
            }
        }

        // Сменный номер Z-отчета
        int ZReportNumber
        {
            get
            {
                // The shift number is taken from Session after register 21 is read; a failed read
                // is logged and 0 is returned instead of throwing.
                driver.RegisterNumber = 21;
                if (driver.GetRegister() == 0)
                    return driver.Session;
                else
                    Logger.Error(string.Format("Ошибка при получении номера смены (регистр 21): {0}", driver.ResultDescription));
                return 0;
            }
        }

        // Возвращает протокол последней закрытой смены (Z-отчет).
        public KKMZReport ZReport
        {
            get
            {
                KKMZReport result;

                // Драйвер Атола по понятным причинам не может читать Z-отчета произвольного
                // дня. Поэтому, АРМ будет запоминать показания регистров перед закрытием
                // смены в preZReport и проверять его здесь. Если preZReport != null,
                // значит закрытие смены было запущено и ZReport возвращает отчет за сданную
                // смену, иначе возвращает показания счетчиков за открытую смену.
                if (preZReport != null)
                {
                    // The snapshot is used once. Counters come from preZReport, while the shift
                    // number and non-reset sum are read now, after the shift was closed.
                    // preZReport is then cleared, so the next read returns live counters.
                    result = new KKMZReport(
                        ZReportNumber, NotResetSum,
                        preZReport.SalesCount, preZReport.ReturnsCount,
                        preZReport.CashInSum, preZReport.CashOutSum,
                        preZReport.SalesSumCash, preZReport.SalesSumCard,
                        preZReport.ReturnsSumCash, preZReport.ReturnsSumCard, preZReport.CashSum, preZReport.SalesSumVAT10, preZReport.SalesSumVAT18, preZReport.ReturnsSumVAT10, preZReport.ReturnsSumVAT18, preZReport.EKLZNum, preZReport.OFDStatus);
                    preZReport = null;
                    return result;
                }
                else
                {
                    // In the live branch, every failed register read is logged and leaves its
                    // value at 0 (or null for the serial) instead of throwing. Any exception is
                    // caught, so a report object is still returned.
                    int zReportNumber = 0;
                    decimal notResetSum = 0;
                    int salesCount = 0, returnsCount = 0;
                    decimal cashInSum = 0, cashOutSum = 0;
                    decimal salesSumCash = 0, salesSumCard = 0,
                            returnsSumCash = 0, returnsSumCard = 0;
                    string serialNum = null;

                    try
                    {
                        zReportNumber = ZReportNumber;

                        notResetSum = NotResetSum;

                        // Each read sets RegisterNumber and its filter properties such as
                        // CheckType first, since the driver object is shared and its properties
                        // persist between calls.
                        driver.RegisterNumber = 6;

                        driver.CheckType = 1;
                        if (driver.GetRegister() == 0)
                            salesCount = driver.Count;
                        else
                            Logger.Error(string.Format("Ошибка при получении количества продаж за смену (регистр 6): {0}", driver.ResultDescription));

                        driver.RegisterNumber = 6;
                        driver.CheckType = 2;
                        if (driver.GetRegister() == 0)
                            returnsCount = driver.Count;
                        else
                            Logger.Error(string.Format("Ошибка при получении количества возвратов за смену (регистр 6): {0}", driver.ResultDescription));

                        driver.RegisterNumber = 4;
                        if (driver.GetRegister() == 0)
                            cashInSum = Convert.ToDecimal(driver.Summ);
                        else
                            Logger.Error(string.Format("Ошибка при получении суммы внесений (регистр 4): {0}", driver.ResultDescription));

                        driver.RegisterNumber = 5;
                        if (driver.GetRegister() == 0)
                            cashOutSum = Convert.ToDecimal(driver.Summ);
                        else
                            Logger.Error(string.Format("Ошибка при получении суммы выплат (регистр 5): {0}", driver.ResultDescription));

                        salesSumCash = SalesSumCash;
                        salesSumCard = SalesSumCard;
                        returnsSumCash = ReturnsSumCash;
                        returnsSumCard = ReturnsSumCard;

                        driver.RegisterNumber = 47;
                        if (driver.GetRegister() == 0)
                            serialNum = driver.SerialNumber;
                        else
                            Logger.Error(string.Format("Ошибка при получении номера фискального накопителя (регистр 47): {0}", driver.ResultDescription));
                    }
                    catch (Exception e)
                    {
                        Logger.ErrorException("Ошибка получения значений регистров ККМ", e);
                    }

                    // Cash on hand and OFD status are read outside the try block, and the VAT sums
                    // are passed as 0 in this branch.
                    result = new KKMZReport(zReportNumber, notResetSum,
                                                     salesCount, returnsCount,
                                                     cashInSum, cashOutSum,
                                                     salesSumCash, salesSumCard,
                                                     returnsSumCash, returnsSumCard,
                                                     GetCashSumm(),
                                                     0, 0, 0, 0, serialNum, OFDStatus);
                }

                return result;
            }
        }

        public Func<long> GetKKMChequeNumber { get; set; }

        // Состояние обмена с ОФД
        public KKMOFDStatus OFDStatus
        {
            get
            {
                // -1 stays as the count when register 44 cannot be read.
                int notSentCount = -1;

                driver.RegisterNumber = 44;
                if (driver.GetRegister() == 0)
                {
                    notSentCount = driver.Count;
                    Logger.Trace("Количество неотправленных ОФД документов: {0}", notSentCount);
                }
                else
                    Logger.Error(string.Format("Ошибка при получении количества неоптравленных в ОФД документов (регистр 44): {0}", driver.ResultDescription));

                DateTime? firstNotSentDate = null;

                driver.RegisterNumber = 45;
                if (driver.GetRegister() == 0)
                {
                    try
                    {
                        // Seconds are set to 0. An invalid date from register 45 is caught and
                        // logged, which leaves the date null.
                        firstNotSentDate = new DateTime(driver.Year, driver.Month, driver.Day,
                                                        driver.Hour, driver.Minute, 0);

                        Logger.Trace("Дата первого неотправленного документа: {0}", firstNotSentDate);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.ToString());
                    }
                }
                else
                    Logger.Error(string.Format("Ошибка при получении даты самого раннего неотправленного ОФД документа (регистр 45): {0}", driver.ResultDescription));

                return new KKMOFDStatus(notSentCount, firstNotSentDate);
            }
        }

        // Сумма продаж за смену наличными
        decimal SalesSumCash
        {
            get
            {
                decimal result = 0.00M;

                // Register 3 filtered by CheckType 1 and TypeClose 0 gives cash sales, matching
                // the cash payment type used in CloseCheck.
                driver.RegisterNumber = 3;

                driver.CheckType = 1;
                driver.TypeClose = 0;
                if (driver.GetRegister() == 0)
                    result = Convert.ToDecimal(driver.Summ);
                else
                    Logger.Error(string.Format("Ошибка при получении суммы наличных платежей (регистр 3): {0}", driver.ResultDescription));

                return result;
            }
        }

        // Сумма продаж за смену безналом
        decimal SalesSumCard
        {
            get
            {
                decimal result = 0.00M;

                driver.RegisterNumber = 3;

                driver.CheckType = 1;
                // Card totals are read with TypeClose 1, as card payments in CloseCheck are
                // made with TypeClose 1.
                driver.TypeClose = 1;
                if (driver.GetRegister() == 0)
                    result = Convert.ToDecimal(driver.Summ);
                else
                    Logger.Error(string.Format("Ошибка при получении суммы безналичных платежей (регистр 3): {0}", driver.ResultDescription));

                return result;
            }
        }

        // Сумма возвратов за смену наличными
        decimal ReturnsSumCash
        {
            get
            {
                decimal result = 0.00M;

                // Same register as the sales totals, but CheckType 2 selects returns and TypeClose
                // 0 selects cash.
                driver.RegisterNumber = 3;

                driver.CheckType = 2;
                driver.TypeClose = 0;
                if (driver.GetRegister() == 0)
                    result = Convert.ToDecimal(driver.Summ);
                else
                    Logger.Error(string.Format("Ошибка при получении суммы возвратов (наличные, регистр 3): {0}", driver.ResultDescription));

                return result;
            }
        }

        // Сумма возвратов за смену безналом
        decimal ReturnsSumCard
        {
            get
            {
                decimal result = 0.00M;

                // CheckType 2 with TypeClose 1 selects card returns.
                driver.RegisterNumber = 3;

                driver.CheckType = 2;
                driver.TypeClose = 1;
                if (driver.GetRegister() == 0)
                {
                    result = Convert.ToDecimal(driver.Summ);
                }
                else
                    Logger.Error(string.Format("Ошибка при получении суммы возвратов (безналичные, регистр 3): {0}", driver.ResultDescription));

                return result;
            }
        }

        // Общая сумма продаж за смену
        public decimal SalesSum
        {
            get
            {
                // Each call reads register 3 twice, so the two parts come from separate reads.
                return SalesSumCash + SalesSumCard;
            }
        }

        // Общая сумма возвратов за смену
        public decimal ReturnsSum
        {
            get
            {
                // Like SalesSum, this performs two register reads per call.
                return ReturnsSumCash + ReturnsSumCard;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Does nothing; the shared driver object is not released here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        public void SetKKMOperatorName()
        {
            // Writes OperatorName to settings table 3, row 30, field 2 while in mode 4, then
            // leaves that mode.
            SetMode(4);
            driver.Table = 3;
            driver.Field = 2;
            driver.Row = 30;
            driver.FieldType = 1;
            driver.Caption = OperatorName;
            driver.SetSettings();
            ResetMode();
        }

        public FiscalDocumentData FiscalDocumentData
        {
            get;
            private set;
        }

        public bool SessionOpened
        {
            get
            {
                // Always reports an open session without querying the device.
                return true;
            }
        }

        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK mark)
        {
            // Explicit interface member that passes the mark to the base implementation.
            return base.GetKizMarkProcessStatus(mark);
        }
    }

}
