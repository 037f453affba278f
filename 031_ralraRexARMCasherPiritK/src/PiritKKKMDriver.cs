/*
 * Drives a fiscal printer and a cash drawer through the OPOS fiscal printer and cash drawer
 * interfaces, both opened under the logical name in DEVICE_NAME. Initialize opens, claims and
 * enables the printer, writes payment type names and VAT rates into it, then opens the drawer.
 * Every member that touches _driver or _drawer needs Initialize to have run, and Dispose undoes
 * it. PrintCheque chooses Sale, Return, CashIn or CashOut by cheque type; each resets the printer,
 * begins a fiscal receipt of the matching type, prints lines and totals, and ends the receipt.
 * Most device calls go through CheckResult, which turns a non-success code into an exception, and
 * most text sent to the device goes through FixEncoding first.
 */
using ralraRex.KKMWrapper;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using OposFiscalPrinter_1_11_Lib;
using ralraRex.MetaData;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using ralraRex.ARMUtils;
using ralraRex.MetaData.Core;
using OposCashDrawer_1_11_Lib;
using OPOSCONSTANTSLib;

namespace ralraRex.ARMCasher.PiritK
{
    /// <summary>
    /// Драйвер фискального регистратора для ФР "Пиритк"
    /// </summary>
    public class PiritKKKMDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Slot numbers of the device VAT table; SyncVATRates writes rates 0, 10 and 18 into slots
        /// 0, 1 and 2, and GetVATInfo maps a cheque item's rate onto one of these slots.
        /// </summary>
        enum PiritVATRate
        {
            VAT0 = 0, VAT10 = 1, VAT18 = 2
        }

        /// <summary>
        /// Logical device name passed to Open for both the fiscal printer and the cash drawer.
        /// </summary>
        private const string DEVICE_NAME = "Pirit";
        /// <summary>
        /// кодировка для конвертации
        /// </summary>
        private static readonly Encoding ENC_UNICODE = Encoding.Unicode;
        /// <summary>
        /// кодировка для конвертации
        /// </summary>
        private static readonly Encoding ENC_WIN = Encoding.GetEncoding(1251);
        /// <summary>
        /// кодировка для конвертации
        /// </summary>
        private static readonly Encoding ENC_DOS = Encoding.GetEncoding(866);

        /// <summary>
        /// Fiscal printer control; null until Initialize runs and again after Dispose.
        /// </summary>
        IOPOSFiscalPrinter _driver;
        /// <summary>
        /// Cash drawer control; null until Initialize runs and again after Dispose.
        /// </summary>
        IOPOSCashDrawer _drawer;
        /// <summary>
        /// Инициализация драйвера устройства
        /// </summary>
        public void Initialize()
        {
            // The printer is opened, claimed and enabled before the sync calls below, because both
            // of them send DirectIO commands to it; a failed CheckResult here throws, and the
            // drawer is then never opened.
            _driver = new OPOSFiscalPrinter();
            CheckResult(_driver.Open(DEVICE_NAME));
            CheckResult(_driver.ClaimDevice(0));
            _driver.DeviceEnabled = true;

            // SyncVATRates catches and logs its own errors, so a failure there does not stop
            // Initialize; SyncPaymentTypesToKkm does not check DirectIO results and logs per-item
            // errors, but a failure loading the type list would still propagate.
            SyncPaymentTypesToKkm();
            SyncVATRates();

            // The drawer is set up last; OpenDrawer and Dispose rely on it.
            _drawer = new OPOSCashDrawerClass();
            CheckResult(_drawer.Open(DEVICE_NAME));
            CheckResult(_drawer.ClaimDevice(0));
            _drawer.DeviceEnabled = true;
        }

