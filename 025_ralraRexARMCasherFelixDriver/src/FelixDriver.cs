/*
 * Drives a fiscal cash register through a single static driver object from the FprnM1C library and
 * exposes it through IKkmDriver. Initialize must run first because every other member uses that
 * object. Each operation follows the same pattern: set properties on the driver, call one of its
 * methods, and throw an Exception carrying ResultDescription when the returned code is nonzero.
 * PrintCheque is the main path. It cancels any open document, reads the cheque number, and
 * registers the whole cheque as one sale or return line, or as a cash income or outcome. It then
 * prints the item lines as plain text through DrawString, and CloseCheck applies the discount and
 * payments. The reports switch the device mode, run the report, and reset the mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FprnM1C;
using ralraRex.KKMWrapper;
using System.Xml;


/// Обертка под драйвер ККМ Электроника Ф-140К

namespace ralraRex.ARMCasher.FelixDriver
{
    /// <summary>
    /// Implements IKkmDriver on top of DefaultKKMDriver and overrides that base's DrawString,
    /// PrintQRCode and PrintNonFiscalDoc hooks, so the base's text builders print through this
    /// device.
    /// </summary>
    public class FelixDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {

        /// <summary>
        /// Пароль доступа к ККМ, всегда 30
        /// </summary>
        private const string _password = "30";

        /// <summary>
        /// Объект ККМ
        /// </summary>
        private static FprnM45Class _driver;


        /// <summary>
        /// Выполняет инициализацию фискального регистратора
        /// </summary>

        public void Initialize()
        {
            // _driver is static, so all instances share one device object and each call to
            // Initialize replaces it; any member used before Initialize dereferences null and
            // throws NullReferenceException.
            _driver = new FprnM45Class();
            // Enabling is judged by reading the flag back: if the device did not come up,
            // DeviceEnabled stays false and the connection error is thrown.
            _driver.DeviceEnabled = true;
            if (!_driver.DeviceEnabled)
            {
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm());
            }
        }

        #region CashReceiptDriver Members


        /// <summary>
        /// Флаги поддерживаемых проверок данных
        /// </summary>
        public KkmDataValidateSupport KkmDataValidateSupport
        {
            // Only the Items flag is reported as supported.
            get { return KkmDataValidateSupport.Items; }
        }

        /// <summary>
        /// Операция продажи товара
        /// </summary>
        /// <param name="goodsName">Наименование (код) товара</param>
        /// <param name="quantity">Кол-во единиц</param>
        /// <param name="price">Цена за единицу (с НДС)</param>
        void SaleItem(string goodsName, Int32 quantity, decimal price)
        {
            // A zero quantity prints and registers nothing; PrintCheque always passes 1, so this
            // branch never triggers from there.
            if (quantity == 0)
            {
                return;
            }

            // Here the password is set before the mode is queried or changed.
            _driver.Password = _password;
            _driver.GetCurrentMode();

            // The mode is switched only when it is not already 1, and a nonzero result from
            // SetMode aborts the sale.
            if (_driver.Mode != 1)
            {
                _driver.Mode = 1;
                if (_driver.SetMode() != 0)
                    throw new Exception(_driver.ResultDescription);
            }

            // The header text is printed inside the open check, before the registration line.
            PrintIfNotEmpty(HeaderText);

            // TextWrap is a shared driver property, so each operation sets its own value;
            // DrawString leaves it at 1, and this resets it to 2.
            _driver.TextWrap = 2;
            _driver.Name = goodsName;
            // The decimal price becomes a double without rounding, unlike in ReturnSaleItem.
            _driver.Price = Convert.ToDouble(price);
            _driver.Quantity = quantity;

            // Both the method's return value and ResultCode must be zero, otherwise the
            // registration counts as failed.
            if (_driver.Registration() != 0 || _driver.ResultCode != 0)
                throw new Exception(_driver.ResultDescription);
        }

        /// <summary>
        /// Операция возврата товара
        /// </summary>
        /// <param name="goodsName">Наименование (код) товара</param>
        /// <param name="quantity">Кол-во единиц</param>
        /// <param name="price">Цена за единицу (с НДС)</param>
        void ReturnSaleItem(string goodsName, Int32 quantity, decimal price)
        {
            if (quantity == 0)
            {
                return;
            }

            // Same sequence as SaleItem, except that the password is assigned only after the mode
            // check and switch.
            _driver.GetCurrentMode();

            if (_driver.Mode != 1)
            {
                _driver.Mode = 1;
                if (_driver.SetMode() != 0)
                    throw new Exception(_driver.ResultDescription);
            }

            _driver.Password = _password;
            PrintIfNotEmpty(HeaderText);

            _driver.TextWrap = 2;
            _driver.Name = goodsName;
            // The price is rounded to two decimals before it is sent; for example, 10.006 goes out
            // as 10.01.
            _driver.Price = Math.Round(Convert.ToDouble(price), 2);
            _driver.Quantity = quantity;

            // As with a sale, both the return value and ResultCode are checked.
            if (_driver.Return() != 0 || _driver.ResultCode != 0)
                throw new Exception(_driver.ResultDescription);
        }

        /// <summary>
        /// Выводит строку на печать
        /// </summary>
        /// <param name="str">Текст на печать</param>
        protected override void DrawString(string str)
        {
            // Every printed line of every document passes through here, and a failing line throws,
            // which stops the rest of the document from printing.
            _driver.TextWrap = 1;
            _driver.Caption = str;

            if (_driver.PrintString()!=0 || _driver.ResultCode!=0)
                throw new Exception(_driver.ResultDescription);
        }

        /// <summary>
        /// QR codes are not printed by this driver.
        /// </summary>
        protected override void PrintQRCode(string qrCode)
        {
        }

        /// <summary>
        /// Закрытие чека
        /// </summary>
        /// <param name="cashSumm">Сумма наличных</param>
        /// <param name="cardSumm">Сумма картой</param>
        /// <param name="creditSumm">Оплата в кредит</param>
        /// <param name="discount">Сумма скидки</param>
        void CloseCheck(decimal cashSumm, decimal cardSumm, decimal creditSumm, decimal discount, KKM_ChequeType chequeType)
        {
            // Cash income and outcome documents are completed entirely inside CashIncome and
            // CashOutcome, so no end text, payment or close is sent for them.
            if (chequeType == KKM_ChequeType.INCOME || chequeType == KKM_ChequeType.OUTCOME)
                return;

            PrintIfNotEmpty(EndText);

            // The discount is applied only when positive, with Destination 0, before any payment
            // is registered.
            if (discount > 0)
            {
                _driver.Destination = 0;
                _driver.Summ = Convert.ToDouble(discount);
                if (_driver.SummDiscount() != 0 || _driver.ResultCode != 0)
                    throw new Exception(_driver.ResultDescription);
            }

            // Each payment is sent only when nonzero, each with its own TypeClose value: 0 for
            // cash, 3 for card and 1 for credit. Negative amounts still pass this check.
            if (cashSumm != 0)
            {
                _driver.Summ = Convert.ToDouble(cashSumm);
                _driver.TypeClose = 0;
                if (_driver.Payment() != 0 || _driver.ResultCode != 0)
                    throw new Exception(_driver.ResultDescription);
            }

            if (cardSumm != 0)
            {
                _driver.Summ = Convert.ToDouble(cardSumm);
                _driver.TypeClose = 3;
                if (_driver.Payment() != 0 || _driver.ResultCode != 0)
                    throw new Exception(_driver.ResultDescription);
            }

            if (creditSumm != 0)
            {
                _driver.Summ = Convert.ToDouble(creditSumm);
                _driver.TypeClose = 1;
                if (_driver.Payment() != 0 || _driver.ResultCode != 0)
                    throw new Exception(_driver.ResultDescription);
            }

            // The check is closed only after the discount and all nonzero payments have succeeded.
            if (_driver.CloseCheck() != 0 || _driver.ResultCode != 0)
                throw new Exception(_driver.ResultDescription);
        }

        /// <summary>
        /// Внесение наличных в кассу
        /// </summary>
        /// <param name="summ">Внесенная сумма</param>
        public void CashIncome(decimal summ)
        {
            // A zero sum is skipped without touching the device.
            if (summ == 0)
            {
                return;
            }

            _driver.GetCurrentMode();

            // если нет фискального режима, устанавливаем его
            if (_driver.Mode != 1)
            {
                _driver.Mode = 1;
                if (_driver.SetMode() != 0)
                    throw new Exception(_driver.ResultDescription);
            }

            _driver.TextWrap = 2;
            _driver.Password = _password;
            _driver.Summ = Convert.ToDouble(summ);

            // Success is judged by CashIncome's return value alone; ResultCode is not read.
            if (_driver.CashIncome() != 0)
                throw new Exception(_driver.ResultDescription);

        }

        /// <summary>
        /// Выплата наличных из кассы
        /// </summary>
        /// <param name="summ">Выплаченная сумма</param>
        public void CashOutcome(decimal summ)
        {
            // A zero sum is skipped without touching the device.
            if (summ == 0)
            {
                return;
            }

            _driver.GetCurrentMode();

            // если нет фискального режима, устанавливаем его
            if (_driver.Mode != 1)
            {
                _driver.Mode = 1;
                if (_driver.SetMode() != 0)
                    throw new Exception(_driver.ResultDescription);
            }

            _driver.TextWrap = 2;
            _driver.Password = _password;
            _driver.Summ = Convert.ToDouble(summ);

            // Success is judged by CashOutcome's return value alone, as in CashIncome.
            if (_driver.CashOutcome() != 0)
                throw new Exception(_driver.ResultDescription);
        }
        #endregion

        /// Печать чека
        /// </summary>
        /// <param name="cheque">Чек на печать</param>
        /// <param name="kkmName">Название ККМ</param>
        /// <param name="parameters">Дополнительные параметры из конфигурации</param>
        /// <returns>Возвращает код, напечатанного чека</returns>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // GetStatus refreshes CheckState, and any document left open is cancelled so the new
            // cheque starts clean.
            _driver.GetStatus();

            // отмена печати нефискального документа
            if (_driver.CheckState != 0)
                if (_driver.CancelCheck() != 0)
                    throw new Exception(_driver.ResultDescription);

            // The number is read before anything is registered, and this value is what the method
            // returns.
            Int64 kkmChecNumber = KKMChequeNumber;
            // Регистрация чека
            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                // The whole cheque is registered as one line of quantity 1 at the pre-discount
                // total. For example, SUMM 90 with SUM_DISCOUNT 10 gives a price of 100, and
                // CloseCheck later subtracts the 10.
                case KKM_ChequeType.SALE:
                    SaleItem("Продажа", 1, (cheque.SUMM + cheque.SUM_DISCOUNT));
                    break;
                case KKM_ChequeType.RETURN:
                    ReturnSaleItem("Возврат", 1, (cheque.SUMM + cheque.SUM_DISCOUNT));
                    break;
                // Income and outcome still continue to the item printing and to CloseCheck, which
                // returns early for them. Any other cheque type registers nothing here.
                case KKM_ChequeType.INCOME:
                    CashIncome(cheque.SUMM);
                    break;
                case KKM_ChequeType.OUTCOME:
                    CashOutcome(cheque.SUMM);
                    break;
            }

            // перечень товаров
            if (cheque.CHEQUE_ITEMS != null)
                foreach (KKM_CHEQUE_ITEM ChequeItem in cheque.CHEQUE_ITEMS)
                {
                    // Items are printed only as text lines; the fiscal registration is the single
                    // line above.
                    StringBuilder nameStringBuilder = new StringBuilder();
                    // UNIT_NAME - дополнительое название единицы товара
                    nameStringBuilder.Append(String.Format("{0} {1}", ChequeItem.UNIT_NAME, ChequeItem.GOODS_NAME));

                    // When SCALING_RATIO_FACTOR is set, the series and best-before values are
                    // appended, with underscores standing in for empty values.
                    if (ChequeItem.SCALING_RATIO_FACTOR)
                        nameStringBuilder.Append(String.Format(" Серия:{0} СГ:{1}", (String.IsNullOrEmpty(ChequeItem.SERIES)) ? "________" : ChequeItem.SERIES, (String.IsNullOrEmpty(ChequeItem.BEST_BEFORE)) ? "________" : ChequeItem.BEST_BEFORE));

                    DrawString(nameStringBuilder.ToString());

                    // For example, quantity 2, LOT_PRICE_VAT 50 and SUMM 90 print as "2 x 50.00 =
                    // 90.00".
                    string facts = String.Format("{0} x {1} = {2}", ChequeItem.QUANTITY, ChequeItem.LOT_PRICE_VAT.ToString("#0.00"), ChequeItem.SUMM.ToString("#0.00"));

                    if (ChequeItem.SUMM_DISCOUNT != 0)
                    {
                        // The percent setting takes precedence over the sum setting. The percent
                        // is measured against the pre-discount amount: SUMM 90 with SUMM_DISCOUNT
                        // 10 gives 10.00%. If SUMM plus discount is zero, the decimal division
                        // throws.
                        if (KkmWrapperSettings.PrintDiscountPercent)
                            facts += String.Format("(Скидка: {0}%={1})", ((100 * ChequeItem.SUMM_DISCOUNT) / (ChequeItem.SUMM + ChequeItem.SUMM_DISCOUNT)).ToString("#0.00"), ChequeItem.SUMM_DISCOUNT.ToString("#0.00"));
                        else if (KkmWrapperSettings.PrintDiscountSumm)
                            facts += String.Format("(Скидка: {0})", ChequeItem.SUMM_DISCOUNT.ToString("#0.00"));
                    }

                    DrawString(facts);
                }

            // The cashier line comes after all items and before the discount and VAT blocks.
            DrawString(String.Format("Кассир:{0}", OperatorName));

            // печать информации о скидках в случае необходимости
            if (parameters != null)
                PrintDiscountInfo(parameters);

            // The whole-cheque percent uses the same formula as the item line above.
            if (KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_DISCOUNT > 0)
                DrawString(String.Format("Скидка: {0:#0.00}%", (100 * cheque.SUM_DISCOUNT) / (cheque.SUMM + cheque.SUM_DISCOUNT)));

            // вывод на печать информации об НДС
            if (KkmWrapperSettings.PrintVatTaxValues)
                PrintVAT(cheque, _driver.CharLineLength);


            // Cash is Recive when it exceeds SUMM, otherwise SUM_CASH. When credit is not
            // registered in the device, credit is passed as 0 and added to the discount instead:
            // SUM_DISCOUNT 10 with SUM_CREDIT 20 sends a discount of 30.
            CloseCheck(cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUM_CASH, 
                       cheque.SUM_CARD, 
                       cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0, 
                       cheque.SUM_DISCOUNT+(cheque.RegisterCreditPaymentsInKKM?0:cheque.SUM_CREDIT),
                       cheque.CHEQUE_TYPE_ENUM);

            // This is the number read before printing, not one read after CloseCheck.
            return kkmChecNumber;
        }

        /// <summary>
        /// Печать Х-отчета
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            // Any open document is cancelled first, because the cashier line is printed as its own
            // document before the report.
            _driver.GetStatus();

            // отмена печати нефискального документа
            if (_driver.CheckState != 0)
                if (_driver.CancelCheck() != 0)
                    throw new Exception(_driver.ResultDescription);

            // The cashier line is wrapped in its own BeginDocument/EndDocument pair, separate from
            // the report.
            _driver.BeginDocument();
            
            DrawString(String.Format("Кассир:{0}", OperatorName));

            _driver.EndDocument();

            // The report runs in mode 2, entered after the cashier document has ended.
            _driver.Password = _password;
            _driver.Mode = 2;

            if (_driver.SetMode() != 0)
                throw new Exception(_driver.ResultDescription);

            //1- гашение, 2-без гашения
            _driver.ReportType = 2;

            // ReportType 2 here selects the report without clearing, per the comment above.
            if (_driver.Report() != 0)
                throw new Exception(_driver.ResultDescription);

            // ResetMode leaves mode 2 once the report is done; a failure here throws after the
            // report has already printed.
            if (_driver.ResetMode() != 0)
                throw new Exception(_driver.ResultDescription);

        }

        /// <summary>
        /// Печать Х-отчета о состоянии расчетов
        /// </summary>
        public void PrintCurrentCalcStateReport() { }

        /// <summary>
        /// Печать Z-отчета
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            // The same cancel-then-print sequence as the X report, but it also prints the header
            // and uses mode 3.
            _driver.GetStatus();

            // отмена печати нефискального документа
            if (_driver.CheckState != 0)
                if (_driver.CancelCheck() != 0)
                    throw new Exception(_driver.ResultDescription);


            _driver.BeginDocument();
            DrawString(String.Format("Кассир:{0}", OperatorName));
            // The header follows the cashier line inside the same document.
            PrintIfNotEmpty(HeaderText);
            _driver.EndDocument();

            // пароль админа
            _driver.Password = _password;
            _driver.Mode = 3; //Режим работы кассы - отчет с гашением без снятия показаний

            if (_driver.SetMode() != 0)
                throw new Exception(_driver.ResultDescription);

            // 1 - с гашением 2 - без гашения
            _driver.ReportType = 1;
            // ReportType 1 here selects the clearing report, per the comment above.
            if (_driver.Report() != 0)
                throw new Exception(_driver.ResultDescription);

            // After the mode is reset, an X report is printed. It again cancels any open document
            // and prints its own cashier line.
            if (_driver.ResetMode() != 0)
                throw new Exception(_driver.ResultDescription);

            // т.к. это закрытие финансового периода, для дальнейшей работы необходимо распечатать отчёт без гашения.
            PrintXReport(true, cashSession);

        }

        /// <summary>
        /// Печать отчета по налогам
        /// </summary>
        public void PrintTaxReport() { }

        /// <summary>
        /// Печать Y-отчета
        /// </summary>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            // The Y report is one document: the device header, the lines built by the base class,
            // then seven blank lines that push the text further along the tape.
            _driver.BeginDocument();

            _driver.PrintHeader();

            foreach (string s in GetYReportData(yReportData))
                DrawString(s);

            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");

            _driver.EndDocument();
        }

        /// <summary>
        /// Текущая дата ККМ
        /// </summary>
        public DateTime KkmDate
        {
            get
            {
                // GetStatus fills the date and time fields. If they do not form a valid date, the
                // DateTime constructor throws ArgumentOutOfRangeException.
                _driver.GetStatus();
                return new DateTime(_driver.Year, _driver.Month, _driver.Day, _driver.Hour, _driver.Minute, _driver.Second);
            }
            set
            {
                // The date is written before the time, and the time is written only if setting the
                // date succeeded.
                _driver.Year = value.Year;
                _driver.Month = value.Month;
                _driver.Day = value.Day;

                Int32 resultCode = _driver.SetDate();
                // The result code -3893 gets exactly one retry. Any other nonzero code, or a
                // second failure, throws.
                if (resultCode == -3893)
                {
                    // повторяем действие
                    resultCode = _driver.SetDate();
                    if (resultCode != 0)
                        throw new Exception(_driver.ResultDescription);
                }
                else if (resultCode != 0)
                    throw new Exception(_driver.ResultDescription);

                _driver.Hour = value.Hour;
                _driver.Minute = value.Minute;
                _driver.Second = value.Second;

                // A failed SetTime leaves the new date already written on the device.
                resultCode = _driver.SetTime();
                if (resultCode != 0)
                    throw new Exception(_driver.ResultDescription);
            }
        }

        /// <summary>
        /// Печать копии чека
        /// </summary>
        /// <param name="cheque">Чек</param>
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            // The copy prints the base-built lines and a separator, then PrintHeader before
            // EndDocument. This order differs from PrintNonFiscalDoc, which prints the header
            // after EndDocument.
            _driver.BeginDocument();

            foreach (string lineToPrint in GetChequeCopyToPrint(cheque))
                DrawString(lineToPrint);

            DrawString("==============================");
            _driver.PrintHeader();

            _driver.EndDocument();
        }

        /// <summary>
        /// Управление денежным ящиком
        /// </summary>
        public void OpenDrawer()
        {
            // The result of OpenDrawer is not checked, so a failure does not raise an exception.
            _driver.OpenDrawer();
        }

        /// <summary>
        /// Annulment does nothing on this device.
        /// </summary>
        public void Annulate(){}

        /// <summary>
        /// Заголовки документов ККМ
        /// </summary>
        public string HeaderText { get; set; }
        /// <summary>
        /// EndText is printed by CloseCheck before the discount and payments, and only for sale and
        /// return cheques.
        /// </summary>
        public string EndText { get; set; }

        /// <summary>
        /// Получение номера последнего напечатанного чека
        /// </summary>
        long KKMChequeNumber
        {
            get
            {
                // Register 19 is selected, and the number is read from CheckNumber after
                // GetRegister succeeds.
                _driver.RegisterNumber = 19;

                if (_driver.GetRegister() != 0)
                    throw new Exception(_driver.ResultDescription);

                return _driver.CheckNumber;
            }
        }

        /// <summary>
        /// Сумма денег в кассе
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                // Reading this property can cancel a document in progress, because any open
                // document is cancelled first.
                _driver.GetStatus();

                // отмена печати нефискального документа
                if (_driver.CheckState != 0)
                    if (_driver.CancelCheck() != 0)
                        throw new Exception(_driver.ResultDescription);

                // Сумма денег вместе с внесенной и выплаченной
                decimal summ = 0;
                // Сумма внесений
                decimal summIncome = 0;

                //1 счетчик возвратов.
                _driver.RegisterNumber = 1;

                //Тип чека (0-Приход,   1-безнал, 2-Расход)
                _driver.CheckType = 1;

                // Register 1 is read with CheckType 1; its Summ becomes the first operand of the
                // result.
                if (_driver.GetRegister() != 0)
                    throw new Exception(_driver.ResultDescription);

                //возвраты 
                summ = Convert.ToDecimal(_driver.Summ);

                _driver.RegisterNumber = 1;
                _driver.CheckType = 2;

                // Register 1 is read again with CheckType 2; its Summ is subtracted from the
                // first.
                if (_driver.GetRegister() != 0)
                    throw new Exception(_driver.ResultDescription);

                //возвраты 
                summIncome = Convert.ToDecimal(_driver.Summ);

                //4 - Сумма в денежном ящике(с учетом сумм внесения и выплат)
                _driver.RegisterNumber = 4;
                // Registers 4 and 5 must also be readable, otherwise the getter throws.
                if (_driver.GetRegister() != 0)
                    throw new Exception(_driver.ResultDescription);

                //в денежном ящике с учетом внесения-выплат
                Convert.ToDecimal(_driver.Summ);

                //5 - Сумма внесений
                _driver.RegisterNumber = 5;

                if (_driver.GetRegister() != 0)
                    throw new Exception(_driver.ResultDescription);

                // Сумма внесенных
                Convert.ToDecimal(_driver.Summ);

                // The result is the first reading minus the second; for example, 500 and 200 give
                // 300.
                return summ - summIncome;
            }
        }

        /// <summary>
        /// Получение состояния ККМ
        /// </summary>
        public string GetKKMState()
        {
            // No state text is produced; callers always get an empty string.
            return String.Empty;
        }

        /// <summary>
        /// Печать отчета по секциям в разрезе наименований
        /// </summary>
        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            // печать с чистого листа
            foreach (string lineToPrint in GetSectionReportToPrint(reportData, summTotal))
                DrawString(lineToPrint);

            //протягивают информацию на чековую ленту
            DrawString(" ");
            // Three blank lines in total follow the report lines. No BeginDocument/EndDocument
            // pair is used here.
            DrawString(" ");
            DrawString(" ");
        }

        /// <summary>
        /// Получить сумму наличных в ККМ
        /// </summary>
        public decimal GetCashSumm()
        {
            // A failed GetSumm yields 0 rather than an exception, so 0 can mean either an empty
            // drawer or a read error.
            if (_driver.GetSumm() != 0)
                return 0;
            else
                return Convert.ToDecimal(_driver.Summ);
        }

        /// <summary>
        /// Получение серийного номера
        /// </summary>
        public string GetKKMNumber()
        {
            // A failed status query is reported through the base class's ThrowKKMOffException
            // before the serial number is read.
            if (_driver.GetStatus() != 0)
                this.ThrowKKMOffException();

            return _driver.SerialNumber;
        }

        /// <summary>
        /// Возможность печати чека без открытия смены
        /// </summary>
        public bool AllowPrintChequeWithoutOpenCashSession
        {
            // Cheques are never allowed without an open session.
            get { return false; }
        }

        /// <summary>
        /// Печать документов
        /// </summary>
        /// <param name="lines">Список строк для печати</param>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            // The header is printed only when requested and only if it is non-empty; the device's
            // own header follows after EndDocument.
            _driver.BeginDocument();

            if (printHeader)
                PrintIfNotEmpty(HeaderText);

            foreach (string lineToPrint in lines)
            {
                DrawString(lineToPrint);
            }

            _driver.EndDocument();
            _driver.PrintHeader();

            // Резка чека
            if (_driver.PartialCut() != 0)
            {
                // A full cut is attempted only when the partial cut returns nonzero, and its own
                // result is ignored.
                _driver.FullCut();
            }
        }

        /// <summary>
        /// Z-отчет
        /// </summary>
        /// <returns>возвращает Z-отчет</returns>
        public KKMZReport ZReport { get { return null; } }

        public Func<Int64> GetKKMChequeNumber { get; set; }

        /// <summary>
        /// Статус ОФД
        /// </summary>
        public KKMOFDStatus OFDStatus { get { return null; } }

        /// <summary>
        /// Сумма продаж
        /// </summary>
        public decimal SalesSum { get { return 0.00M; } }

        /// <summary>
        /// Сумма возвратов
        /// </summary>
        public decimal ReturnsSum { get { return 0.00M; } }

        /// <summary>
        /// Dispose releases nothing, and the static driver object stays assigned.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Установка имени оператора
        /// </summary>
        public void SetKKMOperatorName() { }

        /// <summary>
        /// Объект, содержащий данные печатного документа
        /// </summary>
        public FiscalDocumentData FiscalDocumentData { get; private set; }


        /// <summary>
        /// Смена открыта/закрыта
        /// </summary>
        public bool SessionOpened
        {
            // The session is always reported as open; the device is not queried.
            get { return true; }
        }

        /// <summary>
        /// The explicit interface implementation forwards the mark status query unchanged to
        /// DefaultKKMDriver.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK kizMark)
        {
            return base.GetKizMarkProcessStatus(kizMark);
        }
    }
}
