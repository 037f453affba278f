/*
 * Drives an OPOS fiscal printer and a cash drawer, both opened under DEVICE_NAME, to print sales,
 * refunds, cash-in and cash-out receipts, X and Z reports and non-fiscal documents, and to read
 * counters, dates and exchange status back from the device. Initialize must run first: it creates,
 * claims and enables both devices, and the other members work through the _driver and _drawer it
 * stores until Dispose releases them. PrintCheque dispatches by cheque type to Sale, Return,
 * CashIn or CashOut; each resets the printer, opens a fiscal receipt, prints lines and payment
 * totals, and closes it. Device calls wrapped in CheckResult turn any non-success OPOS code into
 * an exception, and text sent through the PrintRecItem, PrintMessage and PrintRecTotal helpers is
 * re-encoded by FixEncoding. PrintZReport stores a snapshot in preZReport, which the next ZReport
 * read merges with fresh counters and then clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using ralraRex.ARMCasher.BusinessLogic;

using ralraRex.ARMCommon;
using ralraRex.ARMCommon.IO;
using ralraRex.ARMCommon.Log;
using ralraRex.KKMWrapper;
using ralraRex.MetaData.Core;
using Interop.OposConstants_1_12_Lib;
using Interop.OposFiscalPrinter_1_12_Lib;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ralraRex.ARMCasher.Pirit2F
{
    public class PiritKKKMDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        private const string DEVICE_NAME = "Pirit";
        /// <summary>
        /// Number of header and trailer lines SetHeaders fills; SetHeader ignores any index outside
        /// 1 to this value.
        /// </summary>
        private const int MAX_HEADER_LINES_COUNT = 4;

        /// <summary>
        /// Fiscal printer handle, null until Initialize and again after Dispose; every printing and
        /// reading member uses it without a null check.
        /// </summary>
        private IOPOSFiscalPrinter _driver;
        /// <summary>
        /// Cash drawer handle, opened in Initialize after the printer and released first in
        /// Dispose.
        /// </summary>
        private Interop.OposCashDrawer_1_12_Lib.IOPOSCashDrawer _drawer;
        /// <summary>
        /// Z-report snapshot taken by PrintZReport; the next ZReport read combines its counts with
        /// fresh register values and resets it to null.
        /// </summary>
        private KKMZReport preZReport;

        #region functions

        private enum HeaderPosition
        {
            Header,
            Trailer
        }

        /// <summary>
        /// Writes one header or trailer line; an index below 1 or above MAX_HEADER_LINES_COUNT is
        /// dropped without a call or an error.
        /// </summary>
        private void SetHeader(HeaderPosition position, int index, string text, bool doubleWidth)
        {
            if (index >= 1 && index <= MAX_HEADER_LINES_COUNT)
            {
                if (position == HeaderPosition.Trailer)
                    _driver.SetTrailerLine(index, text, doubleWidth);
                else
                    _driver.SetHeaderLine(index, text, doubleWidth);
            }
        }

        private void SetHeaders(HeaderPosition position, string headers, bool doubleWidth)
        {
            // Splitting on '\n' leaves any '\r' of a CRLF at the end of a line.
            var lines = headers.Split('\n');

            // Always writes all four slots so old lines are cleared: "A\nB" gives 1 = A, 2 = B, 3
            // and 4 empty; a fifth line and beyond are never written.
            for (var i = 1; i <= MAX_HEADER_LINES_COUNT; i++)
                SetHeader(position, i, (i - 1) < lines.Length ? lines[i - 1] : string.Empty, doubleWidth);
        }

        #endregion

        #region IKkmDriver members

        /// <summary>
        /// Order matters: the printer must be opened, claimed and enabled before
        /// SyncPaymentTypesToKkm sends DirectIO commands, and the drawer follows the same open,
        /// claim, enable sequence.
        /// </summary>
        public void Initialize()
        {
            _driver = new OPOSFiscalPrinterClass();

            CheckResult(_driver.Open(DEVICE_NAME));
            CheckResult(_driver.ClaimDevice(0));

            _driver.DeviceEnabled = true;

            // Its DirectIO results are not passed to CheckResult, so a failure here does not stop
            // Initialize from opening the drawer.
            SyncPaymentTypesToKkm();

            _drawer = new Interop.OposCashDrawer_1_12_Lib.OPOSCashDrawerClass();
            CheckResult(_drawer.Open(DEVICE_NAME));
            CheckResult(_drawer.ClaimDevice(0));

            _drawer.DeviceEnabled = true;
        }

        /// <summary>
        /// Rate slots on the device; the numeric values are the indexes passed to SetVatValue,
        /// GetVatEntry and DirectIO, not percentages.
        /// </summary>
        enum PiritVATRate
        {
            VAT0 = 2,
            VATN = 3,
            VAT10 = 1,
            VAT18 = 0,
        }

        /// <summary>
        /// Writes the four rate values, commits them with SetVatTable, names each slot through
        /// DirectIO 164, then reads back values and names only to log them. Any exception,
        /// including a CheckResult failure part way through, is logged at info level and swallowed,
        /// so later steps are skipped but the caller sees no error.
        /// </summary>
        private void SyncVATRates()
        {
            try
            {
                ARMLogger.Debug("SetVatValue 0");
                //Устанавливаем ставки НДС
                CheckResult(_driver.SetVatValue(PiritVATRate.VAT0.ToInt(), Convert.ToString(0)));
                ARMLogger.Debug("SetVatValue 10");
                // The percentage is scaled by 10000, so 10 becomes "100000" and 18 becomes
                // "180000"; the zero and non-taxed slots both get "0".
                CheckResult(_driver.SetVatValue(PiritVATRate.VAT10.ToInt(),  Convert.ToString(10 * 10000)));
                ARMLogger.Debug("SetVatValue 18");
                CheckResult(_driver.SetVatValue(PiritVATRate.VAT18.ToInt(),  Convert.ToString(18 * 10000)));
                ARMLogger.Debug("SetVatValue Не облагается");
                CheckResult(_driver.SetVatValue(PiritVATRate.VATN.ToInt(), Convert.ToString(0)));
                // Commits the values set above; the naming and read-back calls below run only
                // after it succeeds.
                CheckResult(_driver.SetVatTable());
                ARMLogger.Debug("SetVatName 0");
                int VatIndex = PiritVATRate.VAT0.ToInt();
                string VatName = "0";
                CheckResult(_driver.DirectIO(164, ref VatIndex, ref VatName));
                ARMLogger.Debug("SetVatName 10");
                VatIndex = PiritVATRate.VAT10.ToInt();
                VatName = "10";
                CheckResult(_driver.DirectIO(164, ref VatIndex, ref VatName));
                ARMLogger.Debug("SetVatName 18");
                VatIndex = PiritVATRate.VAT18.ToInt();
                VatName = "18";
                CheckResult(_driver.DirectIO(164, ref VatIndex, ref VatName));
                ARMLogger.Debug("SetVatName Не облагается");
                VatIndex = PiritVATRate.VATN.ToInt();
                VatName = "Не облагается";
                CheckResult(_driver.DirectIO(164, ref VatIndex, ref VatName));

                int vatValue;
                CheckResult(_driver.GetVatEntry(PiritVATRate.VAT0.ToInt(), 0, out vatValue));
                ARMLogger.Debug(string.Format("Значение ставки VAT0: {0}", vatValue));
                CheckResult(_driver.GetVatEntry(PiritVATRate.VAT10.ToInt(), 0, out vatValue));
                ARMLogger.Debug(string.Format("Значение ставки VAT10: {0}", vatValue));
                CheckResult(_driver.GetVatEntry(PiritVATRate.VAT18.ToInt(), 0, out vatValue));
                ARMLogger.Debug(string.Format("Значение ставки VAT18: {0}", vatValue));
                CheckResult(_driver.GetVatEntry(PiritVATRate.VATN.ToInt(), 0, out vatValue));
                ARMLogger.Debug(string.Format("Значение ставки VATN: {0}", vatValue));

                int readIndex;
                // readName is reused across the four reads, so each DirectIO 163 call receives the
                // previous name as its input string.
                var readName = string.Empty;
                readIndex = PiritVATRate.VAT0.ToInt();
                CheckResult(_driver.DirectIO(163, ref readIndex, ref readName));
                ARMLogger.Debug(string.Format("Наименование ставки VAT0: {0}", readName));
                readIndex = PiritVATRate.VAT10.ToInt();
                CheckResult(_driver.DirectIO(163, ref readIndex, ref readName));
                ARMLogger.Debug(string.Format("Наименование ставки VAT10: {0}", readName));
                readIndex = PiritVATRate.VAT18.ToInt();
                CheckResult(_driver.DirectIO(163, ref readIndex, ref readName));
                ARMLogger.Debug(string.Format("Наименование ставки VAT18: {0}", readName));
                readIndex = PiritVATRate.VATN.ToInt();
                CheckResult(_driver.DirectIO(163, ref readIndex, ref readName));
                ARMLogger.Debug(string.Format("Наименование ставки VATN: {0}", readName));
            }
            catch (Exception exc)
            {
                ARMLogger.InfoException(exc);
            }
        }

        /// <summary>
        /// Sends names for payment numbers 1 and 2 through DirectIO 168, the same numbers Sale and
        /// Return pass as payment descriptions for card and credit totals.
        /// </summary>
        private void SyncPaymentTypesToKkm()
        {
            int PaymentNumber = 1;
            string PaymentName = FixEncoding("БЕЗНАЛИЧНЫЕ");
            _driver.DirectIO(168, ref PaymentNumber, ref PaymentName);
            PaymentNumber = 2;
            PaymentName = FixEncoding("КРЕДИТ");
            _driver.DirectIO(168, ref PaymentNumber, ref PaymentName);
        }

        /// <summary>
        /// The getter always yields null and the setter discards the value.
        /// </summary>
        public string HeaderText
        {
            get
            {
                return null; }
            set
            {
            }
        }
        public string EndText { get; set; }

        protected override void DrawString(string str)
        {
        }

        protected override void PrintQRCode(string qrCode)
        {
        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get {  return KkmDataValidateSupport.None; }
        }

        /// <summary>
        /// Prints one cheque and returns a number for it: the receipt number read before printing
        /// for sales and refunds, -1 for cash in and cash out. On an error the operator chooses:
        /// Yes repeats the whole operation, and since each branch starts with ResetPrinter the
        /// receipt is rebuilt from scratch; No or Cancel rethrows the original exception.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // Sets the operator before anything else so the POS identity is in place when the
            // receipt opens.
            SetOperatorName();

            if (_driver.CapAdditionalHeader)
                _driver.AdditionalHeader = FixEncoding(kkmName);
            else
                ARMLogger.LogMessage("Драйвер не поддерживает печать дополнительного заголовка");

            // Read before the receipt is printed, so the value is whatever receipt number the
            // device reports at this moment; the extraction is in KKMChequeNumber.
            var result = KKMChequeNumber;

            while (true)
            {
                try
                {
                    // A cheque type not listed here prints nothing and still returns the receipt
                    // number read above.
                    switch (cheque.CHEQUE_TYPE_ENUM)
                    {
                        case KKM_ChequeType.Check:
                            Sale(cheque, parameters);
                            break;

                        case KKM_ChequeType.Refund:
                            Return(cheque);
                            break;

                        case KKM_ChequeType.CashIn:
                            CashIn(cheque);
                            result = -1;
                            break;

                        case KKM_ChequeType.CashOut:
                            CashOut(cheque);
                            result = -1;
                            break;
                    }
                    
                    // Leaves the retry loop after one successful pass.
                    break;
                }
                catch (Exception exc)
                {
                    if (MessageBox.Show(KKMSysMessageUtils.GetMessageReprintAfterError(exc.Message), "Ошибка при печати", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                        continue;
                    
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Sends the cheque-level values the traces label as tags 1085 and 1086, header at index 0
        /// and value at index 1 of DirectIO 216. Nothing is sent unless at least one item has IsKiz
        /// set.
        /// </summary>
        private void SetAdditionalInfo(KKM_CHEQUE cheque)
        {    
            if (!cheque.CHEQUE_ITEMS.Any(i => i.IsKiz))
                return;

            var header = GetAdditionalChequeInfoHeader(cheque);
            var value = GetAdditionalChequeInfoValue(cheque);

            ARMLogger.Trace("Передача тэга 1085: {0}", header);
            ARMLogger.Trace("Передача тэга 1086: {0}", value);

            const int command = 216;

            var index = 0;
            CheckResult(_driver.DirectIO(command, ref index, ref header));

            index = 1;
            CheckResult(_driver.DirectIO(command, ref index, ref value));

        }

        /// <summary>
        /// Sends an IsKiz item's extra info at index 0 of DirectIO 212; the result code is not
        /// checked here.
        /// </summary>
        private void SetAdditionalChequeItemInfo(KKM_CHEQUE_ITEM item)
        {
            if (item.IsKiz)
            { 
                const int command = 212;
                var index = 0;

                var info = GetAdditionalChequeItemInfo(item);

                _driver.DirectIO(command, ref index, ref info);
            }
        }

        /// <summary>
        /// Builds the per-item code sent through DirectIO 212 before the item line is printed.
        /// IsKiz items with both GTIN and SGTIN get the GTIN in hex, pairs joined by '$', prefixed
        /// with "$" and the paired codeHead and followed by SGTIN and ";" plus the item info.
        /// Otherwise a non-empty BARCODE is converted the same way behind GetMarkingType's prefix;
        /// with neither, only a trace is written.
        /// </summary>
        private void SetMarkingType(KKM_CHEQUE_ITEM item)
        {
            if (item.IsKiz && item.GTIN != null && item.SGTIN != null)
            {
                // long.Parse throws on a non-numeric GTIN, and this branch has no catch, so the
                // exception ends the receipt and reaches PrintCheque's retry prompt.
                var gtin = HexadecimalConverter.LongToHexStringBigEndian(long.Parse(item.GTIN));

                // Leading zeros are dropped and then the text is left-padded back to exactly 12
                // characters, so "00ABC" becomes "000000000ABC"; text already longer than 12 is
                // kept as is.
                gtin = gtin.TrimStart('0');

                if (gtin.Length < 12)
                    gtin = gtin.Insert(0, new string('0', 12 - gtin.Length));

                // Appends '$' after every two characters: "000000000ABC" becomes
                // "00$00$00$00$0A$BC$", and the trailing '$' is trimmed further down.
                var gtindsepparated = Regex.Replace(gtin, ".{2}", "$0$");

                var codeHead = "444D";
                // The same pairing turns the four-character head into "44$4D$", whose trailing '$'
                // joins it to the GTIN pairs.
                codeHead = Regex.Replace(codeHead, ".{2}", "$0$");
                
                var value = string.Concat("$", codeHead, gtindsepparated.TrimEnd('$') ,item.SGTIN);
                int index = 0;

                ARMLogger.Trace("Передача GTIN SGTIN: {0} {1}", item.GTIN, item.SGTIN);
                
                ARMLogger.Trace("Формирование тэга 1162: {0}", value);

                string itemInfo = GetAdditionalChequeItemInfo(item);
                
                ARMLogger.Trace("Формирование тэга 1191: {0}", itemInfo);

                // The item info from GetAdditionalChequeItemInfo is appended after a ';' so both
                // travel in one DirectIO call.
                string revalue = string.Concat(value, ";", itemInfo);
                
                ARMLogger.Trace("Передача тэга 1162: {0}", revalue);
                
                CheckResult(_driver.DirectIO(212, ref index, ref revalue));
            }
            else if (!string.IsNullOrEmpty(item.BARCODE))
            {
                int index = 0;

                // Errors in this branch, such as a non-numeric BARCODE making long.Parse throw,
                // are only traced; the item is still printed without the code.
                try
                {
                    string markingTypeCode = GetMarkingType(item.BARCODE);
                    string barCodeHexadecimal = HexadecimalConverter.LongToHexStringBigEndian(long.Parse(item.BARCODE));

                    string barCodeRightTrimmed = barCodeHexadecimal.TrimStart('0');

                    // Same 12-character padding as the GTIN branch, so an 8-digit and a 13-digit
                    // barcode both yield six '$'-separated pairs when their hex text fits in 12
                    // characters.
                    if (barCodeRightTrimmed.Length < 12)
                        barCodeRightTrimmed = barCodeRightTrimmed.Insert(0, new string('0', 12 - barCodeRightTrimmed.Length));

                    var barCodeSeparated = Regex.Replace(barCodeRightTrimmed, ".{2}", "$0$");

                    string value = string.Concat(markingTypeCode, barCodeSeparated.TrimEnd('$'));
                    ARMLogger.Trace("Передача Баркода {0}", item.BARCODE);
                   
                    ARMLogger.Trace("Передача баркода в тэг 1162: {0}", value);

                    CheckResult(_driver.DirectIO(212, ref index, ref value));
                }
                catch (Exception exc)
                {
                    ARMLogger.Trace("Ошибка Передачи Баркода {0}", item.BARCODE);
                    ARMLogger.Trace(exc.ToString());
                }
            }
            else
                ARMLogger.Trace("Баркод не получен");

        }

        /// <summary>
        /// Picks the prefix by barcode length alone: 13 characters, 8 characters, or any other
        /// length; the returned prefix already ends with '$' so the hex pairs join straight onto
        /// it.
        /// </summary>
        private string GetMarkingType(string barcode)
        {
            var code = string.Empty;

            if (barcode.Length == 13)
                code = "$45$0D$";
            else if (barcode.Length == 8)
                code = "$45$08$";

            else code = "$00$00$"; // Маркировка неизвестного типа
            
            return code;
        }

        /// <summary>
        /// Prints a sales receipt: per item an optional undiscounted price, the item line, discount
        /// and code messages; then the cheque-level info, a subtotal discount, discount messages,
        /// payment totals by type, announcement and loyalty lines, compensation lines and the
        /// customer address, and finally closes the receipt. All steps run inside one open fiscal
        /// receipt, so an exception leaves it open until the next ResetPrinter.
        /// </summary>
        private void Sale(KKM_CHEQUE cheque, XmlDocument parameters)
        {
            ResetPrinter();

            BeginFiscalReceipt(OPOSFiscalPrinterConstants.FPTR_RT_SALES.ToInt());


            foreach(KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(String.Format("{0} {1}", item.UNIT_NAME, item.GOODS_NAME));
                // When SCALING_RATIO_FACTOR is set the series and best-before date are appended,
                // with "________" standing in for either value when it is empty.
                if (item.SCALING_RATIO_FACTOR)
                {
                    var series = string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES;
                    var bestBefore = string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE;
                    builder.Append(String.Format(" Серия:{0} СГ:{1}", series, bestBefore));
                }
                
                //Печать цен без скидки
                if (ralraRex.KKMWrapper.KkmWrapperSettings.PrintPriceForItemWithoutDiscount && item.SUMM_DISCOUNT != 0)
                {
                    // With merging on and Numerator below Denominator the item is a part of a
                    // pack, so the undiscounted price shown is the lot price times the quantity,
                    // for example 300.00 × 0.5 = 150.00.
                    if (AppConfigurator.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)
                        PrintMessage("Цена без скидки = " + (item.LOT_PRICE_VAT * item.QUANTITY).ToString("#0.00"));
                    else
                        PrintMessage("Цена без скидки = " + item.LOT_PRICE_VAT.ToString("#0.00"));
                }
                // Must run before PrintRecItem so the code sent through DirectIO 212 belongs to
                // the line about to be printed.
                SetMarkingType(item);
                // A part-pack item is printed as quantity 1 at its line total (new price 120.00 ×
                // 0.5 gives one unit at 60.00) instead of a fractional quantity at the unit price.
                if (AppConfigurator.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)
                    PrintRecItem(builder.ToString(), item.ItemNewPrice() * item.QUANTITY, 1, GetVATInfo(item), item.ItemNewPrice() * item.QUANTITY, String.Empty);
                else
                    PrintRecItem(builder.ToString(), item.ItemNewPrice() * item.QUANTITY, item.QUANTITY, GetVATInfo(item), item.ItemNewPrice(), String.Empty);

                if (item.SUMM_DISCOUNT != 0)
                {
                    //Печать суммы скидки
                    PrintMessage("CКИДКА = " + item.SUMM_DISCOUNT.ToString("#0.00"));
                }
                // GTIN and SGTIN are printed run together after the label, with no separator
                // between them.
                if (!string.IsNullOrEmpty(item.GTIN) && !string.IsNullOrEmpty(item.SGTIN))
                {
                    var message = " КТН: ";
                    PrintMessage(string.Format("{0}{1}{2}", message, item.GTIN, item.SGTIN));
                }
                if (item.PRINT_GROUP_BARCODE && !string.IsNullOrEmpty(item.BARCODE))
                {
                    var message = " Код СИЗ: ";
                    PrintMessage(string.Format("{0} {1}", message, item.BARCODE));
                }
            }

            SetAdditionalInfo(cheque);

            // Per item, the printed line total minus the amount actually charged (SUMM less
            // CREDIT_DISCOUNT): an item printed at 100.00 × 2 with SUMM 190.00 and no credit
            // discount adds 10.00, which is then applied as one receipt-level discount.
            var sum = cheque.CHEQUE_ITEMS.Sum(item => (item.ItemNewPrice() * item.QUANTITY) - (item.SUMM - item.CREDIT_DISCOUNT));

            // Only a positive difference is applied; a zero or negative sum prints no adjustment.
            if (sum > 0M)
                PrintRecSubtotalAdjustment(OPOSFiscalPrinterConstants.FPTR_AT_AMOUNT_DISCOUNT.ToInt(), String.Empty, sum);

            if (cheque.SUM_DISCOUNT > 0M)
            {
                // The percentage is taken against the pre-discount total: SUMM 90.00 and
                // SUM_DISCOUNT 10.00 give 100 × 10 / 100 = 10.00%.
                if (ralraRex.KKMWrapper.KkmWrapperSettings.PrintDiscountPercent)
                    PrintMessage(String.Format("СКИДКА НА ЧЕК: {0}%", KKMWrapper.Extentions.FormatDecimal(100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT), 2)));
                if (ralraRex.KKMWrapper.KkmWrapperSettings.PrintDiscountSumm)
                    PrintMessage(String.Format("СКИДКА НА ЧЕК: {0}", KKMWrapper.Extentions.FormatDecimal(cheque.SUM_DISCOUNT, 2)));

                PrintMessage(String.Format("ВСЕГО: {0}", KKMWrapper.Extentions.FormatDecimal(cheque.SumWithoutDiscount, 2)));
            }

            // Credit counts toward the total only when credit payments are registered in the
            // device; otherwise total is cash plus card.
            var total = cheque.SUM_CASH + cheque.SUM_CARD + (cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0M);
            
            // The cash total is also printed when SUMM is zero, so a zero receipt still gets a
            // total. The paid amount is the larger of Recive and SUM_CASH, so a 500.00 tendered
            // against 430.00 cash is passed as 500.00.
            if (cheque.SUM_CASH != 0M || cheque.SUMM == 0M)
                PrintRecTotal(total, cheque.Recive > cheque.SUM_CASH ? cheque.Recive : cheque.SUM_CASH, "0");

            if (cheque.SUM_CARD != 0M)
            {
                // With credit registered in the device the card amount goes as one total under
                // payment "1"; otherwise each electronic payment is sent separately by
                // PrintCardSubtotals.
                if (cheque.RegisterCreditPaymentsInKKM)
                    PrintRecTotal(total, cheque.SUM_CARD, "1");
                else
                    this.PrintCardSubtotals(cheque, total);
            }
            if (cheque.SUM_CREDIT != 0M && cheque.RegisterCreditPaymentsInKKM) 
                PrintRecTotal(total, cheque.SUM_CREDIT, "2");

            // Optional extra lines from the caller's XML: ANNOUNCE_INFO text split on CRLF with
            // empty lines dropped, then one block per DISCOUNT_INFO node.
            if (parameters != null)
            {
                var elem = parameters.SelectSingleNode("XML/ANNOUNCE_INFO");
                if (elem != null)
                {
                    string[] infoLines = elem.InnerText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string str in infoLines)
                        PrintMessage(str);
                }
                
                var discounts = parameters.SelectNodes("XML/DISCOUNT_INFO");
                if (discounts != null)
                {
                    foreach (XmlNode discount in discounts)
                    {
                        var accSum = discount.SelectSingleNode("ACCUMULATION_SUM");
                        var accNextSum = discount.SelectSingleNode("NEXT_ACCUMULATION_SUM");
                        var accCardNumber = discount.SelectSingleNode("CARD_NUMBER");

                        // A block is printed only if the node has at least one of the three
                        // children, framed by two blank message lines.
                        if (accSum != null || accNextSum != null || accCardNumber != null)
                        {
                            PrintMessage(" ");
                            if (accCardNumber != null)
                                PrintMessage(String.Format("Карта №{0}", accCardNumber.InnerText));
                            if (accSum != null)
                                PrintMessage(String.Format("Накоплено {0:#.##} рублей", ralraRex.MetaData.Core.Utils.GetDecimal(accSum.InnerText)));
                            // The remaining amount is printed only when both sums are present:
                            // ACCUMULATION_SUM 7000 and NEXT_ACCUMULATION_SUM 10000 print 3000.
                            if (accNextSum != null && accSum != null)
                                PrintMessage(String.Format("До следующего уровня {0:#.##} рублей", ralraRex.MetaData.Core.Utils.GetDecimal(accNextSum.InnerText) - ralraRex.MetaData.Core.Utils.GetDecimal(accSum.InnerText)));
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

            if (cheque.SUM_CREDIT > 0M)
            {
                String message = cheque.RegisterCreditPaymentsInKKM ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                
                PrintMessage(String.Format(message, cheque.SUM_CREDIT));
                PrintMessage(" ");
            }

            var state = _driver.PrinterState;

            // Sent while the receipt is still open; EndFiscalReceipt below closes it.
            SetCustomerAddress(cheque.ClientID);

            EndFiscalReceipt(false);
        }

        /// <summary>
        /// Maps VAT_SAL to a device rate index: 0 goes to VATN, 10 to VAT10, 18 to VAT18; a null
        /// item or any other rate, such as 20, falls back to VAT18.
        /// </summary>
        private int GetVATInfo(KKM_CHEQUE_ITEM ci)
        {
            PiritVATRate vatInfo = PiritVATRate.VAT18;
            if (ci != null)
            {
                switch (ci.VAT_SAL)
                {
                    case 0:
                        vatInfo = PiritVATRate.VATN;
                        break;
                    case 10:
                        vatInfo = PiritVATRate.VAT10;
                        break;
                    case 18:
                        vatInfo = PiritVATRate.VAT18;
                        break;
                }
            }
            return vatInfo.ToInt();
        }

        /// <summary>
        /// Sends one PrintRecTotal per payment whose SEPARATE_TYPE_ENUM is ECASH, using the
        /// EXTERNAL_ID of the KkmPaymentTypes entry whose NAME equals the payment's name, or "1"
        /// when none matches.
        /// </summary>
        private void PrintCardSubtotals(KKM_CHEQUE cheque, decimal chequeTotal)
        {
            CASH_REGISTER_PAYMENT_TYPES cashRegisterPaymentTypes;
            string paymentTypeNumber;
            decimal summPayment;

            foreach (var chequePayment in cheque.Payments)
            {
                if (chequePayment.SEPARATE_TYPE_ENUM == ARMCommon.PaymentType.ECASH)
                {
                    cashRegisterPaymentTypes = KkmPaymentTypes.Find(paymentType => paymentType.NAME.Equals(chequePayment.PAYMENT_TYPE_NAME));
                    paymentTypeNumber = (cashRegisterPaymentTypes == null) ? "1" : cashRegisterPaymentTypes.EXTERNAL_ID;
                    summPayment = chequePayment.SUMM;

                    CheckResult(_driver.PrintRecTotal(chequeTotal, summPayment, paymentTypeNumber));
                }
            }
        }

        /// <summary>
        /// Payment types set by the caller; PrintCardSubtotals looks up entries here by name.
        /// </summary>
        private List<ralraRex.KKMWrapper.CASH_REGISTER_PAYMENT_TYPES> _kkmPaymentTypes = new List<ralraRex.KKMWrapper.CASH_REGISTER_PAYMENT_TYPES>();

        public List<ralraRex.KKMWrapper.CASH_REGISTER_PAYMENT_TYPES> KkmPaymentTypes
        {
            
            get { return _kkmPaymentTypes; }
            set { _kkmPaymentTypes = value; }
        }

        /// <summary>
        /// Quantity is sent in thousandths as an int: 1.5 becomes 1500; Convert.ToInt32 rounds,
        /// with ties going to the even value, so fractions below 0.0005 are lost.
        /// </summary>
        private void PrintRecItem(string description, decimal lotPriceVat, decimal quantity, int vatInfo, decimal priceVat, string unitName)
        {
            CheckResult(_driver.PrintRecItem(FixEncoding(description), lotPriceVat,
                                             Convert.ToInt32(quantity * 1000), vatInfo, priceVat,
                                             FixEncoding(unitName)));
        }

        private void PrintMessage(string message)
        {
            CheckResult(_driver.PrintRecMessage(FixEncoding(message)));
        }

        /// <summary>
        /// Any code other than OPOS_SUCCESS throws a plain Exception carrying the device's
        /// ErrorString, which PrintCheque shows in its retry prompt.
        /// </summary>
        private void CheckResult(int result)
        {
            if (result != OPOS_Constants.OPOS_SUCCESS.ToInt())
                throw new Exception(_driver.ErrorString);
        }

        /// <summary>
        /// Prints a refund receipt in the same overall order as Sale, but without the series, code
        /// and announcement messages, and with totals taken against cheque.SUMM rather than the
        /// summed payments.
        /// </summary>
        private void Return(KKM_CHEQUE cheque)
        {
            ResetPrinter();

            BeginFiscalReceipt(OPOSFiscalPrinterConstants.FPTR_RT_REFUND.ToInt());

            foreach (var item in cheque.CHEQUE_ITEMS)
            {
                if (item.SUMM_DISCOUNT != 0)
                {
                    if (ralraRex.KKMWrapper.KkmWrapperSettings.PrintPriceForItemWithoutDiscount && item.SUMM_DISCOUNT != 0)
                    {
                        if (AppConfigurator.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)
                            PrintMessage("Цена без скидки = " + (item.LOT_PRICE_VAT * item.QUANTITY).ToString("#0.00"));
                        else
                            PrintMessage("Цена без скидки = " + item.LOT_PRICE_VAT.ToString("#0.00"));
                    }
                    SetMarkingType(item);

                    // Unlike Sale, the part-pack branch here does not depend on
                    // EnableDisassembledItemsMerge.
                    if (item.Numerator < item.Denominator)
                        PrintRecItem(String.Format("{0} {1}", item.UNIT_NAME, item.GOODS_NAME), item.ItemNewPrice() * item.QUANTITY, 1, GetVATInfo(item), item.ItemNewPrice() * item.QUANTITY, String.Empty);
                    else
                        PrintRecItem(String.Format("{0} {1}", item.UNIT_NAME, item.GOODS_NAME), item.ItemNewPrice() * item.QUANTITY, item.QUANTITY, GetVATInfo(item), item.ItemNewPrice(), String.Empty);

                    PrintMessage("CКИДКА = " + item.SUMM_DISCOUNT.ToString("#0.00"));
                }
                else
                {
                    SetMarkingType(item);
                    if (item.Numerator < item.Denominator)
                        PrintRecItem(String.Format("{0} {1}", item.UNIT_NAME, item.GOODS_NAME), item.ItemNewPrice() * item.QUANTITY, 1, GetVATInfo(item), (item.ItemNewPrice() * item.QUANTITY), String.Empty);
                    else
                        PrintRecItem(String.Format("{0} {1}", item.UNIT_NAME, item.GOODS_NAME), item.ItemNewPrice() * item.QUANTITY, item.QUANTITY, GetVATInfo(item), item.ItemNewPrice(), String.Empty);
                }
            }

            SetAdditionalInfo(cheque);

            // Same charged-versus-printed difference as in Sale, applied as a subtotal discount
            // when positive.
            var sum = cheque.CHEQUE_ITEMS.Sum(item => (item.ItemNewPrice() * item.QUANTITY) - (item.SUMM - item.CREDIT_DISCOUNT));

            if (sum > 0M)
                PrintRecSubtotalAdjustment(OPOSFiscalPrinterConstants.FPTR_AT_AMOUNT_DISCOUNT.ToInt(), String.Empty, sum);

            if (cheque.SUM_DISCOUNT > 0M)
            {
                if (ralraRex.KKMWrapper.KkmWrapperSettings.PrintDiscountPercent)
                    PrintMessage(String.Format("СКИДКА НА ЧЕК: {0}%", KKMWrapper.Extentions.FormatDecimal(100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT), 2)));
                if (ralraRex.KKMWrapper.KkmWrapperSettings.PrintDiscountSumm)
                    PrintMessage(String.Format("СКИДКА НА ЧЕК: {0}", KKMWrapper.Extentions.FormatDecimal(cheque.SUM_DISCOUNT, 2)));

                PrintMessage(String.Format("ВСЕГО: {0}", KKMWrapper.Extentions.FormatDecimal(cheque.SumWithoutDiscount, 2)));
            }

            // Any non-negative SUM_CASH, zero included, prints a cash total, so every refund with
            // non-negative cash gets at least this line.
            if (cheque.SUM_CASH >= 0M)
                PrintRecTotal(cheque.SUMM, cheque.SUM_CASH, "0");
            if (cheque.SUM_CARD != 0M)
                PrintRecTotal(cheque.SUMM, cheque.SUM_CARD, "1");
            if (cheque.SUM_CREDIT != 0M && cheque.RegisterCreditPaymentsInKKM)
                PrintRecTotal(cheque.SUMM, cheque.SUM_CREDIT, "2");

            if (cheque.SUM_CREDIT > 0M)
            {
                String message = cheque.RegisterCreditPaymentsInKKM ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                PrintMessage(String.Format(message, cheque.SUM_CREDIT));
                PrintMessage(" ");
            }

            SetCustomerAddress(cheque.ClientID);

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
        /// Sends the address with DirectIO 174 at index 0; must run inside an open receipt, before
        /// EndFiscalReceipt.
        /// </summary>
        private void SetCustomerAddress(string address)
        {
            ARMLogger.Trace("Запись адреса покупателя для отправки электронного чека: {0}", address);

            var index = 0;
            CheckResult(_driver.DirectIO(174, ref index, ref address));
        }

        /// <summary>
        /// Cash out and CashIn below are fiscal receipts with a single total of SUMM against
        /// payment "0" and a total argument of 0.
        /// </summary>
        private void CashOut(KKM_CHEQUE cheque)
        {
            ResetPrinter();

            SetOperatorName();

            BeginFiscalReceipt(OPOSFiscalPrinterConstants.FPTR_RT_CASH_OUT.ToInt());

            PrintRecTotal(0M, cheque.SUMM, "0");

            EndFiscalReceipt(false);
        }

        private void CashIn(KKM_CHEQUE cheque)
        {
            ResetPrinter();
            
            SetOperatorName();

            BeginFiscalReceipt(OPOSFiscalPrinterConstants.FPTR_RT_CASH_IN.ToInt());

            PrintRecTotal(0M, cheque.SUMM, "0");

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

        /// <summary>
        /// The receipt type must be set before BeginFiscalReceipt opens the receipt.
        /// </summary>
        private void BeginFiscalReceipt(int fiscalReceiptType)
        {
            _driver.FiscalReceiptType = fiscalReceiptType;
            CheckResult(_driver.BeginFiscalReceipt(true));
        }

        private void ResetPrinter()
        {
            CheckResult(_driver.ResetPrinter());
        }

        /// <summary>
        /// Builds the operator as "INN&amp;name" when OperatorInn is set, else just the name, and
        /// sets it with a POS ID taken from the first digit run in the configured device name.
        /// Nothing is set if either the name or the configured name is blank, and "01" is used when
        /// that name has no digits.
        /// </summary>
        private void SetOperatorName()
        {
            string name = string.IsNullOrEmpty(OperatorInn) ? OperatorName : OperatorInn + "&" + OperatorName;
            var ip = AppConfigurator.KKMSettings.Name;

            if (!string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(ip))
            {
                var kkmIp = GetNumbersFromString(ip).FirstOrDefault();
                if (!string.IsNullOrEmpty(kkmIp))
                    _driver.SetPOSID(kkmIp, FixEncoding(name));
                else
                    _driver.SetPOSID("01",FixEncoding(name));
            }
        }

        /// <summary>
        /// Splits the text into runs of digits, dropping everything else: "a1b22c" gives ["1",
        /// "22"], "abc" gives an empty list; the check after the loop keeps a run that ends the
        /// string.
        /// </summary>
        private List<string> GetNumbersFromString(string str)
        {
            var res = new List<string>();
            var digits = new List<char>();
            foreach (var c in str)
            {
                if (char.IsDigit(c))
                    digits.Add(c);
                else if (digits.Count > 0)
                {
                    res.Add(string.Concat(digits));
                    digits.Clear();
                }
            }
            if (digits.Count > 0)
                res.Add(new string(digits.ToArray()));
            return res;
        }

        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            ResetPrinter();

            SetOperatorName();

            CheckResult(_driver.PrintXReport());
        }

        /// <summary>
        /// Runs DirectIO 179 with operation 0 and an empty string; the trace labels it as the
        /// settlements-state report.
        /// </summary>
        public void PrintCurrentCalcStateReport()
        {
            ARMLogger.Trace("Формирование отчета о состоянии расчетов");

            int operation = 0;
            string description = "";
            CheckResult(_driver.DirectIO(179, ref operation, ref description));
        }

        #region z

        /// <summary>
        /// Takes the ZReport snapshot before printing, so preZReport holds the counts as they were
        /// before the Z report runs.
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            ResetPrinter();
            preZReport = ZReport;
            SetOperatorName();

            CheckResult(_driver.PrintZReport());
        }

        public void PrintTaxReport()
        {
        }

        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            PrintNonFiscalDoc(base.GetYReportData(yReportData), true);
        }

        /// <summary>
        /// Getter reads the device text by position: characters 0–1 day, 2–3 month, 6–7 two-digit
        /// year added to 2000, 8–9 hour, 10–11 minute, seconds 0; 4–5 are skipped. Any parse or
        /// range error is rethrown as one generic exception.
        /// </summary>
        public DateTime KkmDate
        {

            get
            {
                String result;
                CheckResult(_driver.GetDate(out result));
                try
                {
                    return new DateTime(2000 + Utils.GetInt(result.Substring(6, 2)),
                      Utils.GetInt(result.Substring(2, 2)),
                          Utils.GetInt(result.Substring(0, 2)),
                          Utils.GetInt(result.Substring(8, 2)),
                          Utils.GetInt(result.Substring(10, 2)),
                          0);
                }
                catch (Exception)
                {
                    throw new Exception("Ошибка при преобразовании даты, полученной из фискального регистратора");
                }
            }
            set
            {
                // Writes the same layout the getter reads, with "00" in positions 4–5.
                CheckResult(_driver.SetDate(value.ToString("ddMM00yyHHmm")));
            }
        }

        #endregion

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            PrintNonFiscalDoc(base.GetChequeCopyToPrint(cheque), true);
        }

        /// <summary>
        /// Opens the drawer only when it reports closed, so a second call while open does nothing.
        /// </summary>
        public void OpenDrawer()
        {
            if(!_drawer.DrawerOpened)
                CheckResult(_drawer.OpenDrawer());
        }

        /// <summary>
        /// Reads the receipt number as text and passes the first run of digits to Utils.GetInt.
        /// </summary>
        private long KKMChequeNumber
        {
            get
            {
                var strValue = String.Empty;
                int statusRegNum;

                CheckResult(_driver.GetData(OPOSFiscalPrinterConstants.FPTR_GD_RECEIPT_NUMBER.ToInt(), out statusRegNum, out strValue));

                return ralraRex.MetaData.Core.Utils.GetInt(Regex.Match(strValue, "\\d+"));
            }
        }

        /// <summary>
        /// Daily total minus refunds, both parsed with en-US number rules: "1500.50" and "200.00"
        /// give 1300.50. A value that fails to parse counts as 0, and any exception is logged and
        /// yields 0 for the whole sum.
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                try
                {
                    decimal dValue = 0;
                    decimal dValue1 = 0;
                    var value = String.Empty;
                    int statusRegNum;
                    NumberStyles style;
                    CultureInfo culture;

                    style = NumberStyles.Any;
                    culture = CultureInfo.CreateSpecificCulture("en-US");

                    CheckResult(_driver.GetData(OPOSFiscalPrinterConstants.FPTR_GD_DAILY_TOTAL.ToInt(), out statusRegNum, out value));
                    Decimal.TryParse(value, style, culture, out dValue);

                    CheckResult(_driver.GetData(OPOSFiscalPrinterConstants.FPTR_GD_REFUND.ToInt(), out statusRegNum, out value));
                    Decimal.TryParse(value, style, culture, out dValue1);

                    return dValue - dValue1;
                }
                catch (Exception exc)
                {
                    ARMLogger.Error(exc.ToString());
                }
                return 0;
            }
        }

        public string GetKKMState()
        {
            return string.Empty;
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(base.GetSectionReportToPrint(reportData, summTotal), true);
        }

        /// <summary>
        /// Chooses which device call GetDataFromRegister makes.
        /// </summary>
        public enum MethodType
        {
            GetTotalizer, GetData, DirectIO
        }

        /// <summary>
        /// Chooses which field of ReturnData GetDataFromRegister fills; the other fields keep their
        /// defaults.
        /// </summary>
        public enum ReturnType
        {
            Decimal, Integer, String
        }

        /// <summary>
        /// Result holder; only the field named by the request's ReturnType is set.
        /// </summary>
        struct ReturnData
        {
            public int Integer;
            public decimal Decimal;
            public string String;
        }

        /// <summary>
        /// Request for GetDataFromRegister. Source feeds GetTotalizer and GetData, TotalizerType is
        /// set only for GetTotalizer, IoRegNum is the DirectIO command, Index picks a
        /// comma-separated field for non-string results, and Division keeps a decimal undivided.
        /// </summary>
        struct SendData
        {
            public MethodType MethodType;

            public ReturnType ReturnType;

            public OPOSFiscalPrinterConstants Source;

            public OPOSFiscalPrinterConstants TotalizerType;

            public int IoRegNum;

            public int Index;

            public bool Division;
        }

        /// <summary>
        /// Runs one device read, then converts its text. For Decimal and Integer a comma-separated
        /// reply is cut to field Index ("100,200,300" with Index 2 gives "300"); a reply without
        /// commas is used whole. Decimals are divided by 100 unless Division is set, so "12345"
        /// gives 123.45. Conversion errors are logged and leave the default 0 or null.
        /// </summary>
        private ReturnData GetDataFromRegister(SendData data)
        {
            int intValue;
            var strValue = string.Empty;

            var output = new ReturnData();

            switch (data.MethodType)
            {
                case MethodType.GetTotalizer:
                    _driver.TotalizerType = data.TotalizerType.ToInt();
                    CheckResult(_driver.GetTotalizer(0, data.Source.ToInt(), ref strValue));

                    break;

                case MethodType.GetData:

                    CheckResult(_driver.GetData(data.Source.ToInt(), out intValue, out strValue));

                    break;

                case MethodType.DirectIO:
                    // DirectIO reads always pass index 1; SendData.Index only selects a field of
                    // the reply.
                    int index = 1;
                    CheckResult(_driver.DirectIO(data.IoRegNum, ref index, ref strValue));
                    break;
            }

            try
            {
                if (data.ReturnType != ReturnType.String)
                {
                    if (strValue.Contains(','))
                    {
                        var res = strValue.Split(',');
                        // An Index beyond the number of fields throws, which the catch logs and
                        // turns into a zero result.
                        strValue = res[data.Index];
                    }
                }
                switch (data.ReturnType)
                {
                    case ReturnType.Decimal:
                        // A failed parse leaves 0 and skips the division.
                        if (decimal.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out output.Decimal))
                            if (!data.Division)
                                output.Decimal /= 100;
                        break;
                    case ReturnType.Integer:
                        // int.Parse throws on bad text; the catch below logs it and Integer stays
                        // 0.
                        output.Integer = int.Parse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture);
                        break;
                    case ReturnType.String:
                        output.String = (string.IsNullOrWhiteSpace(strValue)) ? string.Empty : strValue.Trim();
                        break;
                }
            }
            catch (Exception exc)
            {
                ARMLogger.Error(exc.ToString());
            }

            return output;
        }

        /// <summary>
        /// Reads the same totalizer as the cashSum field of ZReport, divided by 100.
        /// </summary>
        public decimal GetCashSumm()
        {
            var data = new SendData
            {
                MethodType = MethodType.GetTotalizer,
                ReturnType = ReturnType.Decimal,
                Source = OPOSFiscalPrinterConstants.FPTR_GT_ITEM_VOID
            };

            return GetDataFromRegister(data).Decimal;
        }

        /// <summary>
        /// Any non-success code goes to ThrowKKMOffException; a blank ID gives an empty string,
        /// otherwise it is trimmed.
        /// </summary>
        public string GetKKMNumber()
        {
            int intValue;
            string strValue;

            if (_driver.GetData(OPOSFiscalPrinterConstants.FPTR_GD_PRINTER_ID.ToInt(), out intValue, out strValue) != OPOS_Constants.OPOS_SUCCESS.ToInt())
                ThrowKKMOffException();
            if (String.IsNullOrWhiteSpace(strValue))
                return string.Empty;
            return strValue.Trim();
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }

        #region Nonfiscal Documents

        /// <summary>
        /// Prints each line in pieces of at most 42 characters from UtilsArm.Splice between
        /// BeginNonFiscal and EndNonFiscal; only the PrintNormal results are checked.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            ResetPrinter();

            _driver.BeginNonFiscal();

            foreach (var line in lines)
                foreach (string tline in ralraRex.ARMUtils.UtilsArm.Splice(line, 42, true))
                    CheckResult(_driver.PrintNormal(OPOSFiscalPrinterConstants.FPTR_S_RECEIPT.ToInt(), FixEncoding(tline)));

            _driver.EndNonFiscal();
        }

        #endregion

        #region Report data

        /// <summary>
        /// With a pending preZReport, returns the fresh Z number and grand total combined with the
        /// stored counts and sums, then clears the snapshot so the next read takes the other path.
        /// Without one, builds a report from current registers; returns, cash-in, cash-out and VAT
        /// sums are fixed at 0 there.
        /// </summary>
        public KKMZReport ZReport
        {
            get
            {
                if (preZReport != null)
                {
                    var zReportNumber = Utils.GetInt(GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.GetData,
                        ReturnType = ReturnType.Integer,
                        Source = OPOSFiscalPrinterConstants.FPTR_GD_Z_REPORT
                    }).Integer);

                    // Division is set, so the grand total is taken as the device reports it
                    // instead of being divided by 100.
                    var chequeTotal = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.GetData,
                        ReturnType = ReturnType.Decimal,
                        Source = OPOSFiscalPrinterConstants.FPTR_GD_GRAND_TOTAL,
                        Division = true
                    }).Decimal;

                    var result = new KKMZReport(0,
                                 zReportNumber,
                                 chequeTotal,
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
                                 preZReport.OFDStatus);

                    preZReport = null;
                    return result;
                }
                
                {   
                    var zReportNumber = Utils.GetInt(GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.GetData,
                        ReturnType = ReturnType.Integer,
                        Source = OPOSFiscalPrinterConstants.FPTR_GD_Z_REPORT
                    }).Integer);

                    var chequeTotal = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.GetData,
                        ReturnType = ReturnType.Decimal,
                        Source = OPOSFiscalPrinterConstants.FPTR_GD_GRAND_TOTAL,
                        Division = true
                    }).Decimal;

                    var salesCount = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.GetData,
                        ReturnType = ReturnType.Integer,
                        Source = OPOSFiscalPrinterConstants.FPTR_GD_FISCAL_REC
                    }).Integer;

                    var ReturnsCount = 0;

                    var cashInSum = 0;

                    var cashOutSum = 0;

                    var salesSumCash = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.GetTotalizer,
                        ReturnType = ReturnType.Decimal,
                        Source = OPOSFiscalPrinterConstants.FPTR_GT_NET
                    }).Decimal;

                    // Card sales and card returns come from the same DirectIO 189 reply, fields 0
                    // and 2 of its comma-separated text.
                    var salesSumCard = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.DirectIO,
                        ReturnType = ReturnType.Decimal,
                        Index = 0,
                        IoRegNum = 189
                    }).Decimal;

                    var returnsSumCash = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.GetTotalizer,
                        ReturnType = ReturnType.Decimal,
                        Source = OPOSFiscalPrinterConstants.FPTR_GT_REFUND
                    }).Decimal;

                    var returnsSumCard = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.DirectIO,
                        ReturnType = ReturnType.Decimal,
                        Index = 2,
                        IoRegNum = 189
                    }).Decimal;
                    
                    var cashSum = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.GetTotalizer,
                        ReturnType = ReturnType.Decimal,
                        Source = OPOSFiscalPrinterConstants.FPTR_GT_ITEM_VOID
                    }).Decimal;

                    var salesSumVAT10 = 0;

                    var salesSumVAT18 = 0;

                    var returnsSumVAT10 = 0;

                    var returnsSumVAT18 = 0;
                    
                    // DirectIO 176 here uses GetDataFromRegister's index 1, and the trimmed reply
                    // fills the EKLZNum slot.
                    var eklzNumber = GetDataFromRegister(new SendData
                    {
                        MethodType = MethodType.DirectIO,
                        ReturnType = ReturnType.String,
                        IoRegNum = 176
                    }).String;

                    return new KKMZReport(0, zReportNumber, chequeTotal, salesCount, ReturnsCount, cashInSum, cashOutSum,
                        salesSumCash, salesSumCard, returnsSumCash, returnsSumCard,
                        cashSum, salesSumVAT10, salesSumVAT18, returnsSumVAT10, returnsSumVAT18, eklzNumber, OFDStatus);
                }
            }
        }

        #endregion
        #region support functions

        /// <summary>
        /// Encodings used by FixEncoding; code pages 1251 and 866 are fetched once when the class
        /// is first used.
        /// </summary>
        private readonly static Encoding ENC_UNICODE = Encoding.Unicode;
        private readonly static Encoding ENC_WIN = Encoding.GetEncoding(1251);
        private readonly static Encoding ENC_DOS = Encoding.GetEncoding(866);

        /// <summary>
        /// Converts the text to code page 866 bytes and reads those bytes back as 1251 characters,
        /// so each character of the result is the 1251 reading of one 866 byte. Characters 866
        /// cannot hold become '?'. Null, empty or whitespace-only input, including the " "
        /// separator lines, becomes an empty string.
        /// </summary>
        private string FixEncoding(string str)
        {
            if (String.IsNullOrWhiteSpace(str))
                return String.Empty;

            var unicodeBytes = ENC_UNICODE.GetBytes(str);
            var dosBytes = Encoding.Convert(ENC_UNICODE, ENC_DOS, unicodeBytes);
            var resStr = ENC_WIN.GetString(dosBytes); //Получаемая строка в формате Unicode

            return resStr;
        }

        #endregion

        #region ОФД


        /// <summary>
        /// Parses "status;count;number;date" from the device. At least four fields are required and
        /// the first three must be integers, the third only being checked. The date field needs six
        /// or more characters: day, month and two-digit year, with the century from the current
        /// year and optional hour, minute and second pairs filling in "00" when absent. "000000"
        /// means no date and still succeeds.
        /// </summary>
        private bool TryParseOFDStatus(string statusStr, out int status, out int msgCount, out DateTime? firstDocDate)
        {
            status = -1;
            msgCount = 0;
            int firstDocDateInt = 0;
            firstDocDate = null;

            string[] args = statusStr.Split(';');
            if (args.Length < 4)
                return false;

            if (!int.TryParse(args[0], out status))
                return false;

            if (!int.TryParse(args[1], out msgCount))
                return false;

            if (!int.TryParse(args[2], out firstDocDateInt))
                return false;

            if (args[3].Length < 6)
                return false;

            if (args[3] == "000000")
                firstDocDate = null;
            else
            {
                var dateStr = String.Format("{0}.{1}.{2} {3}:{4}:{5}", args[3].Substring(0, 2),
                                                                       args[3].Substring(2, 2),
                                                                       DateTime.Now.Year.ToString().Substring(0, 2) + args[3].Substring(4, 2),
                                                                       (args[3].Length >= 8) ? args[3].Substring(6, 2) : "00",
                                                                       (args[3].Length >= 10) ? args[3].Substring(8, 2) : "00",
                                                                       (args[3].Length >= 12) ? args[3].Substring(10, 2) : "00");
                DateTime dateVal;
                // The assembled "dd.MM.yyyy HH:mm:ss" text is read with the current culture's
                // rules.
                if (DateTime.TryParse(dateStr, out dateVal))
                    firstDocDate = dateVal;
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the exchange status with DirectIO 176 at index 7 and returns the message count and
        /// first queued document date. A failed CheckResult or a bad status string raises a plain
        /// Exception, which this catch for KKMException does not take, so it reaches the caller;
        /// only a KKMException is logged and gives null.
        /// </summary>
        public KKMOFDStatus OFDStatus
        {
            get
            {
                try
                {
                    ARMLogger.Trace("Получение статуса информационного обмена с ОФД");

                    string status = "0";

                    int index = 7;
                    CheckResult(_driver.DirectIO(176, ref index, ref status));

                    ARMLogger.Trace(status);

                    DateTime? firstDocDate = null;
                    int msgCount = 0;
                    int statusInt = -1;
                    if (!TryParseOFDStatus(status, out statusInt, out msgCount, out firstDocDate))
                    {
                        ARMLogger.Error(String.Format("Некорректная строка статуса ОФД: {0}", status));
                        throw new Exception("Некорректная строка статуса ОФД");
                    }

                    ARMLogger.Trace("Количество сообщений для ОФД: {0}", msgCount);
                    ARMLogger.Trace("Дата документа для ОФД первого в очереди: {0}", firstDocDate);

                    return new KKMOFDStatus(msgCount, firstDocDate);
                }
                catch (KKMException kkmExc)
                {
                    ARMLogger.Error("Ошибка при получении статуса информационного обмена с ОФД");
                    ARMLogger.Error(kkmExc.ToString());
                }
                return null;
            }
        }

        #endregion

        public Func<long> GetKKMChequeNumber { get; set; }
        /// <summary>
        /// Always throws with the message from KKMSysMessageUtils.
        /// </summary>
        public void Annulate()
        {
            throw new NotImplementedException(KKMSysMessageUtils.GetMessageNotImplementedAnnulate());
        }

        public decimal SalesSum
        {
            get { return 0.00M; }
        }

        public decimal ReturnsSum
        {
            get { return 0.00M; }
        }

        /// <summary>
        /// Releases the drawer and then the printer: disable, release, close and null each handle,
        /// so a second call finds both null and does nothing.
        /// </summary>
        public void Dispose()
        {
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

        public void SetKKMOperatorName()
        {
        }

        /// <summary>
        /// Reads the document number with DirectIO 176 at index 3, parsed with long.Parse, which
        /// throws on non-numeric text. The same index and string variables are then passed to
        /// DirectIO 178, whose reply becomes FN.
        /// </summary>
        public FiscalDocumentData FiscalDocumentData
        {
            get
            {
                var result = new FiscalDocumentData();
                int index = 3;
                string strValue = "0";
                CheckResult(_driver.DirectIO(176, ref index, ref strValue));
                result.FD = long.Parse(strValue);
                CheckResult(_driver.DirectIO(178, ref index, ref strValue));
                result.FN = strValue;
                return result;
            }
        }

        public bool SessionOpened
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the GetKizMarkProcessStatus method available
        /// to this class.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK i)
        {
            return GetKizMarkProcessStatus(i);
        }
        #endregion
    }
}
