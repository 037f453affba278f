/*
 * Drives a fiscal cash register through one interop driver object and exposes it through the
 * application's register-driver interface: sales and return receipts, cash deposits and
 * withdrawals, X and Z reports, non-fiscal printouts, the device clock and counters read from
 * device registers. Initialize must run first, because it creates the static driver object that
 * every other member uses. Each operation follows the same pattern: set selector properties on the
 * driver, call a method, and throw with ResultDescription when the return code or ResultCode is
 * non-zero. PrintCheque cancels any open receipt, registers one summary line, prints lines built
 * by the base class and then closes the receipt with discount and payments in CloseCheck.
 * PrintZReport stores the ZReport snapshot and the non-resetting sum in fields, so the next
 * ZReport read returns the counters as they were before the report cleared them.
 */
using System;
using System.Collections.Generic;
using ralraRex.KKMWrapper;
using System.Xml;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasher.AtolDriver_11022009
{
    public class AtolDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Static, so every instance of this class shares one device object, and each Initialize
        /// call replaces it for all of them. It stays null until Initialize runs.
        /// </summary>
        private static Interop.FprnM1C_2009_02_11.FprnM45Class driver = null;
        /// <summary>
        /// Operator password, written to driver.Password before each mode change and before cash
        /// deposits and withdrawals.
        /// </summary>
        private static string _password = "30";

        /// <summary>
        /// Z-report counters captured by PrintZReport before the clearing report runs. The ZReport
        /// getter consumes this value once and then resets it to null.
        /// </summary>
        private KKMZReport preZReport = null;

        /// <summary>
        /// Инициализация драйвера ККМ
        /// </summary>
        public void Initialize()
        {
            // Enabling the device can fail without an exception, so DeviceEnabled is read back
            // after it is set. A false value is turned into the application's connection-failure
            // message.
            driver = new Interop.FprnM1C_2009_02_11.FprnM45Class();

            driver.DeviceEnabled = true;
            if (!driver.DeviceEnabled)
            {
                throw new Exception(ralraRex.KKMWrapper.KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm());
            }
        }

        /// <summary>
        /// Поддержка проверки штрихкодов на первых символов КИЗ и СНИП
        /// </summary>
        public KkmDataValidateSupport KkmDataValidateSupport
        {
            // Barcode prefix checks are never offered by this driver.
            get { return KKMWrapper.KkmDataValidateSupport.NotSupported; }
        }

        /// <summary>
        /// Регистрация товарной позиции
        /// </summary>
        /// <param name="goodsName"></param>
        /// <param name="quantity"></param>
        /// <param name="price"></param>
        private void SaleItem(string goodsName, int quantity, decimal price)
        {
            // A zero quantity registers nothing and leaves the device mode unchanged. The only
            // caller passes 1.
            if (quantity == 0)
                return;

            driver.Password = _password;
            driver.GetCurrentMode();

            // Registration needs mode 1. The mode is switched only when GetCurrentMode reports a
            // different one, so an open registration session is not interrupted.
            if (driver.Mode != 1)
            {
                driver.Mode = 1;
                if (driver.SetMode() != 0)
                    throw new Exception(driver.ResultDescription);
            }

            // The header is printed after the device is in registration mode and before the item,
            // so it appears at the top of the receipt.
            this.PrintIfNotEmpty(HeaderText);

            driver.TextWrap = 2;// переносить по словам, не разрывая их

            driver.Name = goodsName;
            driver.Price = Convert.ToDouble(price);
            driver.Quantity = quantity;

            // Both the method's return code and ResultCode must be zero. Either one alone is
            // treated as a failure.
            if (driver.Registration() != 0 || driver.ResultCode != 0)
            {
                throw new Exception(driver.ResultDescription);
            }
        }

        /// <summary>
        /// Печатает qr код (Не поддерживается ККМ)
        /// </summary>
        /// <param name="qrCode"></param>
        protected override void PrintQRCode(string qrCode)
        {            
        }

        /// <summary>
        /// Возврат товаров
        /// </summary>
        /// <param name="goodsName"></param>
        /// <param name="quantity"></param>
        /// <param name="price"></param>
        private void ReturnSaleItem(string goodsName, int quantity, decimal price)
        {
            if (quantity == 0)
                return;

            driver.Password = _password;
            driver.GetCurrentMode();

            if (driver.Mode != 1)
            {
                driver.Mode = 1;
                if (driver.SetMode() != 0)
                    throw new Exception(driver.ResultDescription);
            }

            this.PrintIfNotEmpty(HeaderText);

            driver.TextWrap = 2;// переносить по словам, не разрывая их

            driver.Name = goodsName;
            // Math.Round on a double uses banker's rounding at the midpoint. For example, 99.999
            // is sent as 100.00, and an amount with two decimals passes unchanged.
            driver.Price = Math.Round(Convert.ToDouble(price), 2); //округлдяем цену, так как есть случаи когда ККМ выдает ошибку при печати возвратов
            driver.Quantity = quantity;

            // Same flow as SaleItem, except that Return is called instead of Registration, so the
            // line is booked as a return.
            if (driver.Return() != 0 || driver.ResultCode != 0)
            {
                throw new Exception(driver.ResultDescription);
            }
        }

        /// <summary>
        /// Закрытие чека
        /// </summary>
        /// <param name="cashSumm">Сумма  наличными</param>
        /// <param name="cardSumm">Сумма  безналичными</param>
        /// <param name="creditSumm">Сумма к зачету</param>
        /// <param name="discount">Полная сумма скидки</param>
        /// <param name="chequeType">Тип чека</param>
        private void CloseCheck(decimal cashSumm, decimal cardSumm, decimal creditSumm, decimal discount, KKM_ChequeType chequeType, decimal sumSK, bool registerCreditPayments)
        {
            // Cash deposits and withdrawals are not receipts, so there is nothing to close.
            // PrintCheque still calls this method for them after printing their lines.
            if (chequeType == KKM_ChequeType.CashIncome || chequeType == KKM_ChequeType.CashOutcome)
            {
                return;
            }

            this.PrintIfNotEmpty(EndText);// печатаем примечание после того как напечатаны значения из чека

            // The discount is applied to the whole receipt total, after all lines are registered
            // and before any payment. With SUMM 800 and SUM_DISCOUNT 100, the line is registered
            // at 900 and then reduced by 100.
            if (discount > 0)
            {
                driver.Destination = 0; //Операция над суммой десятичной.
                driver.Summ = Convert.ToDouble(discount);
                if (driver.SummDiscount() != 0 || driver.ResultCode != 0)
                {
                    throw new Exception(driver.ResultDescription);
                }

                // The reimbursement line is printed only when there is also a discount, because it
                // sits inside the discount branch. The wording depends on whether credit payments
                // are registered on the device.
                if (sumSK > 0)
                {
                    string reimbursementFormat = registerCreditPayments ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                    this.DrawString(String.Format(reimbursementFormat, sumSK));
                }
            }

            // Each payment type is sent only when its amount is non-zero, so a receipt paid only
            // by card sends a single Payment call. The order is cash, then card, then credit.
            if (cashSumm != 0)
            {
                driver.Summ = Convert.ToDouble(cashSumm);
                driver.TypeClose = 0; //Наличный
                if (driver.Payment() != 0 || driver.ResultCode != 0)
                {
                    throw new Exception(driver.ResultDescription);
                }
            }

            if (cardSumm != 0)
            {
                driver.Summ = Convert.ToDouble(cardSumm);
                driver.TypeClose = 3; //Кредитная карта
                if (driver.Payment() != 0 || driver.ResultCode != 0)
                {
                    throw new Exception(driver.ResultDescription);
                }
            }

            if (creditSumm != 0)
            {
                driver.Summ = Convert.ToDouble(creditSumm);
                driver.TypeClose = 1; //Кредит
                if (driver.Payment() != 0 || driver.ResultCode != 0)
                {
                    throw new Exception(driver.ResultDescription);
                }
            }

            // The receipt is closed after every payment is registered. The blank line printed
            // after closing separates it from the next printout.
            if (driver.CloseCheck() != 0 || driver.ResultCode != 0)
            {
                throw new Exception(driver.ResultDescription);
            }

            this.DrawString(" ");
        }

        /// <summary>
        /// Внесение в ККМ денег.
        /// </summary>
        /// <param name="summ"></param>
        public void CashIncome(decimal summ)
        {
            // A zero amount sends nothing to the device. Unlike the receipt methods, only the
            // return code of CashIncome is checked, not ResultCode.
            if (summ == 0)
                return;

            driver.Password = _password;
            driver.GetCurrentMode();

            if (driver.Mode != 1)
            {
                driver.Mode = 1;
                if (driver.SetMode() != 0)
                    throw new Exception(driver.ResultDescription);
            }

            driver.TextWrap = 2;
            driver.Password = _password;
            driver.Summ = Convert.ToDouble(summ);
            if (driver.CashIncome() != 0)
            {
                throw new Exception(driver.ResultDescription);
            }
        }

        /// <summary>
        /// Mirror of CashIncome that withdraws the amount from the drawer instead of depositing it.
        /// Zero is ignored in the same way.
        /// </summary>
        public void CashOutcome(decimal summ)
        {
            if (summ == 0)
                return;

            driver.Password = _password;
            driver.GetCurrentMode();

            if (driver.Mode != 1)
            {
                driver.Mode = 1;
                if (driver.SetMode() != 0)
                    throw new Exception(driver.ResultDescription);
            }

            driver.TextWrap = 2;
            driver.Password = _password;
            driver.Summ = Convert.ToDouble(summ);
            if (driver.CashOutcome() != 0)
            {
                throw new Exception(driver.ResultDescription);
            }
        }


        /// <summary>
        /// Returns the receipt counter read before printing, not after closing. An error thrown by
        /// any later step still leaves the device state to the caller.
        /// </summary>
        public long PrintCheque(KKMWrapper.KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // A receipt left open by an earlier failure would block new registrations, so it is
            // cancelled first.
            driver.GetStatus();
            if (driver.CheckState != 0) //Чек открыт
                if (driver.CancelCheck() != 0)
                    throw new System.Exception(driver.ResultDescription);

            //запоминает номер чека до печати
            long chequeNumber = KKMChequeNumber;

            //Печать товаров
            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                // The whole receipt is registered as one line, priced at the pre-discount total.
                // For example, SUMM 800 plus SUM_DISCOUNT 100 gives a line at 900, and CloseCheck
                // later subtracts the 100. Cheque types not listed in the switch register no line.
                case KKM_ChequeType.Sales:
                    SaleItem("Продажа", 1, cheque.SUMM + cheque.SUM_DISCOUNT);
                    break;
                case KKM_ChequeType.SalesReturn:
                    ReturnSaleItem("Возврат", 1, cheque.SUMM + cheque.SUM_DISCOUNT);
                    break;
                case KKM_ChequeType.CashIncome: // наличные платежи - положить деньги в кассу
                    CashIncome(cheque.SUMM);
                    break;
                case KKM_ChequeType.CashOutcome: //возврат в кассу - расход
                    CashOutcome(cheque.SUMM);
                    break;
            }

            // Item details and the footer are printed as text inside the open receipt, before
            // CloseCheck adds the end text and the payments.
            this.PrintChequeItemsATOL(cheque);

            PrintChequeFooterATOL(cheque, parameters, driver.CharLineLength);

            // Cash is the tendered amount when it exceeds the receipt sum, so SUMM 950 with Recive
            // 1000 sends 1000 as cash. When credit is not registered as a payment, SUM_CREDIT is
            // added to the discount instead. For example, SUM_DISCOUNT 100 and SUM_CREDIT 200 give
            // a discount of 300, with credit 0. SUM_CREDIT is always passed as sumSK for the
            // reimbursement line.
            CloseCheck(
                cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUM_CASH,
                cheque.SUM_CARD,
                cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0,
                cheque.SUM_DISCOUNT + (cheque.RegisterCreditPaymentsInKKM ? 0 : cheque.SUM_CREDIT),
                cheque.CHEQUE_TYPE_ENUM,
                cheque.SUM_CREDIT,
                cheque.RegisterCreditPaymentsInKKM);

            return chequeNumber;}

        /// <summary>
        /// Shared by all text output in this class. It sets TextWrap to 1 on every call, because
        /// the item methods leave it at 2 on the shared driver.
        /// </summary>
        protected override void DrawString(string str)
        {
            driver.TextWrap = 1;//печатать слова целиком
            driver.Caption = str;

            if (driver.PrintString() != 0 || driver.ResultCode != 0)
            {
                throw new Exception(driver.ResultDescription);
            }
        }


        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {

            driver.GetStatus();
            if (driver.CheckState != 0) //Чек открыт
                if (driver.CancelCheck() != 0)
                    throw new System.Exception(driver.ResultDescription);

            // The cashier name is printed as a separate non-fiscal document before the report, so
            // it needs its own Begin/EndDocument pair.
            driver.BeginDocument();

            this.DrawString(String.Format("Кассир:{0}", OperatorName));
            driver.EndDocument();

            driver.Password = _password;
            // The report runs in mode 2, and ResetMode afterwards leaves that mode, so later
            // receipt operations switch back to mode 1 themselves.
            driver.Mode = 2; //Печать отчетов без гашения
            if (driver.SetMode() != 0)
                throw new Exception(driver.ResultDescription);

            driver.ReportType = 2; //Отчет без гашения
            if (driver.Report() != 0)
                throw new Exception(driver.ResultDescription);

            if (driver.ResetMode() != 0)
                throw new Exception(driver.ResultDescription);
        }

        /// <summary>
        /// Empty, so this report is never printed on this device.
        /// </summary>
        public void PrintCurrentCalcStateReport()
        {
        }

        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            driver.GetStatus();
            if (driver.CheckState != 0) //Чек открыт
                if (driver.CancelCheck() != 0)
                    throw new System.Exception(driver.ResultDescription);

            driver.BeginDocument();

            this.DrawString(String.Format("Кассир:{0}", OperatorName));           
            // Unlike the X report, the header text is also printed above the Z report.
            this.PrintIfNotEmpty(HeaderText);

            driver.EndDocument();

            driver.Password = _password;
            driver.Mode = 3; //Печать отчетов с гашением без спец надписей
            if (driver.SetMode() != 0)
                throw new Exception(driver.ResultDescription);

            // Captured after entering report mode but before Report clears the shift counters. At
            // this point preZReport is normally null, so the getter reads live registers.
            preZReport = ZReport;

            driver.ReportType = 1; //Отчет с гашением
            if (driver.Report() != 0)
                throw new Exception(driver.ResultDescription);


            if (driver.ResetMode() != 0)
                throw new Exception(driver.ResultDescription);

            // The non-resetting sum is read once after the report and kept in a field, and the
            // next NotResetSum read returns that stored value. An X report is then printed as a
            // follow-up.
            notResetSumAfterZReport = NotResetSum;

            //Печатаем операнный отчет
            this.PrintXReport(true, cashSession);
        }

        /// <summary>
        /// Empty, so this report is never printed on this device.
        /// </summary>
        public void PrintTaxReport()
        {
        }

        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            // The Y report is built by the base class from the given data and printed as a
            // non-fiscal document without the header.
            this.PrintNonFiscalDoc(this.GetYReportData(yReportData), false);
        }


        public DateTime KkmDate
        {
            get
            {
                // GetStatus refreshes the date and time fields on the driver, which are then
                // combined into one DateTime.
                driver.GetStatus();
                return new DateTime(driver.Year, driver.Month, driver.Day, driver.Hour, driver.Minute, driver.Second);
            }
            set
            {
                // The date and the time are set by two separate device calls: first the date, then
                // the time. If the time call fails, the date has already been changed.
                driver.Year = value.Year;
                driver.Month = value.Month;
                driver.Day = value.Day;
                int ret = driver.SetDate();
                //если мы попали в нерабочий интервал времени ККМ, то ничего не устанавливается, ошибка -3893
                //поэтому пытаемся установить дату еще раз
                if (ret == -3893)
                {
                    // The retry happens only once, and only for this specific code. A second
                    // failure throws like any other error.
                    ret = driver.SetDate();
                    if (ret != 0)
                        throw new Exception(driver.ResultDescription);
                }
                else if (ret != 0)
                    throw new Exception(driver.ResultDescription);

                driver.Hour = value.Hour;
                driver.Minute = value.Minute;
                driver.Second = value.Second;
                ret = driver.SetTime();
                if (ret != 0)
                    throw new Exception(driver.ResultDescription);
            }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            // The copy is printed as a non-fiscal document with the header, so it carries no
            // fiscal registration.
            this.PrintNonFiscalDoc(this.GetChequeCopyToPrint(cheque), true);
        }

        public void OpenDrawer()
        {
            // The return code is not examined, so a failure to open the drawer raises nothing
            // here.
            driver.OpenDrawer();
        }

        /// <summary>
        /// Empty, so annulment does nothing on this device.
        /// </summary>
        public void Annulate()
        {
        }

        

        /// <summary>
        /// Верхний текст заголовка
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// Примечание, печатаемое после всех данных, полностью аналогичное заголовку.
        /// </summary>
        public string EndText { get; set; }


        /// <summary>
        /// Текущий номер чека
        /// </summary>
        private long KKMChequeNumber
        {
            get
            {
                // Register 19 is read through GetRegister, and the result comes back in
                // CheckNumber rather than in Summ.
                driver.RegisterNumber = 19; //Номер чека
                
                if (driver.GetRegister() != 0)
                {
                    throw new Exception(driver.ResultDescription);
                }

                return driver.CheckNumber;
            }
        }

        /// <summary>
        /// Сумма наличных в ККМ - (сумма продаж - сумма возвратов)
        /// </summary>
        /// <returns></returns>
        public decimal KKMCashSessionSum
        {
            get
            {
                // Reading the cash total has side effects: any open receipt is cancelled and a
                // shift is opened if none is open.
                driver.GetStatus();
                if (driver.CheckState != 0) //Чек открыт
                    if (driver.CancelCheck() != 0)
                        throw new System.Exception(driver.ResultDescription);

                OpenSession();

                // сумма продаж наличными (сумма продаж)
                driver.RegisterNumber = 1; // 1: Сумма продаж наличными
                driver.CheckType = 1; // Продажа
                if (driver.GetRegister() != 0)
                {
                    throw new Exception(driver.ResultDescription);
                }
                decimal salesSum = Convert.ToDecimal(driver.Summ);

                // сумма возвратов наличными
                driver.RegisterNumber = 1; // 1: Сумма продаж наличными
                driver.CheckType = 2; // Возврат
                if (driver.GetRegister() != 0)
                {
                    throw new Exception(driver.ResultDescription);
                }
                decimal returnsSum = Convert.ToDecimal(driver.Summ);

                return salesSum - returnsSum;
            }
        }

        /// <summary>
        /// Открыть смену, если она закрыта
        /// </summary>
        private static void OpenSession()
        {
            // The device's own shift flag is checked here. The public SessionOpened property below
            // does not query the device.
            if (driver.SessionOpened)
            {
                return;
            }

            // The device leaves its current mode and enters registration mode before the shift is
            // opened. The return codes of these calls are not examined.
            driver.ResetMode();
            driver.Mode = 1; //Регистрация
            driver.Password = _password;
            driver.SetMode();

            /*Параметры печати*/
            driver.Caption = null;

            /*Открытие смены*/
            driver.OpenSession();
        }

        public string GetKKMState()
        {
            // Always returns an empty string, without querying the device.
            return String.Empty;
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            // The section report is built by the base class and printed as a non-fiscal document
            // without the header.
            this.PrintNonFiscalDoc(this.GetSectionReportToPrint(reportData, summTotal), false);
        }

        /// <summary>
        /// A failed read returns 0, so a result of 0 does not tell an empty drawer apart from an
        /// error.
        /// </summary>
        public decimal GetCashSumm()
        {
            int res = driver.GetSumm();

            if (res == 0)
                return Convert.ToDecimal(driver.Summ);

            return 0;
        }

        public string GetKKMNumber()
        {
            // When register 22 cannot be read, the base class's ThrowKKMOffException is called.
            // Otherwise the value comes from SerialNumber.
            driver.RegisterNumber = 22;

            if (driver.GetRegister() != 0)
            {
                this.ThrowKKMOffException();
            }

            return driver.SerialNumber;
        }

        /// <summary>
        /// Разрешается ли печатать чеки без открытой смены (возвраты после Z-отчета, например)
        /// </summary>
        public bool AllowPrintChequeWithoutOpenCashSession
        {
            // Always false, so the application must have an open shift before printing receipts on
            // this device.
            get { return false; }
        }


        /// <summary>
        /// The header is optional and comes before the lines. After EndDocument the device's own
        /// header is printed and a blank line is fed, then the paper is cut.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            driver.BeginDocument();

            if (printHeader)
                this.PrintIfNotEmpty(HeaderText);

            foreach (string line in lines)
            {
                this.DrawString(line);
            }

            driver.EndDocument();

            driver.PrintHeader();
            this.DrawString(" ");
            // A full cut is tried only when the partial cut reports a non-zero code.
            if (driver.PartialCut() != 0)
                driver.FullCut();
        }


        /// <summary>
        /// One-shot value written by PrintZReport right after the clearing report. NotResetSum
        /// returns it once and then resets it to null.
        /// </summary>
        private decimal? notResetSumAfterZReport = null;

        /// <summary>
        /// Необнуляемая сумма
        /// </summary>
        private decimal NotResetSum
        {
            get
            {
                decimal ret = 0;

                // A stored post-Z value is used once and then cleared, so every later read goes
                // back to register 14.
                if (notResetSumAfterZReport.HasValue)
                {
                    ret = notResetSumAfterZReport.Value;
                    notResetSumAfterZReport = null;
                }
                else
                {
                    driver.RegisterNumber = 14;
                    driver.OperationType = 0; //0 - Операция над содержимым регистра 
                    if (driver.GetRegister() == 0)
                    {
                        ret = Convert.ToDecimal(driver.Summ);
                    }
                    else
                    {
                        // A failed read is logged and returns 0 instead of throwing, so the Z
                        // report still gets built.
                        ARMLogger.Error(String.Format("Ошибка при получении необнуляемой суммы (регистр 14): {0}", driver.ResultDescription));
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Номер сменя
        /// </summary>
        private int ZReportNumber
        {
            get
            {
                // A failed read is logged and gives 0, which callers cannot tell apart from a real
                // shift number of 0.
                driver.RegisterNumber = 21;
                if (driver.GetRegister() == 0)
                {
                    return driver.Session;
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении номера смены (регистр 21): {0}", driver.ResultDescription));
                }

                return 0;
            }
        }

        /// <summary>
        /// Серийный номер ЭКЛЗ
        /// </summary>
        private string EKLZNum
        {
            get
            {
                // The number is taken from SerialNumber after EKLZGetStatus, and GetKKMNumber
                // reads the same property. A failure is logged and returns null.
                int ret = driver.EKLZGetStatus();

                if (ret == 0)
                {
                    return driver.SerialNumber;
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении серийного номера ЭКЛЗ (метод EKLZGetStatus): {0}", driver.ResultDescription));
                }

                return null;
            }
        }

        /// <summary>
        /// Параметры ККМ для формирования Z-отчета - получение параметров для Z-отчета на протяжении активной смены кассира
        /// </summary>
        public KKMZReport ZReport
        {
            get
            {
                // The first read after PrintZReport rebuilds the stored snapshot with a fresh
                // shift number and the stored non-resetting sum, then clears it. Later reads
                // return live values again.
                if (preZReport != null)
                {
                    KKMZReport report = new KKMZReport(
                        ZReportNumber, NotResetSum,
                        preZReport.SalesCount, preZReport.ReturnsCount,
                        preZReport.CashInSum, preZReport.CashOutSum,
                        preZReport.SalesSumCash, preZReport.SalesSumCard,
                        preZReport.ReturnsSumCash, preZReport.ReturnsSumCard,
                        preZReport.CashSum,
                        preZReport.SalesSumVAT10, preZReport.SalesSumVAT18,
                        preZReport.ReturnsSumVAT10, preZReport.ReturnsSumVAT18,
                        preZReport.EKLZNum,
                        null);
                    preZReport = null;
                    return report;
                }

                int zReportNumber = 0;
                decimal notResetSum = 0;
                int salesCount = 0;
                int returnsCount = 0;
                decimal CashInSum = 0;
                decimal CashOutSum = 0;
                decimal SalesSumCash = 0;
                decimal SalesSumCard = 0;
                decimal ReturnsSumCash = 0;
                decimal ReturnsSumCard = 0;
                string EKLZNum = null;

                // Any exception from the register reads is logged and swallowed. Values read
                // before the failure are kept, and the rest stay at their zero or null defaults.
                try
                {
                    zReportNumber = ZReportNumber;
                    notResetSum = NotResetSum;
                    EKLZNum = this.EKLZNum;

                    // Register 6 with CheckType 1 or 2 gives receipt counts in Count, while
                    // registers 4 and 5 give deposit and withdrawal sums in Summ. Each failed read
                    // is logged and leaves that field at 0.
                    driver.RegisterNumber = 6;
                    driver.CheckType = 1; // Продажа
                    if (driver.GetRegister() == 0)
                    {
                        salesCount = driver.Count;
                    }
                    else
                    {
                        ARMLogger.Error(String.Format("Ошибка при получении количества продаж за смену (регистр 6): {0}", driver.ResultDescription));
                    }
                    driver.RegisterNumber = 6;
                    driver.CheckType = 2; // Возврат
                    if (driver.GetRegister() == 0)
                    {
                        returnsCount = driver.Count;
                    }
                    else
                    {
                        ARMLogger.Error(String.Format("Ошибка при получении количества возвратов за смену (регистр 6): {0}", driver.ResultDescription));
                    }
                    driver.RegisterNumber = 4;
                    if (driver.GetRegister() == 0)
                    {
                        CashInSum = Convert.ToDecimal(driver.Summ);
                    }
                    else
                    {
                        ARMLogger.Error(String.Format("Ошибка при получении суммы внесений (регистр 4): {0}", driver.ResultDescription));
                    }
                    driver.RegisterNumber = 5;
                    if (driver.GetRegister() == 0)
                    {
                        CashOutSum = Convert.ToDecimal(driver.Summ);
                    }
                    else
                    {
                        ARMLogger.Error(String.Format("Ошибка при получении суммы выплат (регистр 5): {0}", driver.ResultDescription));
                    }

                    SalesSumCash = this.SalesSumCash;
                    SalesSumCard = this.SalesSumCard;
                    ReturnsSumCash = this.ReturnsSumCash;
                    ReturnsSumCard = this.ReturnsSumCard;
                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException("Ошибка получения значений регистров ККМ", ex);
                }

                // Outside the try block, the cash on hand comes from GetCashSumm, and the VAT
                // amounts are always passed as 0 on this path.
                return new KKMZReport(
                    zReportNumber, notResetSum,
                    salesCount, returnsCount,
                    CashInSum, CashOutSum,
                    SalesSumCash, SalesSumCard,
                    ReturnsSumCash, ReturnsSumCard,
                    GetCashSumm(),
                    0,
                    0,
                    0,
                    0,
                    EKLZNum,
                    null);
            }
        }

        /// <summary>
        /// Stored as given and never called inside this class.
        /// </summary>
        public Func<long> GetKKMChequeNumber
        {
            get;
            set;
        }

        public KKMOFDStatus OFDStatus
        {
            // Always null, so this driver reports no status for the fiscal data operator.
            get { return null; }
        }


        /// <summary>
        /// Register 3 depends on both CheckType and TypeClose. Because these persist on the shared
        /// driver, each of the four getters below sets all three selectors before reading. A
        /// failure is logged and gives 0.
        /// </summary>
        private decimal SalesSumCash
        {
            get
            {
                decimal ret = 0.00M;

                driver.RegisterNumber = 3; //сумма продаж/возвратов для чека определенного типа
                driver.CheckType = 1; // Продажа
                driver.TypeClose = 0; // Наличными
                if (driver.GetRegister() == 0)
                {
                    ret = Convert.ToDecimal(driver.Summ);
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении суммы наличных платежей (регистр 3): {0}", driver.ResultDescription));
                }

                return ret;
            }
        }

        /// <summary>
        /// Same register as SalesSumCash, but with payment type 3, the card type also used for card
        /// payments in CloseCheck.
        /// </summary>
        private decimal SalesSumCard
        {
            get
            {
                decimal ret = 0.00M;

                driver.RegisterNumber = 3; //сумма продаж/возвратов для чека определенного типа
                driver.CheckType = 1; // Продажа
                driver.TypeClose = 3; // Безналично
                if (driver.GetRegister() == 0)
                {
                    ret = Convert.ToDecimal(driver.Summ);
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении суммы безналичных платежей (регистр 3): {0}", driver.ResultDescription));
                }

                return ret;
            }
        }

        /// <summary>
        /// Cash returns: CheckType 2 with payment type 0.
        /// </summary>
        private decimal ReturnsSumCash
        {
            get
            {
                decimal ret = 0.00M;

                driver.RegisterNumber = 3; //сумма продаж/возвратов для чека определенного типа
                driver.CheckType = 2; // Возврат
                driver.TypeClose = 0; // Наличными
                if (driver.GetRegister() == 0)
                {
                    ret = Convert.ToDecimal(driver.Summ);
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении суммы возвратов (наличные, регистр 3): {0}", driver.ResultDescription));
                }

                return ret;
            }
        }

        /// <summary>
        /// Card returns: CheckType 2 with payment type 3.
        /// </summary>
        private decimal ReturnsSumCard
        {
            get
            {
                decimal ret = 0.00M;

                driver.RegisterNumber = 3; //сумма продаж/возвратов для чека определенного типа
                driver.CheckType = 2; // Возврат
                driver.TypeClose = 3; // Безналично
                if (driver.GetRegister() == 0)
                {
                    ret = Convert.ToDecimal(driver.Summ);
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении суммы возвратов (безналичные, регистр 3): {0}", driver.ResultDescription));
                }

                return ret;
            }
        }

        public decimal SalesSum
        {
            // Only cash and card are added, so credit payments are not counted. For example, 3000
            // cash plus 1500 card gives 4500. Each call reads the device registers twice.
            get { return this.SalesSumCash + this.SalesSumCard; }
        }

        public decimal ReturnsSum
        {
            // Built the same way as SalesSum, from the two return registers. A failed read counts
            // as 0 in the total.
            get { return this.ReturnsSumCash + this.ReturnsSumCard; }
        }


        /// <summary>
        /// Empty, so disposing releases nothing and the static driver object remains in use.
        /// </summary>
        public void Dispose()
        {
        }

        public void SetKKMOperatorName()
        {
        }

        /// <summary>
        /// Has a private setter and is never assigned in this class, so it stays null.
        /// </summary>
        public FiscalDocumentData FiscalDocumentData
        {
            get;
            private set;
        }

        public bool SessionOpened
        {
            // Always true, without querying the device. Only OpenSession checks the device's own
            // shift flag.
            get { return true; }
        }

        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK mark)
        {
            // Explicit interface implementation that forwards to the base class without changes.
            return base.GetKizMarkProcessStatus(mark);
        }
    }
}
