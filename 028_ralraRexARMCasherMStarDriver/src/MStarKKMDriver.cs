/*
 * Drives a fiscal cash register through the DrvFRLib driver object and implements IKkmDriver on
 * top of DefaultKKMDriver. One static _driver, created by Initialize, is shared by every member,
 * so Initialize has to run before anything else is called. Fiscal operations set driver properties
 * such as Quantity, Price, Summ1..Summ4 and StringForPrinting, run a driver command and then call
 * ErrorValidate, whose result means retry (-1), throw (1) or go on (0). Text goes through
 * DrawString, which wraps or truncates lines to chequeWidth columns and handles a %##% alignment
 * marker. Z-report figures come from numbered cash and operation registers, and a snapshot of them
 * is taken just before a Z-report is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using DrvFRLib;
using ralraRex.KKMWrapper;
using ralraRex.ARMCommon.Config;
using System.Xml;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasher.MStarDriver
{
    public class MStarDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Printable line width in characters. DrawString uses it to wrap, truncate and align, and
        /// PrintCheque passes it to PrintVAT. The header split in PrintCheque uses a literal 35
        /// instead of this field.
        /// </summary>
        private readonly int chequeWidth = 35;
        /// <summary>
        /// Static, so all MStarDriver instances share one device object, and each Initialize call
        /// replaces it. Every member dereferences it, so any call made before Initialize fails on
        /// null.
        /// </summary>
        static private DrvFRLib.DrvFRClass _driver;
        /// <summary>
        /// Z-report values captured by PrintZReport just before the report command. The next
        /// ZReport read consumes them and resets this field to null.
        /// </summary>
        private KKMZReport preZReport;
        public string EndText { get; set; }

        protected override void PrintQRCode(string qrCode)
        {
            // файнал драйвер не поддерживает вывод QR-кода
        }

        /// <summary>
        /// Creates the driver and checks the link by requesting device metrics. Any nonzero code
        /// throws with the driver's description, so the caller gets no half-initialised driver
        /// without knowing it.
        /// </summary>
        public void Initialize()
        {
            _driver = new DrvFRClass();
            if (_driver.GetDeviceMetrics() != 0)
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmWithDescription(_driver.ResultCodeDescription));
        }

        /// <summary>
        /// The getter always returns null and the setter discards the value.
        /// </summary>
        public string HeaderText
        {
            get
            {
                return null;
            }
            set
            {
                // не реализовано
            }
        }

        /// <summary>
        /// Formatting overloads build the string with string.Format and pass it to the core
        /// DrawString(string, bool, bool). This overload always prints narrow text.
        /// </summary>
        private void DrawString(string format, bool wrap, params object[] param)
        {
            DrawString(format, false, wrap, param);
        }

        private void DrawString(string format, bool isWide, bool wrap, params object[] param)
        {
            DrawString(string.Format(format, param), isWide, wrap);
        }

        /// <summary>
        /// Base-class hook used by PrintNonFiscalDoc and the base report builders. It prints narrow
        /// text without wrapping, so any line over chequeWidth is cut to 35 characters.
        /// </summary>
        protected override void DrawString(string str)
        {
            DrawString(str, false, false);
        }

        /// <summary>
        /// Splits the text into printable lines and prints each one, retrying until ErrorValidate
        /// reports success. The %##% marker does not count toward the width check, so
        /// "Итого%##%10.00" (14 visible characters) is printed as one line.
        /// </summary>
        private void DrawString(string str, bool isWide, bool wrap)
        {
            List<string> strs = new List<string>();

            if (str.Replace("%##%", "").Length > chequeWidth)
            {
                if (wrap)
                {
                    // Wrapping mode. Words longer than the width are first cut into width-sized
                    // pieces, so a 40-character word becomes a 35-character piece and a
                    // 5-character piece, and then the words are packed greedily into lines joined
                    // by single spaces.
                    string[] words = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    List<string> wordSplitted = new List<string>();
                    foreach (string word in words)
                    {
                        if (word.Length > chequeWidth)
                        {
                            string tempWord = word;
                            do
                            {
                                wordSplitted.Add(tempWord.Substring(0, tempWord.Length > chequeWidth ? chequeWidth : tempWord.Length));
                                tempWord = tempWord.Substring(tempWord.Length > chequeWidth ? chequeWidth : tempWord.Length, tempWord.Length - (tempWord.Length > chequeWidth ? chequeWidth : tempWord.Length));
                            }
                            while (tempWord.Length > 0);
                        }
                        else
                            wordSplitted.Add(word);
                    }
                    string resultString = string.Empty;

                    foreach (string word in wordSplitted)
                    {
                        // A line is flushed when adding a space and the next word would exceed the
                        // width. Because the join always adds a space, the first line starts with
                        // one, while lines begun after a flush start with the word itself.
                        if ((resultString + " " + word).Length > chequeWidth)
                        {
                            strs.Add(resultString);
                            resultString = word;
                        }
                        else
                            resultString = resultString + " " + word;
                    }
                    // Flushes the last partly filled line, which also covers input that has no
                    // words left after splitting.
                    strs.Add(resultString);
                }
                else
                    strs.Add(str.Substring(0, chequeWidth));
            }
            else
                strs.Add(str);

            for (int i = 0; i < strs.Count; i++)
            {
                // Alignment pass. With exactly one marker, the left part is padded so the right
                // part ends at column 35: "Итого" and "10.00" become "Итого" padded to 30
                // characters plus "10.00". With two or more markers the markers are just removed.
                if (strs[i].IndexOf("%##%") != -1)
                {
                    string[] parts = strs[i].Split(new string[] { "%##%" }, StringSplitOptions.None);
                    if (parts != null)
                        if (parts.Length == 2)
                            strs[i] = parts[0].PadRight(chequeWidth - parts[1].Length) + parts[1];
                        else
                            strs[i] = strs[i].Replace("%##%", "");
                }
            }

            foreach (string input in strs)
            {
                // The driver reads the text to print from StringForPrinting, so it has to be set
                // before PrintString or PrintWideString.
                _driver.StringForPrinting = input;
                int result;
                do
                {
                    if (!isWide)
                        result = _driver.PrintString();
                    else
                        result = _driver.PrintWideString();
                    // The print command's own return value is overwritten. Only ErrorValidate
                    // decides: 0 moves on to the next line, -1 prints the same line again, and a
                    // positive value throws.
                    result = ErrorValidate();
                    if (result > 0)
                        throw new Exception(_driver.ResultCodeDescription);
                }
                while (result != 0);
            }
        }

        /// <summary>
        /// Registers one sale line in the open fiscal check in department 1. Zero quantity is
        /// skipped without a device call. Names longer than 30 characters are truncated before
        /// being sent. Errors are not checked here, and the caller runs ErrorValidate afterwards.
        /// </summary>
        private void SaleItem(string goodsName,
                              int quantity,
                              decimal price)
        {
            if (quantity == 0) return;
            _driver.QuantityFormat = 0;
            _driver.Quantity = quantity;
            _driver.Price = price;
            if (goodsName.Length > 30)
                goodsName = goodsName.Substring(0, 30);
            _driver.StringForPrinting = goodsName;
            _driver.Department = 1;
            _driver.Sale();
        }

        /// <summary>
        /// Return counterpart of SaleItem. It sets the same quantity, price and 30-character name
        /// and then issues ReturnSale. It does not set Department.
        /// </summary>
        public void ReturnSaleItem(string goodsName, int quantity, decimal price)
        {
            if (quantity == 0) return;
            _driver.QuantityFormat = 0;
            _driver.Quantity = quantity;
            _driver.Price = price;
            if (goodsName.Length > 30)
                goodsName = goodsName.Substring(0, 30);
            _driver.StringForPrinting = goodsName;
            _driver.ReturnSale();
        }

        /// <summary>
        /// Closes the open check with the payment split Summ1 cash, Summ2 credit, Summ3 zero and
        /// Summ4 card. The check-wide discount is applied first, also through Summ1, so Summ1 has
        /// to be reassigned to cash afterwards.
        /// </summary>
        public void CloseCheck(decimal cashSumm,
                               decimal cardSumm,
                               decimal creditSumm,
                               decimal discount,
                               ref bool isDiscountApplied,
                               string textPrint)
        {
            // Clears any text left over from the previous command so that CloseCheck prints no
            // stale line when textPrint is empty.
            _driver.StringForPrinting = "";
            // The ref flag makes the discount command run only once even when PrintCheque repeats
            // CloseCheck after a -1 from ErrorValidate.
            if (discount > 0 && !isDiscountApplied)
            {
                _driver.Summ1 = discount;
                _driver.Discount();
                isDiscountApplied = true;
            }

            _driver.Summ1 = cashSumm;
            _driver.Summ2 = creditSumm;
            _driver.Summ3 = 0;
            _driver.Summ4 = cardSumm;
            
            if (!string.IsNullOrEmpty(textPrint))
                _driver.StringForPrinting = textPrint;

            _driver.CloseCheck();
        }

        /// <summary>
        /// Zero amounts return at once and send no command to the device. CashOutcome follows the
        /// same pattern.
        /// </summary>
        public void CashIncome(decimal summ)
        {
            if (summ == 0) return;

            _driver.Summ1 = summ;
            _driver.CashIncome();
        }

        public void CashOutcome(decimal summ)
        {
            if (summ == 0) return;
            _driver.Summ1 = summ;
            _driver.CashOutcome();
        }

        /// <summary>
        /// Polls the device after a command and maps its state to 0 (done), -1 (caller should
        /// repeat the command) or 1 (caller should throw). ResultCode is read before
        /// GetShortECRStatus because that poll issues a new command of its own. When the loop
        /// repeats, the code it reads comes from the previous poll or ContinuePrint.
        /// </summary>
        private int ErrorValidate()
        {
            while (true)
            {
                int resultCode = _driver.ResultCode;
                _driver.GetShortECRStatus();
                ECRModes ecrMode = (ECRModes)_driver.ECRMode;
                int ecrAdvancedMode = _driver.ECRAdvancedMode;

                // For -1 the method waits 3 seconds, polls again and takes the status result
                // instead, so a short loss of link can recover before the no-connection message is
                // shown.
                if (resultCode == -1)
                {
                    System.Threading.Thread.Sleep(3000);
                    _driver.GetShortECRStatus();
                    resultCode = _driver.ResultCode;
                    ecrMode = (ECRModes)_driver.ECRMode;
                    ecrAdvancedMode = _driver.ECRAdvancedMode;
                }

                // Codes 0, 107 and 108 fall through to the advanced-mode check. Codes -1, 6, 80
                // and 88 make the caller repeat its command, and 88 first sends ContinuePrint. Any
                // other code shows the driver's description in a message box and returns 1.
                switch (resultCode)
                {
                    case 0:
                    case 107:
                    case 108: break;
                    case -1: System.Windows.Forms.MessageBox.Show(KKMSysMessageUtils.GetMessageNoConnection(), "Ошибка", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); return -1;
                    case 6: return -1;
                    case 80: return -1;
                    case 88: _driver.ContinuePrint(); return -1;
                    default: System.Windows.Forms.MessageBox.Show(_driver.ResultCodeDescription, "Ошибка", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); return 1;
                }

                // Advanced mode 0 ends with success. Modes 1 and 2 show a no-paper message and
                // poll again after the user closes it. Mode 3 sends ContinuePrint. Modes 4 and 5
                // wait 200 ms. Any other value loops again at once, so this method only returns
                // once one of those conditions is met.
                if (ecrAdvancedMode == 0) return 0;
                else if (ecrAdvancedMode == 1 || ecrAdvancedMode == 2) System.Windows.Forms.MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper(), "Ошибка", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                else if (ecrAdvancedMode == 3) { _driver.ContinuePrint(); Thread.Sleep(200); }
                else if (ecrAdvancedMode == 4) Thread.Sleep(200);
                else if (ecrAdvancedMode == 5) Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Reads operation register 148 and throws on any driver error. PrintCheque compares its
        /// value before and after closing to tell whether a document really went through.
        /// </summary>
        private int GetChequeCounter()
        {
            _driver.RegisterNumber = 148;
            _driver.GetOperationReg();
            if (_driver.ResultCode != 0)
                throw new Exception(_driver.ResultCodeDescription);
            return _driver.ContentsOfOperationRegister;
        }

        /// <summary>
        /// Prints a fiscal document for a sale, return, cash-in or cash-out and returns the value
        /// of operation register 152 read afterwards. Check types outside these four print only the
        /// header lines.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            _driver.GetShortECRStatus();
            Thread.Sleep(100);

            if (_driver.ECRMode == (int)ECRModes.OpenDocument) // исправление ошибки на ККМ с открытым чеком
            {
                _driver.CancelCheck();
                Thread.Sleep(100);
            }
            
            // Full-report and long EKLZ report modes are refused before anything is printed.
            if (_driver.ECRMode == (int)ECRModes.PrintingFullReport || _driver.ECRMode == (int)ECRModes.PrintLongReportEKLZ)
                throw new Exception(KKMSysMessageUtils.GetMessageInvalidMode(_driver.ECRMode.ToString()));

            int result;
            int chequeCounterStart;
            // Taken before anything is printed. When closing reports an error, a higher counter
            // than this means the device completed the document anyway, so the method stops
            // without throwing.
            chequeCounterStart = GetChequeCounter();

            string hdr = string.Format("{0} Кассир:{1}", kkmName, OperatorName);

            // Prints the "name Кассир:operator" header in 35-character pieces. For a 50-character
            // header, 50 / 36 = 1, so it prints characters 0–34 and then the remaining 15.
            for (int i = 0; i <= hdr.Length / (35 + 1); i++)
            {
                int length = (i + 1) * 35 >= hdr.Length ? hdr.Length - i * 35 : 35;
                DrawString(hdr.Substring(i * 35, length));
            }

            int j;
            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.SALE || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.RETURN)
            {
                // The check total is registered as a single fiscal line, "Продажа" or "Возврат",
                // with quantity 1 and the pre-discount sum. The individual items below are printed
                // only as text.
                do
                {
                    switch (cheque.CHEQUE_TYPE_ENUM)
                    {
                        case KKM_ChequeType.SALE:
                            SaleItem("Продажа", 1, cheque.SumWithoutDiscount);
                            break;
                        case KKM_ChequeType.RETURN:
                            ReturnSaleItem("Возврат", 1, cheque.SumWithoutDiscount);
                            break;
                        case KKM_ChequeType.CASH_IN:
                            CashIncome(cheque.SUMM);
                            break;
                        case KKM_ChequeType.CASH_OUT:
                            CashOutcome(cheque.SUMM);
                            break;
                    }
                    result = ErrorValidate();
                    if (result > 0)
                        throw new Exception(_driver.ResultCodeDescription);
                }
                while (result != 0);

                // Running item number printed in front of each goods name, starting at 1.
                j = 1;

                if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.SALE || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.RETURN)
                {
                    foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                    {
                        StringBuilder name = new StringBuilder();
                        name.Append(string.Format("{0}. {1} {2}", j++, item.UNIT_NAME, item.GOODS_NAME));
                        // When SCALING_RATIO_FACTOR is set, series and best-before date are
                        // appended, and empty values are replaced with blank underscores to be
                        // filled in by hand.
                        if (item.SCALING_RATIO_FACTOR)
                            name.Append(string.Format(" Серия:{0} СГ:{1}", (string.IsNullOrEmpty(item.SERIES)) ? "________" : item.SERIES,
                                                                         (string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE)));
                        if (item.SUMM_DISCOUNT != 0)
                        {
                            // The percent is worked out against the pre-discount amount: SUMM 90
                            // and SUMM_DISCOUNT 10 give 100*10/(90+10) = "10.00". The percent
                            // setting takes priority over the plain-amount setting.
                            if (KkmWrapperSettings.PrintDiscountPercent)
                                name.Append(string.Format("(Скидка: {0}%={1})",
                                            (100 * item.SUMM_DISCOUNT / (item.SUMM + item.SUMM_DISCOUNT)).ToString("#0.00"),
                                            item.SUMM_DISCOUNT.ToString("#0.00")));
                            else if (KkmWrapperSettings.PrintDiscountSumm)
                                name.Append(string.Format("(Скидка: {0})", item.SUMM_DISCOUNT.ToString("#0.00")));
                        }

                        // The name is word-wrapped. The "qty x price = total" line goes through
                        // the non-wrapping overload and is cut at 35 characters. On a -1 from
                        // ErrorValidate both lines are printed again.
                        do
                        {
                            DrawString(name.ToString(), false, true);
                            DrawString(string.Format("   {0} x {1} = {2}", item.QUANTITY,
                                                                           (item.LOT_PRICE_VAT).ToString("#0.00"),
                                                                           (item.QUANTITY * item.LOT_PRICE_VAT).ToString("#0.00")));
                            result = ErrorValidate();
                            if (result > 0)
                                throw new Exception(_driver.ResultCodeDescription);
                        }
                        while (result != 0);
                    }
                }

                if (KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_DISCOUNT > 0)
                {
                    // Same percent formula as for items, applied to the whole check. It is printed
                    // only when the percent setting is on and the discount is positive.
                    DrawString(string.Format("Скидка: {0:#0.00}%", 100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)));
                }
                if (parameters != null)
                    PrintDiscountInfo(parameters);

                if (KkmWrapperSettings.PrintVatTaxValues)
                    PrintVAT(cheque, chequeWidth);

                bool isDiscountApplied = false;
                do
                {
                    // The cash amount is the larger of Recive and SUM_CASH: with Recive 1000 and
                    // SUM_CASH 850, 1000 is sent. If RegisterCreditPaymentsInKKM is set, credit is
                    // sent as a payment type. Otherwise credit is sent as 0 and added to the
                    // discount, so SUM_DISCOUNT 50 with SUM_CREDIT 200 gives a discount of 250.
                    string creditTextPrint = cheque.RegisterCreditPaymentsInKKM ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                    CloseCheck(cheque.Recive > cheque.SUM_CASH ? cheque.Recive : cheque.SUM_CASH,
                               cheque.SUM_CARD,
                               cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0,
                               cheque.SUM_DISCOUNT + (cheque.RegisterCreditPaymentsInKKM ? 0 : cheque.SUM_CREDIT),
                               ref isDiscountApplied,
                               cheque.SUM_CREDIT > 0 ? string.Format(creditTextPrint, cheque.SUM_CREDIT) : string.Empty);
                    
                    result = ErrorValidate();
                    if (result > 0)
                    {
                        // A positive result does not throw if the check counter has moved past its
                        // starting value. In that case the close is treated as done and the loop
                        // exits.
                        if (chequeCounterStart < GetChequeCounter())
                            break;
                        else 
                            throw new Exception(_driver.ResultCodeDescription);
                    }
                }
                while (result != 0);
            }
            else if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CASH_IN || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CASH_OUT)
            {
                // Cash-in and cash-out send no item lines. They retry and confirm through the
                // counter the same way the close step above does.
                do
                {
                    switch (cheque.CHEQUE_TYPE_ENUM)
                    {
                        case KKM_ChequeType.CASH_IN:
                            CashIncome(cheque.SUMM);
                            break;
                        case KKM_ChequeType.CASH_OUT:
                            CashOutcome(cheque.SUMM);
                            break;
                    }
                    result = ErrorValidate();
                    if (result > 0)
                    {
                        if (chequeCounterStart < GetChequeCounter())
                            break;
                        else 
                            throw new Exception(_driver.ResultCodeDescription);
                    }
                }
                while (result != 0);

            }

            return KKMChequeNumber;
        }

        /// <summary>
        /// Prints a "Кассир:" line followed by a report without cleaning. On a -1 from
        /// ErrorValidate both the line and the report command are sent again.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            int result;
            do
            {
                DrawString(string.Format("Кассир:{0}", OperatorName));
                _driver.PrintReportWithoutCleaning();
                result = ErrorValidate();
                if (result > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            }
            while (result != 0);
        }

        public void PrintCurrentCalcStateReport()
        {
            return;
        }

        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            int result;
            do
            {
                DrawString(string.Format("Кассир:{0}", OperatorName));
                // The snapshot is read before the cleaning report is sent, so the next ZReport
                // read returns register values from before this command. If an earlier snapshot is
                // still pending, this read returns and clears that one first.
                preZReport = ZReport;
                _driver.PrintReportWithCleaning();
                // Waits 2 seconds after the report command before polling status.
                System.Threading.Thread.Sleep(2000);
                result = ErrorValidate();
                if (result > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            }
            while (result != 0);
        }

        public void PrintTaxReport()
        {
            int result;
            do
            {
                DrawString(string.Format("Кассир:{0}", OperatorName));
                _driver.PrintTaxReport();
                result = ErrorValidate();
                if (result > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            }
            while (result != 0);
        }

        /// <summary>
        /// The base class formats the Y-report lines, and they are printed through this class's
        /// PrintNonFiscalDoc.
        /// </summary>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            // отправляем на базовую реализацию в DefaultKKMDriver.
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }

        public DateTime KkmDate
        {
            get
            {
                // Refreshes the status, which fills Date and Time. Only the hour, minute and
                // second of Time are added to the midnight of Date.
                int status = _driver.GetECRStatus();
                if (status != 0)
                    ThrowKKMOffException();

                return _driver.Date.AddHours(_driver.Time.Hour)
                                  .AddMinutes(_driver.Time.Minute)
                                  .AddSeconds(_driver.Time.Second);
            }
            set
            {
                // The date is set, then the time, then the date is confirmed, each time with
                // password 30. A nonzero result at any step throws with the result and mode
                // descriptions, and later steps are not run.
                _driver.Password = 30;
                _driver.Date = value.Date;
                _driver.SetDate();
                if (_driver.ResultCode != 0)
                    throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
                _driver.Password = 30;
                // The time value is rebuilt from whole seconds, so milliseconds are dropped.
                _driver.Time = new DateTime(value.Year, value.Month, value.Day,
                                             value.TimeOfDay.Hours, value.TimeOfDay.Minutes, value.TimeOfDay.Seconds);
                _driver.SetTime();
                if (_driver.ResultCode != 0)
                    throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
                _driver.ConfirmDate();
                if (_driver.ResultCode != 0)
                    throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
            }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        public void OpenDrawer()
        {
            _driver.DrawerNumber = 0;
            _driver.OpenDrawer();
        }

        /// <summary>
        /// Waits 100 ms before and after the status request. Only when the mode is 8, the value
        /// ECRModes.OpenDocument has, does it resume printing and then cancel the open check. In
        /// any other mode nothing is sent.
        /// </summary>
        public void Annulate()
        {
            System.Threading.Thread.Sleep(100);
            _driver.GetECRStatus();
            System.Threading.Thread.Sleep(100);
            if (_driver.ECRMode == 8) // исправление ошибки на ККМ с открытым чеком
            {
                _driver.ContinuePrint();
                _driver.CancelCheck(); // аннулирование продажи
            }
        }

        /// <summary>
        /// Value of operation register 152. Any nonzero result from the read throws.
        /// </summary>
        private long KKMChequeNumber
        {
            get 
            {
                _driver.RegisterNumber = 152; int result;
                result = _driver.GetOperationReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                return _driver.ContentsOfOperationRegister; 
            }
        }

        /// <summary>
        /// Reads cash register 121, subtracts registers 123 and 185, and adds register 187.
        /// </summary>
        public decimal KKMCashSessionSum 
        {
            get
            {
                _driver.RegisterNumber = 121;
                decimal controlSum;
                int result;

                result = _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                controlSum = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 123;
                _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                controlSum -= _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 185;
                _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                controlSum -= _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 187;
                _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                controlSum += _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 242; // Внесения до 24ч
                _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);

                _driver.RegisterNumber = 243; // Внесения после 24ч
                _driver.GetCashReg();
                if (result != 0)
                    throw new Exception(_driver.ResultCodeDescription);

                return controlSum;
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
        /// Value of cash register 241. Any nonzero result from the read throws, unlike
        /// GetCashRegister, which logs and returns 0.
        /// </summary>
        public decimal GetCashSumm()
        {
            _driver.RegisterNumber = 241;
            if (_driver.GetCashReg() != 0)
                throw new Exception(_driver.ResultCodeDescription); 
            return _driver.ContentsOfCashRegister;
        }

        /// <summary>
        /// Refreshes the status so that SerialNumber is current. A failure raises the base class's
        /// KKM-off exception.
        /// </summary>
        public string GetKKMNumber()
        {
            if (_driver.GetECRStatus() != 0)
                ThrowKKMOffException();

            return _driver.SerialNumber;
        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get { return KkmDataValidateSupport.ProceedAndValidateDataInKkm; }
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }

        /// <summary>
        /// Cancels any open check, prints the device header, the given lines and five blank lines,
        /// and then cuts the paper unless KKMSuppressCut is set. The printHeader argument does not
        /// change what happens here.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            _driver.CancelCheck();
            _driver.PrintHeader();
            foreach (string str in lines)
                DrawString(str);

            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");

            if (!AppConfigManager.KKMSuppressCut)
            {
                _driver.CutType = true;
                _driver.CutCheck();
            }
        }

        #region Z-Report
        /// <summary>
        /// Reports the current session number, taken from SessionNumber when RegistrationNumber is
        /// above 0 and otherwise from operation register 159. If the status request fails it logs
        /// the error and returns 0.
        /// </summary>
        private int ZReportNumber
        {
            get
            {
                int number = 0;
                if (_driver.GetECRStatus() == 0)
                {
                    if (_driver.RegistrationNumber > 0) // чек опрашиваем из ФП
                        number = _driver.SessionNumber;
                    else // иначе из операционного регистра
                        number = GetOperationRegister(159);
                }
                else
                    ARMLogger.Error(string.Format("Ошибка при получении статуса ККМ: {0}", _driver.ResultCodeDescription));

                return number;
            }
        }

        /// <summary>
        /// With RegistrationNumber above 0 it requests the FM records sum and reads Summ1.
        /// Otherwise it reads cash register 244. Any failure is logged and leaves 0, so callers
        /// cannot tell a failure from a real zero.
        /// </summary>
        private decimal NotResetSum
        {
            get
            {
                decimal sum = 0;

                if (_driver.GetECRStatus() == 0)
                {
                    if (_driver.RegistrationNumber > 0) // чек опрашиваем из ФР
                    {
                        _driver.TypeOfSumOfEntriesFM = true;
                        if (_driver.GetFMRecordsSum() == 0)
                            sum = _driver.Summ1;
                        else
                            ARMLogger.Error(string.Format("Ошибка при получении необнуляемой суммы: {0}", _driver.ResultCodeDescription));
                    }
                    else // иначе из операционного регистра
                        sum = GetCashRegister(244);
                }
                else
                    ARMLogger.Error(string.Format("Ошибка при получении статуса ККМ: {0}", _driver.ResultCodeDescription));

                return sum;

            }
        }

        /// <summary>
        /// Returns 0 and writes a log entry when the read fails. ZReport and the sum properties
        /// depend on this, so a failed read shows up as 0 rather than as an exception.
        /// </summary>
        private decimal GetCashRegister(int registerNumber)
        {
            decimal regValue = 0;
            _driver.RegisterNumber = registerNumber;
            if (_driver.GetCashReg() == 0)
            {
                regValue = _driver.ContentsOfCashRegister;
            }
            else
                ARMLogger.Error(string.Format("Ошибка при получении денежного регистра {0}: {1}", registerNumber, _driver.ResultCodeDescription));

            return regValue;
        }

        /// <summary>
        /// Operation-register counterpart of GetCashRegister. On failure it logs the error and
        /// returns 0.
        /// </summary>
        private int GetOperationRegister(int registerNumber)
        {
            int regValue = 0;            
            _driver.RegisterNumber = registerNumber;
            if (_driver.GetOperationReg() == 0)
            {
                regValue = _driver.ContentsOfOperationRegister;
            }
            else
                ARMLogger.Error(string.Format("Ошибка при получении операционного регистра {0}: {1}", registerNumber, _driver.ResultCodeDescription));

            return regValue;
        }

        /// <summary>
        /// Reads the EKLZ serial number with password 30. On failure it logs the error and returns
        /// null.
        /// </summary>
        private string EKLZNum
        {
            get
            {
                _driver.Password = 30;
                if (_driver.GetEKLZSerialNumber() == 0)
                {
                    return _driver.EKLZNumber;
                }
                else
                    ARMLogger.Error(string.Format("Ошибка при получении серийного номера ЭКЛЗ (метод GetEKLZSerialNumber): {0}", _driver.ResultCodeDescription + " " + _driver.ECRModeDescription));

                return null;
            }
        }

        /// <summary>
        /// Returns a snapshot-based report once after PrintZReport and live register values
        /// otherwise. In both cases the number and the non-resettable sum are read fresh. Clearing
        /// preZReport makes sure the snapshot is used only once.
        /// </summary>
        public KKMZReport ZReport
        {
            get
            {
                if (preZReport != null)
                {
                    KKMZReport copyOfZReport = new KKMZReport(ZReportNumber, NotResetSum,
                                                         this.preZReport.SalesCount, this.preZReport.ReturnsCount,
                                                         this.preZReport.CashInSum, this.preZReport.CashOutSum,
                                                         this.preZReport.SalesSumCash, this.preZReport.SalesSumCard,
                                                         this.preZReport.ReturnsSumCash, this.preZReport.ReturnsSumCard,
                                                         this.preZReport.CashSum, this.preZReport.SalesSumVAT10,
                                                         this.preZReport.SalesSumVAT18, this.preZReport.ReturnsSumVAT10,
                                                         this.preZReport.ReturnsSumVAT18, this.preZReport.EKLZNum,
                                                         null);
                    preZReport = null;
                    return copyOfZReport;
                }
                else
                    return new KKMZReport(ZReportNumber, NotResetSum,
                                         GetOperationRegister(72), GetOperationRegister(74),
                                         GetCashRegister(242), GetCashRegister(243),
                                         GetCashRegister(193), GetCashRegister(205),
                                         GetCashRegister(195), GetCashRegister(207),
                                         GetCashSumm(),
                                         GetCashRegister(229), GetCashRegister(231),
                                         GetCashRegister(233), GetCashRegister(235),
                                         EKLZNum,
                                         null);
            }
        }

        #endregion //Z-Report
        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus => null;

        /// <summary>
        /// Adds cash registers 193 and 205, the same pair ZReport reads for sales. Failed reads
        /// count as 0.
        /// </summary>
        public decimal SalesSum
        {
            get
            {
                return GetCashRegister(193) + GetCashRegister(205);
            }
        }

        /// <summary>
        /// Adds cash registers 195 and 207, the same pair ZReport reads for returns.
        /// </summary>
        public decimal ReturnsSum
        {
            get
            {
                return GetCashRegister(195) + GetCashRegister(207);
            }
        }

        public void Dispose()
        {
            // пока не вызываем Dispose у драйвера, так как могут закрыться открытые в скрипте чеки
        }

        public void SetKKMOperatorName()
        {
            // не реализовано
        }

        public FiscalDocumentData FiscalDocumentData { get; private set; }

        /// <summary>
        /// Always reports an open session, whatever state the device is in.
        /// </summary>
        public bool SessionOpened
        {
            get { return true; }
        }

       // КМ для МАРКИРОВАННЫХ ТОВАРОВ

        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK kizMark)
        {
            // The explicit interface implementation hands the call straight to the
            // DefaultKKMDriver implementation.
            return base.GetKizMarkProcessStatus(kizMark);
        }
    }

    /// <summary>
    /// Names for the numeric values of _driver.ECRMode. PrintCheque compares against OpenDocument,
    /// PrintingFullReport and PrintLongReportEKLZ, so those values have to match the device's mode
    /// numbers.
    /// </summary>
    internal enum ECRModes
    {
        PrinterIsOK = 0,                      //Принтер готов к работе 
        ReturningData = 1,
        OpenChangingBefore24 = 2,             //Открыта смена, 24 часа не истекли 
        OpenChangingAfter24 = 3,              //Открыта смена, 24 часа прошли 
        ClosedChanging = 4,                   //Закрыта смена 
        InvalidTaxOffierPassword = 5,
        WaitingForDate = 6,                     //Ожидание подтверждения ввода даты 
        WaitingForChangeDecimalPoint = 7,
        OpenDocument = 8,                     //Открыт документ 
        Nulling = 9,
        Testint = 10,
        PrintingFullReport = 11,
        PrintLongReportEKLZ = 12
    }
}
