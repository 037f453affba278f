/*
 * Drives a fiscal receipt printer through the MercFPrtX COM object on behalf of the KKM wrapper
 * layer. The port, baud rate and password setters only store values, and Initialize copies them
 * into a new driver object and opens it, so those setters must run first. PrintCheque opens the
 * day and builds one fiscal document per cheque, line by line, with a running line index. If any
 * step fails, it cancels the document and rethrows. Reports, drawer pulses and non-fiscal text go
 * straight to the same driver object, while many interface members return fixed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using ralraRex.KKMWrapper;
using MercFPrtX;

namespace ralraRex.ARMCasher.MercuryDriver {
    /// <summary>
    /// Implements IKkmDriver on top of DefaultKKMDriver, which supplies the text for cheque copies,
    /// Y reports and section reports that this class prints as non-fiscal documents.
    /// </summary>
    public class MercuryDriver : DefaultKKMDriver, IKkmDriver, IDisposable {
        
        /// <summary>
        /// Null until Initialize runs; every printing, report and counter member dereferences it.
        /// </summary>
        MercuryFPrtXClass _driver;
        /// <summary>
        /// Held as long to match the PortBaudRate setter; Initialize narrows it to int for the
        /// driver.
        /// </summary>
        long _baudRate;
        int _portNum;
        string _password;

        /// <summary>
        /// Builds a fresh driver object, copies the stored port settings into it, then opens it, so
        /// settings changed after this call do not reach the open driver.
        /// </summary>
        public void Initialize() {
            this._driver = new MercuryFPrtXClass();

            this._driver.PortNum = _portNum;
            this._driver.BaudRate = (int)_baudRate;
            this._driver.Password = _password;

            this._driver.Open();
        }

        /// <summary>
        /// Reports that this driver performs no KKM data validation.
        /// </summary>
        public KkmDataValidateSupport KkmDataValidateSupport {
            get { return KkmDataValidateSupport.None; }
        }

        /// <summary>
        /// Returns the counter-based cheque number read after printing. For a cheque type other
        /// than the four handled below, nothing is printed but the day is still opened and the
        /// number is still returned.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters) {
            // Opens the day on every call, before any document, using the operator name from the
            // base class.
            this._driver.OpenDay(0, this.OperatorName, false, TxMercProtocol.mpATOL); 

            // Each branch opens a fiscal document of its own operation type, adds elements at
            // increasing line positions and closes it. The catch cancels the open document so the
            // device is not left mid-receipt.
            switch (cheque.CHEQUE_TYPE_ENUM) {
                case KKM_ChequeType.Sale: {
                        try {
                            this._driver.OpenFiscalDoc(TxMercOperType.otSale);

                            // The line position starts at 0 and advances by one after each
                            // element, so every element gets its own row in call order.
                            var line = 0;

                            this._driver.AddHeaderLine(1, 0, 0, line);
                            line++;

                            this._driver.AddSerialNumber(0, 0, line);
                            line++;

                            this._driver.AddDocNumber(0, 0, line);
                            line++;

                            this._driver.AddTaxPayerNumber(0, 0, line);
                            line++;

                            this._driver.AddDateTime(0, 0, line);
                            line++;

                            this._driver.AddReceiptNumber(0, 0, line);
                            line++;

                            this._driver.AddOperInfo(TxMercOperInfo.oiNone, 0, 0, line);
                            line++;

                            foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS) {
                                StringBuilder strb = new StringBuilder();
                                strb.Append(String.Format("{0} {1}", item.UNIT_NAME, item.GOODS_NAME));
                                // When this flag is set, series and best-before text is appended.
                                // An empty value prints as a row of underscores so it can be
                                // filled in by hand.
                                if (item.SCALING_RATIO_FACTOR)
                                    strb.Append(String.Format(" Серия:{0} СГ:{1}",
                                                            String.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES,
                                                            String.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
                                // Discount text is only added for items with a nonzero discount,
                                // as a percent of the pre-discount price or as an amount,
                                // depending on the wrapper settings.
                                if (item.SUMM_DISCOUNT != 0) {
                                    if (KkmWrapperSettings.PrintDiscountPercent)
                                        strb.Append(String.Format("(Скидка: {0}%={1})", (100 * item.SUMM_DISCOUNT / (item.SUMM + item.SUMM_DISCOUNT)).ToString("#0.00"), item.SUMM_DISCOUNT.ToString("#0.00")));
                                    else if (KkmWrapperSettings.PrintDiscountSumm)
                                        strb.Append(String.Format("(Скидка: {0})", item.SUMM_DISCOUNT.ToString("#0.00")));
                                }
                                this._driver.AddCustom(strb.ToString(), 0, 0, line);
                                line++;
                                // A second text row shows unit price times quantity. For example,
                                // 12.50 and 3 print "12.50 руб * 3 шт = 37.50 руб".
                                this._driver.AddCustom(String.Format("{0} руб * {1} шт = {2} руб", item.LOT_PRICE_VAT.ToString("#0.00"), item.QUANTITY, (item.LOT_PRICE_VAT * item.QUANTITY).ToString("#0.00")), 0, 0, line);
                                line++;
                            }

                            this._driver.AddCustom("ПРОДАЖА", 0, 0, line);
                            line++;

                            // The itemised rows above are plain text only. The fiscal amount is
                            // registered as this single item carrying the whole cheque's
                            // undiscounted sum.
                            this._driver.AddItem(
                                TxMercItemType.msContributions,
                                cheque.SumWithoutDiscount,
                                false,
                                1,
                                0,
                                0,
                                1,
                                0,
                                0,
                                "",
                                0,
                                0,
                                line,
                                0);
                            line++;

                            // The cheque discount is applied as a negative adjustment to the
                            // document. For example, a sum of 100 with a discount of 10 passes
                            // -10.
                            this._driver.AddDocAmountAdj(-cheque.SUM_DISCOUNT, 0, 0, 0, line, 0);
                            line++;

                            if (KkmWrapperSettings.PrintVatTaxValues) {
                                // Postfix line++ passes the current position and then advances it,
                                // so this form is equivalent to the separate increments used
                                // elsewhere.
                                this._driver.AddCustom(string.Empty.PadLeft(40, '-'), 0, 0, line++);

                                // Prints one row per VAT rate from GetVatSum, between two
                                // 40-character dashed rules.
                                foreach (KeyValuePair<int, decimal> vatSum in cheque.GetVatSum()) {
                                    this._driver.AddCustom(string.Format("НДС {0}%:  {1:#0.00}", vatSum.Key, vatSum.Value), 0, 0, line++);
                                }

                                this._driver.AddCustom(string.Empty.PadLeft(40, '-'), 0, 0, line++);
                            }

                            this._driver.AddTotal(0, 0, line, 0);
                            line++;

                            // The cash amount is the amount received when it exceeds the cheque
                            // sum, and SUM_CASH otherwise. For example, a sum of 95 with 100
                            // received passes 100, and the change row follows.
                            this._driver.AddPay(
                                TxMercPayType.mptOther,
                                cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUM_CASH,
                                cheque.SUM_CARD,
                                "",
                                0,
                                0,
                                line,
                                0);
                            line++;

                            this._driver.AddChange(0, 0, line++, 0);

                            // Only the emLightVersion_01f model gets the registration number row.
                            if (this._driver.EcrModel == TxMercEcrModel.emLightVersion_01f) {
                                this._driver.AddRegNumber(0, 0, line++);
                            }
                            this._driver.CloseFiscalDoc();
                        } catch (Exception e) {
                            this._driver.CancelFiscalDoc(false);
                            throw e;
                        }
                    }
                    break;
                // Returns reuse the sale layout without the series, discount and VAT text and
                // without payment or change rows.
                case KKM_ChequeType.Return: {
                        try {
                            this._driver.OpenFiscalDoc(TxMercOperType.otReturn);

                            var line = 0;

                            this._driver.AddHeaderLine(1, 0, 0, line);
                            line++;

                            this._driver.AddSerialNumber(0, 0, line);
                            line++;

                            this._driver.AddDocNumber(0, 0, line);
                            line++;

                            this._driver.AddTaxPayerNumber(0, 0, line);
                            line++;

                            this._driver.AddDateTime(0, 0, line);
                            line++;

                            this._driver.AddReceiptNumber(0, 0, line);
                            line++;

                            this._driver.AddOperInfo(TxMercOperInfo.oiNone, 0, 0, line);
                            line++;

                            foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS) {
                                this._driver.AddCustom(String.Format("{0} {1}", item.UNIT_NAME, item.GOODS_NAME), 0, 0, line);
                                line++;
                                this._driver.AddCustom(String.Format("{0} руб * {1} шт = {2} руб", item.LOT_PRICE_VAT.ToString("#0.00"), item.QUANTITY, (item.LOT_PRICE_VAT * item.QUANTITY).ToString("#0.00")), 0, 0, line);
                                line++;
                            }

                            // The operation label row is written before the fiscal item, as in a
                            // sale.
                            this._driver.AddCustom("ВОЗВРАТ", 0, 0, line);
                            line++;

                            this._driver.AddItem(
                                TxMercItemType.msContributions,
                                cheque.SumWithoutDiscount,
                                false,
                                1,
                                0,
                                0,
                                1,
                                0,
                                0,
                                "",
                                0,
                                0,
                                line,
                                0);
                            line++;

                            this._driver.AddDocAmountAdj(-cheque.SUM_DISCOUNT, 0, 0, 0, line, 0);
                            line++;

                            this._driver.AddTotal(0, 0, line, 0);
                            line++;

                            if (this._driver.EcrModel == TxMercEcrModel.emLightVersion_01f) {
                                this._driver.AddRegNumber(0, 0, line);
                            }

                            this._driver.CloseFiscalDoc();
                        } catch (Exception e) {
                            this._driver.CancelFiscalDoc(false);
                            throw e;
                        }
                    }
                    break;
                // Deposits and withdrawals add no item text. They register a single item of
                // cheque.SUMM between the standard header and the total.
                case KKM_ChequeType.MoneyDeposit: {
                        try {
                            this._driver.OpenFiscalDoc(TxMercOperType.otCashIn);

                            var line = 0;

                            this._driver.AddHeaderLine(1, 0, 0, line);
                            line++;

                            this._driver.AddSerialNumber(0, 0, line);
                            line++;

                            this._driver.AddDocNumber(0, 0, line);
                            line++;

                            this._driver.AddTaxPayerNumber(0, 0, line);
                            line++;

                            this._driver.AddDateTime(0, 0, line);
                            line++;

                            this._driver.AddReceiptNumber(0, 0, line);
                            line++;

                            this._driver.AddOperInfo(TxMercOperInfo.oiNone, 0, 0, line);
                            line++;

                            this._driver.AddItem(
                                TxMercItemType.msContributions,
                                cheque.SUMM,
                                false,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                "",
                                0,
                                0,
                                line,
                                0);
                            line++;

                            this._driver.AddTotal(0, 0, line, 0);
                            line++;

                            if (this._driver.EcrModel == TxMercEcrModel.emLightVersion_01f) {
                                this._driver.AddRegNumber(0, 0, line);
                            }

                            this._driver.CloseFiscalDoc();
                        } catch (Exception e) {
                            this._driver.CancelFiscalDoc(false);
                            throw e;
                        }
                    }
                    break;
                // Same layout as the deposit branch, but opened as a cash-out document.
                case KKM_ChequeType.MoneyOut: {
                        try {
                            this._driver.OpenFiscalDoc(TxMercOperType.otCashOut);

                            var line = 0;

                            this._driver.AddHeaderLine(1, 0, 0, line);
                            line++;

                            this._driver.AddSerialNumber(0, 0, line);
                            line++;

                            this._driver.AddDocNumber(0, 0, line);
                            line++;

                            this._driver.AddTaxPayerNumber(0, 0, line);
                            line++;

                            this._driver.AddDateTime(0, 0, line);
                            line++;

                            this._driver.AddReceiptNumber(0, 0, line);
                            line++;

                            this._driver.AddOperInfo(TxMercOperInfo.oiNone, 0, 0, line);
                            line++;

                            this._driver.AddItem(
                                TxMercItemType.msContributions,
                                cheque.SUMM,
                                false,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                "",
                                0,
                                0,
                                line,
                                0);
                            line++;

                            this._driver.AddTotal(0, 0, line, 0);
                            line++;

                            if (this._driver.EcrModel == TxMercEcrModel.emLightVersion_01f) {
                                this._driver.AddRegNumber(0, 0, line);
                            }

                            this._driver.CloseFiscalDoc();
                        } catch (Exception e) {
                            this._driver.CancelFiscalDoc(false);
                            throw e;
                        }
                    }
                    break;
            }

            // Read after the document is closed, so the count includes the cheque just printed.
            return KKMChequeNumber;
        }

        /// <summary>
        /// When startReport is set, the day is opened with a fixed operator name before the X
        /// report is printed.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession) {
            if (startReport) {
                this._driver.OpenDay(0, "Кассир", false, TxMercProtocol.mpATOL);
            }

            this._driver.XReport(0);
        }

        /// <summary>
        /// Does nothing for this device.
        /// </summary>
        public void PrintCurrentCalcStateReport() {
        }

        public void PrintZReport(KKM_CASH_SESSION cashSession) {
            this._driver.ZReport(0);
        }

        public void PrintTaxReport() {
        }

        /// <summary>
        /// The base class formats the Y report data into text lines, which are printed as one
        /// non-fiscal document.
        /// </summary>
        public void PrintYReport(List<KKM_YReportData> yReportData) {
            this.PrintNonFiscalDoc(base.GetYReportData(yReportData).ToArray(), true);
        }

        /// <summary>
        /// Reports the local machine clock rather than the device time. The setter ignores its
        /// value.
        /// </summary>
        public DateTime KkmDate {
            get {
                return DateTime.Now;
            }
            set {
            }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque) {
            this.PrintNonFiscalDoc(GetChequeCopyToPrint(cheque).ToArray(), true);
        }

        public void OpenDrawer() {
            // Sends an external pulse to open the cash drawer, with the argument values passed
            // unchanged to the driver.
            this._driver.ExternalPulse(1, 20, 10, 1);
        }
        
        /// <summary>
        /// Queries counter 0 and then counter 6, reading CounterCount right after each query so
        /// that each read reflects the counter just queried. The result is their sum. For example,
        /// 120 and 5 give 125.
        /// </summary>
        long KKMChequeNumber {
            get {
                this._driver.QueryCounter(0, false);
                var sales = this._driver.CounterCount;

                this._driver.QueryCounter(6, false);
                var returns = this._driver.CounterCount;

                return sales + returns;
            }
        }

        /// <summary>
        /// Uses the values returned by the two QueryCounter calls themselves, not CounterCount, and
        /// subtracts the second from the first.
        /// </summary>
        public decimal KKMCashSessionSum {
            get {
                decimal sellSum = this._driver.QueryCounter(0, false);

                decimal returnSum = this._driver.QueryCounter(6, false);

                return sellSum - returnSum;
            }
        }

        /// <summary>
        /// These setters only store values. They take effect at the next Initialize.
        /// </summary>
        public override long PortBaudRate {
            set { this._baudRate = value; }
        }

        public override int PortNumber {
            set { this._portNum = value; }
        }

        public override string Password {
            set { this._password = value; }
        }

        /// <summary>
        /// Always returns an empty state string.
        /// </summary>
        public string GetKKMState() {
            return string.Empty;
        }

        public string HeaderText {
            get {
                return null;
            }
            set {
            }
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal) {
            this.PrintNonFiscalDoc(base.GetSectionReportToPrint(reportData, summTotal).ToArray(), true);
        }

        public decimal GetCashSumm() {
            // All three 32-bit parts set with scale 0 make decimal.MaxValue, which is what every
            // call returns.
            return new decimal(-1, -1, -1, false, 0);
        }

        /// <summary>
        /// Read directly from the opened driver object, so Initialize must have run.
        /// </summary>
        public string GetKKMNumber() {
            return this._driver.SerialNumber;
        }

        /// <summary>
        /// Cheques may be printed without an open cash session, which fits PrintCheque opening the
        /// day itself.
        /// </summary>
        public bool AllowPrintChequeWithoutOpenCashSession {
            get {
                return true;
            }
        }

        protected override void PrintQRCode(string qrCode) {
        }

        /// <summary>
        /// Overload resolution picks the private string[] version below, so enumerable input is
        /// printed by the same routine.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader) {
            this.PrintNonFiscalDoc(lines.ToArray(), printHeader);
        }

        /// <summary>
        /// Sends each line as a separate non-fiscal print call, flagging the first and last lines
        /// of the document. It then feeds and cuts once if at least one line was sent.
        /// </summary>
        private void PrintNonFiscalDoc(string[] lines, bool printHeader) {

            // A null array prints nothing and skips the cut.
            if (lines == null)
                return;

            for (int i = 0; i < lines.Length; ++i) {

                var line = lines[i];

                bool first = i == 0;
                bool last = (i + 1) == lines.Length;

                // Lines of 40 characters or fewer get a CR LF appended. Longer lines are passed on
                // without it.
                if (line.Length <= 40)
                    line = string.Format("{0}{1}{2}", line, Convert.ToChar(13), Convert.ToChar(10));

                this._driver.PrintNonFiscal(line, first, last);
            }

            if (lines.Length > 0)
                this._driver.FeedAndCut(1, true);
        }

        public KKMZReport ZReport {
            get {
                return null;
            }
        }

        public string EndText { get; set; }

        protected override void DrawString(string Data) {
        }

        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus {
            get {
                return null;
            }
        }

        public void Annulate() {
            throw new NotImplementedException(KKMSysMessageUtils.GetMessageNotImplementedAnnulate());
        }

        /// <summary>
        /// Always zero with two decimal places (0.00). ReturnsSum below works the same way.
        /// </summary>
        public decimal SalesSum {
            get {
                return new decimal(0, 0, 0, false, 2);
            }
        }

        public decimal ReturnsSum {
            get {
                return new decimal(0, 0, 0, false, 2);
            }
        }

        public void Dispose() {
        }

        public void SetKKMOperatorName() {
        }

        public FiscalDocumentData FiscalDocumentData { get; private set; }

        /// <summary>
        /// Always reports the session as open.
        /// </summary>
        public bool SessionOpened {
            get {
                return true;
            }
        }

        /// <summary>
        /// Explicit interface implementation that defers to the base class check.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK a) {
            return base.GetKizMarkProcessStatus(a);
        }
    }
}