        #region Синхронизация сумм налогов оборудования и АРМ
        /// <summary>
        /// Writes three fixed VAT rates and their names into the device, then reads them back only
        /// to log them. Any failure aborts the remaining steps, and the exception is logged at info
        /// level rather than rethrown.
        /// </summary>
        private void SyncVATRates()
        {
            try
            {
                ARMLogger.Debug("SetVatValue 0");
                // Rates are passed as strings scaled by 10000: slot 0 gets "0", slot 1 gets
                // "100000" for 10, and slot 2 gets "180000" for 18. SetVatTable below commits the
                // values set here.
                CheckResult(_driver.SetVatValue(PiritVATRate.VAT0.ToInt(), Convert.ToString(0)));
                ARMLogger.Debug("SetVatValue 10");
                CheckResult(_driver.SetVatValue(PiritVATRate.VAT10.ToInt(), Convert.ToString(100000)));
                ARMLogger.Debug("SetVatValue 18");
                CheckResult(_driver.SetVatValue(PiritVATRate.VAT18.ToInt(), Convert.ToString(180000)));
                CheckResult(_driver.SetVatTable());

                ARMLogger.Debug("SetVatName 0");
                int param = PiritVATRate.VAT0.ToInt();
                string data = "0";
                // DirectIO command 164, logged as SetVatName, stores the text in data as the name
                // of the slot given in param.
                CheckResult(_driver.DirectIO(164, ref param, ref data));
                ARMLogger.Debug("SetVatName 10");
                param = PiritVATRate.VAT10.ToInt();
                data = "10";
                CheckResult(_driver.DirectIO(164, ref param, ref data));
                ARMLogger.Debug("SetVatName 18");
                param = PiritVATRate.VAT18.ToInt();
                data = "18";
                CheckResult(_driver.DirectIO(164, ref param, ref data));

                int tmpInt;
                // The read-back values are only logged; nothing compares them to what was written.
                CheckResult(_driver.GetVatEntry(PiritVATRate.VAT0.ToInt(), 0, out tmpInt));
                ARMLogger.Debug(String.Format("Значение ставки VAT0: {0}", tmpInt));
                CheckResult(_driver.GetVatEntry(PiritVATRate.VAT10.ToInt(), 0, out tmpInt));
                ARMLogger.Debug(String.Format("Значение ставки VAT10: {0}", tmpInt));
                CheckResult(_driver.GetVatEntry(PiritVATRate.VAT18.ToInt(), 0, out tmpInt));
                ARMLogger.Debug(String.Format("Значение ставки VAT18: {0}", tmpInt));

                int defNum;
                // defName is passed by ref and is not cleared between calls, so each DirectIO 163
                // call receives the previous slot's name as its input.
                string defName = String.Empty;
                defNum = PiritVATRate.VAT0.ToInt();
                CheckResult(_driver.DirectIO(163, ref defNum, ref defName));
                ARMLogger.Debug(String.Format("Наименование ставки VAT0: {0}", defName));
                defNum = PiritVATRate.VAT10.ToInt();
                CheckResult(_driver.DirectIO(163, ref defNum, ref defName));
                ARMLogger.Debug(String.Format("Наименование ставки VAT10: {0}", defName));
                defNum = PiritVATRate.VAT18.ToInt();
                CheckResult(_driver.DirectIO(163, ref defNum, ref defName));
                ARMLogger.Debug(String.Format("Наименование ставки VAT18: {0}", defName));
            }
            catch (Exception exc)
            {
                ARMLogger.InfoException(exc);
            }
        }
        #endregion

        #region Типы оплаты
        /// <summary>
        /// Writes payment type names into the device's payment slots with DirectIO command 168:
        /// slot 1 gets the cashless name, slot 2 the credit name, then each user-defined type goes
        /// into the slot given by its EXTERNAL_ID. The DirectIO return codes are not checked here.
        /// </summary>
        private void SyncPaymentTypesToKkm()
        {
            //заполним стандартные типы оплаты
            //безналичные
            int param = 1;
            string data = FixEncoding("БЕЗНАЛИЧНЫЕ");
            _driver.DirectIO(168, ref param, ref data);

            //кредит
            param = 2;
            data = FixEncoding("КРЕДИТ");
            _driver.DirectIO(168, ref param, ref data);
            //след тип будет с номером 3
            int payTypeNum = 3;

            //заполняем типы оплаты, которые добавил пользователь
            KkmPaymentTypes = new CASH_REGISTER_PAYMENT_TYPES_BL().List(typeof(PiritKKKMDriver).Assembly.GetName().Name);
            if (KkmPaymentTypes != null)
            {
                int paymentTypeCode;

                foreach (CASH_REGISTER_PAYMENT_TYPES paymentType in KkmPaymentTypes)
                {
                    // Each type is validated and written on its own, so one bad entry is logged
                    // and skipped without stopping the rest.
                    try
                    {
                        if (String.IsNullOrWhiteSpace(paymentType.NAME))
                            throw new ArgumentException(KKMSysMessageUtils.GetMessageEmptyPaymentTypeName(), "paymentType.NAME");

                        if (String.IsNullOrWhiteSpace(paymentType.EXTERNAL_ID))
                            throw new ArgumentException(KKMSysMessageUtils.GetMessageEmptyPaymentTypeExternalId(), "paymentType.EXTERNAL_ID");

                        // EXTERNAL_ID must parse as an integer other than 0, 1 or 2, so user types
                        // cannot overwrite slot 0 or the two fixed slots written above; for
                        // example "5" passes and "2" or "abc" is rejected.
                        if (!(int.TryParse(paymentType.EXTERNAL_ID, out paymentTypeCode)) || paymentTypeCode == 0 || paymentTypeCode == 1 || paymentTypeCode == 2)
                            throw new ArgumentException(KKMSysMessageUtils.GetMessageInvalidPaymentTypeExternalId(), "paymentType.EXTERNAL_ID");

                        // Names longer than 18 characters are cut to their first 18 characters
                        // before re-encoding.
                        data = FixEncoding(paymentType.NAME.Length > 18 ? paymentType.NAME.Substring(0, 18) : paymentType.NAME);

                        // Since EXTERNAL_ID was checked above, the slot is the parsed id;
                        // EXTERNAL_ID "5" writes the name into slot 5.
                        param = (!String.IsNullOrWhiteSpace(paymentType.EXTERNAL_ID)) ? paymentTypeCode : payTypeNum++;
                        _driver.DirectIO(168, ref param, ref data);

                    }
                    catch (Exception exc)
                    {
                        ARMLogger.ErrorException("Ошибка при записи наименования типа платежа", exc);
                    }
                }
            }
        }
        #endregion

