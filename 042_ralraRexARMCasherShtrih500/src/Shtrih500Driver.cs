/*
 * Prints non-fiscal receipts and shift reports on a cash register through a driver object held in
 * a static field, so every instance shares it. Initialize must run first, because it creates that
 * driver and checks that the device answers. Every printed line goes through the DrawString
 * overloads. These fit text to a 30-character width, turn "%##%" markers into right-aligned
 * columns, print the lines one by one and check the device after each. PrintCheque, the X/Z
 * reports and the base-class non-fiscal documents build their lines, then finish with an optional
 * header and blank feed lines. Many of the interface members return fixed values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.Shtrih500
{
    internal enum ECRModes
    {
        PrinterIsOK, ReturningData, OpenChangingBefore24, OpenChangingAfter24, ClosedChanging, InvalidTaxOffierPassword, WaitingForDate, WaitingForChangeDecimalPoint, OpenDocument,
        Nulling, Testint, PrintingFullReport, PrintLongReportEKLZ
    }

    public class Shtrih500Driver : DefaultKKMDriver, IKkmDriver, IDisposable
    {

        /// <summary>
        /// Character width of one normal-font line, used both to wrap or cut text and to
        /// right-align columns; for example the 34-dash separators are cut to their first 30
        /// characters.
        /// </summary>
        private const int chequeWidth = 30;
        /// <summary>
        /// Shared by all instances and null until Initialize runs, so every printing method depends
        /// on Initialize having been called first.
        /// </summary>
        private static DrvFRLib.DrvFRClass _driver=null;
        /// <summary>
        /// Static, so a header set through HeaderText on one instance is printed by every instance.
        /// </summary>
        private static string headerText;

        public string EndText { get; set; }

        public override bool NonFiscalMode
        {
            get { return true; }
        }

        public void Initialize()
        {
            _driver = new DrvFRLib.DrvFRClass();

            // A non-zero result from the metrics request means the device did not answer, and the
            // exception message is built from the driver's result description.
            if ((int) _driver.GetDeviceMetrics() != 0)
            {
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmWithDescription(_driver.ResultCodeDescription));
            }
        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get { return KkmDataValidateSupport.HoneyWell; }
        }

        /// <summary>
        /// These overloads only format the arguments and pass them on; isWide defaults to false,
        /// and the core overload does the fitting and printing.
        /// </summary>
        private void DrawString(string format, bool wrap, params object[] param)
        {
            DrawString(format, false, wrap, param);
        }

        private void DrawString(string format, bool isWide, bool wrap, params object[] param)
        {
            DrawString(string.Format(format, param), isWide, wrap);
        }

        protected override void DrawString(string str)
        {
            DrawString(str, false, false);
        }

        /// <summary>
        /// Text is first split into lines of at most 30 characters, then "%##%" markers are
        /// expanded, and finally each line is sent to the device.
        /// </summary>
        private void DrawString(string str, bool isWide, bool wrap)
        {
            var lines = new List<string>();
            // Lines of up to 30 characters, not counting "%##%" markers, print as given. Longer
            // lines are either word-wrapped or cut to the first 30 characters.
            if (str.Replace("%##%", "").Length > chequeWidth)
            {
                if (wrap)
                {
                    // Splitting drops empty entries, so runs of spaces collapse to single spaces
                    // in wrapped output.
                    var splits = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    var fixedSplits = new List<string>();
                    foreach (string replit in splits)
                    {
                        if (replit.Length > chequeWidth)
                        {
                            var tmpstr = replit;
                            // A word longer than the width is cut into 30-character pieces, for
                            // example a 65-character word becomes pieces of 30, 30 and 5.
                            do
                            {
                                fixedSplits.Add(tmpstr.Substring(0, tmpstr.Length > chequeWidth ? chequeWidth : tmpstr.Length));
                                tmpstr = tmpstr.Substring(tmpstr.Length > chequeWidth ? chequeWidth : tmpstr.Length, tmpstr.Length - (tmpstr.Length > chequeWidth ? chequeWidth : tmpstr.Length));
                            } while (tmpstr.Length > 0);
                        }
                        else
                        {
                            fixedSplits.Add(replit);
                        }
                    }

                    var tmpstring = string.Empty;
                    foreach (string split in fixedSplits)
                    {
                        // Words are packed greedily, each joined with a space; tmpstring starts
                        // empty, so the first line built this way begins with a space.
                        if ((tmpstring + " " + split).Length > chequeWidth)
                        {
                            lines.Add(tmpstring);
                            tmpstring = split;
                        }
                        else
                        {
                            tmpstring = tmpstring + " " + split;
                        }
                    }
                    lines.Add(tmpstring);
                }
                else
                    lines.Add(str.Substring(0, chequeWidth));
            }
            else
            {
                lines.Add(str);
            }

            for (int i = 0; i < lines.Count; i++)
            {
                // With exactly one marker, the left part is padded so the right part ends at
                // column 30. For example "Сдача:%##%12.50" becomes "Сдача:" padded to 25
                // characters, followed by "12.50". With two or more markers, they are just
                // removed.
                if (lines[i].IndexOf("%##%") != -1)
                {
                    var splits = lines[i].Split(new[] { "%##%" }, StringSplitOptions.None);
                    if (splits != null)
                    {
                        if (splits.Length == 2)
                        {
                            lines[i] = splits[0].PadRight(chequeWidth - splits[1].Length) + splits[1];
                        }
                        else
                        {
                            lines[i] = lines[i].Replace("%##%", "");
                        }
                    }
                }
            }

            foreach (var line in lines)
            {
                _driver.StringForPrinting = line;
                // res starts at -1, so the check below always passes and the line is printed.
                var res = -1;

                if (res != 0)
                {
                    if (!isWide)
                        res = _driver.PrintString();
                    else
                        res = _driver.PrintWideString();
                }

                // The status is refreshed so that the paper sensor value read below is current.
                _driver.GetECRStatus();

                string message = null;
                // A non-zero print result, or a false paper sensor, ends printing with an
                // exception carrying the driver's result description; the lines after it are not
                // printed.
                if (res != 0)
                {
                    message = _driver.ECRModeDescription + "\r\nЖелаете продолжить печать?";
                }
                else if (!_driver.ReceiptRibbonOpticalSensor)
                {
                    message = "Бумага отсутсвует\r\nЖелаете продолжить печать?";
                }

                if (!string.IsNullOrEmpty(message))
                {
                    throw new Exception(_driver.ResultCodeDescription);
                }

                if (res != 0)
                {
                    throw new Exception(_driver.ResultCodeDescription);
                }
            }
        }

        /// <summary>
        /// Prints the discount, cash and card amounts only when they are non-zero, then the total
        /// of cash plus card in wide print.
        /// </summary>
        public void CloseCheck(decimal cashSumm, decimal creditSumm, decimal discount)
        {
            if (discount != 0)
            {
                DrawString(string.Format("Cумма скидки:%##%{0}", discount.ToString("#0.00")));
            }

            if (cashSumm != 0)
            {
                DrawString(string.Format("Cумма наличных:%##%{0}", cashSumm.ToString("#0.00")));
            }

            if (creditSumm != 0)
            {
                DrawString(string.Format("Cумма картой:%##%{0}", creditSumm.ToString("#0.00")));
            }

            var total = (cashSumm + creditSumm).ToString("#0.00");
            // The wide font line is laid out as 16 columns; for example, with total "1234.50" (7
            // characters), "ИТОГ" is padded to 9, giving 16.
            _driver.StringForPrinting = "ИТОГ".PadRight(16 - total.Length) + total;
            _driver.PrintWideString();
        }

        /// <summary>
        /// Returns the number from GetKKMChequeNumber, or 0 when no delegate is set. That same
        /// number is printed near the top of the receipt.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // This call resolves to the format-and-wrap overload with wrap true and no arguments.
            DrawString(" ТОВАРНЫЙ ЧЕК", true);
            var cheqNo = GetKKMChequeNumber != null ? GetKKMChequeNumber() : 0;
            DrawString("          № ___{0}___", false, cheqNo);
            DrawHeader();
            DrawString(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            int i = 1;
            DrawString("----------------------------------");

            // Item lines are printed only for sales and returns; cash injections and extractions
            // show just the operation name and totals.
            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sales || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Returns)
            {
                foreach (var item in cheque.CHEQUE_ITEMS)
                {
                    var str = new StringBuilder();
                    str.Append(string.Format("{0}. {1} {2}", i++, item.UNIT_NAME, item.GOODS_NAME));
                    // When this flag is set, series and best-before date are added, and an empty
                    // value prints as underscores.
                    if (item.SCALING_RATIO_FACTOR)
                    {
                        str.Append(string.Format(" Серия:{0} СГ:{1}", string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES, string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
                    }

                    if (item.SUMM_DISCOUNT != 0)
                    {
                        if (KkmWrapperSettings.PrintDiscountPercent)
                        {
                            // The percentage is the discount over the price before discount; for
                            // example SUMM 90 and SUMM_DISCOUNT 10 give 100*10/100 = 10.00.
                            str.Append(string.Format("(Скидка:%##%{0}%={1})", (100 * item.SUMM_DISCOUNT / (item.SUMM + item.SUMM_DISCOUNT)).ToString("#0.00"), item.SUMM_DISCOUNT.ToString("#0.00")));
                        }
                        else if (KkmWrapperSettings.PrintDiscountSumm)
                        {
                            str.Append(string.Format("(Скидка:%##%{0})", item.SUMM_DISCOUNT.ToString("#0.00")));
                        }
                    }
                    
                    // Item text is word-wrapped; a marker that lands alone in one wrapped line
                    // becomes a right-aligned column there.
                    DrawString(str.ToString(), false, true);

                    DrawString(string.Format("   {0} x {1} = {2}", item.QUANTITY, item.LOT_PRICE_VAT.ToString("#0.00"), (item.QUANTITY * item.LOT_PRICE_VAT).ToString("#0.00")));
                }
            }

            DrawString("----------------------------------");

            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                case KKM_ChequeType.Sales:
                    DrawString("Продажа");
                    break;
                case KKM_ChequeType.Returns:
                    DrawString("Возврат");
                    break;
                case KKM_ChequeType.Injection:
                    DrawString("Внесение");
                    break;
                case KKM_ChequeType.Extraction:
                    DrawString("Изъятие");
                    break;
            }

            if(KkmWrapperSettings.PrintVatTaxValues)
            {
                PrintVAT(cheque,chequeWidth);
            }
            PrintDiscountInfo(parameters);

            // The cheque-level percentage uses the same formula as per item; CloseCheck then
            // prints the discount amount itself.
            if (KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_DISCOUNT > 0)
            {
                DrawString(string.Format("Скидка:%##%{0:#0.00}", 100*cheque.SUM_DISCOUNT/(cheque.SUMM + cheque.SUM_DISCOUNT)));
            }

            CloseCheck(cheque.SUM_CASH, cheque.SUM_CARD, cheque.SUM_DISCOUNT);

            // The change lines appear only when more was received than the total, for example
            // Recive 100 and SUMM 87.30 print change 12.70.
            if (cheque.Recive > cheque.SUMM)
            {
                DrawString(string.Format("Получено:%##%{0:#0.00}",cheque.Recive));
                DrawString(string.Format("Сдача:%##%{0:#0.00}", cheque.Recive - cheque.SUMM));
            }

            DrawString(" ");

            DrawString("ККМ:");
            DrawString(kkmName);
            DrawString("Кассир:");
            DrawString(OperatorName);

            DrawString(" ");

            DrawString("____________________________");
            DrawString("         (подпись)");

            FeedDocument();

            // The pause gives the printer time before the paper sensor is read; missing paper
            // after printing raises an exception even though the cheque was printed.
            Thread.Sleep(2000);

            _driver.GetECRStatus();
            if (!_driver.ReceiptRibbonOpticalSensor)
                throw new Exception("Обрыв чековой ленты");

            return cheqNo;
        }

        /// <summary>
        /// Shared layout for the X and Z reports. Counts are zero-padded to four digits (7 becomes
        /// "0007"), and revenue is sales minus returns.
        /// </summary>
        private void PrintReport(string reportName, KKM_CASH_SESSION cashSession)
        {
            DrawHeader();
            DrawString("Кассир:{0}", false, OperatorName);
            DrawString(DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
            DrawString(reportName);
            DrawString(" ");
            DrawString("ЧЕКОВ ПРОДАЖ");
            DrawString("{0}%##%={1:#0.00}", false, cashSession.QUANTITY_SALES.ToString().PadLeft(4, '0'), cashSession.SUM_SALES);
            DrawString(" НАЛИЧНЫМИ%##%={0:#0.00}", false, cashSession.SUM_SALES_CASH);
            DrawString(" ПЛАТЕЖНОЙ КАРТОЙ%##%={0:#0.00}", false, cashSession.SUM_SALES_CARD);
            DrawString("ЧЕКОВ ВОЗВРАТОВ ПРОДАЖ");
            DrawString("{0}%##%={1:#0.00}", false, cashSession.QUANTITY_SALES_RETURNS.ToString().PadLeft(4, '0'), cashSession.SUM_SALES_RETURNS);
            DrawString(" НАЛИЧНЫМИ%##%={0:#0.00}", false, cashSession.SUM_SALES_RETURNS_CASH);
            DrawString(" ПЛАТЕЖНОЙ КАРТОЙ%##%={0:#0.00}", false, cashSession.SUM_SALES_RETURNS_CARD);
            DrawString("ЧЕКОВ ВНЕСЕНИЙ");
            DrawString("{0}%##%={1:#0.00}", false, cashSession.QUANTITY_PAYMENT.ToString().PadLeft(4, '0'), cashSession.SUM_PAYMENT);
            DrawString("ЧЕКОВ ИЗЪЯТИЙ");
            DrawString("{0}%##%={1:#0.00}", false, cashSession.QUANTITY_REQUISITIONING.ToString().PadLeft(4, '0'), cashSession.SUM_REQUISITIONING);
            DrawString("НАЛ. В КАССЕ%##%={0:#0.00}", false, cashSession.CASH);
            DrawString("ВЫРУЧКА%##%={0:#0.00}", false, cashSession.SUM_SALES - cashSession.SUM_SALES_RETURNS);
            DrawString("СУММА СКИДКИ%##%={0:#0.00}", false, cashSession.SUM_DISCOUNT);
            FeedDocument();
        }

        /// <summary>
        /// The X and Z reports differ only in their title.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            PrintReport("СУТОЧНЫЙ ОТЧЕТ БЕЗ ГАШЕНИЯ", cashSession);
        }

        public void PrintCurrentCalcStateReport()
        {
        }

        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            PrintReport("СУТОЧНЫЙ ОТЧЕТ C ГАШЕНИЕМ", cashSession);
        }

        public void PrintTaxReport()
        {
        }

        protected override void PrintQRCode(string qrCode)
        {
            
        }

        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }

        /// <summary>
        /// Reads return the computer's local time, and writes are discarded.
        /// </summary>
        public DateTime KkmDate
        {
            get { return DateTime.Now; }
            set { }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        public void OpenDrawer()
        {
            // Drawer 0 is selected before the open command.
            _driver.DrawerNumber = 0;
            _driver.OpenDrawer();
        }

        public void Annulate()
        {
        }

        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value; }
        }

        public decimal KKMCashSessionSum
        {
            get { return 0; }
        }

        public string GetKKMState()
        {
            _driver.GetECRStatus();
            return string.Format("Режим: {0}",_driver.ECRModeDescription);
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        public decimal GetCashSumm()
        {
            return decimal.MaxValue;
        }

        public string GetKKMNumber()
        {
            return string.Empty;
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }

        /// <summary>
        /// Lines are printed without wrapping, so longer ones are cut to 30 characters; after the
        /// feed lines, the driver's own header command is issued.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            if(printHeader)
                DrawHeader();
            foreach (string line in lines)
            {
                DrawString(line);
            }
            FeedDocument();
            _driver.PrintHeader();
        }

        /// <summary>
        /// A null or empty header prints nothing; otherwise each "\n"-separated part is printed as
        /// its own line.
        /// </summary>
        private void DrawHeader()
        {
            if (string.IsNullOrEmpty(headerText))
                return;
            string[] headerLines = headerText.Split(new[] { "\n" }, StringSplitOptions.None);
            foreach (string l in headerLines)
                DrawString(l);
        }

        /// <summary>
        /// Six blank lines push the printed text past the tear-off edge.
        /// </summary>
        private void FeedDocument()
        {
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
            DrawString(" ");
        }

        public KKMZReport ZReport { get { return null; } }
        /// <summary>
        /// When null, PrintCheque uses 0 as the cheque number.
        /// </summary>
        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus
        {
            get { return null; }
        }

        public decimal SalesSum
        {
            get { return 0.00m; }
        }

        public decimal ReturnsSum
        {
            get { return 0.00m; }
        }

        public void Dispose()
        {
        }

        public void SetKKMOperatorName()
        {
        }


        public FiscalDocumentData FiscalDocumentData { get; private set; }

        public bool SessionOpened
        {
            get { return true; }
        }
    }
}
