/*
 * Drives a fiscal printer through the OPOS fiscal printer COM object opened under the device name
 * "PRIM", implementing the cash register interface on top of a shared base driver. Initialize must
 * run first: it creates the object and opens, claims and enables the device, which every other
 * printing method then uses through the one _driver field. Fiscal receipts (cash in, cash out,
 * sales, returns) go through PrintCheque. Copies, Y and section reports go through the base
 * class's line builders into PrintNonFiscalDoc. Many state queries return fixed values instead of
 * asking the device. Dispose hands the device back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.KKMWrapper;
using ralraRex.MetaData.Client;
using ralraRex.MetaData;
using System.Xml;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasher.PRIM08TK
{
    /// <summary>
    /// Every OPOS call returns 0 on success. PrintCheque and Initialize turn any other value into
    /// an Exception carrying the driver's ErrorString. The report and non-fiscal methods ignore the
    /// returned codes.
    /// </summary>
    public class Prim08TK : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// These four constants are the OPOS codes passed to FiscalReceiptType and
        /// PrintRecItemAdjustment.
        /// </summary>
        private const int FPTR_RT_CASH_IN = 1;         // вносвится сдача.
        private const int FPTR_RT_CASH_OUT = 2;        // выносится выручка.
        private const int FPTR_RT_SALES = 4;           // продажа или возврат
        private const int FPTR_AT_AMOUNT_DISCOUNT = 1; // скидка

        /// <summary>
        /// Null until Initialize runs and again after Dispose. Any printing call made outside that
        /// window dereferences null.
        /// </summary>
        private OposFiscalPrinter_1_9_Lib.OPOSFiscalPrinterClass _driver;
        #region IKkmDriver Members
        
        public string EndText { get; set; }
        /// <summary>
        /// Before opening the device, it makes sure the SHELL_MOD subkey exists under the PRIM
        /// service key in HKLM. It creates the subkey only when the PRIM key itself exists.
        /// </summary>
        public void Initialize()
        {
            Microsoft.Win32.RegistryKey HKLM = null;
            Microsoft.Win32.RegistryKey dkv = null;
            Microsoft.Win32.RegistryKey dkv1 = null;

            // Registry failures, such as no write access to HKLM, are only logged, so device
            // opening still goes ahead.
            try
            {
                HKLM = Microsoft.Win32.Registry.LocalMachine;
                dkv = HKLM.OpenSubKey(@"SOFTWARE\OLEforRetail\ServiceOPOS\FiscalPrinter\PRIM\SHELL_MOD");
                if (dkv == null)
                {
                    dkv1 = HKLM.OpenSubKey(@"SOFTWARE\OLEforRetail\ServiceOPOS\FiscalPrinter\PRIM", true);
                    if (dkv1 != null)
                    {
                        dkv1.CreateSubKey("SHELL_MOD");
                    }
                }
            }
            catch (Exception exc) {
                ARMLogger.Error(new Exception("Ошибка при создании ключа в реестре", exc).ToString());
            }

            _driver = new OposFiscalPrinter_1_9_Lib.OPOSFiscalPrinterClass();

            int ret = _driver.Open("PRIM");
            if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }
            // Claims with a zero timeout, so it fails at once if another process holds the device.
            ret = _driver.ClaimDevice(0);
            if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }
            _driver.DeviceEnabled = true;
        }

        /// <summary>
        /// Reports that both driver-side and operator-side data checks are supported.
        /// </summary>
        public ralraRex.KKMWrapper.KkmDataValidateSupport KkmDataValidateSupport { get { return KkmDataValidateSupport.DriverSupported | KkmDataValidateSupport.OperatorSupported; } }
        /// <summary>
        /// Prints one fiscal receipt according to CHEQUE_TYPE_ENUM. A cheque type with no case here
        /// prints nothing and still returns normally. The returned number comes from
        /// KKMChequeNumber.
        /// </summary>
        public long PrintCheque(ralraRex.KKMWrapper.KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            int ret = 0;

            // Stamps the receipt with the base class's OperatorName.
            _driver.SetPOSID("", OperatorName);
            bool done = false;
            // Retry loop: a failed print can be repeated in full as often as the operator confirms
            // it.
            while (!done)
            {
                try
                {
                switch (cheque.CHEQUE_TYPE_ENUM)
                {

                    case ralraRex.KKMWrapper.KKM_ChequeType.CASH_IN:
                        #region CASH_IN
                        // Each branch begins with ResetPrinter. In OPOS this drops any receipt
                        // left open, so a retry after a mid-receipt error starts clean.
                        ret = _driver.ResetPrinter();
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        _driver.FiscalReceiptType = FPTR_RT_CASH_IN;
                        ret = _driver.BeginFiscalReceipt(true); // печатать заголовок чека
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        ret = _driver.PrintRecCash(cheque.SUMM);
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        ret = _driver.EndFiscalReceipt(false); // печатать разделитель
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }
                        #endregion
                        break;

                    // Identical to CASH_IN except for the receipt type.
                    case ralraRex.KKMWrapper.KKM_ChequeType.CASH_OUT:
                        #region CASH_OUT
                        ret = _driver.ResetPrinter();
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        _driver.FiscalReceiptType = FPTR_RT_CASH_OUT;
                        ret = _driver.BeginFiscalReceipt(true); // печатать заголовок чека
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        ret = _driver.PrintRecCash(cheque.SUMM);
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        ret = _driver.EndFiscalReceipt(false); // печатать разделитель
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }
                        #endregion
                        break;

                    case KKM_ChequeType.RETURNS:
                        #region RETURNS
                        ret = _driver.ResetPrinter();
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        // Returns use the sales receipt type. The refund lines are what make the
                        // receipt a return.
                        _driver.FiscalReceiptType = FPTR_RT_SALES;
                
                        ret = _driver.BeginFiscalReceipt(true); // печатать заголовок чека
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        foreach (KKM_CHEQUE_ITEM ch in cheque.CHEQUE_ITEMS)
                        {
                            // One refund line per item, with the text "unit name goods name", the
                            // item SUMM and VAT info 0.
                            ret = _driver.PrintRecRefund(String.Format("{0} {1}", ch.UNIT_NAME, ch.GOODS_NAME),
                                                         ch.SUMM, 0);

                            if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); } 
                        }


                        ret = _driver.PrintRecSubtotal(0);
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        // Pays the whole cheque SUMM in one payment with description "1".
                        ret = _driver.PrintRecTotal(0, cheque.SUMM, "1");
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        ret = _driver.EndFiscalReceipt(false); // печатать разделитель
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        #endregion
                        break;
                case KKM_ChequeType.SALES:
                        #region SALE
                        ret = _driver.ResetPrinter();
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        _driver.FiscalReceiptType = FPTR_RT_SALES;
                        ret = _driver.BeginFiscalReceipt(true); // печатать заголовок чека
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        foreach (KKM_CHEQUE_ITEM ch in cheque.CHEQUE_ITEMS)
                        {
                            StringBuilder goodsText = new StringBuilder();
                            goodsText.Append(string.Format("{0} {1}", ch.UNIT_NAME, ch.GOODS_NAME));
                            // For flagged items, the series and best-before date are appended to
                            // the line text. Each empty value prints as a row of underscores.
                            if (ch.SCALING_RATIO_FACTOR)
                            {
                                goodsText.Append(string.Format(" Серия:{0} СГ:{1}",
                                    string.IsNullOrEmpty(ch.SERIES) ? "________" : ch.SERIES,
                                    string.IsNullOrEmpty(ch.BEST_BEFORE) ? "________" : ch.BEST_BEFORE));
                            }
                            if (ch.SUMM_DISCOUNT != 0)
                            {
                                // The percentage is the discount over the pre-discount amount. For
                                // example, SUMM 90 and SUMM_DISCOUNT 10 give 10*100/(90+10), which
                                // prints "(Скидка: 10.00%=10.00)".
                                goodsText.Append(string.Format("(Скидка: {0}%={1})", ((ch.SUMM_DISCOUNT * 100) / (ch.SUMM + ch.SUMM_DISCOUNT)).ToString("#0.00"), ch.SUMM_DISCOUNT.ToString("#0.00")));
                            }

                            // Quantity is passed in thousandths as an integer, so 2.5 becomes 2500
                            // and finer fractions are rounded. LOT_PRICE_VAT serves as both price
                            // and unit price, the unit is "шт", and VAT info is 0.
                            ret = _driver.PrintRecItemFuel(goodsText.ToString(), ch.LOT_PRICE_VAT,
                                                           Convert.ToInt32(ch.QUANTITY * 1000), 0, ch.LOT_PRICE_VAT,
                                                           "шт", 0, "");

                            if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                            // The discount is applied as an amount adjustment to the item line
                            // just printed, so it must follow PrintRecItemFuel.
                            if (ch.SUMM_DISCOUNT != 0)
                            {
                                ret = _driver.PrintRecItemAdjustment(FPTR_AT_AMOUNT_DISCOUNT,
                                                                     "", ch.SUMM_DISCOUNT, 0);

                                if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }
                            }

                        }

                        ret = _driver.PrintRecSubtotal(0);
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }

                        // Payment "1" is cash. When Recive exceeds SUMM, the tendered amount is
                        // sent instead of SUM_CASH, which lets the printer show change. For
                        // example, SUMM 90 and Recive 100 send 100.
                        if (cheque.SUM_CASH != 0)
                        {
                            ret = _driver.PrintRecTotal(cheque.SUMM, cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUM_CASH, "1");
                            if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }
                        }
                        // Payment "2" is card. A mixed cheque prints both totals, and a cheque
                        // with both sums zero prints no total before EndFiscalReceipt.
                        if (cheque.SUM_CARD != 0)
                        {
                            ret = _driver.PrintRecTotal(cheque.SUMM, cheque.SUM_CARD, "2");
                            if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }
                        }

                        ret = _driver.EndFiscalReceipt(false); // печатать разделитель
                        if (ret != 0) { throw new Exception(string.Format(_driver.ErrorString)); }
                        break;
                        #endregion
                }
                }
                catch (Exception e)
                {
                    // Yes restarts the whole receipt from the reset. No or Cancel rethrows the
                    // original exception to the caller.
                    if (MessageBox.Show(KKMSysMessageUtils.GetMessageReprintAfterError(e.Message), "Ошибка при печати", MessageBoxButtons.YesNoCancel) == DialogResult.Yes) { continue; }
                    throw;
                }

                done = true;
            }
            return (KKMChequeNumber);
        }


        /// <summary>
        /// If there is a logged-in user, that user's name is set as POS ID before the report.
        /// Otherwise the POS ID from the last call stays in place.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            _driver.ResetPrinter();
            if (SecurityContextEx.Context != null && SecurityContextEx.Context.User != null)
                _driver.SetPOSID("", SecurityContextEx.Context.User.Name);
            _driver.PrintXReport();
        }

        public void PrintCurrentCalcStateReport()
        {
        }


        /// <summary>
        /// Same sequence as the X report, but it sends the Z (closing) report.
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            _driver.ResetPrinter();
            if (SecurityContextEx.Context != null && SecurityContextEx.Context.User != null)
                _driver.SetPOSID("", SecurityContextEx.Context.User.Name);
            _driver.PrintZReport();
        }

        public void PrintTaxReport() { }

        /// <summary>
        /// The lines come from the base class and are printed as a non-fiscal document.
        /// </summary>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }
        protected override void PrintQRCode(string qrCode)
        {
        }

        /// <summary>
        /// Reads the computer's clock, not the device's. Assignments are ignored.
        /// </summary>
        public DateTime KkmDate
        {
            get
            {
                return DateTime.Now;
            }
            set
            {
                //ничего ;))
            }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        public void OpenDrawer() 
        { 
        }

        /// <summary>
        /// Always 0, so PrintCheque reports no real receipt number.
        /// </summary>
        private long KKMChequeNumber
        {
            get { return 0; }
        }


        #region Implementation of IKkmDriver

        public decimal KKMCashSessionSum
        {
            get { return 0; }
        }

        public string GetKKMState()
        {
            return string.Empty;
        }

        /// <summary>
        /// Always null. Assigned values are discarded.
        /// </summary>
        public string HeaderText { get { return null; } set { } }

        #endregion



        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        #region Implementation of IKkmDriver

        /// <summary>
        /// Reports the largest possible decimal instead of querying the cash drawer total.
        /// </summary>
        public decimal GetCashSumm() { return decimal.MaxValue; }

        public string GetKKMNumber()
        {
            return string.Empty;
        }

        /// <summary>
        /// Together with SessionOpened returning true, lets receipts print without any session
        /// check.
        /// </summary>
        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Wraps the lines in one non-fiscal document, printing each line as given with station 0.
        /// printHeader has no effect here.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            _driver.ResetPrinter();
            _driver.BeginNonFiscal();
            foreach (string line in lines)
            {
                _driver.PrintNormal(0, line);
            }
            _driver.EndNonFiscal();
        }

        public KKMZReport ZReport { get { return null; } }

        protected override void DrawString(string Data) { }

        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus { get { return null; } }

        public void Annulate()
        {
            throw new NotImplementedException(KKMSysMessageUtils.GetMessageNotImplementedAnnulate());
        }

        public decimal SalesSum { get { return 0.00m; } }

        public decimal ReturnsSum { get { return 0.00m; } }

        /// <summary>
        /// Disables, releases and closes in the reverse order of Initialize. Nulling the field
        /// makes a second Dispose do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_driver != null)
            {
                _driver.DeviceEnabled = false;
                _driver.ReleaseDevice();
                _driver.Close();
                _driver = null;
            }
            
        }

        public void SetKKMOperatorName()
        {
            
        }

        public FiscalDocumentData FiscalDocumentData { get; private set; }

        public bool SessionOpened { get { return true; } }

        /// <summary>
        /// Explicit interface implementation that only forwards to the base class's check.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK mark)
        {
            return base.GetKizMarkProcessStatus(mark);
        }

        #endregion

    }
}
