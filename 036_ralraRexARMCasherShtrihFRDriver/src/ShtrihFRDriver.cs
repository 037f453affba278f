/*
 * Runs a fiscal cash register through a DrvFRLib DrvFRClass object, implementing IKkmDriver on top
 * of DefaultKKMDriver. Initialize creates the driver object that the other members use and
 * measures the line width that the text helpers wrap, pad and cut to. PrintCheque is the main
 * path: it cancels any open document, prints the register name and cashier, registers one sale or
 * return for the whole sum, prints the items as text and closes with the payment split.
 * ErrorValidate runs between steps to read the device state. Reports and non-fiscal documents
 * start by calling Annulate, and each register read either throws or logs and returns zero,
 * depending on the member.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DrvFRLib;
using ralraRex.KKMWrapper;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using System.ComponentModel;
using System.Threading;

namespace ralraRex.ARMCasher.ShtrihFRDriver
{
    /// <summary>
    /// Every device call goes through the static _driver, so Initialize must run before any other
    /// member; otherwise _driver is null and the first call throws.
    /// </summary>
    public class ShtrihFRDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Static, so all instances share one device object, and each Initialize call replaces it
        /// for every instance.
        /// </summary>
        private static DrvFRClass _driver;
        /// <summary>
        /// Printable characters per line, set once by SetChequeWidth and used for wrapping,
        /// truncation, right alignment and separator lines.
        /// </summary>
        private int _chequeWidth;
        /// <summary>
        /// Counters captured by PrintZReport before the device clears them; the ZReport getter uses
        /// them once and then sets the field back to null.
        /// </summary>
        private KKMZReport preZReport;

        /// <summary>
        /// Printed by CloseCheck, wrapped, before discount and payments are sent.
        /// </summary>
        public string EndText { get; set; }

        public void Initialize()
        {
            // The width is measured before the connection check, so a table or font read fails
            // quietly here, and only a failing GetDeviceMetrics throws.
            _driver = new DrvFRClass();
            SetChequeWidth();
            if (_driver.GetDeviceMetrics() != 0)
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmWithDescription(_driver.ResultCodeDescription));
        }

        /// <summary>
        /// Reads a font number from table 8, row 1, field 1 and asks the device for that font's
        /// metrics. The line width is the print width divided by the character width, minus one.
        /// For example, a print width of 432 and a character width of 12 give 36, so the stored
        /// width is 35.
        /// </summary>
        private void SetChequeWidth()
        {
            _driver.TableNumber = 8;
            _driver.RowNumber = 1;
            _driver.FieldNumber = 1;
            _driver.Password = 30;
            _driver.ReadTable();
            int fontType = _driver.ValueOfFieldInteger;
            _driver.FontType = fontType;
            _driver.GetFontMetrics();
            int charWidth = _driver.CharWidth;
            // Stops a division by zero when the device reports no character width.
            charWidth = (charWidth <= 0) ? 1 : charWidth;
            int printWidth = _driver.PrintWidth;
            _chequeWidth = printWidth / charWidth;
            // A non-positive quotient falls back to 35 characters; otherwise one character is
            // taken off the measured width.
            _chequeWidth = (_chequeWidth <= 0) ? 35 : (_chequeWidth - 1);
        }

        /// <summary>
        /// Printed before every sale and return item, at the top of non-fiscal documents with
        /// printHeader set, and in each Z report attempt.
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// Base-class text goes out in normal width without wrapping, so a line longer than the
        /// cheque width is cut to its first _chequeWidth characters.
        /// </summary>
        protected override void DrawString(string str)
        {
            this.DrawString(str, false, false);
        }

        /// <summary>
        /// Splits, wraps or cuts the text into lines, aligns any "%##%" marker and prints each line
        /// in normal or wide type. It always returns true, whatever the device result.
        /// </summary>
        private bool DrawString(string str, bool isWide, bool wrap)
        {
            List<string> lines = new List<string>();
            // The marker is removed only for this length test, so "%##%" does not count toward the
            // line width when deciding whether to wrap.
            if (str.Replace("%##%", "").Length > _chequeWidth)
            {
                if (wrap)
                {
                    // With wrap on, text is split on spaces and newlines, and empty entries are
                    // dropped. Any word longer than the width is cut into width-sized chunks, so
                    // an 80-character word at width 35 becomes pieces of 35, 35 and 10.
                    string[] source = str.Split(new char[]
                    {
                    ' ',
                    '\n'
                    }, StringSplitOptions.RemoveEmptyEntries);
                    List<string> pieces = new List<string>();
                    foreach (string word in source)
                    {
                        if (word.Length > _chequeWidth)
                        {
                            string rest = word;
                            do
                            {
                                pieces.Add(rest.Substring(0, (rest.Length > _chequeWidth) ? _chequeWidth : rest.Length));
                                rest = rest.Substring((rest.Length > _chequeWidth) ? _chequeWidth : rest.Length, rest.Length - ((rest.Length > _chequeWidth) ? _chequeWidth : rest.Length));
                            }
                            while (rest.Length > 0);
                        }
                        else
                        {
                            pieces.Add(word);
                        }
                    }
                    string line = string.Empty;
                    foreach (string piece in pieces)
                    {
                        // Greedy packing: pieces join with single spaces until adding the next one
                        // would pass the width, then the built line is stored and a new line
                        // starts with that piece.
                        if ((line + " " + piece).Length > _chequeWidth)
                        {
                            lines.Add(line);
                            line = piece;
                        }
                        else
                        {
                            line = line + " " + piece;
                        }
                    }
                    // Stores the last line being built, which the loop leaves unstored.
                    lines.Add(line);
                }
                else
                {
                    lines.Add(str.Substring(0, _chequeWidth));
                }
            }
            else
            {
                lines.Add(str);
            }
            for (int i = 0; i < lines.Count; i++)
            {
                // Each line that holds the marker is aligned after wrapping. Exactly two parts put
                // the right part flush against the line end, so "Итого%##%100.00" at width 35
                // becomes "Итого" padded to 29 characters plus "100.00". Any other count of
                // markers just removes them.
                if (lines[i].IndexOf("%##%") != -1)
                {
                    string[] parts = lines[i].Split(new string[]
                    {
                    "%##%"
                    }, StringSplitOptions.None);
                    if (parts != null)
                    {
                        if (parts.Length == 2)
                            lines[i] = parts[0].PadRight(_chequeWidth - parts[1].Length) + parts[1];
                        else
                            lines[i] = lines[i].Replace("%##%", "");
                    }
                }
            }
            foreach (string stringForPrinting in lines)
            {

                _driver.StringForPrinting = stringForPrinting;
                // Every line is sent through StringForPrinting, one device call per line.
                if (!isWide)
                    _driver.PrintString();
                else
                    _driver.PrintWideString();
            }
            return true;
        }

        /// <summary>
        /// Registers one sale line. A quantity of zero prints nothing, not even the header. Names
        /// are cut to 30 characters and the sale always goes to department 1.
        /// </summary>
        private void SaleItem(string goodsName, int quantity, decimal price)
        {
            if (quantity == 0) { return; }
            PrintMultilineText(this.HeaderText);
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
        /// Печать многострочного текста с переносами.
        /// </summary>
        /// <param name="text">Многострочный текст.</param>
        private void PrintMultilineText(string text)
        {
            // Null, empty or whitespace-only text prints nothing.
            if (string.IsNullOrWhiteSpace(text)) return;
            string[] strings = text.Split('\n');
            foreach (string s in strings)
            {
                // Each newline-separated part is wrapped on its own, so explicit line breaks are
                // kept.
                DrawString(s, false, true);
            }
        }

        protected override void PrintQRCode(string qrCode)
        {
        }

        /// <summary>
        /// Wrapped printing for base-class callers goes through the same newline split and word
        /// wrap as the header and footer text.
        /// </summary>
        protected override void PrintStringWrap(string data)
        {
            this.PrintMultilineText(data);
        }

        /// <summary>
        /// Mirrors SaleItem but calls ReturnSale and leaves Department unset, so the device keeps
        /// whatever value was set before.
        /// </summary>
        public void ReturnSaleItem(string goodsName, int quantity, decimal price)
        {
            if (quantity == 0) { return; }
            PrintMultilineText(this.HeaderText);
            _driver.QuantityFormat = 0;
            _driver.Quantity = quantity;
            _driver.Price = price;
            if (goodsName.Length > 30)
                goodsName = goodsName.Substring(0, 30);
            _driver.StringForPrinting = goodsName;
            _driver.ReturnSale();
        }

        /// <summary>
        /// Prints EndText, applies the discount at most once per cheque and closes the document
        /// with the given payment split. Summ1 is cash, Summ2 is credit, Summ4 is card and Summ3 is
        /// always zero.
        /// </summary>
        public void CloseCheck(decimal cashSumm, decimal cardSumm, decimal creditSumm, decimal discount, ref bool isDiscountApplied, string textPrint)
        {
            this.PrintMultilineText(this.EndText);
            // Clears any text left over from the item and footer printing, so the close does not
            // repeat it when textPrint is empty.
            _driver.StringForPrinting = "";

            // The ref flag lets the caller keep a discount that has already been sent from being
            // sent again if CloseCheck is called again for the same cheque.
            if (discount > 0 && !isDiscountApplied)
            {
                _driver.Summ1 = discount; 
                _driver.Discount();
                isDiscountApplied = true;
            }

            // Summ1 was just used for the discount amount, so it must be overwritten with the cash
            // payment before closing.
            _driver.Summ1 = cashSumm;            
            _driver.Summ2 = creditSumm;
            _driver.Summ3 = 0;
            _driver.Summ4 = cardSumm;
            if (!string.IsNullOrEmpty(textPrint))
            {
                _driver.StringForPrinting = textPrint;
            }
                 

            _driver.CloseCheck();
        }

        /// <summary>
        /// Внесение денег в кассу.
        /// </summary>
        /// <param name="summ"></param>
        public void CashIncome(decimal summ)
        {
            // A zero amount sends nothing to the device.
            if (summ == 0) { return; }
            _driver.Summ1 = summ;           
            _driver.CashIncome();
        }

        /// <summary>
        /// Изъятие денег из кассы.
        /// </summary>
        /// <param name="summ"></param>
        public void CashOutcome(decimal summ)
        {
            // A zero amount sends nothing to the device.
            if (summ == 0) { return; }
            _driver.Summ1 = summ;
            _driver.CashOutcome();
        }

        /// <summary>
        /// Проверка ошибок.
        /// </summary>
        /// <returns></returns>
        private int ErrorValidate()
        {
            // Loops until the device leaves the advanced modes. Result codes 0, 107 and 108 go on
            // to the advanced-mode check. Codes -1, 6, 80 and 88 return -1, 115 throws, and any
            // other code shows its description and returns 1. An advanced mode of 0 returns 0, and
            // any other value waits or prompts and then checks again.
            while (true)
            {
                // Получение ошибки.
                int errorCode = _driver.ResultCode;
                string resultStr = _driver.ResultCodeDescription;
                _driver.GetShortECRStatus();
                ECRModes modeCode = (ECRModes)_driver.ECRMode;
                int errorCodeEX = _driver.ECRAdvancedMode;
                // -1 is handled as a lost connection: the method waits 3 seconds, queries the
                // status again and goes on with the fresh result code and modes.
                if (errorCode == -1)
                {
                    Thread.Sleep(3000);
                    _driver.GetShortECRStatus();
                    errorCode = _driver.ResultCode;
                    modeCode = (ECRModes)_driver.ECRMode;
                    errorCodeEX = _driver.ECRAdvancedMode;
                }

                switch (errorCode)
                {
                    case 0:
                    case 107:
                    case 108:
                        {
                            break;
                        }
                    default:
                        {
                            switch (errorCode)
                            {
                                case -1:
                                    // The -1 case is reached only when the retry above still
                                    // reports -1.
                                    System.Windows.Forms.MessageBox.Show(KKMSysMessageUtils.GetMessageNoConnection(), "Ошибка", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    return -1;
                                case 6:
                                    return -1;
                                case 80:
                                    return -1;
                                case 88:
                                    // Code 88 tells the device to continue printing, yet still
                                    // returns -1, so the report loops go round again.
                                    _driver.ContinuePrint();
                                    return -1;
                                case 115:
                                    // Builds the message from the Description attribute of the
                                    // current ECRModes value.
                                    throw new Exception(KKMSysMessageUtils.GetMessageCommandIsNotSupportedInThisModeWithCode(modeCode.GetAttributeDescription()));
                                default:
                                    System.Windows.Forms.MessageBox.Show(resultStr, "Ошибка", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    return 1;
                            }

                        }
                }

                switch (errorCodeEX)
                {
                    case 0:
                        {
                            // Ошибки нет - выходим.
                            return 0;
                        }
                    // Modes 1 and 2 show the no-paper message and loop, so the method blocks until
                    // the device reports a different mode.
                    case 1:
                    case 2:
                        {
                            // Нет бумаги.
                            System.Windows.Forms.MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper(), "Ошибка", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            break;
                        }
                    case 3:
                        {
                            // Mode 3 resumes printing and waits 200 ms before checking again;
                            // modes 4 and 5 only wait.
                            _driver.ContinuePrint();
                            System.Threading.Thread.Sleep(200);
                            break;
                        }
                    case 4:
                        {
                            System.Threading.Thread.Sleep(200);
                            break;
                        }
                    case 5:
                        {
                            System.Threading.Thread.Sleep(200);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Номер чека в кассе.
        /// </summary>
        /// <returns></returns>
        private int GetChequeCounter()
        {
            // Номер чека в кассе.
            _driver.RegisterNumber = 148;
            // Reads operation register 148 and throws on any non-zero result; PrintCheque calls
            // this before printing anything, and the value is not used.
            _driver.GetOperationReg();
            if (_driver.ResultCode != 0) { throw new Exception(_driver.ResultCodeDescription); }

            // Получение номера для программы.
            return _driver.ContentsOfOperationRegister;
        }

        /// <summary>
        /// Печать чека.
        /// </summary>
        /// <param name="cheque"></param>
        /// <returns></returns>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // Reads the device mode first, because an unfinished document from an earlier attempt
            // would stop the new one from opening.
            _driver.GetShortECRStatus();
            ECRModes modeId = (ECRModes)_driver.ECRMode;

            Thread.Sleep(100);
            if (modeId == ECRModes.OpenDocument)
            {
                _driver.CancelCheck();
                Thread.Sleep(100);
            }
            // Reads ECRMode again after the cancel without a new status request, so it holds
            // whatever value the driver object exposes at that point.
            modeId = (ECRModes)_driver.ECRMode;
            // A full fiscal report or a long report in progress makes PrintCheque throw before
            // anything is printed.
            if (modeId == ECRModes.PrintingFullReport || modeId == ECRModes.PrintLongReportEKLZ)
            {
                throw new Exception(KKMSysMessageUtils.GetMessageInvalidMode(_driver.ECRMode.ToString()));
            }
            GetChequeCounter();

            // Печать ККМ.
            MultiLinePrint(kkmName);

            // Печать кассира.
            MultiLinePrint(String.Format("Кассир:{0}", OperatorName));

            // Sale and return cheques go to the device as one line for the whole sum without
            // discount. The individual items are printed only as text, by DrawChequeItems.
            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sale || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return)
            {
                //Не регистрировать оплаты по кредитным картам
                decimal sumSale;
                // With ResetCardPayment on, the card part is taken off the registered sum and off
                // the card payment. For example, SumWithoutDiscount 1000 and SUM_CARD 400 register
                // 600 with a card payment of 0.
                if (AppConfigManager.ResetCardPayment)
                    sumSale = cheque.SUM_CARD;
                else
                    sumSale = 0;
                // Печать чека.
                switch (cheque.CHEQUE_TYPE_ENUM)
                {
                    case KKM_ChequeType.Sale:
                        {
                            // An empty name and a quantity of 1 make the price the full registered
                            // amount.
                            SaleItem(string.Empty, 1, cheque.SumWithoutDiscount - sumSale);
                            break;
                        }
                    case KKM_ChequeType.Return:
                        {
                            ReturnSaleItem(string.Empty, 1, cheque.SumWithoutDiscount - sumSale);
                            break;
                        }
                    case KKM_ChequeType.CashIncome:
                        {
                            CashIncome(cheque.SUMM);
                            break;
                        }
                    case KKM_ChequeType.CashOutcome:
                        {
                            CashOutcome(cheque.SUMM);
                            break;
                        }
                }
                DrawChequeItems(cheque);

                if (KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_DISCOUNT > 0)
                    DrawString(String.Format("Скидка: {0}%", (100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal(2)));

                if (parameters != null)
                {
                    PrintDiscountInfo(parameters);
                }

                // Печатать ставку НДС
                if (KkmWrapperSettings.PrintVatTaxValues)
                    PrintVAT(cheque, _chequeWidth);

                // With card payments left out of the device, these lines still print the full
                // total and the split on paper, under a dashed line as wide as the cheque.
                if (AppConfigManager.ResetCardPayment)
                {
                    DrawString(string.Empty.PadLeft(_chequeWidth, '-'));
                    DrawString(String.Format("Всего: {0}", cheque.SUMM.FormatDecimal(2)));
                    DrawString(String.Format("Всего безнал: {0}", cheque.SUM_CARD.FormatDecimal(2)));
                    DrawString(String.Format("Всего нал: {0}", cheque.SUM_CASH.FormatDecimal(2)));
                }

                bool isDiscountApplied = false;
                // The note printed at close for a credit part depends on whether credit is
                // registered as a payment.
                var sumCreditMessage = cheque.RegisterCreditPaymentsInKKM ? "Из них к возмещению СК: {0}" : "Из них к возмещению по льготе: {0}";
                // A result above zero from ErrorValidate means a device error has already been
                // shown, so the cheque is not closed.
                if (ErrorValidate() > 0)
                    throw new Exception(_driver.ResultCodeDescription);
                // Закрытие чека.            
                CloseCheck(cheque.Recive > cheque.SUM_CASH ? cheque.Recive : cheque.SUM_CASH, cheque.SUM_CARD - sumSale,
                           cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0,
                           cheque.SUM_DISCOUNT + (cheque.RegisterCreditPaymentsInKKM ? 0 : cheque.SUM_CREDIT), ref isDiscountApplied,
                           (cheque.SUM_CREDIT > 0) ? String.Format(sumCreditMessage, cheque.SUM_CREDIT.FormatDecimal(2)) : string.Empty);
            }
            else
                if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CashIncome || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CashOutcome)
                {
                    // Cash income and outcome are recorded directly, without name, cashier item
                    // lines or a close. The ErrorValidate result is not checked here.
                    ErrorValidate();
                    switch (cheque.CHEQUE_TYPE_ENUM)
                    {
                        case KKM_ChequeType.CashIncome:
                            {
                                CashIncome(cheque.SUMM);
                                break;
                            }
                        case KKM_ChequeType.CashOutcome:
                            {
                                CashOutcome(cheque.SUMM);
                                break;
                            }
                    }
                }

            // Ошибка печати чека.
            if (ErrorValidate() > 0)
                throw new Exception(_driver.ResultCodeDescription);
            // The number is read from operation register 152 after the document is complete; the
            // GetKKMChequeNumber delegate is not used.
            return this.KKMChequeNumber;
        }

        private void DrawChequeItems(KKM_CHEQUE cheque)
        {
            ErrorValidate();
            // Passes DrawString as the line printer, so the base class's item text is cut to the
            // cheque width and not wrapped.
            this.PrintChequeItemsSHRTIH(cheque, DrawString);

        }

        // Печать
        private void MultiLinePrint(string message)
        {
            // Cuts the text into chunks the width of the cheque. At width 35, an 80-character
            // message runs i from 0 to 80/36 = 2, printing 35, 35 and then 80 - 70 = 10
            // characters. An empty message prints one empty line.
            for (int i = 0; i <= message.Length / (_chequeWidth + 1); i++)
            {
                int Dl = (i + 1) * _chequeWidth >= message.Length ? message.Length - i * _chequeWidth : _chequeWidth;
                DrawString(message.Substring(i * _chequeWidth, Dl));
            }
        }


        /// <summary>
        /// Печать отчета.
        /// </summary>
        /// <returns></returns>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {

            // Cancels any open document first, since the report cannot run while a cheque is open.
            Annulate();
            int number;
            // A result of -1 from ErrorValidate repeats the cashier line and the report, above
            // zero throws, and 0 ends the loop.
            do
            {
                DrawString(String.Format("Кассир:{0}", OperatorName));
                _driver.PrintReportWithoutCleaning();
                number = this.ErrorValidate();
                if (number > 0)
                    throw new Exception(_driver.ResultCodeDescription);
                
            } while (number != 0);

        }

        public void PrintCurrentCalcStateReport()
        {            
        }

        /// <summary>
        /// Печать отчета.
        /// </summary>
        /// <returns></returns>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {

            Annulate();           
            int number;
            do
            {             
                DrawString(String.Format("Кассир:{0}", OperatorName));
                PrintIfNotEmpty(HeaderText);
                // The counters are captured through the ZReport getter before
                // PrintReportWithCleaning, so the next read of ZReport still has the values from
                // before the clearing.
                this.preZReport = ZReport;
                _driver.PrintReportWithCleaning();
                // Waits 2 seconds for the clearing report to move along before ErrorValidate reads
                // the state.
                Thread.Sleep(2000);
                number = this.ErrorValidate();
                if (number > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            } while (number != 0);
            
        }

        public void PrintTaxReport()
        {

            Annulate();
            int number;
            do
            {
                DrawString(String.Format("Кассир:{0}", OperatorName));
                _driver.PrintTaxReport();
                number = this.ErrorValidate();
                if (number > 0) 
                    throw new Exception(_driver.ResultCodeDescription);
            } while (number != 0);

        }

        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            // The base class formats the data into lines, which print as a non-fiscal document
            // with the header.
            this.PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }

        /// <summary>
        /// Дата ККМ.
        /// </summary>
        public DateTime KkmDate
        {
            // Builds the device date and time from two separate properties: the date part from
            // Date, plus hours, minutes and seconds from Time. Any status error throws through
            // ThrowKKMOffException.
            get
            {
                    // Получение статуса.
                    int resultCode = _driver.GetECRStatus();
                    if (resultCode != 0)
                        this.ThrowKKMOffException();

                    DateTime result = _driver.Date;
                    result = result.AddHours(_driver.Time.Hour);
                    result = result.AddMinutes(_driver.Time.Minute);
                    result = result.AddSeconds(_driver.Time.Second);
                    return result;
                
            }
            set
            {
                    // Setting the date needs SetDate followed by ConfirmDate, and each step throws
                    // with the result and mode descriptions if it fails. The time is set last with
                    // its own SetTime call.
                    _driver.Password = 30;
                    _driver.Date = value.Date;
                    _driver.SetDate();
                    if (_driver.ResultCode != 0) throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
                    _driver.ConfirmDate();
                    if (_driver.ResultCode != 0) throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);

                    _driver.Password = 30;
                    _driver.Time = new DateTime(value.Year, value.Month, value.Day, value.TimeOfDay.Hours, value.TimeOfDay.Minutes, value.TimeOfDay.Seconds);
                    _driver.SetTime();
                    if (_driver.ResultCode != 0) throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
                
            }
        }

        /// <summary>
        /// Печать копии чека.
        /// </summary>
        /// <param name="cheque"></param>
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            this.PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        /// <summary>
        /// Открытие денежного ящика.
        /// </summary>
        public void OpenDrawer()
        {
            // Opens drawer number 0.
            _driver.DrawerNumber = 0;
            _driver.OpenDrawer();
        }

        /// <summary>
        /// Отмена операции.
        /// </summary>
        public void Annulate()
        {
            // The short pauses around the status request come before the mode check. Mode 8 is
            // ECRModes.OpenDocument: pending printing is continued first, then the document is
            // cancelled.
            Thread.Sleep(100);
            _driver.GetECRStatus();
            Thread.Sleep(100);
            if (_driver.ECRMode == 8)
            {                
                // Печатаем, если есть чего печатать.
                _driver.ContinuePrint();
                _driver.CancelCheck();                
            }
        }

        /// <summary>
        /// Кассовый регистр номера чека.
        /// </summary>
        private long KKMChequeNumber
        {
            // Reads operation register 152 and throws on failure; PrintCheque returns this value.
            get
            {
                    // вычисляем номер чека в кассе
                    _driver.RegisterNumber = 152;
                    int number = _driver.GetOperationReg();
                    if (number != 0)
                        throw new Exception(_driver.ResultCodeDescription);

                    return _driver.ContentsOfOperationRegister;
                
            }
        }

        public decimal KKMCashSessionSum
        {
            // Every read throws on a non-zero result. The sum is reg121 - reg185 - (reg123 -
            // reg187), so 1000, 100, 300 and 50 give 1000 - 100 - 250 = 650. Registers 242 and 243
            // are read as well but do not enter the sum.
            get
            {
                    // Получаем выручку.
                    _driver.RegisterNumber = 121;
                    decimal result;
                    int number = _driver.GetCashReg();
                    if (number != 0)
                        throw new Exception(_driver.ResultCodeDescription);
                    result = _driver.ContentsOfCashRegister;

                    _driver.RegisterNumber = 123;
                    number = _driver.GetCashReg();
                    if (number != 0)
                        throw new Exception(_driver.ResultCodeDescription);

                    decimal salesSum = _driver.ContentsOfCashRegister;
                    _driver.RegisterNumber = 185;
                    number = _driver.GetCashReg();
                    if (number != 0)
                        throw new Exception(_driver.ResultCodeDescription);
                    decimal returnSum = _driver.ContentsOfCashRegister;
                    _driver.RegisterNumber = 187;
                    number = _driver.GetCashReg();
                    if (number != 0)
                        throw new Exception(_driver.ResultCodeDescription);
                    decimal returnCreditSum = _driver.ContentsOfCashRegister;
                    _driver.RegisterNumber = 242;
                    number = _driver.GetCashReg();
                    if (number != 0)
                        throw new Exception(_driver.ResultCodeDescription);
                    decimal inSum = _driver.ContentsOfCashRegister;
                    _driver.RegisterNumber = 243;
                    number = _driver.GetCashReg();
                    if (number != 0)
                        throw new Exception(_driver.ResultCodeDescription);
                    decimal outSum = _driver.ContentsOfCashRegister;
                    result =
                        result -
                        returnSum
                        - (salesSum -
                        returnCreditSum);
                    return result;
                
            }
        }

        public string GetKKMState()
        {
            return String.Empty;
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            this.PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        public decimal GetCashSumm()
        {
            // Reads cash register 241 and throws on failure; ZReport uses this for its cash total.
            _driver.RegisterNumber = 241;
            if (_driver.GetCashReg() != 0)
                throw new Exception(_driver.ResultCodeDescription);
            return _driver.ContentsOfCashRegister;
        }

        public string GetKKMNumber()
        {
            // A failed status request throws through ThrowKKMOffException; otherwise the device
            // serial number is returned.
            int result = _driver.GetECRStatus();
            if (result != 0)
                this.ThrowKKMOffException();
            return _driver.SerialNumber;
        }

        #region Члены IKkmDriver

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get { return KkmDataValidateSupport.CharOneNumber; }
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }

        #endregion


        /// <summary>
        /// Cancels any open document and checks the state before printing. Lines are word-wrapped,
        /// then five blank lines follow to feed the paper past the cutter. The cut is skipped when
        /// KKMSuppressCut is set, and PrintHeader and a final state check come last.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            this.Annulate();
            ErrorValidate();

            if (printHeader)
            {
                PrintIfNotEmpty(this.HeaderText);
            }

            foreach (string line in lines)
            {
                DrawString(line, false, true);
            }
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
            _driver.PrintHeader();

            ErrorValidate();
        }

        /// <summary>
        /// Номер смены.
        /// </summary>
        private int ZReportNumber
        {
            // Uses SessionNumber when RegistrationNumber is above zero, and operation register 159
            // otherwise. A failed status request is logged and gives 0 rather than throwing.
            get
            {
                int result = 0;
                int resultCode = _driver.GetECRStatus();
                if (resultCode == 0)
                {
                    if (_driver.RegistrationNumber > 0)
                    {
                        result = _driver.SessionNumber;
                    }
                    else
                    {
                        result = this.GetOperationRegister(159);
                    }
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении статуса ККМ: {0}", _driver.ResultCodeDescription));
                }
                return result;
            }
        }

        private decimal NotResetSum
        {
            // When RegistrationNumber is above zero, the sum comes from GetFMRecordsSum with
            // TypeOfSumOfEntriesFM set to true; otherwise it comes from cash register 244. Any
            // failure is logged and gives 0.
            get
            {
                decimal result = 0;
                int resultCode = _driver.GetECRStatus();
                if (resultCode == 0)
                {
                    if (_driver.RegistrationNumber > 0)
                    {
                        _driver.TypeOfSumOfEntriesFM = true;
                        resultCode = _driver.GetFMRecordsSum();
                        if (resultCode == 0)
                        {
                            result = _driver.Summ1;
                        }
                        else
                        {
                            ARMLogger.Error(String.Format("Ошибка при получении необнуляемой суммы: {0}", _driver.ResultCodeDescription));
                        }
                    }
                    else
                    {
                        result = this.GetCashRegister(244);
                    }
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении статуса ККМ: {0}", _driver.ResultCodeDescription));
                }
                return result;
            }
        }

        /// <summary>
        /// Unlike the throwing register reads, this logs the failure and returns 0, so a report
        /// built from it may hold zeros.
        /// </summary>
        private decimal GetCashRegister(int registerNumber)
        {
            decimal result = 0;
            _driver.RegisterNumber = registerNumber;
            int resultCode = _driver.GetCashReg();
            if (resultCode == 0)
            {
                result = _driver.ContentsOfCashRegister;
            }
            else
            {
                ARMLogger.Error(String.Format("Ошибка при получении денежного регистра {0}: {1}", registerNumber, _driver.ResultCodeDescription));
            }
            return result;
        }

        /// <summary>
        /// Logs a failure and returns 0 instead of throwing, like GetCashRegister.
        /// </summary>
        private int GetOperationRegister(int registerNumber)
        {
            int result = 0;
            _driver.RegisterNumber = registerNumber;
            int resultCode = _driver.GetOperationReg();
            if (resultCode == 0)
            {
                result = _driver.ContentsOfOperationRegister;
            }
            else
            {
                ARMLogger.Error(String.Format("Ошибка при получении операционного регистра {0}: {1}", registerNumber, _driver.ResultCodeDescription));
            }
            return result;
        }

        private string EKLZNum
        {
            get
            {
                // Sets password 30 before asking for the serial number; a failure is logged and
                // gives null.
                _driver.Password = 30;
                int ResultCode = _driver.GetEKLZSerialNumber();
                if (ResultCode == 0)
                {
                    return _driver.EKLZNumber;
                }
                else 
                {
                    
                    ARMLogger.Error(String.Format("Ошибка при получении серийного номера ЭКЛЗ (метод GetEKLZSerialNumber): {0}", _driver.ResultCodeDescription + " " + _driver.ECRModeDescription));             
                }
                return null;
            }
        }

        public KKMZReport ZReport
        {
            // Counters saved by PrintZReport are used once and then cleared. The report number and
            // the non-resettable sum are always read fresh from the device. Without a snapshot,
            // every value is read from the registers, and failed reads come out as 0.
            get
            {                
                    if (preZReport != null)
                    {
                        KKMZReport result = new KKMZReport(
                        ZReportNumber,
                        NotResetSum,
                        this.preZReport.SalesCount,
                        this.preZReport.ReturnsCount,
                        this.preZReport.CashInSum,
                        this.preZReport.CashOutSum,
                        this.preZReport.SalesSumCash,
                        this.preZReport.SalesSumCard,
                        this.preZReport.ReturnsSumCash,
                        this.preZReport.ReturnsSumCard,
                        this.preZReport.CashSum,

                        this.preZReport.SalesSumVAT10,
                        this.preZReport.SalesSumVAT18,
                        this.preZReport.ReturnsSumVAT10,
                        this.preZReport.ReturnsSumVAT18,
                        this.preZReport.EKLZNum,
                        null
                            );

                        // Cleared so that the next read takes current register values and does not
                        // repeat the snapshot.
                        preZReport = null;
                        return result;
                    }
                    return new KKMZReport(
                        ZReportNumber,
                        NotResetSum,
                        this.GetOperationRegister(72),
                        this.GetOperationRegister(74),
                        this.GetCashRegister(242),
                        this.GetCashRegister(243),
                        this.GetCashRegister(193),
                        this.GetCashRegister(205),
                        this.GetCashRegister(195),
                        this.GetCashRegister(207),
                        GetCashSumm(),

                        this.GetCashRegister(229),
                        this.GetCashRegister(231),
                        this.GetCashRegister(233),
                        this.GetCashRegister(235),
                        this.EKLZNum,
                        null
                        );
                
            }
        }

        #region IKkmDriver

        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus
        {
            get { return null; }
        }

        public decimal SalesSum
        {
            get
            {
                // Adds the same two registers that ZReport passes in the SalesSumCash and
                // SalesSumCard positions.
                return GetCashRegister(193) + GetCashRegister(205);
            }
        }

        public decimal ReturnsSum
        {
            get
            {
                // Adds the same two registers that ZReport passes in the ReturnsSumCash and
                // ReturnsSumCard positions.
                return GetCashRegister(195) + GetCashRegister(207);
            }
        }

        #endregion

        /// <summary>
        /// Закрываем ККМ.
        /// </summary>
        public void Dispose()
        {
        }

        public void SetKKMOperatorName() { }

        public FiscalDocumentData FiscalDocumentData {
            get;
            private set;
        }

        public bool SessionOpened => true;
        
        /// <summary>
        /// The explicit interface member hands the call to the base-class implementation.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK kizMark)
        {
            return base.GetKizMarkProcessStatus(kizMark);
        }
    }

    /// <summary>
    /// Values match the numbers returned by ECRMode, so casting the device mode gives these names.
    /// The Description texts are shown to the user through GetAttributeDescription when
    /// ErrorValidate gets code 115.
    /// </summary>
    internal enum ECRModes
    {
        [Description("Принтер в рабочем режиме")]
        PrinterIsOK = 0,
        [Description("Выдача данных")]
        ReturningData = 1,
        [Description("Открытая смена, 24 часа не кончились")]
        OpenChangingBefore24 = 2,
        /// <summary>
        /// Opened day, 24 hours.
        /// </summary>
        [Description("Открытая смена, 24 часа кончились")]
        OpenChangingAfter24 = 3,
        /// <summary>
        /// ClosedShift.
        /// </summary>
        [Description("Закрытая смена")]
        ClosedChanging = 4,
        /// <summary>
        /// Block at the wrong password of a tax officer.
        /// </summary>
        [Description("Блокировка по неправильному паролю налогового инспектора")]
        InvalidTaxOffierPassword = 5,
        /// <summary>
        /// Expecting data entry confirmation.
        /// </summary>
        [Description("Ожидание подтверждения ввода даты")]
        WaitingForDate = 6,
        /// <summary>
        /// Expecting allowed to change position decimal point.
        /// </summary>
        [Description("Разрешение изменения положения десятичной точки")]
        WaitingForChangeDecimalPoint = 7,
        /// <summary>
        /// Open receipt.
        /// </summary>
        [Description("Открытый документ")]
        OpenDocument = 8,
        /// <summary>
        /// Режим разрешения технологического обнуления.
        /// </summary>
        [Description("Режим разрешения технологического обнуления")]
        Nulling = 9,
        /// <summary>
        /// Тестовый прогон
        /// </summary>
        [Description("Тестовый прогон")]
        Testint = 10,
        /// <summary>
        /// Режим печати полного фискального отчета
        /// </summary>
        [Description("Печать полного фискального отчета")]
        PrintingFullReport = 11,
        /// <summary>
        /// PrintCheque refuses to start while the device is in this mode or in PrintingFullReport.
        /// </summary>
        [Description("Печать длинного отчета ЭКЛЗ")]
        PrintLongReportEKLZ = 12,
    }
}
