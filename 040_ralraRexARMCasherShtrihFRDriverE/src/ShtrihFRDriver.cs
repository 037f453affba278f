/*
 * Runs a fiscal cash register through the DrvFRLib COM driver object. That object sits in one
 * static field: each call sets driver properties, invokes a command, then reads the result back
 * from the same object. Initialize must run first, because it creates the driver and fixes
 * _chequeWidth, the number of characters per printed line that all text splitting uses.
 * PrintCheque prints the heading lines, registers each item as a sale or return, and closes the
 * cheque with its payments. ErrorValidate polls device status after operations and decides whether
 * to wait, continue printing, show a message box or throw. Report and sum getters read the
 * device's cash and operation registers by number.
 */
using DrvFRLib;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMCommon.Config;
using ralraRex.KKMWrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.ARMCasher.ShtrihFRDriverEx
{
    public class ShtrihFRDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Printed by CloseCheck just before the payments are sent; null or whitespace prints
        /// nothing.
        /// </summary>
        public string EndText { get; set; }
        
        /// <summary>
        /// A nonzero GetDeviceMetrics result is thrown as a connection failure carrying the
        /// driver's description. SetChequeWidth has already run on the new driver by that point.
        /// </summary>
        public void Initialize()
        {
            _driver = new DrvFRLib.DrvFRClass();

            SetChequeWidth();
            if (_driver.GetDeviceMetrics() != 0)
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmWithDescription(_driver.ResultCodeDescription));
        }

        /// <summary>
        /// Assigned to the driver before table reads, table writes and date/time setting.
        /// </summary>
        private static int PASSWORD = 30;
        /// <summary>
        /// Static and one-way: once an item registration fails with result code 53, it becomes
        /// false for the whole process, and every later item and discount uses Tax1 = 0.
        /// </summary>
        private static bool VAT_SUPPORTED = true;
        /// <summary>
        /// Static, so all instances share it, and each Initialize call replaces it. Properties set
        /// by one method stay on it until another method overwrites them.
        /// </summary>
        private static DrvFRLib.DrvFRClass _driver;
        /// <summary>
        /// Characters per line, set by SetChequeWidth. Every truncation and wrap in this class uses
        /// it.
        /// </summary>
        private int _chequeWidth;
        /// <summary>
        /// Snapshot of ZReport taken just before the clearing report. The ZReport getter consumes
        /// it once.
        /// </summary>
        private KKMZReport preZReport = null;

        /// <summary>
        /// Writes the rate and name of the three VAT rows into table 6. It runs after each Z
        /// report. Any exception is logged and swallowed.
        /// </summary>
        private void SetVATRates()
        {
            try
            {
                ARMLogger.Debug("Запись таблиц ККМ (ставки НДС)");
                // Password and table number are set once here; SetVAT only changes the row and
                // field.
                _driver.Password = PASSWORD;
                _driver.TableNumber = 6;
                SetVAT(KKMVATRate.VAT_0.ToInt(), 0, KKMVATRate.VAT_0.GetAttributeDescription());
                SetVAT(KKMVATRate.VAT_10.ToInt(), 10, KKMVATRate.VAT_10.GetAttributeDescription());
                SetVAT(KKMVATRate.VAT_18.ToInt(), 18, KKMVATRate.VAT_18.GetAttributeDescription());
            }
            catch (Exception e)
            {
                ARMLogger.Error(string.Format("Ошибка при записи настроек налоговых ставок: {0}", e.Message));
                ARMLogger.Error(e.StackTrace);
            }
        }
        /// <summary>
        /// Writes two fields of row vatNumber in the table already chosen. Field 1 gets the rate
        /// times 100 (10 becomes 1000) and field 2 gets the name. A failed write is logged and the
        /// next write still runs.
        /// </summary>
        private void SetVAT(int vatNumber, int vatValue, string vatName)
        {
            ARMLogger.Debug(string.Format("Запись для НДС {0} {1}", vatValue, vatName));

            _driver.RowNumber = vatNumber;
            _driver.FieldNumber = 1;
            _driver.ValueOfFieldInteger = vatValue * 100;
            if (_driver.WriteTable() != 0)
                ARMLogger.Error(string.Format("Ошибка при записи налоговой ставки: {0}, {1}", _driver.ResultCode, _driver.ResultCodeDescription));

            _driver.FieldNumber = 2;
            _driver.ValueOfFieldString = vatName;
            if (_driver.WriteTable() != 0)
                ARMLogger.Error(string.Format("Ошибка при записи наименования налоговой ставки: {0}, {1}", _driver.ResultCode, _driver.ResultCodeDescription));
        }

        /// <summary>
        /// Divides the print width by the character width of the configured font. For example,
        /// PrintWidth 432 with CharWidth 12 gives 36, and 35 is stored. A result of 0 falls back to
        /// 35.
        /// </summary>
        private void SetChequeWidth()
        {
            //Определяем доступную ширину печати
            _driver.TableNumber = 8;
            _driver.RowNumber = 1;
            _driver.FieldNumber = 1;
            _driver.Password = PASSWORD;
            _driver.ReadTable();
            // The value read from table 8, row 1, field 1 is used as the font type for the metrics
            // query.
            int fontType = _driver.ValueOfFieldInteger;

            _driver.FontType = fontType;
            _driver.GetFontMetrics();
            int charWidth = _driver.CharWidth;
            // Keeps the division below from being by zero when the metrics report no width.
            charWidth = charWidth <= 0 ? 1 : charWidth;
            int printWidth = _driver.PrintWidth;
            _chequeWidth = printWidth / charWidth;
            _chequeWidth = _chequeWidth <= 0 ? 35 : _chequeWidth - 1;
        }
        public string HeaderText { get; set; }
        /// <summary>
        /// Prints one line without wrapping. Text longer than _chequeWidth is cut to that width.
        /// </summary>
        protected override void DrawString(string str)
        {
            DrawString(str, false, false);
        }
        /// <summary>
        /// Does nothing, so no QR code is printed by this driver.
        /// </summary>
        protected override void PrintQRCode(string qrCode)
        {
        }
        /// <summary>
        /// Splits text to _chequeWidth and sends each line to the printer. The marker %##% aligns a
        /// line: the text before it stays left and the text after it is pushed to the right edge.
        /// Without wrap, overlong text is cut off. With wrap, text is split on spaces and newlines
        /// and repacked word by word.
        /// </summary>
        private void DrawString(string str, bool isWide, bool wrap)
        {
            //Разбиение текста на строки
            var strings = new List<string>();
            // The marker does not count toward the length, so "Итого%##%100" measures 8
            // characters.
            if (str.Replace("%##%", "").Length > _chequeWidth)
            {
                if(wrap) // печата по словам
                {
                    string[] words = str.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    var newWords = new List<string>();
                    foreach (var w in words)
                    {
                        // Words longer than a line are chopped into width-sized pieces. With width
                        // 35, an 80-character word becomes pieces of 35, 35 and 10.
                        if (w.Length > _chequeWidth)
                        {
                            string loopWord = w;
                            // Пока длинна слова не будет укладываться в строку чека
                            do
                            {
                                // Вырезаем кусок до макс длинны строки, во вторую часть даем возможность работать дальше
                                newWords.Add(loopWord.Substring(0,
                                    loopWord.Length > _chequeWidth ? _chequeWidth : loopWord.Length));
                                loopWord = loopWord.Substring(loopWord.Length > _chequeWidth ? _chequeWidth : loopWord.Length,
                                    loopWord.Length - (loopWord.Length > _chequeWidth ? _chequeWidth : loopWord.Length));
                            } while (loopWord.Length > 0);
                            continue;
                            
                        }
                        // Если слово укладывается
                        newWords.Add(w);
                    }
                    string temp = string.Empty;
                    foreach (var nw in newWords)
                    {
                        // Greedy packing: a word joins the current line if the line plus a space
                        // plus the word still fits. Otherwise the current line is emitted and the
                        // word starts a new one.
                        if ((temp + " " + nw).Length > _chequeWidth)
                        {
                            strings.Add(temp);
                            temp = nw;
                        }
                        else
                        {
                            temp = temp + " " + nw;
                        }
                    }
                    strings.Add(temp);
                }
                else
                {
                    // Only the first _chequeWidth characters of the raw string are kept; the rest
                    // is dropped.
                    strings.Add(str.Substring(0, _chequeWidth));
                }
            }
            else
            {
                strings.Add(str);
            }
            for (int i = 0; i < strings.Count; i++)
            {
                if (strings[i].IndexOf("%##%") != -1)
                {
                    string[] b = strings[i].Split(new[] { "%##%" }, StringSplitOptions.None);
                    if (b != null)
                    {
                        // With width 35, "Итого%##%100" becomes "Итого" padded to 32 characters
                        // followed by "100", which gives exactly 35. Lines with two or more
                        // markers just have the markers removed.
                        if (b.Length == 2)
                        {
                            strings[i] = b[0].PadRight(_chequeWidth - b[1].Length) + b[1];
                        }
                        else
                            strings[i] = strings[i].Replace("%##%", "");
                    }
                }
            }
            //Печать текста
            foreach (var line in strings)
            {
                _driver.StringForPrinting = line;
                if (!isWide)
                    _driver.PrintString();
                else
                    _driver.PrintWideString();
            }
        }

        /// <summary>
        /// Zero quantity registers nothing. The name is cut to the line width and the item goes to
        /// department 1. If the device returns code 53, VAT is switched off for good and the
        /// operation is retried once without tax. The error is logged whenever the first attempt
        /// failed, and an exception is thrown only if the retry also fails.
        /// </summary>
        private void RegisterChequeItem(string goodsName, decimal quantity, decimal price, decimal discount, int vatNumber, bool isReturn)
        {
            if (quantity == 0)
                return;

            _driver.QuantityFormat = 0;
            _driver.Quantity = Convert.ToDouble(quantity);
            _driver.Price = price;
            if (goodsName.Length > _chequeWidth)
                goodsName = goodsName.Substring(0, _chequeWidth);
            _driver.StringForPrinting = goodsName;
            _driver.Department = 1;            
            if(VAT_SUPPORTED)
                _driver.Tax1 = vatNumber;
            int j = isReturn ? _driver.ReturnSale() : _driver.Sale();
            if (j != 0)
            {
                if (_driver.ResultCode == 53)
                {
                    VAT_SUPPORTED = false;
                    _driver.Tax1 = 0;
                    if (isReturn)
                        j = _driver.ReturnSale();
                    else
                        j = _driver.Sale();
                }
                ARMLogger.Error(string.Format("Ошибка при регистрации позиции чека: {0}, {1}", _driver.ResultCode, _driver.ResultCodeDescription));
                if (j != 0)
                    throw new Exception(_driver.ResultCodeDescription);
            }
            // Only a positive discount is applied. It is sent as a separate Discount operation on
            // the item just registered, with the same tax choice.
            if (discount > 0)
            {
                _driver.StringForPrinting = string.Empty;
                _driver.Tax1 = VAT_SUPPORTED ? vatNumber : 0;
                _driver.Summ1 = discount;
                _driver.Discount();
            }
        }
        /// <summary>
        /// Each '\n'-separated piece is word-wrapped separately, so explicit line breaks are kept.
        /// </summary>
        private void PrintMultilineText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return;

            var arrStrings = text.Split('\n');
            foreach (string str in arrStrings)
            {
                DrawString(str, false, true);
            }
        }

        /// <summary>
        /// Routes the base class's wrapped printing into this driver's word wrapping.
        /// </summary>
        protected override void PrintStringWrap(string data)
        {
            PrintMultilineText(data);
        }
        
        /// <summary>
        /// Cash goes in Summ1, card in Summ4, and credit in Summ2 only when credit is registered in
        /// the device. Otherwise the credit sum is first taken off the whole cheque as a discount
        /// with all four tax fields cleared, so the total shrinks instead of being paid.
        /// </summary>
        public void CloseCheck(KKM_CHEQUE cheque)
        {
            PrintMultilineText(EndText);
            // The larger of the tendered amount and the cash sum is sent. For example, SUM_CASH
            // 100 with Recive 150 sends 150.
            decimal recive = cheque.Recive > cheque.SUM_CASH ? cheque.Recive : cheque.SUM_CASH;
            if (!cheque.RegisterCreditPaymentsInKKM && cheque.SUM_CREDIT > 0)
            {
                _driver.StringForPrinting = string.Empty;
                _driver.Tax1 = 0;
                _driver.Tax2 = 0;
                _driver.Tax3 = 0;
                _driver.Tax4 = 0;
                _driver.Summ1 = cheque.SUM_CREDIT;
                _driver.Discount();
            }
            // This text goes out with the CloseCheck command and names the credit sum.
            if (cheque.SUM_CREDIT > 0)
                _driver.StringForPrinting = string.Format(cheque.RegisterCreditPaymentsInKKM ? "Возмещение СК: {0}" : "Возмещение по льготе: {0}", cheque.SUM_CREDIT.FormatDecimal());
            else
                _driver.StringForPrinting = string.Empty;
            _driver.Summ1 = recive;
            _driver.Summ2 = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0;
            _driver.Summ3 = 0;
            _driver.Summ4 = cheque.SUM_CARD;
            _driver.CloseCheck();
        }

        /// <summary>
        /// A zero amount is skipped without touching the device.
        /// </summary>
        public void CashIncome(decimal summ)
        {
            if (summ == 0)
                return;
            _driver.Summ1 = summ;
            _driver.CashIncome();
        }

        /// <summary>
        /// A zero amount is skipped without touching the device.
        /// </summary>
        public void CashOutcome(decimal summ)
        {
            if (summ == 0)
                return;
            _driver.Summ1 = summ;
            _driver.CashOutcome();
        }

        /// <summary>
        /// Loops until the device settles. It returns 0 when the last result is 0, 107 or 108 and
        /// the advanced mode is 0. It returns -1 for result codes 6, -1, 80 and 88, calling
        /// ContinuePrint for 88. Code 115 throws with the mode's description. Any other code shows
        /// the driver's text and returns 1. Callers treat only a positive return as failure.
        /// </summary>
        private int ErrorValidate()
        {
            while (true)
            {
                // The result code is taken before GetShortECRStatus, so it belongs to the previous
                // command, not to the status query.
                int resultCode = _driver.ResultCode;
                string desc = _driver.ResultCodeDescription;
                _driver.GetShortECRStatus();
                ECRModes mode = (ECRModes)_driver.ECRMode;
                int advMode = _driver.ECRAdvancedMode;
                // After no connection (-1), it waits 3 s and takes the result of a fresh status
                // query instead.
                if (resultCode == -1)
                {
                    Thread.Sleep(3000);
                    _driver.GetShortECRStatus();
                    resultCode = _driver.ResultCode;
                    mode = (ECRModes)_driver.ECRMode;
                    advMode = _driver.ECRAdvancedMode;
                }
                switch (resultCode)
                {
                    case 0:
                    case 107:
                    case 108:
                        break;
                    default:
                        switch (resultCode)
                        {
                            case 6:
                                return -1;
                            case -1:
                                MessageBox.Show(KKMSysMessageUtils.GetMessageNoConnection(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return -1;
                            case 80:
                                return -1;
                            case 88:
                                _driver.ContinuePrint();
                                return -1;
                            case 115:
                                throw new Exception(KKMSysMessageUtils.GetMessageCommandIsNotSupportedInThisModeWithCode(mode.GetAttributeDescription()));
                            default:
                                MessageBox.Show(desc, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return 1;
                        }
                }
                // Reached only for result codes 0, 107 and 108. Advanced modes 1 to 5 repeat the
                // loop after a message, a ContinuePrint or a 200 ms pause.
                switch (advMode)
                {
                    case 0:
                        return 0;
                    case 1:
                    case 2:
                        MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                    case 3:
                        _driver.ContinuePrint();
                        System.Threading.Thread.Sleep(200);
                        break;
                    case 4:
                        System.Threading.Thread.Sleep(200);
                        break;
                    case 5:
                        System.Threading.Thread.Sleep(200);
                        break;
                }
            }

        }

        /// <summary>
        /// Reads operation register 148 and throws on failure. PrintCheque calls it first, so a
        /// failed register read stops the cheque before anything is printed.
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
        /// An open document is cancelled first, and a full fiscal report or long EKLZ report in
        /// progress aborts the call. The register name and cashier are printed for every cheque
        /// type, but only sales and returns get items and a close. The result is operation register
        /// 152, read after the final check.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            _driver.GetShortECRStatus();
            ECRModes mode = (ECRModes)_driver.ECRMode;
            Thread.Sleep(100);
            if (mode == ECRModes.OpenDocument)
            {
                _driver.CancelCheck();
                Thread.Sleep(100);
            }
            mode = (ECRModes)_driver.ECRMode;
            if (mode == ECRModes.PrintingFullReport || mode == ECRModes.PrintLongReportEKLZ)
                throw new Exception(KKMSysMessageUtils.GetMessageInvalidMode(_driver.ECRMode.ToString()));

            GetChequeCounter();

            MultiLinePrint(kkmName);
            MultiLinePrint(string.Format("Кассир:{0}", OperatorName));
            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.SALE || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.RETURN)
            {
                PrintMultilineText(HeaderText);
                DrawChequeItems(cheque);

                // The percentage is taken from the pre-discount total. SUMM 90 with SUM_DISCOUNT
                // 10 gives 100*10/100 = 10%.
                if(KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_DISCOUNT > 0)
                    DrawString(string.Format("Скидка: {0}%", (100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal()));
                if (parameters != null)
                    PrintDiscountInfo(parameters);
                //Расчет НДС
                if (KkmWrapperSettings.PrintVatTaxValues) PrintVAT(cheque, _chequeWidth);
                ErrorValidate();
                CloseCheck(cheque);
            }
            else if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.IN || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.OUT)
            {
                ErrorValidate();

                switch (cheque.CHEQUE_TYPE_ENUM)
                {
                    case KKM_ChequeType.IN:
                        CashIncome(cheque.SUMM);
                        break;
                    case KKM_ChequeType.OUT:
                        CashOutcome(cheque.SUMM);
                        break;
                }
            }
            // Only a message-box error (positive return) fails the call; -1 results pass.
            if (ErrorValidate() > 0)
                throw new Exception(_driver.ResultCodeDescription);
            return KKMChequeNumber;
        }

        /// <summary>
        /// Each item line is built as "n.unit name". Series and best-before follow, with
        /// underscores when empty, when SCALING_RATIO_FACTOR is set, then the discount text. The
        /// whole line becomes the registered item name, so RegisterChequeItem cuts it to the line
        /// width. For example, SUMM 45 with SUMM_DISCOUNT 5 shows 10%.
        /// </summary>
        private void DrawChequeItems(KKM_CHEQUE cheque)
        {
            ErrorValidate();
            int i = 1;
            foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(string.Format("{0}.{1} {2}", i++, item.UNIT_NAME, item.GOODS_NAME));
                if (item.SCALING_RATIO_FACTOR)
                {
                    sb.Append(string.Format(" Серия:{0} СГ:{1}", string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES, string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
                }
                if (item.SUMM_DISCOUNT != 0)
                {
                    if (KkmWrapperSettings.PrintDiscountPercent)
                        sb.Append(string.Format("(Скидка:{0}%={1})", (100 * item.SUMM_DISCOUNT / (item.SUMM + item.SUMM_DISCOUNT)).FormatDecimal(), item.SUMM_DISCOUNT.FormatDecimal()));
                    else if (KkmWrapperSettings.PrintDiscountSumm)
                        sb.Append(string.Format("(Скидка:{0})", item.SUMM_DISCOUNT.FormatDecimal()));
                }
                RegisterChequeItem(sb.ToString(), item.QUANTITY, item.LOT_PRICE_VAT, item.SUMM_DISCOUNT,
                                   GetVatNumber(item.VAT_SAL),
                                   cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.RETURN);
            }
        }

        /// <summary>
        /// Maps a VAT percentage to its table row: 0 and 10 get their own rows, and every other
        /// value, 18 included, uses the VAT_18 row.
        /// </summary>
        private static int GetVatNumber(int vat)
        {
            KKMVATRate vatRate = KKMVATRate.VAT_18;
            switch (vat)
            {
                case 0:
                    vatRate = KKMVATRate.VAT_0; break;
                case 10:
                    vatRate = KKMVATRate.VAT_10; break;
            }
            return vatRate.ToInt();
        }

        /// <summary>
        /// Hard-splits text into width-sized pieces with no word breaks. With width 35, 80
        /// characters gives (79)/35 = 2, so three pieces of 35, 35 and 10. An empty string still
        /// prints one empty line, because (-1)/35 truncates to 0. A null message throws on Length.
        /// </summary>
        private void MultiLinePrint(string message)
        {
            int ostatok;
            for (int i = 0; i <= (message.Length - 1) / _chequeWidth; i++)
            {
                ostatok = ((i + 1) * _chequeWidth >= message.Length) ? message.Length - i * _chequeWidth : _chequeWidth;
                DrawString(message.Substring(i * _chequeWidth, ostatok));
            }
        }

        /// <summary>
        /// Any open document is cancelled first. The cashier line and report repeat while
        /// ErrorValidate returns -1, and a positive return throws.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            Annulate();
            int result = 0;
            do{
                DrawString(string.Format("Кассир:{0}", OperatorName));
                _driver.PrintReportWithoutCleaning();
                result = ErrorValidate();
                if (result > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            } while (result != 0);
        }

        public void PrintCurrentCalcStateReport()
        {
        }

        /// <summary>
        /// Same retry loop as the X report. The device is given 2 s before its status is checked.
        /// If the loop repeats, the ZReport getter consumes the earlier snapshot, so the new
        /// snapshot keeps its counts with a fresh number and sum. VAT rows are rewritten once the
        /// clearing report succeeds.
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            Annulate();
            int result = 0;
            do
            {
                DrawString(string.Format("Кассир:{0}", OperatorName));
                PrintMultilineText(HeaderText);

                //ZReport снимается только после сброса ККМ
                preZReport = ZReport;

                _driver.PrintReportWithCleaning();
                Thread.Sleep(2000);
                result = ErrorValidate();
                if (result > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            } while (result != 0);
            SetVATRates();
        }

        /// <summary>
        /// Same cancel-then-retry pattern as the X report, using the device's tax report command.
        /// </summary>
        public void PrintTaxReport()
        {
            Annulate();
            int result = 0;
            do
            {
                DrawString(string.Format("Кассир:{0}", OperatorName));
                _driver.PrintTaxReport();
                result = ErrorValidate();
                if (result > 0)
                    throw new Exception(_driver.ResultCodeDescription);
            } while (result != 0);
        }

        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }

        /// <summary>
        /// Combines the driver's Date with the hour, minute and second of its Time after a full
        /// status query.
        /// </summary>
        public DateTime KkmDate
        {
            get
            {
                var res = _driver.GetECRStatus();
                if (res != 0)
                    this.ThrowKKMOffException();

                var date = _driver.Date;
                date = date.AddHours(_driver.Time.Hour);
                date = date.AddMinutes(_driver.Time.Minute);
                date = date.AddSeconds(_driver.Time.Second);
                return date;
            }
            set
            {
                // Date is set and confirmed before the time. Each step throws with the result and
                // mode descriptions when its result code is nonzero.
                _driver.Password = PASSWORD;
                _driver.Date = value.Date;
                _driver.SetDate();

                if (_driver.ResultCode != 0)
                    throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);
                _driver.ConfirmDate();
                if (_driver.ResultCode != 0)
                    throw new Exception(_driver.ResultCodeDescription + " " + _driver.ECRModeDescription);

                _driver.Password = PASSWORD;
                // Built from whole fields, so milliseconds are dropped.
                _driver.Time = new DateTime(value.Year, value.Month, value.Day, value.TimeOfDay.Hours, value.TimeOfDay.Minutes, value.TimeOfDay.Seconds);
                _driver.SetTime();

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
        /// Mode 8 is ECRModes.OpenDocument. Printing is continued before cancelling so that the
        /// cancel is accepted.
        /// </summary>
        public void Annulate()
        {
            Thread.Sleep(100);
            _driver.GetECRStatus();
            Thread.Sleep(100);
            if (_driver.ECRMode == 8)
            {
                _driver.ContinuePrint();
                _driver.CancelCheck(); //закрываем открытый документ
            }
        }

        /// <summary>
        /// Operation register 152; a read failure throws.
        /// </summary>
        private long KKMChequeNumber
        {
            get
            {
                _driver.RegisterNumber = 152;
                int res;
                res = _driver.GetOperationReg();
                if (res != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                return _driver.ContentsOfOperationRegister;
            }
        }

        /// <summary>
        /// Each read throws on failure. The result is (121 − 185) − (123 − 187): for example, 1000,
        /// 200, 50 and 10 give 800 − 40 = 760.
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                _driver.RegisterNumber = 121;
                int res = _driver.GetCashReg();
                if (res != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                decimal sumCheque = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 123;
                res = _driver.GetCashReg();
                if (res != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                decimal sumBack = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 185;
                res = _driver.GetCashReg();
                if (res != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                decimal sumChequeInc = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 187;
                res = _driver.GetCashReg();
                if (res != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                decimal sumBackInc = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 242;
                res = _driver.GetCashReg();
                if (res != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                decimal sumInc = _driver.ContentsOfCashRegister;

                _driver.RegisterNumber = 243;
                res = _driver.GetCashReg();
                if (res != 0)
                    throw new Exception(_driver.ResultCodeDescription);
                decimal sumOut = _driver.ContentsOfCashRegister;

                return sumCheque - sumChequeInc - (sumBack - sumBackInc);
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
        /// Cash register 241, read directly; a failure throws, unlike GetCashRegister, which
        /// returns 0.
        /// </summary>
        public decimal GetCashSumm()
        {
            _driver.RegisterNumber = 241;
            var res = _driver.GetCashReg();
            if (res != 0)
                throw new Exception(_driver.ResultCodeDescription);
            return _driver.ContentsOfCashRegister;
        }

        /// <summary>
        /// The serial number comes from the same full status query, read only when that query
        /// returns 0.
        /// </summary>
        public string GetKKMNumber()
        {
            var res = _driver.GetECRStatus();
            if (res != 0)
                this.ThrowKKMOffException();
            return _driver.SerialNumber;
        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get { return KkmDataValidateSupport.FNandFP; }
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }

        /// <summary>
        /// Any open document is cancelled and the status checked before printing. Lines are
        /// word-wrapped, and five blank lines follow before the cut, which
        /// AppConfigManager.KKMSuppressCut can skip. PrintHeader and a last status check end the
        /// document; neither check's result stops printing.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            Annulate();
            ErrorValidate();
            if (printHeader)
                PrintMultilineText(HeaderText);
            foreach (string line in lines)
                DrawString(line, false, true);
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

        private int ZReportNumber
        {
            get
            {
                int ret = 0;
                // If the status query fails, 0 is returned and the error is only logged.
                if (_driver.GetECRStatus() == 0)
                {
                    //Запрашиваем состояния ККМ
                    //Если ККМ фискализирована, то возвращаем сменный номер (EKLZ_N).
                    //Если ККМ не фискализирована, то возвращаем порядковый номер сеанса связи с фискальным модулем (операционный регистр 159)

                    if (_driver.RegistrationNumber > 0)
                    {
                        //Возвращаем номер смены
                        ret = _driver.SessionNumber;
                    }
                    else
                    {
                        ret = GetOperationRegister(159);
                    }
                }
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении статуса ККМ: {0}", _driver.ResultCodeDescription));
                }
                return ret;
            }
        }
        private decimal NotResetSum
        {
            get
            {
                // If the status query or the memory-sum read fails, 0 is returned and the error is
                // logged.
                decimal ret = 0;
                if (_driver.GetECRStatus() == 0)
                //Запрашиваем состояния ККМ
                //Если ККМ фискализирована, то запрашиваем значение накопителя фискальной памяти.
                //                Если ККМ не фискализирована, то запрашиваем денежный регистр, хранящий значение, сохраняющейся при снятии отчета с гашением 
                {
                    if (_driver.RegistrationNumber > 0)
                    {
                        _driver.TypeOfSumOfEntriesFM = true; // накопитель фискальной памяти
                        if (_driver.GetFMRecordsSum() == 0)
                        {
                            ret = _driver.Summ1;
                        }
                        else
                        {
                            ARMLogger.Error(string.Format("Ошибка при получении необнуляемой суммы: {0}", _driver.ResultCodeDescription));
                        }
                    }
                    else
                    {
                        ret = GetCashRegister(244); // Накопитель сумм с начала смены
                    }
                }
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении статуса ККМ: {0}", _driver.ResultCodeDescription));
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns 0 on failure after logging, so a failed read looks the same as an empty
        /// register.
        /// </summary>
        private decimal GetCashRegister(int registerNumber)
        {
            decimal ret = 0;
            _driver.RegisterNumber = registerNumber;
            if (_driver.GetCashReg() == 0)
            {
                ret = _driver.ContentsOfCashRegister;
            }
            else
            {
                ARMLogger.Error(string.Format("Ошибка при получении денежного регистра {0}: {1}", registerNumber, _driver.ResultCodeDescription));
            }
            return ret;
        }

        /// <summary>
        /// Returns 0 on failure after logging, as GetCashRegister does.
        /// </summary>
        private int GetOperationRegister(int registerNumber)
        {
            int ret = 0;
            _driver.RegisterNumber = registerNumber;
            if (_driver.GetOperationReg() == 0)
            {
                ret = _driver.ContentsOfOperationRegister;
            }
            else
            {
                ARMLogger.Error(string.Format("Ошибка при получении операционного регистра {0}: {1}", registerNumber, _driver.ResultCodeDescription));
            }
            return ret;
        }

        /// <summary>
        /// Returns null when the serial-number query fails; the error is logged.
        /// </summary>
        private string EKLZNum
        {
            get
            {
                _driver.Password = 30; //Системный пароль
                if (_driver.GetEKLZSerialNumber() == 0)
                    return _driver.EKLZNumber;
                ARMLogger.Error(string.Format("Ошибка при получении серийного номера ЭКЛЗ (метод GetEKLZSerialNumber): {0}", _driver.ResultCodeDescription + " " + _driver.ECRModeDescription));
                return null;
            }
        }

        /// <summary>
        /// When PrintZReport has left a snapshot, the shift number and non-reset sum are read
        /// fresh, while all counts and sums come from the snapshot. The EKLZ number also comes from
        /// the snapshot. Otherwise every value is read from the device registers.
        /// </summary>
        public KKMZReport ZReport
        {
            get
            {
                if (preZReport != null)
                {
                    KKMZReport report = new KKMZReport(ZReportNumber,
                        NotResetSum, preZReport.SalesCount, preZReport.ReturnsCount, preZReport.CashInSum, preZReport.CashOutSum, preZReport.SalesSumCash, preZReport.SalesSumCard, preZReport.ReturnsSumCash, preZReport.ReturnsSumCard, preZReport.CashSum, preZReport.SalesSumVAT10, preZReport.SalesSumVAT18, preZReport.ReturnsSumVAT10, preZReport.ReturnsSumVAT18, preZReport.EKLZNum, null);
                    // Cleared so that only the first read after a Z report uses the snapshot.
                    preZReport = null;
                    return report;
                }
                return new KKMZReport(ZReportNumber,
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
                    EKLZNum,
                    null
                    );
            }
        }

        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The same two registers feed ZReport's cash and card sales sums.
        /// </summary>
        public decimal SalesSum
        {
            get
            {
                return GetCashRegister(193) + GetCashRegister(205);
            }
        }

        /// <summary>
        /// The same two registers feed ZReport's cash and card return sums.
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
        }

        public void SetKKMOperatorName()
        {
        }

        public FiscalDocumentData FiscalDocumentData { get; private set; }

        /// <summary>
        /// Forwards the explicit interface call to the base implementation.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK a)
        {
            return base.GetKizMarkProcessStatus(a);
        }

        /// <summary>
        /// Always true, whatever the device's actual shift state.
        /// </summary>
        public bool SessionOpened
        {
            get { return true; }
        }
    }
}
