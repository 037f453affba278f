/*
 * Drives a cash register through a static COM driver object, turning cheques, cash movements and
 * reports into sequences of driver calls. Each operation sets input properties on the shared
 * driver, invokes a command, then reads ResultCode, result descriptions or register contents back
 * from that same object. Fiscal operations are wrapped in retry loops that call ErrorValidate
 * after each command: a return of -1 repeats the command, 0 ends the loop, and a positive value
 * throws. Text is printed line by line through DrawString, which fits each line to a fixed width.
 * Initialize must run before any other member, because every member uses the driver it creates.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading;
using System.Windows.Forms;

using ralraRex.ARMCommon.Log;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.ShtrihFRDriver_vats
{
    /// <summary>
    /// Implements IKkmDriver on top of DefaultKKMDriver, which supplies OperatorName,
    /// DrawString(string) callers, GetYReportData and the other text builders used below.
    /// </summary>
    public class ShtrihFRDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Static, so every instance shares one connection; each call to Initialize replaces it for
        /// all of them.
        /// </summary>
        private static DrvFRLib.DrvFRClass _driver;

        public string EndText
        {
            get;
            set;
        }

        #region IKkmDriver Members

        /// <summary>
        /// Creates the driver and queries the device metrics as a connection test; a nonzero return
        /// throws with the driver's own result description.
        /// </summary>
        public void Initialize()
        {
            _driver = new DrvFRLib.DrvFRClass();
            if (_driver.GetDeviceMetrics() != 0)
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmWithDescription(_driver.ResultCodeDescription));
        }

        public string HeaderText
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Printable characters per line; DrawString wraps or cuts to it, and SaleItem truncates
        /// goods names to it.
        /// </summary>
        readonly int chequeWidth = 35;

        /// <summary>
        /// Formats the arguments into the pattern and prints the result in normal width.
        /// </summary>
        private void DrawString(string format, bool wrap, params object[] param)
        {
            this.DrawString(format, false, wrap, param);
        }

        private void DrawString(string format, bool isWide, bool wrap, params object[] param)
        {
            this.DrawString(String.Format(format, param), isWide, wrap);
        }

        /// <summary>
        /// Override used by the base class and by PrintNonFiscalDoc; prints one line in normal
        /// width, cutting it off instead of wrapping.
        /// </summary>
        protected override void DrawString(string str)
        {
            this.DrawString(str, false, false);
        }

        /// <summary>
        /// Splits one logical line into printable lines, resolves the alignment marker, then prints
        /// each line and throws on the first failure. The marker %##% is ignored when measuring
        /// length, so "Total%##%100" counts as 8 characters and is not wrapped.
        /// </summary>
        private void DrawString(string str, bool isWide, bool wrap)
        {
            List<string> strs = new List<string>();

            if (str.Replace("%##%", "").Length > chequeWidth)
            {
                // Without wrap, the text is cut to the first 35 characters of the raw string,
                // marker included.
                if (wrap)
                {
                    // Splitting on spaces with RemoveEmptyEntries collapses runs of spaces, so the
                    // original spacing is not kept in wrapped output.
                    string[] words = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    List<string> linesToChop = new List<string>();
                    foreach (string word in words)
                    {
                        if (word.Length > chequeWidth)
                        {
                            // A word longer than the width is cut into width-sized pieces; an
                            // 80-character word becomes pieces of 35, 35 and 10.
                            string wordReminder = word;
                            do
                            {
                                linesToChop.Add(wordReminder.Substring(0, wordReminder.Length > chequeWidth ? chequeWidth : wordReminder.Length));
                                wordReminder = wordReminder.Substring(wordReminder.Length > chequeWidth ? chequeWidth : wordReminder.Length, wordReminder.Length - (wordReminder.Length > chequeWidth ? chequeWidth : wordReminder.Length));
                            } while (wordReminder.Length > 0);

                        }
                        else
                            linesToChop.Add(word);
                    }

                    // Greedy packing: pieces are joined with single spaces until adding the next
                    // one would pass 35 characters, then the line is flushed and the piece starts
                    // the next line. The final partial line is added after the loop.
                    string currentStr = string.Empty;
                    foreach (string lineReminder in linesToChop)
                    {
                        if ((currentStr + " " + lineReminder).Length > (chequeWidth))
                        {
                            strs.Add(currentStr);
                            currentStr = lineReminder;
                        }
                        else
                            currentStr = currentStr + " " + lineReminder;
                    }

                    strs.Add(currentStr);
                }
                else
                    strs.Add(str.Substring(0, chequeWidth));
            }
            else
                strs.Add(str);
            for (int i = 0; i < strs.Count; i++)
            {

                if (strs[i].IndexOf("%##%") != -1)
                {
                    // With exactly one marker, the left part is padded so the right part ends at
                    // column 35. For "Total%##%100" the left part is padded to 32 characters and
                    // "100" fills columns 33 to 35. Any other marker count just removes the
                    // markers.
                    var tmpStr = strs[i].Split(new string[] { "%##%" }, StringSplitOptions.None);
                    if (tmpStr != null)
                    {
                        if (tmpStr.Length == 2)
                            strs[i] = tmpStr[0].PadRight(chequeWidth - tmpStr[1].Length) + tmpStr[1];
                        else
                            strs[i] = strs[i].Replace("%##%", "");
                    }
                }
            }

            // Each line is sent separately through StringForPrinting, in wide or normal font.
            foreach (string line in strs)
            {
                _driver.StringForPrinting = line;
                int res = -1;
                if (res != (int)PrintActions.SuccessPrint)
                {
                    if (!isWide)
                        res = _driver.PrintString();
                    else
                        res = _driver.PrintWideString();
                }
                // Status is refreshed after printing so the paper sensor reading reflects the line
                // just sent.
                _driver.GetECRStatus();

                string eclrMessage = null;
                // A failed print, or a receipt-ribbon sensor reporting no paper, stops printing.
                // The exception carries the driver's result description.
                if (res != (int)PrintActions.SuccessPrint)
                    eclrMessage = _driver.ECRModeDescription + "\r\nЖелаете продолжить печать?";
                else if (!_driver.ReceiptRibbonOpticalSensor)
                    eclrMessage = "Бумага отсутсвует\r\nЖелаете продолжить печать?";

                if (!string.IsNullOrEmpty(eclrMessage))
                    throw new Exception(_driver.ResultCodeDescription);

                if (res != (int)PrintActions.SuccessPrint)
                    throw new Exception(_driver.ResultCodeDescription);
            }
        }

        /// <summary>
        /// Names the print return codes; only SuccessPrint (0) is compared against in this class.
        /// </summary>
        enum PrintActions
        {
            SuccessPrint = 0,
            RepeatPrint = 1,
            Wait = 2,
        }

        /// <summary>
        /// Registers one sale line. A zero quantity is skipped without any driver call, so the
        /// following ErrorValidate reads the result of whatever command ran before. The rate 0 maps
        /// to tax group 1, the rate 12 maps to group 2, and any other rate throws before anything
        /// is sent.
        /// </summary>
        private void SaleItem(string goodsName, decimal quantity, decimal price, int vat_sal)
        {
            if (quantity == 0)
                return;

            _driver.QuantityFormat = 0;
            _driver.Quantity = Convert.ToDouble(quantity);
            _driver.Price = price;

            switch (vat_sal)
            {
                case 0: _driver.Tax1 = 1; break;
                case 12: _driver.Tax1 = 2; break;
                default: throw new Exception(KKMSysMessageUtils.GetMessageInvalidVatSal(goodsName, vat_sal));
            }
            // The name is cut to the line width before it goes to the register, and the sale is
            // booked to department 1.
            if (goodsName.Length > chequeWidth)
                goodsName = goodsName.Substring(0, chequeWidth);
            _driver.StringForPrinting = goodsName;
            _driver.Department = 1;
            _driver.Sale();

        }

        /// <summary>
        /// Mirrors SaleItem for a return, with the same zero-quantity skip and rate mapping. It
        /// sets no department and cuts the name to 30 characters rather than to chequeWidth.
        /// </summary>
        public void ReturnSaleItem(string goodsName, decimal quantity, decimal price, int vat_sal)
        {
            if (quantity == 0)
                return;

            _driver.QuantityFormat = 0;
            _driver.Quantity = Convert.ToDouble(quantity);
            _driver.Price = price;

            switch (vat_sal)
            {
                case 0: _driver.Tax1 = 1; break;
                case 12: _driver.Tax1 = 2; break;
                default: throw new Exception(KKMSysMessageUtils.GetMessageInvalidVatSal(goodsName, vat_sal));
            }
            if (goodsName.Length > 30)
                goodsName = goodsName.Substring(0, 30);
            _driver.StringForPrinting = goodsName;
            _driver.ReturnSale();
        }


        /// <summary>
        /// Applies the cheque-wide discount once and then closes the cheque with the payment split.
        /// The ref flag records a successful discount so a retried close in PrintCheque does not
        /// apply it a second time. If the discount command fails, the method returns without
        /// closing; the caller's ErrorValidate then acts on the failed ResultCode.
        /// </summary>
        public void CloseCheck(decimal cashSumm, decimal cardSumm, decimal creditSumm, decimal discount, ref bool isDiscountApplied)
        {
            _driver.StringForPrinting = "";
            if (discount > 0 && !isDiscountApplied)
            {
                _driver.Tax1 = 0;
                _driver.Summ1 = discount;
                int discountResult = _driver.Discount();
                string res = _driver.ResultCodeDescription;
                if (discountResult != 0)
                    return;
                isDiscountApplied = true;
            }

            // The payment slots are filled as cash in Summ1, credit in Summ2 and card in Summ4,
            // with Summ3 set to zero.
            _driver.Summ1 = cashSumm;
            _driver.Summ2 = creditSumm;
            _driver.Summ3 = 0;
            _driver.Summ4 = cardSumm;
            _driver.CloseCheck();
        }

        /// <summary>
        /// Deposits cash into the drawer; a zero amount sends nothing.
        /// </summary>
        public void CashIncome(decimal summ)
        {
            if (summ == 0)
                return;

            _driver.Summ1 = summ;
            _driver.CashIncome();
        }

        /// <summary>
        /// Withdraws cash from the drawer; a zero amount sends nothing.
        /// </summary>
        public void CashOutcome(decimal summ)
        {
            if (summ == 0)
                return;

            _driver.Summ1 = summ;
            _driver.CashOutcome();
        }


        /// <summary>
        /// Classifies the state after a command and tries to bring the register back to idle. It
        /// returns -1 to ask the caller to repeat the command, 1 after showing an unhandled error,
        /// and 0 when no error is pending and the advanced mode is 0. It loops until one of those
        /// returns, so a device stuck in an advanced mode other than 0 keeps it waiting.
        /// </summary>
        private int ErrorValidate()
        {
            //Возвращает кассу в исходное состояние в зависимости от состояния и кода ошибки
            while (true)
            {
                // ResultCode comes from the most recent driver command. On the first pass that is
                // the caller's command; on later passes it is the GetECRStatus call below.
                int res = _driver.ResultCode;
                if (res != 0)
                {
                    // Codes -1 and 107/108 show a message and ask for a retry, and 88 also calls
                    // ContinuePrint first. Codes 6 and 80 ask for a retry silently. Any other code
                    // shows the driver's description and makes the caller throw.
                    switch (res)
                    {
                        case -1:
                            MessageBox.Show(KKMSysMessageUtils.GetMessageNoConnection());
                            return -1;
                        case 6:
                            return -1;
                        case 107: case 108:
                            MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper());
                            return -1;
                        case 80:
                            return -1;
                        case 88:
                            _driver.ContinuePrint();
                            return -1;
                        default:
                            MessageBox.Show(_driver.ResultCodeDescription);
                            return 1;
                    }
                }
                // With no pending error, the advanced mode decides whether the register is idle or
                // must be waited on.
                _driver.GetECRStatus();
                int ecrMode = _driver.ECRMode;
                int ecrAdvMode = _driver.ECRAdvancedMode;

                if (ecrAdvMode == 0) //Подробный режим работы. Пассивное состояние
                    return 0;
                // Modes 1 and 2 show the no-paper message and poll again at once. Mode 3 resumes
                // printing and waits 200 ms, and modes 4 and 5 just wait 200 ms. Any other nonzero
                // mode polls again immediately.
                switch (ecrAdvMode)
                {
                    case 1:
                    case 2: //Бумага заканчивается
                        MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper());
                        break;
                    case 3: //Перегрев головки.
                        _driver.ContinuePrint();
                        Thread.Sleep(200);
                        break;
                    case 4: //Открыта крышка.
                        Thread.Sleep(200);
                        break;
                    case 5: //Обрыв датчика rалки
                        Thread.Sleep(200);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads operation register 148 and throws on failure. PrintCheque compares this value
        /// before and after closing to tell whether the cheque went through even though an error
        /// was reported.
        /// </summary>
        private int GetChequeCounter()
        {
            _driver.RegisterNumber = 148;
            _driver.GetOperationReg();
            if (_driver.ResultCode != 0)
                throw new Exception(_driver.ResultCodeDescription);
            return _driver.ContentsOfOperationRegister;
        }

        #endregion

        /// <summary>
        /// Prints a complete fiscal document and returns the number read from operation register
        /// 152 once it is done. Sale and return cheques register every item and then close. Cash
        /// income and outcome send one movement. Any other type prints only the cashier line.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            int vl;
            // The counter is captured before anything is printed, so a later rise proves the
            // register completed this document.
            int counterStart = GetChequeCounter();

            // The header is printed first only when part of the cheque is paid by card.
            if (cheque.SUM_CARD > 0)
                _driver.PrintHeader();

            DrawString(String.Format("{0} Кассир:{1}", kkmName, OperatorName));

            if ((cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sale) || (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.ReturnSale))
            {
                foreach (KKM_CHEQUE_ITEM itm in cheque.CHEQUE_ITEMS)
                {
                    // A return of -1 from ErrorValidate resends the same item. This can register
                    // it twice if the device had already accepted it before reporting the error.
                    do
                    {
                        switch (cheque.CHEQUE_TYPE_ENUM)
                        {
                            case KKM_ChequeType.Sale:
                                SaleItem(itm.GOODS_NAME, itm.QUANTITY, itm.LOT_PRICE_VAT, itm.VAT_SAL);
                                break;
                            case KKM_ChequeType.ReturnSale:
                                ReturnSaleItem(itm.GOODS_NAME, itm.QUANTITY, itm.LOT_PRICE_VAT, itm.VAT_SAL);
                                break;
                        }
                        vl = ErrorValidate();
                        if (vl > 0)
                            throw new Exception(_driver.ResultCodeDescription);
                    } while (vl != 0);
                }

                // Kept outside the retry loop so a successful discount survives repeated close
                // attempts.
                bool isDiscountApplied = false;
                do
                {
                    // When the amount received exceeds the cheque total, the received amount is
                    // passed as cash, so the register can compute change. For example, with 1000
                    // received on a 750 cheque, 1000 goes into Summ1. Otherwise SUM_CASH is used.
                    CloseCheck(cheque.Recive > cheque.SUMM ?
                        cheque.Recive : cheque.SUM_CASH,
                        cheque.SUM_CARD,
                        cheque.SUM_CREDIT,
                        cheque.SUM_DISCOUNT,
                        ref isDiscountApplied
                    );

                    vl = ErrorValidate();
                    if (vl > 0)
                    {
                        // An error after closing is treated as success if the cheque counter has
                        // moved past its starting value. It throws only when the counter is
                        // unchanged.
                        if (counterStart < GetChequeCounter())
                            break;
                        else
                        {
                            throw new Exception(_driver.ResultCodeDescription);
                        }
                    }
                } while (vl != 0);

            }
            else
                if ((cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CashIncome) || (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CashOutcome))
            {
                // Cash movements use the same retry rule, including the counter check that accepts
                // the operation if the counter advanced.
                do
                {
                    switch (cheque.CHEQUE_TYPE_ENUM)
                    {
                        case KKM_ChequeType.CashIncome:
                            CashIncome(cheque.SUMM);
                            break;
                        case KKM_ChequeType.CashOutcome:
                            CashOutcome(cheque.SUMM);
                            break;
                    }
                    vl = ErrorValidate();
                    if (vl > 0)
                    {
                        if (counterStart < GetChequeCounter())
                            break;
                        else
                        {
                            throw new Exception(_driver.ResultCodeDescription);
                        }
                    }
                } while (vl != 0);
            }

            // Read after the document is finished, so the number reflects the register's state
            // once this cheque is complete.
            return KKMChequeNumber;
        }

        /// <summary>
        /// Prints the cashier line and then the report without cleaning. On a retry both are
        /// printed again.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            int vl;
            do
            {
                DrawString(String.Format("Кассир:{0}", OperatorName));
                _driver.PrintReportWithoutCleaning();
                vl = ErrorValidate();
                if (vl > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            } while (vl != 0);
        }

        /// <summary>
        /// Has an empty body, so calling it prints nothing.
        /// </summary>
        public void PrintCurrentCalcStateReport()
        {

        }


        /// <summary>
        /// Prints the report with cleaning, retrying on -1 and throwing on a positive ErrorValidate
        /// result.
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            int vl;
            do
            {
                DrawString(String.Format("Кассир:{0}", OperatorName));

                // Snapshot of the ZReport values taken before the cleaning report runs, so the
                // counts come from registers as they stood beforehand. On a retry the getter
                // returns the earlier snapshot again, so the values still predate the first
                // attempt.
                preZReport = ZReport;
                _driver.PrintReportWithCleaning();
                // Waits two seconds after the report command before the state is validated.
                Thread.Sleep(2000);

                vl = ErrorValidate();
                if (vl > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            } while (vl != 0);
        }

        /// <summary>
        /// Prints the cashier line and the tax report, retrying on -1 and throwing on a positive
        /// ErrorValidate result.
        /// </summary>
        public void PrintTaxReport()
        {
            int vl;
            do
            {
                DrawString(String.Format("Кассир:{0}", OperatorName));
                _driver.PrintTaxReport();
                vl = ErrorValidate();
                if (vl > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            } while (vl != 0);
        }

        /// <summary>
        /// Formats the data through the base class and prints it as a non-fiscal document.
        /// </summary>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }

        /// <summary>
        /// The getter refreshes status and throws through ThrowKKMOffException on failure. It then
        /// combines the register's date with the hour, minute and second of its time; the time's
        /// own date part is ignored.
        /// </summary>
        public DateTime KkmDate
        {
            get
            {
                int res;
                res = _driver.GetECRStatus();
                if (res != 0)
                    ThrowKKMOffException();
                DateTime curTime = _driver.Date;
                curTime = curTime.AddHours(_driver.Time.Hour);
                curTime = curTime.AddMinutes(_driver.Time.Minute);
                curTime = curTime.AddSeconds(_driver.Time.Second);
                return curTime;
            }
            // The setter sends the date, then the time, then the confirmation, each preceded where
            // shown by setting Password to 30. It stops with an exception at the first nonzero
            // ResultCode, so a failure after SetDate leaves the new date applied without the time.
            set
            {
                _driver.Password = 30;
                _driver.Date = value.Date;
                _driver.SetDate();

                if (_driver.ResultCode != 0)
                {
                    throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
                }
                _driver.Password = 30;
                // The time is rebuilt from the target value's date and its hours, minutes and
                // seconds, which drops any fractions of a second.
                _driver.Time = new DateTime(value.Year, value.Month, value.Day, value.TimeOfDay.Hours, value.TimeOfDay.Minutes, value.TimeOfDay.Seconds);
                _driver.SetTime();
                if (_driver.ResultCode != 0)
                {
                    throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
                }

                _driver.ConfirmDate();
                if (_driver.ResultCode != 0)
                {
                    throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
                }
            }
        }

        /// <summary>
        /// Builds the copy text in the base class and prints it as a non-fiscal document.
        /// </summary>
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        /// <summary>
        /// Opens drawer number 0.
        /// </summary>
        public void OpenDrawer()
        {
            _driver.DrawerNumber = 0;
            _driver.OpenDrawer();
        }

        /// <summary>
        /// Cancels a cheque left open on the device. ECRMode 8 is OpenDocument in ECRModes.
        /// Printing is resumed before the cancel so an interrupted print does not block the
        /// command. The 100 ms pauses surround the status query, and any other mode leaves the
        /// device as it is.
        /// </summary>
        public void Annulate()
        {
            Thread.Sleep(100);
            _driver.GetECRStatus();
            Thread.Sleep(100);
            if (_driver.ECRMode == 8)
            {
                _driver.ContinuePrint();
                _driver.CancelCheck();
            }
        }

        /// <summary>
        /// Has an empty body, so QR codes requested by the base class are not printed.
        /// </summary>
        protected override void PrintQRCode(string qrCode)
        {
        }

        /// <summary>
        /// Reads operation register 152 and throws on failure; PrintCheque returns this value.
        /// </summary>
        private long KKMChequeNumber
        {
            get
            {
                _driver.RegisterNumber = 152;
                int result = _driver.GetOperationReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);

                return _driver.ContentsOfOperationRegister;
            }
        }

        /// <summary>
        /// Reads six cash registers, throwing at the first failure, and returns (121 − 185) − (123
        /// − 187). For example, with 121 = 1000, 185 = 300, 123 = 200 and 187 = 50, the result is
        /// 700 − 150 = 550. Registers 242 and 243 are read but not used in the result.
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                _driver.RegisterNumber = 121;
                decimal income;
                decimal outcome;

                decimal saleSum;
                decimal returnSaleSum;

                int result = _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                income = _driver.ContentsOfCashRegister;
                _driver.RegisterNumber = 123;
                result = _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);

                outcome = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 185;
                result = _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                saleSum = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 187;
                result = _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                returnSaleSum = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 242;
                result = _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                decimal dayOutMove = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 243;
                result = _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                decimal dayInMove = _driver.ContentsOfCashRegister;

                return (income - saleSum) - (outcome - returnSaleSum);
            }
        }

        public string GetKKMState()
        {
            return string.Empty;
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        /// <summary>
        /// Returns cash register 241 and throws on failure, unlike GetCashRegister, which logs and
        /// returns 0.
        /// </summary>
        public decimal GetCashSumm()
        {
            _driver.RegisterNumber = 241;
            int result = _driver.GetCashReg();
            if (result != 0)
                throw new Exception(_driver.ResultCodeDescription);
            return _driver.ContentsOfCashRegister;
        }

        /// <summary>
        /// Refreshes status, throws through ThrowKKMOffException on failure, and returns the device
        /// serial number.
        /// </summary>
        public string GetKKMNumber()
        {
            int result = _driver.GetECRStatus();
            if (result != 0)
                ThrowKKMOffException();

            return _driver.SerialNumber;
        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get
            {
                return KkmDataValidateSupport.OnlyDate;
            }
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }

        /// <summary>
        /// Validates the state before printing and again after the header is printed, but ignores
        /// both results, so errors here do not stop the document. The printHeader argument is not
        /// consulted; the header is always printed after the cut.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            ErrorValidate();

            foreach (string line in lines)
            {
                DrawString(line);
            }

            // The paper is cut only when the application setting does not suppress it.
            if (!ARMCommon.Config.AppConfigManager.KKMSuppressCut)
            {
                _driver.CutType = true;
                _driver.CutCheck();
            }

            _driver.PrintHeader();
            ErrorValidate();
        }

        /// <summary>
        /// Returns 0 and logs if the status query fails. A registered device (RegistrationNumber
        /// above 0) reports SessionNumber; otherwise operation register 159 is used.
        /// </summary>
        private int ZReportNumber
        {
            get
            {
                int result = 0;
                if (_driver.GetECRStatus() == 0)
                {
                    if (_driver.RegistrationNumber > 0)
                        result = _driver.SessionNumber;
                    else
                        result = GetOperationRegister(159);
                }
                else
                    ARMLogger.Error(String.Format("Ошибка при получении статуса ККМ: {0}", _driver.ResultCodeDescription));

                return result;
            }
        }

        /// <summary>
        /// Returns 0 and logs on any failure. A registered device asks for the sum of fiscal memory
        /// records and returns Summ1; otherwise cash register 244 is used.
        /// </summary>
        private decimal NotResetSum
        {
            get
            {
                decimal result = 0;
                if (_driver.GetECRStatus() == 0)
                {
                    if (_driver.RegistrationNumber > 0)
                    {
                        _driver.TypeOfSumOfEntriesFM = true;
                        if (_driver.GetFMRecordsSum() == 0)
                            result = _driver.Summ1;
                        else
                            ARMLogger.Error(String.Format("Ошибка при получении необнуляемой суммы: {0}", _driver.ResultCodeDescription));
                    }
                    else
                        result = GetCashRegister(244);
                }
                else
                    ARMLogger.Error(String.Format("Ошибка при получении статуса ККМ: {0}", _driver.ResultCodeDescription));

                return result;
            }
        }

        /// <summary>
        /// Reads one cash register. On failure it logs the register number and description and
        /// returns 0, so callers cannot tell a failure from a zero balance.
        /// </summary>
        private decimal GetCashRegister(int registerNumber)
        {
            decimal result = 0;
            _driver.RegisterNumber = registerNumber;
            if (_driver.GetCashReg() == 0)
                result = _driver.ContentsOfCashRegister;
            else
                ARMLogger.Error(String.Format("Ошибка при получении денежного регистра {0}: {1}", registerNumber, _driver.ResultCodeDescription));

            return result;
        }

        /// <summary>
        /// Operation-register counterpart of GetCashRegister with the same log-and-return-0
        /// behaviour.
        /// </summary>
        private int GetOperationRegister(int registerNumber)
        {
            int result = 0;
            _driver.RegisterNumber = registerNumber;
            if (_driver.GetOperationReg() == 0)
                result = _driver.ContentsOfOperationRegister;
            else
                ARMLogger.Error(String.Format("Ошибка при получении операционного регистра {0}: {1}", registerNumber, _driver.ResultCodeDescription));

            return result;
        }

        /// <summary>
        /// Sets Password to 30 and reads the serial number; it logs and returns null on failure.
        /// </summary>
        private string EKLZNum
        {
            get
            {
                _driver.Password = 30;
                if (_driver.GetEKLZSerialNumber() == 0)
                    return _driver.EKLZNumber;
                else
                    ARMLogger.Error(String.Format("Ошибка при получении серийного номера ЭКЛЗ (метод GetEKLZSerialNumber): {0}", _driver.ResultCodeDescription + " " + _driver.ECRModeDescription));
                return null;
            }
        }

        /// <summary>
        /// When a snapshot from PrintZReport is pending, returns its counts and sums with a fresh
        /// ZReportNumber and NotResetSum. It then clears the snapshot, so only the first read after
        /// a Z report uses it. Otherwise every value is read live from the registers, where a
        /// failed read becomes 0 in the report.
        /// </summary>
        public KKMZReport ZReport
        {
            get
            {
                if (preZReport != null)
                {
                    KKMZReport result = new KKMZReport(
                        ZReportNumber,
                        NotResetSum,
                        preZReport.SalesCount,
                        preZReport.ReturnsCount,
                        preZReport.CashInSum,
                        preZReport.CashOutSum,
                        preZReport.SalesSumCash,
                        preZReport.SalesSumCard,
                        preZReport.ReturnsSumCash,
                        preZReport.ReturnsSumCard,
                        preZReport.CashSum,
                        preZReport.SalesSumVAT10,
                        preZReport.SalesSumVAT18,
                        preZReport.ReturnsSumVAT10,
                        preZReport.ReturnsSumVAT18,
                        preZReport.EKLZNum,
                        null);
                    // Clearing here makes later reads fall back to live register values.
                    preZReport = null;
                    return result;
                }
                else
                {
                    // Live path: the counts come from operation registers 72 and 74 and the sums
                    // from the listed cash registers. GetCashSumm can throw here, while the other
                    // reads log and yield 0.
                    return new KKMZReport(
                        ZReportNumber,
                        NotResetSum,
                        GetOperationRegister(72),
                        GetOperationRegister(74),
                        GetCashRegister(242),
                        GetCashRegister(243),
                        GetCashRegister(193),
                        GetCashRegister(205),
                        GetCashRegister(195),
                        GetCashRegister(207),
                        GetCashSumm(),
                        GetCashRegister(229),
                        GetCashRegister(231),
                        GetCashRegister(233),
                        GetCashRegister(235),
                        EKLZNum, null);
                }
            }
        }

        public Func<long> GetKKMChequeNumber { get; set; }

        #region IKkmDriver Members


        /// <summary>
        /// Set by PrintZReport and consumed by the next ZReport read.
        /// </summary>
        private KKMZReport preZReport;
        public KKMOFDStatus OFDStatus
        {
            get { return null; }
        }

        /// <summary>
        /// Sums two cash registers, each of which yields 0 if its read fails.
        /// </summary>
        public decimal SalesSum
        {
            get
            {
                //193	Продажи по 1-й карте	голые байты	Сумма продаж по тарифу 1	НаКонецСмены
                //205	Продажи по 2-й карте	голые байты	Сумма продаж по тарифу 2	НаКонецСмены	
                return GetCashRegister(193) + GetCashRegister(205);
            }
        }

        /// <summary>
        /// Sums two cash registers, each of which yields 0 if its read fails.
        /// </summary>
        public decimal ReturnsSum
        {
            get
            {
                //195	Возвраты по 1-й карте
                //207	Возвраты по 2-й карте	голые байты
                return GetCashRegister(195) + GetCashRegister(207);
            }
        }

        public void Dispose()
        {
        }

        public void SetKKMOperatorName()
        {
            // не поддерживается
        }

        /// <summary>
        /// Has a private setter that is never assigned in this class, so it stays null here.
        /// </summary>
        public FiscalDocumentData FiscalDocumentData
        {
            get;
            private set;
        }

        /// <summary>
        /// Explicit interface member that forwards to the GetKizMarkProcessStatus method of the
        /// base class.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK kizMark)
        {
            return GetKizMarkProcessStatus(kizMark);
        }

        /// <summary>
        /// Always reports an open session, without asking the device.
        /// </summary>
        public bool SessionOpened
        {
            get
            {
                return true;
            }
        }

        #endregion
    }

    /// <summary>
    /// Names the numeric values of ECRMode; the class compares raw numbers, such as 8 in Annulate,
    /// instead of these names.
    /// </summary>
    internal enum ECRModes
    {
        PrinterIsOK = 0,
        ReturningData = 1,
        OpenChangingBefore24 = 2,
        OpenChangingAfter24 = 3,
        ClosedChanging = 4,
        InvalidTaxOffierPassword = 5,
        WaitingForDate = 6,
        WaitingForChangeDecimalPoint = 7,
        OpenDocument = 8,
        Nulling = 9,
        Testint = 10,
        PrintingFullReport = 11,
        PrintLongReportEKLZ = 12,
    }
}