        #region Тексты накладных
        /// <summary>
        /// Заголовок для чеков
        /// </summary>
        public string HeaderText
        {
            // Reads always give null and writes are discarded, so the header loop in
            // PrintNonFiscalDoc has nothing to print.
            get { return null; }
            set { }
        }
        /// <summary>
        /// Окончание чеков
        /// </summary>
        public string EndText
        {
            get;
            set;
        }
        /// <summary>
        /// Отпечатать строку текста
        /// </summary>
        /// <param name="str">Строка текста</param>
        protected override void DrawString(string str)
        {
        }
        /// <summary>
        /// Напечатать QR
        /// </summary>
        /// <param name="qrCode">Значение строки QR</param>
        protected override void PrintQRCode(string qrCode)
        {
        }

        /// <summary>
        /// Требования к валидации в функции добавления заголовка чека
        /// </summary>
        public KkmDataValidateSupport KkmDataValidateSupport
        {
            // Reports full validation support for receipt header data to the caller.
            get { return KkmDataValidateSupport.Full; }
        }
        #endregion

        #region Печать чека

        /// <summary>
        /// Prints one cheque and returns the device receipt number read before printing started.
        /// The operator name and the optional additional header are set once, outside the retry
        /// loop. A cheque type that matches no case prints nothing and leaves the loop at once.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            SetOperatorName();

            if (_driver.CapAdditionalHeader)
            {
                // kkmName is printed as the additional header only when the driver reports the
                // capability; otherwise the fact is just logged.
                _driver.AdditionalHeader = FixEncoding(kkmName);
            }
            else
            {
                ARMLogger.LogMessage("Драйвер не поддерживает печать дополнительного заголовка");
            }

