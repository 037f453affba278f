/*
 * Adapts an OPOS fiscal printer control to the register driver interface, turning receipts,
 * reports, date access and drawer commands into calls on one shared control held in _driver.
 * Initialize opens, claims and enables the device, every other member works through that field,
 * and Dispose undoes the three steps in reverse order. Fiscal receipts follow a fixed sequence:
 * ResetPrinter, set FiscalReceiptType, BeginFiscalReceipt, item or cash lines, PrintRecTotal per
 * payment, then EndFiscalReceipt. A nonzero result code becomes an exception whose text
 * GetErrorText builds from the static code-to-name table. PrintCheque wraps the sequence in a
 * retry loop that the operator drives through a message box, and non-fiscal documents built by
 * base-class helpers are printed through the PrintNonFiscalDoc override.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using ralraRex.KKMWrapper;
using ralraRex.ARMCommon.Log;

using OposFiscalPrinter_CCO;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasher.SPARK800TK
{
    /// <summary>
    /// Драйвер ККМ SPARK800TK
    /// </summary>
    public class SPARK800TK : DefaultKKMDriver, IKkmDriver
    {
        //Типы фискальных документов
        private const int FPTR_RT_CASH_IN         = 1;
        private const int FPTR_RT_CASH_OUT        = 2;
        private const int FPTR_RT_SALES           = 4;

        /// <summary>
        /// Тип не фискального документа
        /// </summary>
        private const int FPTR_S_RECEIPT = 2;


        /// <summary>
        /// The FPTR_GD_ values name data items requested from GetData, FPTR_AT_AMOUNT_DISCOUNT is
        /// the adjustment type for a whole-receipt amount discount, and the DIRECTIO values are
        /// passed as the command and the numeric data argument of DirectIO.
        /// </summary>
        private const int FPTR_GD_FISCAL_DOC = 18;
        private const int FPTR_AT_AMOUNT_DISCOUNT = 1;
        private const int FPTR_GD_DAILY_TOTAL     = 2;
        private const int FPTR_GD_FIRMWARE = 10;
        private const int FPTR_DIRECTIO_CMD_DEVICE = 1;
        private const int FPTRDIRECTIO_CMD_DRIVER_GET_NUM_DOCS = 21;
        private const int FPTR_DIRECTIO_CMD_DRIVER = 2;
        private const int FPTRDIRECTIO_CMD_DRIVER_GET_STATUS = 12;

        //Ошибки
        private const short OPOS_E_CLOSED      = 101;
        private const short OPOS_E_CLAIMED     = 102;
        private const short OPOS_E_NOTCLAIMED  = 103;
        private const short OPOS_E_NOSERVICE   = 104;
        private const short OPOS_E_DISABLED    = 105;
        private const short OPOS_E_ILLEGAL     = 106;
        private const short OPOS_E_NOHARDWARE  = 107;
        private const short OPOS_E_OFFLINE     = 108;
        private const short OPOS_E_NOEXIST     = 109;
        private const short OPOS_E_EXISTS      = 110;
        private const short OPOS_E_FAILURE     = 111;
        private const short OPOS_E_TIMEOUT     = 112;
        private const short OPOS_E_BUSY        = 113;
        private const short OPOS_E_EXTENDED    = 114;
        private const short OPOS_EFPTR_COVER_OPEN               = 201;
        private const short OPOS_EFPTR_JRN_EMPTY                = 202;
        private const short OPOS_EFPTR_REC_EMPTY                = 203;
        private const short OPOS_EFPTR_SLP_EMPTY                = 204;
        private const short OPOS_EFPTR_SLP_FORM                 = 205;
        private const short OPOS_EFPTR_MISSING_DEVICES          = 206;
        private const short OPOS_EFPTR_WRONG_STATE              = 207;
        private const short OPOS_EFPTR_TECHNICAL_ASSISTANCE     = 208;
        private const short OPOS_EFPTR_CLOCK_ERROR              = 209;
        private const short OPOS_EFPTR_FISCAL_MEMORY_FULL       = 210;
        private const short OPOS_EFPTR_FISCAL_MEMORY_DISCONNECTED = 211;
        private const short OPOS_EFPTR_FISCAL_TOTALS_ERROR      = 212;
        private const short OPOS_EFPTR_BAD_ITEM_QUANTITY        = 213;
        private const short OPOS_EFPTR_BAD_ITEM_AMOUNT          = 214;
        private const short OPOS_EFPTR_BAD_ITEM_DESCRIPTION     = 215;
        private const short OPOS_EFPTR_RECEIPT_TOTAL_OVERFLOW   = 216;
        private const short OPOS_EFPTR_BAD_VAT                  = 217;
        private const short OPOS_EFPTR_BAD_PRICE                = 218;
        private const short OPOS_EFPTR_BAD_DATE                 = 219;
        private const short OPOS_EFPTR_NEGATIVE_TOTAL           = 220;
        private const short OPOS_EFPTR_WORD_NOT_ALLOWED         = 221;
        private const short OPOS_EFPTR_BAD_LENGTH               = 222;
        private const short OPOS_EFPTR_MISSING_SET_CURRENCY       = 223;

        /// <summary>
        /// Сопоставление кода ошибки 
        /// </summary>
        static Dictionary<short, string> errorText;
        /// <summary>
        /// Runs once, before the class is first used, and maps each OPOS result code above to its
        /// constant name so GetErrorText can report 203 as "OPOS_EFPTR_REC_EMPTY" instead of a bare
        /// number; Dictionary.Add throws on a duplicate key, so any code added here must differ
        /// from all others.
        /// </summary>
        static SPARK800TK()
        {
            errorText = new Dictionary<short, string>();
            errorText.Add(OPOS_E_CLOSED                   , "OPOS_E_CLOSED");
            errorText.Add(OPOS_E_CLAIMED                  , "OPOS_E_CLAIMED");
            errorText.Add(OPOS_E_NOTCLAIMED               , "OPOS_E_NOTCLAIMED");
            errorText.Add(OPOS_E_NOSERVICE                , "OPOS_E_NOSERVICE");
            errorText.Add(OPOS_E_DISABLED                 , "OPOS_E_DISABLED");
            errorText.Add(OPOS_E_ILLEGAL                  , "OPOS_E_ILLEGAL");
            errorText.Add(OPOS_E_NOHARDWARE               , "OPOS_E_NOHARDWARE");
            errorText.Add(OPOS_E_OFFLINE                  , "OPOS_E_OFFLINE");
            errorText.Add(OPOS_E_NOEXIST                  , "OPOS_E_NOEXIST");
            errorText.Add(OPOS_E_EXISTS                   , "OPOS_E_EXISTS");
            errorText.Add(OPOS_E_FAILURE                  , "OPOS_E_FAILURE");
            errorText.Add(OPOS_E_TIMEOUT                  , "OPOS_E_TIMEOUT");
            errorText.Add(OPOS_E_BUSY                     , "OPOS_E_BUSY");
            errorText.Add(OPOS_E_EXTENDED                 , "OPOS_E_EXTENDED");
            errorText.Add(OPOS_EFPTR_COVER_OPEN           , "OPOS_EFPTR_COVER_OPEN");
            errorText.Add(OPOS_EFPTR_JRN_EMPTY            , "OPOS_EFPTR_JRN_EMPTY");
            errorText.Add(OPOS_EFPTR_REC_EMPTY            , "OPOS_EFPTR_REC_EMPTY");
            errorText.Add(OPOS_EFPTR_SLP_EMPTY            , "OPOS_EFPTR_SLP_EMPTY");
            errorText.Add(OPOS_EFPTR_SLP_FORM             , "OPOS_EFPTR_SLP_FORM");
            errorText.Add(OPOS_EFPTR_MISSING_DEVICES      , "OPOS_EFPTR_MISSING_DEVICES");
            errorText.Add(OPOS_EFPTR_WRONG_STATE          , "OPOS_EFPTR_WRONG_STATE");
            errorText.Add(OPOS_EFPTR_TECHNICAL_ASSISTANCE , "OPOS_EFPTR_TECHNICAL_ASSISTANCE");
            errorText.Add(OPOS_EFPTR_CLOCK_ERROR          , "OPOS_EFPTR_CLOCK_ERROR");
            errorText.Add(OPOS_EFPTR_FISCAL_MEMORY_FULL   , "OPOS_EFPTR_FISCAL_MEMORY_FULL");
            errorText.Add(OPOS_EFPTR_FISCAL_MEMORY_DISCONNECTED , "OPOS_EFPTR_FISCAL_MEMORY_DISCONNECTED");
            errorText.Add(OPOS_EFPTR_FISCAL_TOTALS_ERROR  , "OPOS_EFPTR_FISCAL_TOTALS_ERROR");
            errorText.Add(OPOS_EFPTR_BAD_ITEM_QUANTITY    , "OPOS_EFPTR_BAD_ITEM_QUANTITY");
            errorText.Add(OPOS_EFPTR_BAD_ITEM_AMOUNT      , "OPOS_EFPTR_BAD_ITEM_AMOUNT");
            errorText.Add(OPOS_EFPTR_BAD_ITEM_DESCRIPTION , "OPOS_EFPTR_BAD_ITEM_DESCRIPTION");
            errorText.Add(OPOS_EFPTR_RECEIPT_TOTAL_OVERFLOW, "OPOS_EFPTR_RECEIPT_TOTAL_OVERFLOW");
            errorText.Add(OPOS_EFPTR_BAD_VAT              , "OPOS_EFPTR_BAD_VAT");
            errorText.Add(OPOS_EFPTR_BAD_PRICE            , "OPOS_EFPTR_BAD_PRICE");
            errorText.Add(OPOS_EFPTR_BAD_DATE             , "OPOS_EFPTR_BAD_DATE");
            errorText.Add(OPOS_EFPTR_NEGATIVE_TOTAL       , "OPOS_EFPTR_NEGATIVE_TOTAL");
            errorText.Add(OPOS_EFPTR_WORD_NOT_ALLOWED     , "OPOS_EFPTR_WORD_NOT_ALLOWED");
            errorText.Add(OPOS_EFPTR_BAD_LENGTH           , "OPOS_EFPTR_BAD_LENGTH");
            errorText.Add(OPOS_EFPTR_MISSING_SET_CURRENCY , "OPOS_EFPTR_MISSING_SET_CURRENCY");
       
        }

        /// <summary>
        /// Must run before any other member, since _driver stays null until here and every other
        /// call would then throw NullReferenceException; the Open, ClaimDevice, DeviceEnabled order
        /// is the OPOS sequence, and ClaimDevice(0) uses a zero timeout, so it fails at once if the
        /// claim is not granted immediately.
        /// </summary>
        public void Initialize()
        {
            _driver = new OPOSFiscalPrinterClass();
            int result = _driver.Open("Spark");
            if (result != 0)
            {
                // GetErrorText reads the control's current ResultCode, so it has to be called
                // straight after the failing call, before any other call on _driver replaces that
                // code.
                throw new Exception(String.Format(GetErrorText()));
            }
            result = _driver.ClaimDevice(0);
            if (result != 0)
            {
                throw new Exception(String.Format(GetErrorText()));
            }
            _driver.DeviceEnabled = true;
        }

        /// <summary>
        /// Header text is neither stored nor returned; the cashier and register name reach the
        /// receipt through AdditionalHeader in PrintCheque instead.
        /// </summary>
        public string HeaderText
        {
            get { return null; }
            set { }
        }

        public string EndText { get; set; }

        /// <summary>
        /// Base-class line drawing does nothing here; paper output comes only from the fiscal calls
        /// and PrintNonFiscalDoc.
        /// </summary>
        protected override void DrawString(string str) { }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get { return KkmDataValidateSupport.ForbiddenCyrillics; }
        }
        /// <summary>
        /// The single OPOS control shared by all members: created in Initialize, and set back to
        /// null in Dispose.
        /// </summary>
        OposFiscalPrinter_CCO.OPOSFiscalPrinterClass _driver;

        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, System.Xml.XmlDocument parameters)
        {
            int result = 0;
            // The extra header is set only when the control reports that capability; otherwise the
            // fact is logged and the receipt is printed without it.
            if (_driver.CapAdditionalHeader)
            {
                _driver.AdditionalHeader =
                    String.Format("Кассир:{0}\r\nККМ:{1}",
                        OperatorName,
                        kkmName);
            }
            else
            {
                ARMLogger.LogMessage("Драйвер не поддерживает печать дополнительного заголовка");
            }



            // The returned number is the document count taken through DirectIO before anything is
            // printed, read once, so retries below do not change it.
            long CHEQUE_NUMBER = KKMChequeNumber;

            // Retry loop: any exception inside the switch asks the operator, Yes restarts the
            // whole receipt from the beginning, any other answer rethrows, and the break after the
            // catch leaves the loop once a pass finishes without an exception.
            while(true){


            try
            {
                switch (cheque.CHEQUE_TYPE_ENUM)
                {
                    case KKM_ChequeType.OUT:
                        // Each branch begins with ResetPrinter, so a retry starts from the
                        // printer's idle state rather than inside a receipt that a failed pass
                        // left open.
                        result = _driver.ResetPrinter();
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        // Cash-out receipt: one PrintRecCash line for the whole SUMM, then a
                        // PrintRecTotal with zero amounts and payment code "0", then
                        // EndFiscalReceipt.
                        _driver.FiscalReceiptType = FPTR_RT_CASH_OUT;
                        result = _driver.BeginFiscalReceipt(true);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        result = _driver.PrintRecCash(cheque.SUMM);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        result = _driver.PrintRecTotal(0, 0, "0");
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        result = _driver.EndFiscalReceipt(false);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        break;

                    // Cash-in receipt, identical to the cash-out branch apart from FPTR_RT_CASH_IN
                    // as the receipt type.
                    case KKM_ChequeType.IN:
                        result = _driver.ResetPrinter();
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        _driver.FiscalReceiptType = FPTR_RT_CASH_IN;
                        result = _driver.BeginFiscalReceipt(true);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }
                        result = _driver.PrintRecCash(cheque.SUMM);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        result = _driver.PrintRecTotal(0, 0, "0");
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        result = _driver.EndFiscalReceipt(false);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        break;


                    // Return receipt: opened with the sales receipt type, then one PrintRecRefund
                    // per item, with the item's SUMM as amount and VAT id 0.
                    case KKM_ChequeType.ANNULATE:
                        result = _driver.ResetPrinter();
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        _driver.FiscalReceiptType = FPTR_RT_SALES;
                        result = _driver.BeginFiscalReceipt(true);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                        {
                            // The description joins unit name, goods name and quantity followed by
                            // "шт", and CutString keeps only its first 35 characters.
                            result = _driver.PrintRecRefund(CutString(String.Format("{0} {1} {2}шт", item.UNIT_NAME, item.GOODS_NAME, item.QUANTITY)), item.SUMM, 0);
                            if (result != 0)
                            {
                                throw new Exception(String.Format(GetErrorText()));
                            }
                        }

                        // Each nonzero payment gets its own total line with SUMM as the receipt
                        // total: SUMM 100, SUM_CASH 60, SUM_CARD 40 sends (100, 60, "8") and then
                        // (100, 40, "1"); when both are zero, no total line is sent before
                        // EndFiscalReceipt.
                        if (cheque.SUM_CASH != 0)
                        {
                            result = _driver.PrintRecTotal(cheque.SUMM, cheque.SUM_CASH, "8");
                            if (result != 0)
                            {
                                throw new Exception(String.Format(GetErrorText()));
                            }
                        }
                        if (cheque.SUM_CARD != 0)
                        {
                            result = _driver.PrintRecTotal(cheque.SUMM, cheque.SUM_CARD, "1");
                            if (result != 0)
                            {
                                throw new Exception(String.Format(GetErrorText()));
                            }
                        }

                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }
                        result = _driver.EndFiscalReceipt(false);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }
                        break;


                    // Sale receipt: item lines, subtotal, optional whole-receipt discount, payment
                    // totals, optional reimbursement text, then EndFiscalReceipt.
                    case KKM_ChequeType.SALE:
                        result = _driver.ResetPrinter();
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        _driver.FiscalReceiptType = FPTR_RT_SALES;
                        result = _driver.BeginFiscalReceipt(true);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                        {
                            // The item text is unit name plus goods name, plus series and
                            // best-before when SCALING_RATIO_FACTOR is true (empty values print as
                            // underscores), plus discount text; CutString cuts the result to 35
                            // characters, so text appended past that limit is lost.
                            StringBuilder itemName = new StringBuilder();
                            itemName.Append(String.Format("{0} {1}", item.UNIT_NAME, item.GOODS_NAME));
                            if (item.SCALING_RATIO_FACTOR)
                            {
                                itemName.Append(String.Format(" Серия:{0} СГ:{1}",
                                    string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES,
                                    string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
                            }

                            // The percentage is taken against the amount before the discount, SUMM
                            // + SUMM_DISCOUNT: SUMM 90 and discount 10 give 100*10/100 = 10.00 and
                            // the text "(Скидка: 10.00%=10.00)"; PrintDiscountPercent wins over
                            // PrintDiscountSumm, and with both off no discount text is added.
                            if (item.SUMM_DISCOUNT != 0)
                            {
                                if (KkmWrapperSettings.PrintDiscountPercent)
                                {
                                    itemName.Append(String.Format("(Скидка: {0}%={1})",
                                        (100 * item.SUMM_DISCOUNT / (item.SUMM + item.SUMM_DISCOUNT)).ToString("#0.00"),
                                        item.SUMM_DISCOUNT.ToString("#0.00")));
                                }
                                else
                                {
                                    if (KkmWrapperSettings.PrintDiscountSumm)
                                    {
                                        itemName.Append(String.Format("(Скидка: {0})", item.SUMM_DISCOUNT.ToString("#0.00")));
                                    }
                                }

                               
                            }

                            // Price and unit price are both LOT_PRICE_VAT, and quantity goes in
                            // thousandths: 2.5 becomes 2500; Convert.ToInt32 rounds to the nearest
                            // whole number, with ties going to the even one.
                            result = _driver.PrintRecItem(CutString(itemName.ToString()), item.LOT_PRICE_VAT, Convert.ToInt32(item.QUANTITY * 1000), 0, item.LOT_PRICE_VAT, "");
                            if (result != 0)
                            {
                                throw new Exception(String.Format(GetErrorText()));
                            }
                        }

                        // The subtotal line comes before the optional whole-receipt discount,
                        // which PrintRecSubtotalAdjustment applies as an amount of SUM_DISCOUNT.
                        result = _driver.PrintRecSubtotal(0);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }


                        if (cheque.SUM_DISCOUNT != 0)
                        {
                            result = _driver.PrintRecSubtotalAdjustment(FPTR_AT_AMOUNT_DISCOUNT, "", cheque.SUM_DISCOUNT);
                            if (result != 0)
                            {
                                throw new Exception(String.Format(GetErrorText()));
                            }

                        }

                        //Сумма итога в наличных(8), по безналу (1)
                        if (cheque.SUM_CASH != 0 || cheque.SUMM == 0)
                        {
                            // When the amount received exceeds the total, the received amount is
                            // tendered as cash: SUMM 80, Recive 100 sends (80, 100, "8"), while
                            // Recive 70 sends SUM_CASH instead; a receipt with SUMM 0 also gets
                            // this cash total line even when SUM_CASH is zero.
                            result = _driver.PrintRecTotal(cheque.SUMM, (cheque.Recive>cheque.SUMM)?cheque.Recive:cheque.SUM_CASH , "8");
                            if (result != 0)
                            {
                                throw new Exception(String.Format(GetErrorText()));
                            }
                        }

                        if (cheque.SUM_CARD != 0)
                        {
                            result = _driver.PrintRecTotal(cheque.SUMM, cheque.SUM_CARD, "1");
                            if (result != 0)
                            {
                                throw new Exception(String.Format(GetErrorText()));
                            }
                        }

                        // print social
                        if (cheque.SUM_SK != 0)
                        {
                            // The reimbursement amount is printed as a message line after the
                            // payments, and the three single-space messages after it add blank
                            // lines before the receipt ends.
                            result = _driver.PrintRecMessage(String.Format("       СУММА ВОЗМЕЩЕНИЯ СК: {0}", cheque.SUM_SK.ToString("#0.00")));

                            result = _driver.PrintRecMessage(" ");
                            result = _driver.PrintRecMessage(" ");
                            result = _driver.PrintRecMessage(" ");
                        }

                        result = _driver.EndFiscalReceipt(false);
                        if (result != 0)
                        {
                            throw new Exception(String.Format(GetErrorText()));
                        }

                        break;

                    // Any other cheque type prints nothing, and the cheque number read before the
                    // loop is still returned.
                    default:
                        break;
                }
            }
               catch (Exception ex)
            {
                   // The dialog is modal and blocks the calling thread until the operator answers;
                   // Yes goes back to the top of the loop, and No or Cancel pass the original
                   // exception to the caller.
                   if (MessageBox.Show(KKMSysMessageUtils.GetMessageReprintAfterError(ex.Message), "Ошибка при печати", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                        {
                            continue;
                        }
                        else
                        {
                            throw ex;
                        }
             }
               break;
            
            }

            return CHEQUE_NUMBER;
        }

        /// <summary>
        /// Before the X report, the current user's name is set as the POS id, but only when both
        /// the security context and its user exist.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            _driver.ResetPrinter();
            if (SecurityContextEx.Context != null && SecurityContextEx.Context.User != null)
            {
                _driver.SetPOSID("", SecurityContextEx.Context.User.Name);
            }

            _driver.PrintXReport();
        }

        public void PrintCurrentCalcStateReport()
        {
        }

        /// <summary>
        /// Only the result of PrintZReport decides success here; a nonzero code becomes an
        /// exception with GetErrorText's message.
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            _driver.ResetPrinter();

            int result = _driver.PrintZReport();

            if (result != 0)
            {
                throw new Exception(String.Format(GetErrorText()));
            }
        }

        public void PrintTaxReport()
        {
        }

        /// <summary>
        /// The report lines come from the inherited GetYReportData and are printed as a non-fiscal
        /// document by the override below.
        /// </summary>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }

        public DateTime KkmDate
        {
            get
            {
                // The string is read in the same ddMMyyyyHHmm layout that the setter writes: day
                // at 0–1, month at 2–3, year at 4–7, hour at 8–9 and minute at 10–11; the minute
                // offset is taken from FPTR_GD_FIRMWARE, which holds 10, and seconds are always
                // zero.
                string date;
                int result=_driver.GetDate(out date);
                if (result != 0)
                {
                    throw new Exception(String.Format(GetErrorText()));
                }
                try
                {
                    return new DateTime(
                        Utils.GetInt((object)date.Substring(4, 4)),
                        Utils.GetInt((object)date.Substring(2, 2)),
                        Utils.GetInt((object)date.Substring(0, 2)),
                        Utils.GetInt((object)date.Substring(8, 2)),
                        Utils.GetInt((object)date.Substring(FPTR_GD_FIRMWARE, 2)),
                        0);
                }
                catch (Exception)
                {
                    // A string too short for the substrings, or one that forms an impossible date,
                    // lands here and is replaced by the generic conversion message naming
                    // DateTime.
                    throw new Exception(KKMSysMessageUtils.GetMessageFailedConvertDataReceivedFromCashRegister( "DateTime"));
                }
            }

            set
            {
                // Writes the same 12-character day-month-year-hour-minute layout that the getter
                // parses, so any seconds in value are dropped.
                int result = _driver.SetDate(value.ToString("ddMMyyyyHHmm"));
                if (result != 0)
                {
                    throw new Exception(String.Format(GetErrorText()));
                }
            }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            // The copy is printed as a non-fiscal document built by the inherited
            // GetChequeCopyToPrint, so it carries no fiscal receipt data of its own.
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        public void OpenDrawer()
        {
            try
            {
                // The drawer is opened through a device-level DirectIO command carrying a
                // one-character string payload; exceptions thrown by the control are logged and
                // not passed on to the caller.
                string StringData = "w";
                int IntData = 0;
                _driver.DirectIO(FPTR_DIRECTIO_CMD_DEVICE, ref IntData, ref StringData);
            }
            catch (Exception ex)
            {
                ARMLogger.Error(ex.ToString());
            }
        }



        /// <summary>
        /// Номер чека
        ///</summary>
        private long KKMChequeNumber
        {
            get
            {
                // recordNumber goes in as the sub-command selector and comes back through ref
                // holding the count the driver wrote, which is returned as the cheque number.
                int recordNumber = FPTRDIRECTIO_CMD_DRIVER_GET_NUM_DOCS; //Получить кол-во переченных докуметов
                string buffer = null;

                _driver.DirectIO(FPTR_DIRECTIO_CMD_DRIVER, ref recordNumber, ref buffer);

                return recordNumber;
            }
        }

        /// <summary>
        /// Сумма в отрытой кассовой сессии
        ///</summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                int a;
                string s;
                // The daily total arrives as a string in hundredths, so "12345" becomes 123.45; a
                // nonzero GetData result throws with GetErrorText's message.
                if (_driver.GetData(FPTR_GD_DAILY_TOTAL, out a, out s) != 0)
                {
                    throw new Exception(GetErrorText());
                }
                return Utils.GetDecimal((object)s) / 100;
            }
        }

        public string GetKKMState()
        {
            return String.Empty;
        }

        /// <summary>
        /// Caps text at the 35-character width used for item and refund descriptions: null or empty
        /// gives an empty string, a 41-character string gives its first 35 characters, and shorter
        /// strings come back unchanged.
        /// </summary>
        private string CutString(string sourceStr)
        {
            if (String.IsNullOrEmpty(sourceStr))
                return String.Empty;
            const int _maximumLength = 35;

            if (sourceStr.Length > _maximumLength)
            {
                return sourceStr.Substring(0, _maximumLength);
            }
            else
            {
                return sourceStr;
            }
        }

        /// <summary>
        /// Печать отчета по секциям
        /// </summary>        
        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            // Section report lines come from the inherited GetSectionReportToPrint and are printed
            // through PrintNonFiscalDoc below.
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        /// <summary>
        /// QR codes are not printed on this device; the base-class call is a no-op here.
        /// </summary>
        protected override void PrintQRCode(string qrCode)
        {
            return;
        }

        public decimal GetCashSumm()
        {
            // No balance is read from the device; decimal.MaxValue is returned, so any amount
            // compared against it is less than or equal to it.
            return decimal.MaxValue;
        }

        public string GetKKMNumber()
        {
            int a;
            string s;
            // The value is read as the FPTR_GD_FIRMWARE data item and returned as the control
            // gives it; a nonzero result goes to the inherited ThrowKKMOffException.
            if (_driver.GetData(FPTR_GD_FIRMWARE, out a, out s) != 0)
            {
                ThrowKKMOffException();
            }
            return s;
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            // Fixed to true, so receipts are allowed without an open cash session.
            get { return true; }
        }

        /// <summary>
        /// Напечатать не фискальный документ
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            // Non-fiscal sequence: ResetPrinter, BeginNonFiscal, one PrintNormal per line on the
            // receipt station, then EndNonFiscal; a failing line throws straight out, so
            // EndNonFiscal is skipped, and the next document starts with its own ResetPrinter.
            _driver.ResetPrinter();

            _driver.BeginNonFiscal();

            foreach (string line in lines)
            {
                if (_driver.PrintNormal(FPTR_S_RECEIPT, line) != 0)
                {
                    throw new Exception(GetErrorText());
                }
            }

            _driver.EndNonFiscal();
        }

        /// <summary>
        /// Получить последнюю ошибку драйвера
        /// </summary>
        /// <returns></returns>
        private string GetErrorText()
        {
            // Both codes are looked up by name with a numeric fallback: ResultCode 114 with
            // extended code 203 gives "Ошибка Код:OPOS_E_EXTENDEDДоп.код:OPOS_EFPTR_REC_EMPTY",
            // and an unknown code 300 gives "Ошибка Код:300".
            var errorString = errorText.ContainsKey((short)_driver.ResultCode) ? errorText[(short)_driver.ResultCode] : _driver.ResultCode.ToString();
            string extendedErrorString = null;
            if (_driver.ResultCode == OPOS_E_EXTENDED)
            {
                extendedErrorString = "Доп.код:" + (errorText.ContainsKey((short)_driver.ResultCodeExtended) ? errorText[(short)_driver.ResultCodeExtended] : _driver.ResultCodeExtended.ToString());
            }
            return String.Format("Ошибка Код:{0}{1}", errorString, extendedErrorString);
        }

        public KKMZReport ZReport
        {
            // This device provides no Z report data and no OFD status; both properties always
            // return null.
            get { return null; }
        }

        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus
        {
            get { return null; }
        }

        public void Annulate()
        {
            // Always throws; return receipts go through the ANNULATE cheque type in PrintCheque
            // instead.
            throw new NotImplementedException(KKMSysMessageUtils.GetMessageNotImplementedAnnulate());
        }

        /// <summary>
        /// Fixed at zero; sales and return totals are not read from the device.
        /// </summary>
        public decimal SalesSum 
        {
            get { return 0.00M; }
        }
        public decimal ReturnsSum
        {
            get { return 0.00M; }
        }

        public void Dispose()
        {
            // Undoes Initialize in reverse order: disable, release the claim, close, then drop the
            // reference; the null check makes a second call do nothing, and any other member
            // called afterwards meets a null _driver.
            if (_driver != null)
            {
                _driver.DeviceEnabled = false;
                _driver.ReleaseDevice();
                _driver.Close();
                _driver = null;
            }
        }

        /// <summary>
        /// Does nothing; the operator name reaches the receipt only through AdditionalHeader in
        /// PrintCheque.
        /// </summary>
        public void SetKKMOperatorName()
        {
        }

        public FiscalDocumentData FiscalDocumentData { get; private set; }

        public bool SessionOpened
        {
            // Always reports an open session, since no session state is read from the device.
            get { return true; }
        }

        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK a)
        {
            // The explicit interface member just forwards to the base-class implementation.
            return base.GetKizMarkProcessStatus(a);
        }
    }
}