            // Read before the receipt is printed, so the returned value is the number the device
            // reported at that moment, not one read after this cheque.
            long ret = KKMChequeNumber;
            do
            {
                try
                {
                    switch (cheque.CHEQUE_TYPE_ENUM)
                    {
                        case KKM_ChequeType.CashIn:
                            CashIn(cheque);
                            break;
                        case KKM_ChequeType.CashOut:
                            CashOut(cheque);
                            break;
                        case KKM_ChequeType.Return:
                            Return(cheque);
                            break;
                        case KKM_ChequeType.Sale:
                            Sale(cheque, parameters);
                            break;
                    }

                    // Leaves the retry loop after a successful print; without it the switch would
                    // run again forever.
                    break;
                }
                catch (Exception exc)
                {
                    // On any failure the user is asked whether to reprint: Yes repeats the whole
                    // receipt, which is safe to restart because each print method begins with
                    // ResetPrinter; No or Cancel rethrows the original exception to the caller.
                    if (MessageBox.Show(KKMSysMessageUtils.GetMessageReprintAfterError(exc.Message), "Ошибка при печати", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                    {
                        throw;
                    }
                }
            } while (true);

            return ret;
        }

        /// <summary>
        /// Печать продажи
        /// </summary>
        /// <param name="cheque">Данные по чеку</param>
        private void Sale(KKM_CHEQUE cheque, XmlDocument parameters)
        {
            // Clears any receipt left open by an earlier failed attempt before starting the sales
            // receipt.
            ResetPrinter();

            BeginFiscalReceipt(OPOSFiscalPrinterConstants.FPTR_RT_SALES.ToInt());

            StringBuilder builder;
            foreach (KKM_CHEQUE_ITEM chequeItem in cheque.CHEQUE_ITEMS)
            {
                builder = new StringBuilder();
                // Each item line starts as "unit goods"; when SCALING_RATIO_FACTOR is set, series
                // and best-before are appended, with underscores standing in for empty values.
                builder.Append(String.Format("{0} {1}", chequeItem.UNIT_NAME, chequeItem.GOODS_NAME));
                if (chequeItem.SCALING_RATIO_FACTOR)
                {
                    string series = String.IsNullOrEmpty(chequeItem.SERIES) ? "________" : chequeItem.SERIES;
                    string bestBefore = String.IsNullOrEmpty(chequeItem.BEST_BEFORE) ? "________" : chequeItem.BEST_BEFORE;
                    builder.Append(String.Format(" Серия:{0} СГ:{1}", series, bestBefore));
                }
                
                if (chequeItem.SUMM_DISCOUNT != 0)
                {
                    if (KkmWrapperSettings.PrintDiscountPercent)
                    {
                        // The percentage is the discount over the pre-discount sum: SUMM 90 with
                        // SUMM_DISCOUNT 10 gives 100*10/(90+10) = 10.00, printed as " (Скидка:
                        // 10.00%=10.00)".
                        builder.Append(String.Format(" (Скидка: {0}%={1})", (100 * chequeItem.SUMM_DISCOUNT / (chequeItem.SUMM + chequeItem.SUMM_DISCOUNT)).ToString("#0.00"), chequeItem.SUMM_DISCOUNT.ToString("#0.00")));
                    }
                    else
                    {
                        builder.Append(String.Format(" (Скидка: {0})", chequeItem.SUMM_DISCOUNT.ToString("#0.00")));
                    }
                }

                // LOT_PRICE_VAT is passed both as the price and as the unit price, and the unit
                // name is empty because it is already part of the description.
                PrintRecItem(builder.ToString(), chequeItem.LOT_PRICE_VAT, chequeItem.QUANTITY, GetVATInfo(chequeItem), chequeItem.LOT_PRICE_VAT, String.Empty);
            }

            // The cheque discount is applied as one amount discount on the subtotal, and credit is
            // folded into it when credit payments are not registered in the device: SUM_DISCOUNT 5
            // and SUM_CREDIT 30 with RegisterCreditPaymentsInKKM false give 35.
            decimal creditCorrect = cheque.SUM_DISCOUNT + (!cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0);
            if (creditCorrect > 0)
            {
                PrintRecSubtotalAdjustment(OPOSFiscalPrinterConstants.FPTR_AT_AMOUNT_DISCOUNT.ToInt(), String.Empty, creditCorrect);
            }

            // The total handed to every PrintRecTotal call: cash 50, card 40 and registered credit
            // 10 give 100; unregistered credit is left out because it was taken off as a discount
            // above.
            decimal sumPayment = cheque.SUM_CASH + cheque.SUM_CARD + (cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0);

            // A cash total line is printed for cash payments and also for a zero-sum cheque, so a
            // zero cheque still gets a total line of 0 cash.
            if (cheque.SUM_CASH != 0 || cheque.SUMM == 0)
            {
                // Payment descriptions "1" and "2" match the cashless and credit slots written by
                // SyncPaymentTypesToKkm; "0" is used for the cash part.
                PrintRecTotal(sumPayment, cheque.SUM_CASH, "0");
            }
            if (cheque.SUM_CARD != 0)
            {
                if (cheque.RegisterCreditPaymentsInKKM)
                {
                    PrintRecTotal(sumPayment, cheque.SUM_CARD, "1");
                }
                else
                {
                    // Without registered credit, card payments are split by payment type instead
                    // of being printed as one slot 1 total.
                    PrintCardSubtotals(cheque, sumPayment);
                }
            }

            if (cheque.SUM_CREDIT != 0 && cheque.RegisterCreditPaymentsInKKM)
            {
                PrintRecTotal(sumPayment, cheque.SUM_CREDIT, "2");
            }

            XmlNode node;
            string[] lines;
            if (parameters != null)
            {
                node = parameters.SelectSingleNode("XML/ANNOUNCE_INFO");
                if (node != null)
                {
                    // Each non-empty CRLF-separated line of ANNOUNCE_INFO becomes one receipt
                    // message.
                    lines = node.InnerText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string line in lines)
                    {
                        PrintMessage(line);
                    }
                }
                var discountInfoList = parameters.SelectNodes("XML/DISCOUNT_INFO");

                if (discountInfoList != null)
                {
                    foreach (XmlNode discountItem in discountInfoList)
                    {
                        XmlNode accumulationNode = discountItem.SelectSingleNode("ACCUMULATION_SUM");
                        XmlNode accumulationNextNode = discountItem.SelectSingleNode("NEXT_ACCUMULATION_SUM");
                        XmlNode cardNumberNode = discountItem.SelectSingleNode("CARD_NUMBER");

                        // A DISCOUNT_INFO block prints only when it has at least one of the three
                        // child nodes, framed by blank lines; the " " message becomes an empty
                        // string after FixEncoding.
                        if (accumulationNode != null || accumulationNextNode != null || cardNumberNode != null)
                        {
                            PrintMessage(" ");
                            if (cardNumberNode != null)
                            {
                                PrintMessage(String.Format("Карта №{0}", cardNumberNode.InnerText));
                            }
                            if (accumulationNode != null)
                            {
                                // The "#.##" format drops trailing zeros and prints nothing for
                                // zero: 1234.50 prints as "1234.5".
                                PrintMessage(String.Format("Накоплено {0:#.##} рублей", accumulationNode.InnerText.GetDecimal()));
                            }
                            if (accumulationNextNode != null && accumulationNode != null)
                            {
                                // Printed only when both sums are present: next level 5000 with
                                // 1234.5 accumulated prints 3765.5.
                                PrintMessage(String.Format("До следующего уровня {0:#.##} рублей", accumulationNextNode.InnerText.GetDecimal() - accumulationNode.InnerText.GetDecimal()));
                            }
                            PrintMessage(" ");
                        }

                    }
                }
            }
            
            if (cheque.SUM_SK != 0)
            {
                PrintMessage(String.Format("       СУММА ВОЗМЕЩЕНИЯ СК: {0}", cheque.SUM_SK.ToString("#0.00")));
                PrintMessage(" ");
            }
            if (cheque.SUM_CREDIT > 0)
            {
                // The wording depends on whether credit was registered in the device as payment
                // slot 2 or removed as a discount.
                String messageFormat = cheque.RegisterCreditPaymentsInKKM ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                PrintMessage(String.Format(messageFormat, cheque.SUM_CREDIT));
                PrintMessage(" ");
            }

            if (KkmWrapperSettings.PrintVatTaxValues)
            {
                // Per-rate VAT sums from cheque.GetVatSum are printed between two lines of 40
                // dashes.
                PrintMessage("".PadLeft(40, '-'));
                foreach (var taxValue in cheque.GetVatSum())
                {
                    PrintMessage(String.Format("НДС {0}%:  {1:#0.00}", taxValue.Key, taxValue.Value ));
                }
                PrintMessage("".PadLeft(40, '-'));
            }

            var state = _driver.PrinterState;
            // Closes the sales receipt; false is passed to the driver's EndFiscalReceipt
            // print-header argument.
            EndFiscalReceipt(false);
        }

        /// <summary>
        /// Maps an item's VAT_SAL to a device VAT slot: 0 gives slot 0, 10 gives slot 1, and 18,
        /// any other value such as 20, or a null item gives slot 2.
        /// </summary>
        private int GetVATInfo(KKM_CHEQUE_ITEM ci)
        {
            PiritVATRate vatRate = PiritVATRate.VAT18;
            if (ci != null)
            {
                switch (ci.VAT_SAL)
                {
                    case 0: vatRate = PiritVATRate.VAT0; break;
                    case 10: vatRate = PiritVATRate.VAT10; break;
                    case 18:
                    default: vatRate = PiritVATRate.VAT18; break;
                }
            }

            return vatRate.ToInt();

        }
        
        /// <summary>
        /// Prints one total line per card payment of the cheque, each with the full cheque total
        /// and that payment's sum.
        /// </summary>
        private void PrintCardSubtotals(KKM_CHEQUE cheque, decimal chequeTotal)
        {
            foreach (var chequePayment in cheque.Payments)
            {
                if (chequePayment.SEPARATE_TYPE_ENUM == PaymentType.Card)
                {
                    // Payment types are matched by exact, case-sensitive NAME equality with the
                    // cheque payment's type name.
                    CASH_REGISTER_PAYMENT_TYPES cashRegisterPaymentTypes = KkmPaymentTypes.Find(paymentType => paymentType.NAME.Equals(chequePayment.PAYMENT_TYPE_NAME));
                    // An unmatched card payment falls back to the cashless slot "1"; a matched one
                    // uses its EXTERNAL_ID, which is also the slot it was written to during sync.
                    string description = cashRegisterPaymentTypes == null ? "1" : cashRegisterPaymentTypes.EXTERNAL_ID;
                    decimal sum = chequePayment.SUMM;

                    CheckResult(_driver.PrintRecTotal(chequeTotal, sum, description));
                }
            }
        }

        /// <summary>
        /// Payment types loaded by SyncPaymentTypesToKkm; starts as an empty list before
        /// Initialize.
        /// </summary>
        public List<CASH_REGISTER_PAYMENT_TYPES> KkmPaymentTypes
        {
            get { return _kkmPaymentTypes; }
            set { _kkmPaymentTypes = value; }
        }
         private List<CASH_REGISTER_PAYMENT_TYPES> _kkmPaymentTypes = new List<CASH_REGISTER_PAYMENT_TYPES>();

        private void PrintRecItem(string description, decimal lotPriceVat, decimal quantity, int vatInfo, decimal priceVat, string unitName)
        {
            // Quantity is sent in thousandths: 1.5 becomes 1500; Convert.ToInt32 rounds a
            // fractional remainder to the nearest integer, with halves going to the even one.
            CheckResult(_driver.PrintRecItem(FixEncoding(description), lotPriceVat, Convert.ToInt32(quantity * 1000), vatInfo, priceVat, FixEncoding(unitName)));
        }

        private void PrintMessage(string message)
        {
            CheckResult(_driver.PrintRecMessage(FixEncoding(message)));
        }

        /// <summary>
        /// Every checked device call passes through here; a code other than OPOS_SUCCESS becomes an
        /// Exception carrying the driver's ErrorString, which PrintCheque turns into the reprint
        /// prompt.
        /// </summary>
        private void CheckResult(int result)
        {
            if (result != OPOS_Constants.OPOS_SUCCESS.ToInt())
            {
                throw new Exception(_driver.ErrorString);
            }
        }

        /// <summary>
        /// Печать возврата
        /// </summary>
        /// <param name="cheque">ДАнные по чеку</param>
        private void Return(KKM_CHEQUE cheque)
        {
            // Like Sale but for a refund receipt: item lines carry no series or discount text, and
            // totals use cheque.SUMM rather than a sum of payments.
            ResetPrinter();

            BeginFiscalReceipt(OPOSFiscalPrinterConstants.FPTR_RT_REFUND.ToInt());

            foreach (KKM_CHEQUE_ITEM chequeItem in cheque.CHEQUE_ITEMS)
            {
                PrintRecItem(String.Format("{0} {1}", chequeItem.UNIT_NAME, chequeItem.GOODS_NAME),
                    chequeItem.LOT_PRICE_VAT, chequeItem.QUANTITY, GetVATInfo(chequeItem), chequeItem.LOT_PRICE_VAT, String.Empty);
            }
            // Same rule as in Sale: discount plus credit when credit is not registered in the
            // device.
            decimal creditCorrect = cheque.SUM_DISCOUNT + (cheque.RegisterCreditPaymentsInKKM ? 0 : cheque.SUM_CREDIT);
            if (creditCorrect > 0)
            {
                PrintRecSubtotalAdjustment(OPOSFiscalPrinterConstants.FPTR_AT_AMOUNT_DISCOUNT.ToInt(), String.Empty, creditCorrect);
            }

            // Unlike Sale, a cash total line is printed whenever SUM_CASH is zero or more, so
            // refunds always have a cash line unless cash is negative.
            if (cheque.SUM_CASH >= 0)
            {
                PrintRecTotal(cheque.SUMM, cheque.SUM_CASH, "0");
            }
            if (cheque.SUM_CARD != 0)
            {
                // Card refunds always go to slot "1"; there is no per-type split as in Sale.
                PrintRecTotal(cheque.SUMM, cheque.SUM_CARD, "1");
            }
            if (cheque.SUM_CREDIT != 0 && cheque.RegisterCreditPaymentsInKKM)
            {
                PrintRecTotal(cheque.SUMM, cheque.SUM_CREDIT, "2");
            }

            if (cheque.SUM_CREDIT > 0)
            {
                String messageFormat = cheque.RegisterCreditPaymentsInKKM ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                PrintMessage(String.Format(messageFormat, cheque.SUM_CREDIT));
                PrintMessage(" ");
            }

            EndFiscalReceipt(false);
        }

        private void PrintRecSubtotal(decimal amount)
        {
            CheckResult(_driver.PrintRecSubtotal(amount));
        }

        private void PrintRecSubtotalAdjustment(int fptrAtAmountDiscount, string description, decimal sumCredit)
        {
            CheckResult(_driver.PrintRecSubtotalAdjustment(fptrAtAmountDiscount, FixEncoding(description), sumCredit));
        }

        /// <summary>
        /// Печать выплаты
        /// </summary>
        /// <param name="cheque">Данные по чеку</param>
        private void CashOut(KKM_CHEQUE cheque)
        {
            // Pay-out is a receipt with a single cash line: total 0 and payment equal to
            // cheque.SUMM in slot "0".
            ResetPrinter();
            SetOperatorName();

            BeginFiscalReceipt(OPOSFiscalPrinterConstants.FPTR_RT_CASH_OUT.ToInt());

            PrintRecTotal(0, cheque.SUMM, "0");
            EndFiscalReceipt(false);
        }

        /// <summary>
        /// Печать внесения
        /// </summary>
        /// <param name="cheque">Данные по чеку</param>
        private void CashIn(KKM_CHEQUE cheque)
        {
            // Pay-in mirrors CashOut with the cash-in receipt type.
            ResetPrinter();
            SetOperatorName();

            BeginFiscalReceipt(OPOSFiscalPrinterConstants.FPTR_RT_CASH_IN.ToInt());

            PrintRecTotal(0, cheque.SUMM, "0");
            EndFiscalReceipt(false);
        }

        private void EndFiscalReceipt(bool printHeader)
        {
            CheckResult(_driver.EndFiscalReceipt(printHeader));
        }

        private void PrintRecTotal(decimal total, decimal payment, string description)
        {
            CheckResult(_driver.PrintRecTotal(total, payment, FixEncoding(description)));
        }

        private void PrintRecCash(decimal amount)
        {
            CheckResult(_driver.PrintRecCash(amount));
        }

        private void BeginFiscalReceipt(int fiscalReceiptType)
        {
            // The receipt type is set before BeginFiscalReceipt because it applies to the receipt
            // being started.
            _driver.FiscalReceiptType = fiscalReceiptType;
            CheckResult(_driver.BeginFiscalReceipt(true));
        }
        private void ResetPrinter()
        {
            // OPOS ResetPrinter returns the printer to its idle state, cancelling an open receipt
            // or document; each receipt and report method calls it first.
            CheckResult(_driver.ResetPrinter());
        }
        /// <summary>
        /// Sends the base class's OperatorName as the cashier for POS id "01"; a blank name is
        /// skipped, and the return code of SetPOSID is not checked.
        /// </summary>
        private void SetOperatorName()
        {
            String opName = OperatorName;
            if (!String.IsNullOrWhiteSpace(opName))
            {
                _driver.SetPOSID("01", FixEncoding(opName));
            }
        }
        #endregion

        #region Печать X-отчета
        /// <summary>
        /// Печать X-отчета
        /// </summary>
        /// <param name="startReport">Параметр не используется, добавлен для унификации протокола для разных типов реализации ФР.</param>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            // The startReport and cashSession arguments are not used.
            ResetPrinter();
            SetOperatorName();
            CheckResult(_driver.PrintXReport());
        }

        /// <summary>
        /// Печать текущего состояния расчетов
        /// </summary>
        public void PrintCurrentCalcStateReport()
        {
        }

        /// <summary>
        /// Печать Z-отчета
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            // cashSession is not used; only a reset, the operator name and the device Z report are
            // sent.
            ResetPrinter();
            SetOperatorName();
            CheckResult(_driver.PrintZReport());
        }

        /// <summary>
        /// Печать Т-отчета
        /// </summary>
        public void PrintTaxReport()
        {
        }

        /// <summary>
        /// Печать произвольного отчета
        /// </summary>
        /// <param name="yReportData">Данные для печати</param>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            // The lines come from the base class's GetYReportData and are printed as a non-fiscal
            // document with the header.
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }

        /// <summary>
        /// Дата в ККМ
        /// </summary>
        public DateTime KkmDate
        {
            // The device date string is read by position: characters 0-1 day, 2-3 month, 6-7
            // two-digit year added to 2000, 8-9 hour, 10-11 minute; characters 4-5 are skipped and
            // seconds are always zero.
            get
            {
                string date;
                CheckResult(_driver.GetDate(out date));
                try
                {
                    return new DateTime(
                        2000 + date.Substring(6, 2).GetInt(),
                        date.Substring(2, 2).GetInt(),
                        date.Substring(0, 2).GetInt(),
                        date.Substring(8, 2).GetInt(),
                        date.Substring(10, 2).GetInt(),
                        0);
                }
                catch (Exception)
                { throw new Exception(KKMSysMessageUtils.GetMessageFailedConvertDataReceivedFromCashRegister("DateTime")); }
            }
            set
            {
                // In this custom format "00" is literal text, so the written string has the layout
                // the getter parses, with "00" at positions 4-5.
                CheckResult(_driver.SetDate(value.ToString("ddMM00yyHHmm")));
            }
        }

        #endregion

        /// <summary>
        /// Печать копии чека
        /// </summary>
        /// <param name="cheque">Данные по чеку</param>
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            // The copy is built by the base class's GetChequeCopyToPrint and printed as a
            // non-fiscal document, not as a fiscal receipt.
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        /// <summary>
        /// Открыть денежный ящик
        /// </summary>
        public void OpenDrawer()
        {
            // An already open drawer is left as it is; only a closed drawer gets the open command.
            if (!_drawer.DrawerOpened)
            {
                CheckResult(_drawer.OpenDrawer());
            }
        }

        /// <summary>
        /// Номер последнего чека ККМ
        /// </summary>
        private long KKMChequeNumber
        {
            get
            {
                int parm;
                string dataString;
                CheckResult(_driver.GetData(OPOSFiscalPrinterConstants.FPTR_GD_RECEIPT_NUMBER.ToInt(), out parm, out dataString));
                // Takes the first run of digits in the returned text, so "R00123" yields the match
                // "00123".
                var matches = Regex.Match(dataString, @"\d+");
                return matches.GetInt();
            }
        }
        /// <summary>
        /// Остаток денег в кассе
        /// </summary>
        public decimal KKMCashSessionSum
        {
            // Daily total minus refund total as reported by the device; text that Decimal.TryParse
            // cannot read under the current culture counts as 0.
            get
            {
                try
                {
                    decimal summaIn = 0;
                    decimal summaOut = 0;
                    int tmpInt;
                    string tmpStr;

                    CheckResult(_driver.GetData(OPOSFiscalPrinterConstants.FPTR_GD_DAILY_TOTAL.ToInt(), out tmpInt, out tmpStr));
                    if (!Decimal.TryParse(tmpStr, out summaIn))
                    {
                        summaIn = 0;
                    }
                    CheckResult(_driver.GetData(OPOSFiscalPrinterConstants.FPTR_GD_REFUND.ToInt(), out tmpInt, out tmpStr));
                    if (!Decimal.TryParse(tmpStr, out summaOut))
                    {
                        summaOut = 0;
                    }

                    // With "1500.00" and "200.00" under a culture using '.' as decimal separator
                    // the result is 1300.
                    return summaIn - summaOut;
                }
                catch (Exception exc)
                {
                    // Any failure, including a device error from CheckResult, is logged and the
                    // property returns 0 instead of throwing.
                    ARMLogger.Error(exc.ToString());
                }
                return 0;
            }
        }

        /// <summary>
        /// Состояние ККМ
        /// </summary>
        /// <returns>терминал подключен</returns>
        public string GetKKMState()
        {
            // Always returns an empty string.
            return String.Empty;
        }

        #region SectionReport
        /// <summary>
        /// Печать товарного отчета
        /// </summary>
        /// <param name="reportData">Данные для печати</param>
        /// <param name="summTotal">Общая сумма по отчету</param>
        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            // Lines come from the base class's GetSectionReportToPrint and print as a non-fiscal
            // document with the header.
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        /// <summary>
        /// Получить сумму денег в кассе
        /// </summary>
        /// <returns>сумма денег в кассе</returns>
        public decimal GetCashSumm()
        {
            // TotalizerType must be set before GetTotalizer, because it selects which set of
            // totalizers the call reads.
            _driver.TotalizerType = OPOSFiscalPrinterConstants.FPTR_TT_DAY.ToInt();
            decimal cashSum = 0;
            string data;
            CheckResult(_driver.GetTotalizer(0, OPOSFiscalPrinterConstants.FPTR_GT_ITEM_VOID.ToInt(), out data));
            try
            {
                // The value is parsed with the invariant culture and any number style, then
                // divided by 100: "12345" gives 123.45. If parsing fails, TryParse leaves cashSum
                // at 0, which is returned.
                if (decimal.TryParse(data, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out cashSum))
                {
                    cashSum = cashSum / 100;
                }
            }
            catch (Exception exc)
            {
                ARMLogger.Error(exc.ToString());
                return 0;
            }
            return cashSum;
        }

        #endregion

        /// <summary>
        /// Получить заводской номер
        /// </summary>
        public string GetKKMNumber()
        {
            int parm;
            string tmpStr;
            // A failed printer id read is reported through ThrowKKMOffException instead of
            // CheckResult.
            if (_driver.GetData(OPOSFiscalPrinterConstants.FPTR_GD_PRINTER_ID.ToInt(), out parm, out tmpStr) != OPOS_Constants.OPOS_SUCCESS.ToInt())
            {
                ThrowKKMOffException();
            };

            // Whitespace around the id is trimmed; a blank id gives an empty string.
            return (!String.IsNullOrWhiteSpace(tmpStr)) ? tmpStr.Trim() : String.Empty;
        }

        /// <summary>
        /// Это свойство используетсяв том случае, если нужно разрешать с АРМа печатать чек без открытия смены
        /// </summary>
        public bool AllowPrintChequeWithoutOpenCashSession
        {
            // Always false, so cheques are not allowed without an open cash session.
            get { return false; }
        }

        /// <summary>
        /// Prints lines as a non-fiscal document after a reset. Header lines are split on line
        /// feeds only. Each text line is passed to UtilsArm.Splice with width 42, and each
        /// resulting piece is printed with PrintNormal, whose result alone is checked;
        /// BeginNonFiscal and EndNonFiscal results are not.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            ResetPrinter();

            _driver.BeginNonFiscal();
            //печать хедера
            if (!String.IsNullOrWhiteSpace(HeaderText))
            {
                if (printHeader)
                {
                    foreach (string line in HeaderText.Split("\n"[0]))
                    {
                        _driver.PrintNormal(OPOSFiscalPrinterConstants.FPTR_S_RECEIPT.ToInt(), FixEncoding(line));
                    }
                }
            }

            foreach (string line in lines)
            {
                foreach (string line2 in UtilsArm.Splice(line, 42, true))
                {
                    CheckResult(_driver.PrintNormal(OPOSFiscalPrinterConstants.FPTR_S_RECEIPT.ToInt(), FixEncoding(line2)));
                }
            }
            _driver.EndNonFiscal();
        }


        /// <summary>
        /// Структура kKmZReport после печати Z-отчета
        /// </summary>
        public KKMZReport ZReport
        {
            get { return null; }
        }

        #region кодирование

        /// <summary>
        /// Converts the text to code page 866 bytes and reads those bytes back as code page 1251
        /// characters, so each character of the result stands for one 866 byte. Null, empty or
        /// whitespace-only input returns an empty string, so PrintMessage(" ") sends an empty line.
        /// </summary>
        private string FixEncoding(string str)
        {
            if (String.IsNullOrWhiteSpace(str))
                return String.Empty;

            //перевяжем строку
            byte[] unicodeBytes = ENC_UNICODE.GetBytes(str);
            byte[] myBytes = Encoding.Convert(ENC_UNICODE, ENC_DOS, unicodeBytes);
            return ENC_WIN.GetString(myBytes);

        }

        #endregion

        /// <summary>
        /// Метод получения последнего номера чека
        /// </summary>
        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus
        {
            // Always null.
            get { return null; }
        }

        public void Annulate()
        {
            // Annulment always throws NotImplementedException with a prepared message.
            throw new NotImplementedException(KKMSysMessageUtils.GetMessageNotImplementedAnnulate());
        }

        /// <summary>
        /// Оборот по продажам
        /// </summary>
        public decimal SalesSum
        {
            // Always zero; the device is not queried.
            get { return 0.00M; }
        }
        /// <summary>
        /// Оборот по возвратам
        /// </summary>
        public decimal ReturnsSum
        {
            // Always zero; the device is not queried.
            get { return 0.00M; }
        }

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        public void Dispose()
        {
            // The drawer is released before the printer, each by disabling, releasing and closing;
            // nulling the fields makes a second Dispose do nothing.
            if (_drawer != null)
            {
                _drawer.DeviceEnabled = false;
                _drawer.ReleaseDevice();
                _drawer.Close();
                _drawer = null;
            }
            if (_driver != null)
            {
                _driver.DeviceEnabled = false;
                _driver.ReleaseDevice();
                _driver.Close();
                _driver = null;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the base class implementation.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK c)
        {
            return base.GetKizMarkProcessStatus(c);
        }

        /// <summary>
        /// Empty; the operator name is sent through SetOperatorName before each receipt and report
        /// instead.
        /// </summary>
        public void SetKKMOperatorName()
        {
        }

        public FiscalDocumentData FiscalDocumentData
        {
            get;
            private set;
        }
        public bool SessionOpened
        {
            // Always true; the session state is not read from the device.
            get { return true;}
        }
    }
}
