/*
 * Drives a fiscal cash register through one shared interop driver object. Each operation sets
 * properties on that object, calls one of its methods, and reads result properties back, so calls
 * must not interleave. Initialize must run first: it creates the driver, derives the line width
 * that all text output uses, and writes three payment-name strings into a device table.
 * PrintCheque is the main path: it opens a session if needed, registers each item with its tags
 * and barcodes, and closes with payment sums, cancelling the open receipt if registration fails.
 * ErrorValidate turns device state into 0, -1 or 1, which the report methods use to retry or
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.IO;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.KKMWrapper;
using ralraRex.ARMCommon.Log;
using System.Threading;
using System.Xml;

namespace ralraRex.ARMCasher.ShtrihFRDriver_FFD_1_2
{
    /// <summary>
    /// The class keeps little state of its own: the computed line width, a flag for blank-line
    /// separation between discounted items, and a Z-report snapshot. Everything else lives in the
    /// shared driver object, whose properties act as the inputs and outputs of each call.
    /// </summary>
    public class ShtrihFRDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Characters per printed line, set by SetChequeWidth during Initialize. DrawString,
        /// PrintExtraChequeItemData, MultiLinePrint and the marking-code lines all lay out text
        /// against it, and MultiLinePrint divides by it, so it must be set before any printing.
        /// </summary>
        private int _chequeWidth;
        /// <summary>
        /// PrintCheque sets it at the start of each receipt. It is cleared the first time an item
        /// prints its undiscounted price, so every later such item gets a blank separator line
        /// before its price line.
        /// </summary>
        private bool _firstItem;
        /// <summary>
        /// Snapshot that PrintZReport takes before the device clears its counters. The ZReport
        /// getter consumes it once and sets it back to null.
        /// </summary>
        private KKMZReport preZReport;
        /// <summary>
        /// Printed by CloseCheck before the payment sums are sent; null or blank text prints
        /// nothing.
        /// </summary>
        public string EndText { get; set; }
        /// <summary>
        /// Access password assigned to the driver before table writes, fiscal-storage queries and
        /// date changes. It is static and not const, so a change affects every instance.
        /// </summary>
        private static int PASSWORD = 30;
        /// <summary>
        /// Upper bound on the item name length sent to the device when no smaller configured limit
        /// applies.
        /// </summary>
        private const int goodsNameMaxLength = 128;
        /// <summary>
        /// Byte size of each chunk that PrintQRCode loads into the device before printing a 2D
        /// code.
        /// </summary>
        private const int blockSize = 64;
        /// <summary>
        /// Static, so every instance shares one driver and each Initialize call replaces it. It
        /// stays null until Initialize runs, so any other member called first throws
        /// NullReferenceException.
        /// </summary>
        private static Interop.SHTRIH_FFD_12.DrvFR _driver;

        /// <summary>
        /// Value types for fiscal tags. FillTagValue uses the member to pick which driver value
        /// property to fill, and writes its integer value to the driver's TagType.
        /// </summary>
        public enum TagType : int
        {
            ttByte = 0,
            ttUint16 = 1,
            ttUint32 = 2,
            ttVLN = 3,
            ttFVLN = 4,
            ttBitMask = 5,
            ttUnixTime = 6,
            ttString = 7,
            ttSTLV = 8,
        }

        /// <summary>
        /// Must be called before any other member. A nonzero GetDeviceMetrics result means there is
        /// no connection and throws with the driver's description. After that the line width is
        /// computed and the payment-name strings are written.
        /// </summary>
        public void Initialize()
        {
            _driver = new Interop.SHTRIH_FFD_12.DrvFR();
            if (_driver.GetDeviceMetrics() != 0)
            {
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmWithDescription(_driver.ResultCodeDescription));
            }

            SetChequeWidth();
            SetPaymentTypeNames();
        }

        /// <summary>
        /// Writes three strings into field 1 of rows 2, 3 and 4 of device table 5; the last string
        /// is empty. CheckResult is called without its throw flag, so a failed write is only logged
        /// and Initialize continues.
        /// </summary>
        private void SetPaymentTypeNames()
        {
            try
            {
                ARMLogger.Trace("Запись наименований типов оплаты в таблицы ККМ");
                _driver.Password = PASSWORD;

                _driver.TableNumber = 5;
                ARMLogger.Trace("Тип платежа: банковской картой");
                _driver.RowNumber = 2;
                _driver.FieldNumber = 1;
                _driver.ValueOfFieldString = "БАНК. КАРТОЙ";
                CheckResult(_driver.WriteTable());

                ARMLogger.Trace("Тип платежа: кредитом");
                _driver.RowNumber = 3;
                _driver.FieldNumber = 1;
                _driver.ValueOfFieldString = "КРЕДИТОМ";
                CheckResult(_driver.WriteTable());

                ARMLogger.Trace("Тип платежа: пусто");
                _driver.RowNumber = 4;
                _driver.FieldNumber = 1;
                _driver.ValueOfFieldString = string.Empty;
                CheckResult(_driver.WriteTable());
            }
            catch (KKMException ex)
            {
                ARMLogger.Error(string.Format("Ошибка при записи наименований типов оплаты: {0}", ex.Message));
                ARMLogger.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Reads the font number from table 8, row 1, field 1, asks the driver for that font's
        /// metrics, and divides the print width by the character width. Example: print width 576
        /// and char width 12 give 48, which is stored as 47. A char width of 0 or less is treated
        /// as 1, and a quotient of 0 or less falls back to 35.
        /// </summary>
        private void SetChequeWidth()
        {
            _driver.TableNumber = 8;
            _driver.RowNumber = 1;
            _driver.FieldNumber = 1;
            _driver.Password = ShtrihFRDriver.PASSWORD;

            _driver.ReadTable();
            int fontType = _driver.ValueOfFieldInteger;

            _driver.FontType = fontType;
            _driver.GetFontMetrics();

            int charSize = _driver.CharWidth;
            charSize = charSize <= 0 ? 1 : charSize;
            int printWidth = _driver.PrintWidth;
            _chequeWidth = printWidth / charSize;
            _chequeWidth = _chequeWidth <= 0 ? 35 : _chequeWidth - 1;
        }

        /// <summary>
        /// Printed by PrintCheque for sales and returns, by each non-fiscal document when its
        /// header flag is set, and by the Z report when it is not blank.
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// Base-class hook. It prints one line in normal width and cuts it at the line width
        /// instead of wrapping it.
        /// </summary>
        protected override void DrawString(string str)
        {
            DrawString(str, false, false);
        }

        /// <summary>
        /// Lays out str as device lines and prints each one with PrintString, or with
        /// PrintWideString when isWide is set. The length check ignores "%##%", which marks a split
        /// point: the text after it is right-aligned. A string that is too long is broken into
        /// words and filled greedily when wrap is set; otherwise only its first _chequeWidth
        /// characters are kept.
        /// </summary>
        private void DrawString(string str, bool isWide, bool wrap)
        {
            var lines = new List<string>();
            if (str.Replace("%##%", "").Length > _chequeWidth)
            {
                if (wrap)
                {
                    // разбиение строки на слова
                    var words = str.Split(new char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                    // разбиение слов, длина которых превысит длину строки
                    var pieceCollection = new List<string>();
                    // Words longer than a line are cut into line-width pieces. Example: width 5
                    // and the word "ABCDEFGHIJKL" give "ABCDE", "FGHIJ" and "KL".
                    foreach (var word in words)
                    {
                        if (word.Length > _chequeWidth)
                        {
                            var piece = word;
                            do
                            {
                                pieceCollection.Add(piece.Substring(0, piece.Length > _chequeWidth ? _chequeWidth : piece.Length));
                                piece = piece.Substring(piece.Length > _chequeWidth ? _chequeWidth : piece.Length, piece.Length - (piece.Length > _chequeWidth ? _chequeWidth : piece.Length));
                            } while (piece.Length > 0);
                        }
                        else
                        {
                            pieceCollection.Add(word);
                        }
                    }

                    // Greedy fill: each piece is appended after a space while the result still
                    // fits. Otherwise the current line is emitted and the piece starts a new line.
                    // The last partial line is always added.
                    var line = string.Empty;
                    foreach (var s in pieceCollection)
                    {
                        if ((line + " " + s).Length > _chequeWidth)
                        {
                            lines.Add(line);
                            line = s;
                        }
                        else
                        {
                            line += " " + s;
                        }
                    }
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

            int i;
            for (i = 0; i < lines.Count; i++)
            { 
                // A line with exactly one marker becomes its left part padded so that the right
                // part ends at the line edge. Example: width 10 and "Total%##%5.00" give "Total "
                // followed by "5.00". With more than one marker, the markers are simply removed.
                if (lines[i].IndexOf("%##%") != -1)
                {
                    string[] tt = lines[i].Split(new string[] { "%##%" }, StringSplitOptions.None);
                    if (tt != null) 
                        if (tt.Length == 2) 
                            lines[i] = tt[0].PadRight(_chequeWidth - tt[1].Length) + tt[1]; 
                            else lines[i] = lines[i].Replace("%##%", ""); 
                    
                }
            }
            foreach (var t in lines)
            {
                ARMLogger.Trace("Печать строки: {0}", t);
                _driver.StringForPrinting = t;
                if (!isWide)
                {
                    _driver.PrintString();
                }
                else
                {
                    _driver.PrintWideString();
                }
            }
        }

        /// <summary>
        /// Prints header and value on one line, separated by spaces and "=". When their combined
        /// length reaches the line width, the header goes on its own line and the value is
        /// right-aligned on the next. Example: width 20 with "СКИДКА" and "10.00" leaves dif 9, so
        /// nine spaces go between the header and "=10.00".
        /// </summary>
        private void PrintExtraChequeItemData(string header, string value)
        {
            var dif = _chequeWidth - (header.Length + value.Length);
            if (dif > 0)
            {
                _driver.StringForPrinting = string.Format("{0}{1}{2}{3}", header, new string(' ', dif), "=", value);
                _driver.PrintString();
            }
            else // если информация не умещается на одной строке, печатает в две
            {
                _driver.StringForPrinting = header;
                _driver.PrintString();

                _driver.StringForPrinting = string.Format("{0}{1}{2}",
                    new string(' ', _chequeWidth - value.Length),
                    "=",
                    value);

                _driver.PrintString();
            }
        }

        /// <summary>
        /// Checks a marking code with the device before it is sold. The shared validation record is
        /// set to InProgress first. It becomes Failed if any later step throws, and the exception
        /// is rethrown; otherwise it becomes Successful at the end. The server code is logged, the
        /// local result goes to the base checks, and the code is then accepted.
        /// </summary>
        public override bool CheckKizMark(KIZ_MARK kizMark)
        { 
            _driver.Password = PASSWORD;

            var barCode = KIZ_MARK.GetKiz(kizMark.Kiz);
            var validationResult = new KizValidationResult { ValidationResult = 1, KMStatus = 0, KizMark = kizMark };
            SetKizValidationResult(barCode, validationResult, ProcessStatus.InProgress);

            try {
            if (!SessionOpened) OpenSession();

            _driver.BarCode = barCode;

            var kmStatus = kizMark.GetKMStatus();

            // An unknown status stops here, before anything is sent, and the catch below marks the
            // code as Failed.
            if (kmStatus == KMStatus.KM_INVALID_VALUE) throw new Exception( KKMSysMessageUtils.GetMessageKizMarkProcessStatusIsUnknown());

            // Each GetTagAsTLV call overwrites TLVDataHex with a single encoded tag. The hex for
            // tag 2108, tag 1023 and composite tag 1291 is therefore gathered in s and written
            // back as one string at the end.
            if (kmStatus == KMStatus.KM_SOLD || kmStatus == KMStatus.KM_RECEIVED)
            {
                _driver.ItemStatus = (int) kmStatus;
               
                var s = string.Empty;

                _driver.TLVDataHex = "";
                FillTagValue(2108, 0, TagType.ttByte);
                CheckResult(_driver.GetTagAsTLV(), true);
                s = _driver.TLVDataHex;

                FillTagValue(1023, kizMark.Quantity, TagType.ttFVLN);
                CheckResult(_driver.GetTagAsTLV(), true);
                s += _driver.TLVDataHex;

                // Opening the composite tag yields a TagID. The two child tags carry the integer
                // part of the quantity and the denominator, and both must name that TagID to be
                // attached to it.
                _driver.TagNumber = 1291;
                _driver.TagType = 8;
                CheckResult(_driver.FNBeginSTLVTag(), true);
                var tagId = _driver.TagID;

                _driver.TagNumber = 1293;
                _driver.TagType = (int)TagType.ttVLN;
                _driver.TagID = tagId;
                _driver.TagValueVLN = ((int)kizMark.Quantity).ToString();
                _driver.FNAddTag();

                _driver.TagNumber = 1294;
                _driver.TagType = (int)TagType.ttVLN;
                _driver.TagID = tagId;
                _driver.TagValueVLN = kizMark.Denominator.ToString();
                _driver.FNAddTag();

                _driver.TagNumber = 1291;
                _driver.TagType = 8;
                CheckResult(_driver.GetTagAsTLV(), true);
                s += _driver.TLVDataHex;

                _driver.TLVDataHex = s;
            }
            else if (kmStatus == KMStatus.KM_BLANK || kmStatus == KMStatus.KM_WARRANTY)
            {
                // For these two statuses no tag data goes with the check; TLVDataHex is cleared so
                // that hex left from an earlier call is not sent.
                _driver.ItemStatus = (int)kmStatus;
                _driver.TLVDataHex = "";
            }

            _driver.CheckItemMode = 0;
            _driver.FNCheckItemBarcode();

            // Result properties are read right after the check call, before later driver calls
            // replace them. Only the server error code and the local result feed further checks;
            // the local error and marking type are just logged.
            int checkItemLocalResult = _driver.CheckItemLocalResult;
            int checkItemLocalError = _driver.CheckItemLocalError;
            int markingType = _driver.MarkingType2;
            int kMServerErrorCode = _driver.KMServerErrorCode;
            int kMServerCheckingStatus = _driver.KMServerCheckingStatus;

            ARMLogger.LogMessage(string.Format("CheckItemLocalResult:{0}, CheckItemLocalError:{1}, MarkingType2:{2}", checkItemLocalResult, checkItemLocalError, markingType));
            // The server code only produces a log message here and never throws.
            CheckKizValidationServerResponse(kMServerErrorCode);
            base.CheckKizValidationResults((uint)checkItemLocalResult);

            _driver.FNAcceptMakringCode();
            validationResult.KMStatus = (int)kmStatus;

                // This runs inside the try, so a positive result, or code 115 thrown by
                // ErrorValidate, also ends with the record marked Failed.
                if (ErrorValidate() > 0) throw new KKMException(_driver.ResultCodeDescription);
            } catch (Exception) {
                SetKizValidationResult(barCode, validationResult, ProcessStatus.Failed);
                throw; 
            }

            SetKizValidationResult(barCode, validationResult, ProcessStatus.Successful);
            
            return true;
        }

        /// <summary>
        /// Maps the server error code to a message and logs it: 0 as success, and 1 to 5 through
        /// ProcessValidationError, which also only logs. Any other code produces nothing, and no
        /// case throws.
        /// </summary>
        private void CheckKizValidationServerResponse(int result)
        {
            string resultMessage;
            switch (result)
            {
                case 0:
                    resultMessage = "Статус успешно изменен";
                    ARMLogger.LogMessage(resultMessage);
                    break;
                case 1:
                    resultMessage = "КИЗ отсутствует в базе Серверы СКЗКМ или КИЗ отсутствует в базе ИСМ";
                    ProcessValidationError(resultMessage);
                    break;
                case 2:
                    resultMessage = "Не корректен формат КИЗ";
                    ProcessValidationError(resultMessage);
                    break;
                case 3:
                    resultMessage = "Криптографическая проверка КПКИЗ дала отрицательный результат";
                    ProcessValidationError(resultMessage);
                    break;
                case 4:
                    resultMessage = "КИЗ имеет в базе Серверы СКЗКМ статус не совместимый с запрашиваемым изменением. Например, запрошено изменение статуса «Выбыл в розничной сети» в то время, как товар уже был продан. Иными словами, запрашивается запрещенное изменение статуса кода маркировки";
                    ProcessValidationError(resultMessage);
                    break;
                case 5:
                    resultMessage = "В списке вложения обнаружены ошибки";
                    ProcessValidationError(resultMessage);
                    break;
            }
        }

        /// <summary>
        /// Handles server codes 1 to 5 by logging them only, so the caller continues.
        /// </summary>
        private void ProcessValidationError(string result)
        {
            ARMLogger.LogMessage(result);
        }

        ///<summary>
        // регистрация строки в чеке
        ///</summary>
        private void RegisterChequeItem(int chequeType, KKM_CHEQUE_ITEM item, KkmContractorInfo contractorInfo, KKM_CHEQUE cheque)
        {
            // Runs once per item, after OpenCheck. It prints optional lines before the item, fills
            // the driver properties, and calls FNOperation, which throws on failure. It then sends
            // receipt tags and barcodes and prints optional lines after the item. The discount
            // used for printing is the item discount plus the credit discount.
            var itemNewPrice = item.ItemNewPrice();
            var quantity = item.QUANTITY;
            var discount = item.SUMM_DISCOUNT + item.CREDIT_DISCOUNT;
            var vat = item.VAT_SAL;
            var itemName = item.TITLE;
            var itemType = item.ItemType;

            // Zero-quantity items are skipped entirely; nothing is printed or registered for them.
            if (item.QUANTITY == 0)
            {
                return;
            }

            // The blank line separates discounted items but is not printed before the first one in
            // a receipt.
            if (KkmWrapperSettings.PrintPriceForItemWithoutDiscount && discount > 0)
            {
                if (!_firstItem)
                {
                    _driver.StringForPrinting = string.Empty;
                    _driver.PrintString();
                }
                _firstItem = false;
                PrintExtraChequeItemData("ЦЕНА БЕЗ СКИДКИ", item.LOT_PRICE_VAT.FormatDecimal());
            }

            // A positive configured limit wins when the name exceeds it; otherwise names longer
            // than 128 are cut. Example: limit 40 and a 50-character name give 40 characters.
            // Limit 200 and a 150-character name fall through to the second branch and are cut to
            // 128.
            var maxItemNameLength = KkmWrapperSettings.MaxItemNameLength;
            if (maxItemNameLength > 0 && itemName.Length > maxItemNameLength)
            {
                itemName = itemName.Substring(0, maxItemNameLength);
            }
            else if(itemName.Length > goodsNameMaxLength) // обрезаем страку , если больше допустимой длины 128 знаков
            {
                itemName = itemName.Substring(0, goodsNameMaxLength); 
            }

            ARMLogger.Trace("Наименование товара: {0}", itemName);
        
            // With merging enabled, a fractional item is sent as one unit priced at the line
            // total. Example: unit price 100 and quantity 0.5 give Price 50 and Quantity 1.
            if (AppConfigurator.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)
            {
                _driver.Price = itemNewPrice * quantity;
                _driver.Quantity = 1;
            }
            else
            {
                _driver.Price = itemNewPrice;
                _driver.Quantity = Convert.ToDouble(quantity);
            }
            
            ARMLogger.Trace("Цена: {0}", _driver.Price);
            ARMLogger.Trace("Количество: {0}", _driver.Quantity);

            _driver.Department = 0;
            // Tax slot from GetVatNumber: rate 0 uses slot 4, rate 10 uses slot 2, and any other
            // rate uses slot 1.
            _driver.Tax1 = GetVatNumber(vat).Key;

            ARMLogger.Trace("Номер налоговой ставки: {0}", _driver.Tax1);
            
            // Precedence is service 4, marked goods 33, item types 1 to 3 as 10, and everything
            // else 1. When SkipCalculationSign is set, PaymentItemSign is not assigned and keeps
            // its previous driver value.
            if (!AppConfigManager.SkipCalculationSign)
            {
                if (item.IsService)
                {
                    _driver.PaymentItemSign = 4;
                }
                else if (item.IsKiz)
                {
                    _driver.PaymentItemSign = 33;
                }
                else
                {
                    if (item.ItemType == 1 || item.ItemType == 2 || item.ItemType == 3)
                    {
                        _driver.PaymentItemSign = 10; // платеж
                    }
                    else
                    {
                        _driver.PaymentItemSign = 1; // товар
                    }
                }
            }

            // ItemType is also sent unchanged as the payment type sign.
            _driver.PaymentTypeSign = itemType;
            _driver.StringForPrinting = itemName;
            _driver.CheckType = chequeType;
            _driver.MeasureUnit = 0;

            // A fractional quantity is sent as a fraction unless the denominator equals the
            // quantity. The numerator is the quantity truncated to an integer; otherwise the flag
            // is cleared so a previous item's fraction does not carry over.
            if (item.Numerator < item.Denominator && item.Denominator != quantity)
            {
                _driver.DivisionalQuantity = true;
                _driver.Numerator = ((int)quantity).ToString();
                _driver.Denominator = item.Denominator.ToString();
            }
            else
            {
                _driver.DivisionalQuantity = false;
            }

            // Throws on failure, so nothing after it runs for a rejected item and PrintCheque's
            // catch cancels the receipt.
            CheckResult(_driver.FNOperation(), true);

            // Sends the receipt-wide marking tags again after each successfully registered item,
            // as long as any item in the cheque is marked.
            SetAdditionalChequeInfo(cheque);

            // The marking code, normalised by KIZ_MARK.GetKiz, is sent first, then the plain
            // barcode if there is one. BarCode is set just before each FNSendItemBarcode call.
            if (item.IsKiz && !string.IsNullOrEmpty(item.KIZ))
            {
                string kiz = KIZ_MARK.GetKiz(item.KIZ);
                _driver.BarCode = kiz;

                _driver.FNSendItemBarcode();
            }

            if (!string.IsNullOrEmpty(item.BARCODE))
            {
                _driver.BarCode = item.BARCODE;
                _driver.FNSendItemBarcode();
            }

            if (KkmWrapperSettings.PrintSummDiscountForItem && discount > 0)
            {
                PrintExtraChequeItemData("СКИДКА", discount.FormatDecimal());
            }

            if (KkmWrapperSettings.PrintSummForItemWithoutDiscount && discount > 0)
            {
                PrintExtraChequeItemData("СУММА БЕЗ СКИДКИ", (item.LOT_PRICE_VAT*item.QUANTITY).FormatDecimal());
            }

            // The label, GTIN and SGTIN share one line, with spaces before the SGTIN, when they
            // fit with at least one spare column; otherwise each gets its own line. Example: width
            // 40 with a 5-character label, 14-character GTIN and 13-character SGTIN gives 33,
            // which is below 40, so 8 spaces go between GTIN and SGTIN.
            if (!string.IsNullOrEmpty(item.GTIN) && !string.IsNullOrEmpty(item.SGTIN))
            {
                var gtinLabel = " КТН:";
                if (_chequeWidth <= item.GTIN.Length + item.SGTIN.Length + gtinLabel.Length + 1)
                {
                    DrawString(gtinLabel);
                    DrawString(item.GTIN);
                    DrawString(item.SGTIN);
                }
                else
                {
                    DrawString(string.Format("{0}{1}{3}{2}", gtinLabel, item.GTIN, item.SGTIN, new string(' ', _chequeWidth - (item.GTIN.Length + item.SGTIN.Length + gtinLabel.Length))));
                }
            }

            if (item.PRINT_GROUP_BARCODE && !string.IsNullOrEmpty(item.BARCODE))
            {
                var gtinLabel = " Код СИЗ:";
                // When the label and the barcode do not fit on one line, each part gets its own
                // line.
                if (_chequeWidth < item.BARCODE.Length + gtinLabel.Length)
                {
                    DrawString(gtinLabel);
                    DrawString(item.BARCODE);
                }
                else
                {
                    // Example: width 40, the 9-character label and a 13-character barcode leave 18
                    // spaces between them.
                    DrawString(string.Format("{0}{2}{1}", gtinLabel, item.BARCODE, new string(' ', _chequeWidth - (item.BARCODE.Length + gtinLabel.Length))));
                }
            }
        }

        /// <summary>
        /// Picks a marking type from the barcode length alone: 13 characters give 0x450D, 8 give
        /// 0x4508, and anything else gives 0. Null is treated as empty and so also gives 0.
        /// </summary>
        private int GetMarkingType(string barcode)
        {
            barcode = barcode ?? string.Empty;
            int markingType;
            if (barcode.Length == 13) //EAN-13
                markingType = 0x450D;
            else if (barcode.Length == 8) //EAN-8
                markingType = 0x4508;
            else
                markingType = 0;
            return markingType;
        }

        /// <summary>
        /// Codes starting with "MDE" are treated as Base64 and decoded through UTF-8 first; invalid
        /// Base64 throws FormatException. The result becomes ASCII bytes, where any non-ASCII
        /// character turns into '?'.
        /// </summary>
        private byte[] GetKizBytes(string kiz)
        {
            if (kiz.StartsWith("MDE"))
            {
                var encoded = Convert.FromBase64String(kiz);
                kiz = Encoding.UTF8.GetString(encoded);
            }

            return Encoding.ASCII.GetBytes(kiz);
        }

        /// <summary>
        /// Null or blank text prints nothing. Otherwise each newline-separated part is wrapped on
        /// its own, so an explicit line break always starts a new device line.
        /// </summary>
        private void PrintMultilineText(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;

            var lines = text.Split(new char[] { '\n' });
            foreach (var t in lines)
            {
                DrawString(t, false, true);
            }
        }

        protected override void PrintStringWrap(string data)
        {
            PrintMultilineText(data);
        }

        /// <summary>
        /// Called by PrintCheque after all items are registered. It prints EndText, may send the
        /// receipt by email, prints a credit line, fills the payment sums, and closes with
        /// FNCloseCheckEx, which throws on failure. Validation records are cleared only after a
        /// successful close.
        /// </summary>
        public void CloseCheck(KKM_CHEQUE cheque)
        {
            ARMLogger.Trace("Закрытие чека");
            PrintMultilineText(EndText);
            
            // Email is sent only for receipts marked not to print that have a non-blank client id,
            // which is used as the address. A failed send throws before the receipt is closed.
            if (cheque.NoPrint && !string.IsNullOrWhiteSpace(cheque.ClientID))
            {
                ARMLogger.Trace("Отправка электронного чека на адрес покупателя: {0}", cheque.ClientID);
                _driver.CustomerEmail = cheque.ClientID;
                CheckResult(_driver.FNSendCustomerEmail(),true);
            }

            // The larger of the amount received and the cash part is sent as cash. Example: 500
            // received against 430 in cash sends 500.
            decimal cashSum = cheque.Recive > cheque.SUM_CASH ? cheque.Recive : cheque.SUM_CASH;

            if (cheque.SUM_CREDIT > 0)
            {
                PrintMultilineText(string.Format(cheque.RegisterCreditPaymentsInKKM ? "Возмещение СК: {0}" : "Возмещение по льготе: {0}", cheque.SUM_CREDIT.ToString("0.00", CultureInfo.InvariantCulture)));
            }

            // A zero tax system leaves the driver's current TaxType unchanged.
            if (cheque.SNO != 0)
            {
                _driver.TaxType = cheque.SNO;
            }

            _driver.StringForPrinting = null;

            _driver.Summ1 = cashSum;
            _driver.Summ2 = cheque.SUM_CARD;
            // Credit is sent as the third payment sum only when credit payments are registered in
            // the device; otherwise it appears only in the printed line above.
            _driver.Summ3 = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0m;
            _driver.Summ4 = 0;
            _driver.Summ14 = cheque.SUM_PREPAYMENT;

            // The difference between the sum of unit price times quantity and the sum of item
            // totals net of credit discount, in hundredths and truncated to int. Example: price
            // 33.34, quantity 3, SUMM 100.00 and no credit discount give 0.02, which is sent as 2.
            _driver.RoundingSumm = (int)(cheque.CHEQUE_ITEMS.Sum(item => item.ItemNewPrice() * item.QUANTITY - (item.SUMM - item.CREDIT_DISCOUNT)) * 100);

            ARMLogger.Trace("Сумма наличными: {0}", _driver.Summ1);
            ARMLogger.Trace("Сумма картой: {0}", _driver.Summ2);
            ARMLogger.Trace("Сумма кредитом: {0}", _driver.Summ3);

            CheckResult(_driver.FNCloseCheckEx(), true);
            base.ClearKizValidationResults();
        }

        /// <summary>
        /// A zero amount does nothing. If the status query reports mode 4, which SessionOpened
        /// treats as no open session, a session is opened with FNOpenSession and given two seconds
        /// before the deposit. A failed deposit throws.
        /// </summary>
        public void CashIncome(decimal summ)
        {
            if (summ == 0) return;
             
            _driver.GetShortECRStatus();
            int resultCode = _driver.ResultCode;
            int ECRModeInt = _driver.ECRMode;

            if (ECRModeInt == 4)
            {
                _driver.Password = ShtrihFRDriver.PASSWORD;
                CheckResult(_driver.FNOpenSession());
                Thread.Sleep(2000);
            }
       
            // The result is ignored, so device conditions are waited out or reported here; only
            // code 115 turns into an exception.
            ErrorValidate();

            _driver.Summ1 = summ;
            ARMLogger.Trace("Внесение наличных в кассу: {0}", _driver.Summ1);

            CheckResult(_driver.CashIncome(), true);
        }

        /// <summary>
        /// Unlike CashIncome, no session check is made before withdrawing.
        /// </summary>
        public void CashOutcome(decimal summ)
        {
            if (summ == 0) return;

            _driver.Summ1 = summ;
            ARMLogger.Trace("Изъятие наличных из кассы: {0}", _driver.Summ1);
            CheckResult(_driver.CashOutcome(), true);
        }

        /// <summary>
        /// Polls until the device state allows continuing, then returns 0. Codes 6, 80, 88 and -1
        /// return -1, and 88 continues printing first. Code 8, and any unknown code after a message
        /// box, return 1; code 115 throws. For codes 0, 107 and 108 the printer sub-mode decides: 0
        /// returns 0; 1 or 2 show a no-paper message; 3 continues printing; 4 and 5 pause 200 ms;
        /// then the loop polls again. Callers throw on positive results, and several retry on -1.
        /// </summary>
        private int ErrorValidate()
        {
            while (true)
            {
                // On the first pass the code comes from whichever driver call ran before, because
                // it is read before GetShortECRStatus; on later passes it is that status call's
                // own result.
                var resultCode = _driver.ResultCode;
                var resultCodeDescription = _driver.ResultCodeDescription;

                _driver.GetShortECRStatus();
                var @mode = (ECRModes)_driver.ECRMode;
                var advancedMode = _driver.ECRAdvancedMode;

                // A code of -1 gets one retry after three seconds; if it is still -1, the method
                // returns -1 below.
                if (resultCode == -1)
                {
                    Thread.Sleep(3000);
                    _driver.GetShortECRStatus();
                    resultCode = _driver.ResultCode;
                    mode = (ECRModes)_driver.ECRMode;
                    advancedMode = _driver.ECRAdvancedMode;
                }
               

                switch (resultCode)
                {
                    case 0: // Ошибок нет
                    case 107:
                    case 108:
                        break;
                    default:
                        switch (resultCode)
                        {
                            case 6:
                                return -1;
                            case 8:
                                return 1;
                            case -1:
                                return -1;
                            case 80:
                                return -1;
                            case 88:
                                _driver.ContinuePrint();
                                return -1;
                            case 115:
                                throw new KKMException(KKMSysMessageUtils.GetMessageCommandIsNotSupportedInThisModeWithCode(Extentions.GetAttributeDescription(mode)));
                            default:
                                MessageBox.Show(resultCodeDescription, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return 1;
                        }
                }

                // Reached only for codes 0, 107 and 108; every other code has already returned or
                // thrown above.
                if (advancedMode == 0) return 0;
                if (advancedMode == 1 || advancedMode == 2)
                {
                    MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                if (advancedMode == 3)
                {
                    _driver.ContinuePrint();
                    Thread.Sleep(200);
                }
                if (advancedMode == 4)
                {
                    Thread.Sleep(200);
                }
                if (advancedMode == 5)
                {
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// Sends supplier and agent tags for the item, then, for marked items, tag 1191 as a string
        /// built by GetAdditionalChequeItemInfo. A failed send is logged, not thrown.
        /// </summary>
        private void SetAdditionalChequeItemProps(KKM_CHEQUE_ITEM chequeItem, KkmContractorInfo contractorInfo)
        {
            SetSupplierInfo(chequeItem, contractorInfo);
            if (chequeItem.IsKiz)
            {
                FillTagValue(1191, GetAdditionalChequeItemInfo(chequeItem));
                CheckResult(_driver.FNSendTagOperation());
            }
        }
        
        /// <summary>
        /// Nothing is sent without supplier info. An off-balance item with contractor data gets
        /// composite tag 1223 filled with seven string child tags, followed by agent bit 6. A
        /// commission item gets agent bit 5. Other items get no tags.
        /// </summary>
        private void SetSupplierInfo(KKM_CHEQUE_ITEM item, KkmContractorInfo contractorInfo)
        {
            if (item.SupplierInfo == null)
                return;

            if (item.OffBalance && contractorInfo != null)
            {
                _driver.TagNumber = 1223;
                CheckResult(_driver.FNBeginSTLVTag(), true);
                var tagId = _driver.TagID;
                FillTagValue(1005, contractorInfo.BankAddress, tagId);
                _driver.FNAddTag();

                FillTagValue(1016, contractorInfo.BankInn, tagId);
                _driver.FNAddTag();

                FillTagValue(1026, contractorInfo.Bank, tagId);
                _driver.FNAddTag();

                FillTagValue(1044, "Оплата", tagId);
                _driver.FNAddTag();

                FillTagValue(1073, item.SupplierInfo.Phone, tagId);
                _driver.FNAddTag();

                FillTagValue(1074, contractorInfo.Phone, tagId);
                _driver.FNAddTag();

                FillTagValue(1075, contractorInfo.BankPhone, tagId);
                _driver.FNAddTag();

                _driver.FNSendSTLVTagOperation();

                SetSupplierInfo(item, 6);
            }
            else if (item.SupplierInfo.IsComittent)
            {
                SetSupplierInfo(item, 5);
            }
        }

        /// <summary>
        /// Sends tag 1222 as a byte with only the agent bit set, so 6 gives 64 and 5 gives 32.
        /// Composite tag 1224 follows only when the supplier has a phone or a name, with one child
        /// tag for each value present. Tag 1226 with the supplier INN is always sent. Failures are
        /// logged, not thrown.
        /// </summary>
        private void SetSupplierInfo(KKM_CHEQUE_ITEM item, int agent)
        {
            _driver.TagNumber = 1222;
            _driver.TagValueInt = 1 << agent;
            _driver.TagType = 0;
            CheckResult(_driver.FNSendTagOperation());
            if (!string.IsNullOrEmpty(item.SupplierInfo.Phone) || !string.IsNullOrEmpty(item.SupplierInfo.Name))
            {
                _driver.TagNumber = 1224;
                CheckResult(_driver.FNBeginSTLVTag());
                var tagId = _driver.TagID;

                if (!string.IsNullOrEmpty(item.SupplierInfo.Phone))
                {
                    FillTagValue(1171, item.SupplierInfo.Phone, tagId);
                    CheckResult(_driver.FNAddTag());
                }
                if (!string.IsNullOrEmpty(item.SupplierInfo.Name))
                {
                    FillTagValue(1225, item.SupplierInfo.Name, tagId);
                    CheckResult(_driver.FNAddTag());
                }
                CheckResult(_driver.FNSendSTLVTagOperation());
            }

            _driver.TagNumber = 1226;
            _driver.TagValueStr = item.SupplierInfo.INN;
            _driver.TagType = (int)TagType.ttString;
            CheckResult(_driver.FNSendTagOperation());
        }

        /// <summary>
        /// Does nothing unless at least one item in the cheque is marked. Otherwise it sends tags
        /// 1262 to 1265 one by one as string tags, the last one built from the whole cheque by
        /// GetAdditionalChequeItemInfoValue. Failures are logged only.
        /// </summary>
        private void SetAdditionalChequeInfo(KKM_CHEQUE cheque)
        {
            if (!cheque.CHEQUE_ITEMS.Any(i => i.IsKiz)) return;

            FillTagValue(1262, "020", TagType.ttString);
            CheckResult(_driver.FNSendTagOperation());

            FillTagValue(1263, "14.12.2018", TagType.ttString);
            CheckResult(_driver.FNSendTagOperation());

            FillTagValue(1264, "1556", TagType.ttString);
            CheckResult(_driver.FNSendTagOperation());

            FillTagValue(1265, GetAdditionalChequeItemInfoValue(cheque), TagType.ttString);
            CheckResult(_driver.FNSendTagOperation());
        }

        /// <summary>
        /// Sends the same four values as SetAdditionalChequeInfo, but as children of composite tag
        /// 1261, sent once after all items. FillTagValue is called without a tag id, so the TagID
        /// left by FNBeginSTLVTag stays in place for each child.
        /// </summary>
        private void SetAdditionalInfo(KKM_CHEQUE cheque)
        {
            if (!cheque.CHEQUE_ITEMS.Any(i => i.IsKiz)) return;

            _driver.TagNumber = 1261;
            _driver.FNBeginSTLVTag();

            FillTagValue(1262, "020", TagType.ttString);
            _driver.FNAddTag();

            FillTagValue(1263, "14.12.2018", TagType.ttString);
            _driver.FNAddTag();

            FillTagValue(1264, "1556", TagType.ttString);
            _driver.FNAddTag();

            FillTagValue(1265, GetAdditionalChequeItemInfoValue(cheque), TagType.ttString);
            _driver.FNAddTag();

            _driver.TagNumber = 1261;
            _driver.FNSendSTLVTag();
        }

        /// <summary>
        /// Sets the tag number and type, plus the one value property that matches the type,
        /// converting value with Convert. Bit-mask and composite types set no value. ttUint16 goes
        /// through Convert.ToInt16, so values above 32767 throw OverflowException. TagID is written
        /// only for a nonzero tagId, so 0 leaves the current TagID in place.
        /// </summary>
        private void FillTagValue<T>(int tagNumber, T value, TagType tagType, int tagId = 0)
        {
            _driver.TagNumber = tagNumber;
            _driver.TagType = (int)tagType;

            switch (tagType)
            {
                case TagType.ttByte:
                    _driver.TagValueInt = Convert.ToInt32(value);
                    break;
                case TagType.ttUint16:
                    _driver.TagValueInt = Convert.ToInt16(value);
                    break;
                case TagType.ttUint32:
                    _driver.TagValueInt = Convert.ToInt32(value);
                    break;
                case TagType.ttVLN:
                    _driver.TagValueVLN = Convert.ToString(value);
                    break;
                case TagType.ttFVLN:
                    _driver.TagValueFVLN = Convert.ToDecimal(value);
                    break;
                case TagType.ttUnixTime:
                    _driver.TagValueDateTime = Convert.ToDateTime(value);
                    break;
                case TagType.ttString:
                    _driver.TagValueStr = Convert.ToString(value);
                    break;
            }

            if (tagId != 0)
                _driver.TagID = tagId;
        }

        /// <summary>
        /// Fills a string tag and leaves TagID as it was.
        /// </summary>
        private void FillTagValue(int tagNumber, string value)
        {
            _driver.TagNumber = tagNumber;
            _driver.TagValueStr = value;
            _driver.TagType = (int) TagType.ttString;
        }

        /// <summary>
        /// Always writes TagID, including 0, unlike the generic overload.
        /// </summary>
        private void FillTagValue(int tagNumber, string value, int tagId)
        {
            FillTagValue(tagNumber, value);
            _driver.TagID = tagId;
        }


        /// <summary>
        /// Sends tag 1203 with the operator INN only when one is set; a failure is logged, not
        /// thrown.
        /// </summary>
        private void SetOperatorINN()
        {
            if (!string.IsNullOrEmpty(OperatorInn))
            {
                _driver.TagNumber = 1203;
                _driver.TagType = (int)TagType.ttString;
                _driver.TagValueStr = OperatorInn;
                CheckResult(_driver.FNSendTag());
            }
        }
        
        /// <summary>
        /// The two-second pause follows the open call; a failed open is logged by CheckResult and
        /// not thrown.
        /// </summary>
        private void OpenSession()
        {
            CheckResult(_driver.OpenSession());

            Thread.Sleep(2000);
        }

        /// <summary>
        /// After the mode guard and session check, the KKM name is printed in width-sized pieces.
        /// Sales and returns go through open, item registration and close. Cash deposits and
        /// withdrawals go through CashIncome or CashOutcome. Other types only get the name printed.
        /// The returned number comes from KKMChequeNumber, which is 0 when it cannot be read.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // Reset for each receipt, so the first discounted item gets no blank line before it.
            _firstItem = true;

            var @mode = (ECRModes)_driver.ECRMode;
           
            // A long report in progress blocks receipt printing and throws with the current mode.
            if (@mode == ECRModes.PrintingFullReport || @mode == ECRModes.PrintLongReportEKLZ)
            {
                throw new KKMException(KKMSysMessageUtils.GetMessageInvalidMode(_driver.ECRMode.ToString()));
            }


            ARMLogger.Trace("ECRMode: {0}", _driver.ECRMode);

            if (!SessionOpened)
                OpenSession();
            MultiLinePrint(kkmName);

            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sales || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Back)
            {
                PrintMultilineText(HeaderText);

                // Under this licence flag a deposit notice is printed when any item has type 1 or
                // 2.
                if (AppConfigurator.IsGardeliaLic)
                {
                    if (cheque.CHEQUE_ITEMS.Any(x => x.ItemType == 2 || x.ItemType == 1))
                        DrawString("Обеспечительный платеж, невозврат при невыкупе товара", false, true);
                }

                // Returns use type 2 and sales type 0; the same value is passed to every
                // RegisterChequeItem call.
                int chequeType = cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Back ? 2 : 0;
                _driver.CheckType = chequeType; // CT_SELL = 0;	// чек продажи, CT_BUY = 1; // чек покупки, CT_SELL_RETURN = 2; // чек возврата продажи, CT_BUY_RETURN = 3; // чек возврата покупки

                // For digital-only receipts, field 7 of row 1 in table 17 is set to 1 before the
                // receipt is opened.
                if (cheque.DigitalOnly)
                {
                    _driver.TableNumber = 17;
                    _driver.RowNumber = 1;
                    _driver.FieldNumber = 7;
                    _driver.ValueOfFieldInteger = 1; // без печати
                    _driver.WriteTable();
                }

                // This runs before the try below, so a failure here throws without Annulate being
                // called.
                CheckResult(_driver.OpenCheck(), true);
                // If item registration throws, the open cheque is cancelled and the exception is
                // passed on. Otherwise CloseCheck runs.
                try
                {
                    foreach (var chequeItem in cheque.CHEQUE_ITEMS)
                    {
                        RegisterChequeItem(chequeType, chequeItem, cheque.ContractorInfo, cheque);
                    }

                    SetOperatorINN();
                    SetAdditionalInfo(cheque);

                    if (cheque.SUM_DISCOUNT > 0)
                    {
                        if (KkmWrapperSettings.PrintDiscountPercent)
                        {
                            // Discount as a percent of the undiscounted total. Example: SUMM 900
                            // and discount 100 print 10%.
                            PrintExtraChequeItemData("СКИДКА НА ЧЕК", (100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal() + "%");
                        }

                        if (KkmWrapperSettings.PrintDiscountSumm)
                        {
                            PrintExtraChequeItemData("СКИДКА НА ЧЕК", (cheque.SUM_DISCOUNT).FormatDecimal());
                        }

                        if (KkmWrapperSettings.PrintSummForChequeWithoutDiscount)
                        {
                            PrintExtraChequeItemData("ИТОГ ПО ЧЕКУ БЕЗ СКИДКИ", cheque.SumWithoutDiscount.FormatDecimal());
                        }
                    }

                    if (parameters != null)
                    {
                        PrintDiscountInfo(parameters);
                    }

                    // The result is ignored; only code 115 throws here, and the catch then cancels
                    // the receipt.
                    ErrorValidate();
                }
                catch (Exception)
                {
                    Annulate();
                    throw;
                }
                // Outside the try, so a failure while closing does not cancel the receipt.
                CloseCheck(cheque);
            }
            else if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CashIncome || cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CashOutcome)
            {
                // Called before the cash operation; its result is ignored.
                ErrorValidate();

                switch (cheque.CHEQUE_TYPE_ENUM)
                {
                    case KKM_ChequeType.CashIncome:
                        CashIncome(cheque.SUMM);
                        break;
                    case KKM_ChequeType.CashOutcome:
                        CashOutcome(cheque.SUMM);
                        break;
                    default:
                        break;
                }
            }

           
                

            ErrorValidate();

            return KKMChequeNumber;
        }

        /// <summary>
        /// Maps a VAT rate to a device tax slot and a letter; RegisterChequeItem uses only the
        /// slot. Rate 0 gives 4, rate 10 gives 2, and any other rate gives 1.
        /// </summary>
        private static KeyValuePair<int, char> GetVatNumber(int vat)
        {
            KeyValuePair<int, char> result;
            switch (vat)
            {
                case 0:
                    result = new KeyValuePair<int, char>(4, 'Г');
                    break;
                case 10:
                    result = new KeyValuePair<int, char>(2, 'Б');
                    break;
                default:
                    result = new KeyValuePair<int, char>(1, 'А');
                    break;
            }
            return result;
        }

        // Строка в нескольких строках
        private void MultiLinePrint(string message)
        {
                // Prints the message in consecutive chunks of _chequeWidth characters. Example:
                // width 10 and 23 characters give chunks of 10, 10 and 3. An empty message still
                // runs once, because (0 - 1) / 10 is 0 in integer division, and prints an empty
                // line.
                for (int k = 0; k <= ((message.Length - 1) / _chequeWidth); k++)
                {
                  int lenght = (k + 1) * _chequeWidth >= message.Length ?  message.Length - (k * _chequeWidth) : _chequeWidth ;
                    DrawString(message.Substring(k * _chequeWidth, lenght));
                }
        }

        /// <summary>
        /// Напечатать X-отчет
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            // Prints the cashier line, waits half a second, and prints the report without
            // clearing. A positive ErrorValidate result throws; -1 is not retried here, unlike the
            // other reports.
            _driver.StringForPrinting = String.Format("Кассир: {0}", OperatorName);
            _driver.PrintString();

            Thread.Sleep(500);
            _driver.PrintReportWithoutCleaning();

            int result = ErrorValidate();

            if (result > 0)
            {
                throw new KKMException(_driver.ResultCodeDescription);
            };
        }

        public void PrintCurrentCalcStateReport()
        {
            // Cancels any open receipt first. The loop repeats the command while ErrorValidate
            // returns -1, throws on a positive result, and ends on 0.
            Annulate();
            int validateResult;
            do
            {
                ARMLogger.Trace("Формирование отчета о состоянии расчетов");

                _driver.Password = PASSWORD;
                _driver.FNBuildCalculationStateReport();

                validateResult = ErrorValidate();

                if (validateResult > 0)
                {
                    throw new KKMException(_driver.ResultCodeDescription);
                };
            }
            while (validateResult != 0);
        }

        /// <summary>
        /// Напечатать Z-отчет
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            // Same retry pattern as the calculation report; the cashier and header lines are
            // printed again on each attempt.
            Annulate();
            
            int validateResult;
            do
            {
                DrawString(String.Format("Кассир: {0}", OperatorName));
                if (!String.IsNullOrWhiteSpace(HeaderText))
                    DrawString(HeaderText);

                // The ZReport getter runs before clearing, so the snapshot holds the session
                // totals. After the report, ZReport returns this snapshot once, with a fresh
                // report number and non-reset sum.
                preZReport = ZReport;

                _driver.PrintReportWithCleaning();

                Thread.Sleep(2000);
                validateResult = ErrorValidate();

                if (validateResult > 0)
                {
                    throw new KKMException(_driver.ResultCodeDescription);
                };
            }
            while (validateResult != 0);
        }

        /// <summary>
        /// Напечатать налоговый отчет
        /// </summary>
        public void PrintTaxReport()
        {
            // Same loop as PrintZReport, with a cashier line but no header and no snapshot.
            Annulate();
            int validateResult;
            do
            {
                DrawString(String.Format("Кассир: {0}", OperatorName));
                _driver.PrintTaxReport();
                validateResult = ErrorValidate();

                if (validateResult > 0)
                {
                    throw new KKMException(_driver.ResultCodeDescription);
                };
            }
            while (validateResult != 0);
        }
        
        /// <summary>
        /// Prints the Y-report lines built by GetYReportData as a non-fiscal document with header.
        /// </summary>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }

        public override DateTime LastChequeDate
        {
            get 
            { 
                // Calls FNFindDocument, then adds the hours, minutes and seconds of Time to Date
                // to form one value.
                _driver.Password = PASSWORD;
                _driver.FNFindDocument();

                var date = _driver.Date;
                date = date.AddHours(_driver.Time.Hour);
                date = date.AddMinutes(_driver.Time.Minute);
                date = date.AddSeconds(_driver.Time.Second);
                return date;
            }
        }

        public DateTime KkmDate
        {
            get
            {
                // Reading queries the full status and calls ThrowKKMOffException on failure before
                // combining date and time. Writing sets and confirms the date first, then the
                // time, and each step throws on failure, so a failed time set leaves the new date
                // in place. The time is rebuilt without milliseconds.
                var resultCode = _driver.GetECRStatus();
                if (resultCode != 0)
                {
                    ThrowKKMOffException();
                }

                var date = _driver.Date;
                date = date.AddHours(_driver.Time.Hour);
                date = date.AddMinutes(_driver.Time.Minute);
                date = date.AddSeconds(_driver.Time.Second);
                return date;
            }
            set
            {
                _driver.Password = PASSWORD;
                _driver.Date = value.Date;
                CheckResult(_driver.SetDate(), true);
                CheckResult(_driver.ConfirmDate(), true);

                _driver.Password = PASSWORD;
                _driver.Time = new DateTime(value.Year, value.Month, value.Day, value.TimeOfDay.Hours, value.TimeOfDay.Minutes, 
                    value.TimeOfDay.Seconds);
                CheckResult(_driver.SetTime(), true);
            }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            // Prints a copy built by GetChequeCopyToPrint as a non-fiscal document with header.
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        /// <summary>
        /// Открыть денежный ящик
        /// </summary>
        public void OpenDrawer()
        {
            // Selects drawer 0 before the open command.
            _driver.DrawerNumber = 0;
            _driver.OpenDrawer();
        }

        /// <summary>
        /// Аннулировать открытый документ
        /// </summary>
        public void Annulate()
        {
            // Polls the full status with short pauses and cancels only when ECRMode is 8, sending
            // ContinuePrint before CancelCheck. In any other mode nothing is sent.
            Thread.Sleep(100);
            _driver.GetECRStatus();
            Thread.Sleep(100);
            if (_driver.ECRMode == 8)
            {
                ARMLogger.Trace("Аннулирование открытого документа");
                _driver.ContinuePrint();
                _driver.CancelCheck();
                Thread.Sleep(100);
            }
        }
        
       
        /// <summary>
        /// Any nonzero result is logged with the driver's code and description. KKMException is
        /// thrown only when throwException is set, so callers that omit the flag carry on after a
        /// failure.
        /// </summary>
        private void CheckResult(int result, bool throwException = false)
        {
            if (result != 0)
            {
                var message = string.Format("Ошибка ККМ: {0}, {1}", _driver.ResultCode, _driver.ResultCodeDescription);
                ARMLogger.Error(message);
                if (throwException) throw new KKMException(message);
            }
        }

        //публичные обертки для внутренних методов

        /// <summary>
        /// Возвращает сменный номер чека
        /// </summary>
        public long KKMChequeNumber
        {
            get
            {
                // Reads operation register 152 after ErrorValidate. Any exception, including a
                // value outside 0 to 9999, makes it return 0. Example: 10000 is logged and
                // replaced by 0.
                long result = 0;
                try
                {
                    ErrorValidate();
                    _driver.RegisterNumber = 152;
                    CheckResult(_driver.GetOperationReg(), true);
                    result = _driver.ContentsOfOperationRegister;
                    ARMLogger.Trace(string.Format("Номер чека от ККМ: {0}", result));
                    if (result < 0 || result > 9999) throw new Exception();
                }
                catch (Exception)
                {
                    ARMLogger.Trace(string.Format("Номер чека от ККМ при исключении: {0}", result));
                    result = 0;
                }
                return result;
            }
        }

        /// <summary>
        /// Получает сумму продажи за кассовую смену
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {               
                // Reads six cash registers and returns (193 - 195) + (197 - 199) + (201 - 203);
                // each read throws on failure. Example: 1000, 100, 500, 0, 200 and 50 give 900 +
                // 500 + 150 = 1550.
                _driver.RegisterNumber = 193;
                CheckResult(_driver.GetCashReg(), true);
                var sales = _driver.ContentsOfCashRegister;
                ARMLogger.Trace("Сумма продаж наличными: {0}", sales);

                _driver.RegisterNumber = 195;
                CheckResult(_driver.GetCashReg(), true);
                var returns = _driver.ContentsOfCashRegister;
                ARMLogger.Trace("Сумма возвратов наличными: {0}", returns);

                _driver.RegisterNumber = 197;
                CheckResult(_driver.GetCashReg(), true);
                var salesCard = _driver.ContentsOfCashRegister;
                ARMLogger.Trace("Сумма покупок по карте: {0}", salesCard);

                _driver.RegisterNumber = 199;
                CheckResult(_driver.GetCashReg(), true);
                var returnsCard = _driver.ContentsOfCashRegister;
                ARMLogger.Trace("Сумма возвратов по карте: {0}", returnsCard);

                _driver.RegisterNumber = 201; 
                CheckResult(_driver.GetCashReg(), true);
                var salesCredit = _driver.ContentsOfCashRegister;
                ARMLogger.Trace("Сумма покупок кредитом: {0}", salesCredit);

                _driver.RegisterNumber = 203;
                CheckResult(_driver.GetCashReg(), true);
                var returnsCredit = _driver.ContentsOfCashRegister;
                ARMLogger.Trace("Сумма возвратов кредитом: {0}", returnsCredit);

                return sales - returns + (salesCard - returnsCard) + (salesCredit - returnsCredit);
            }
        }
        
        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string GetKKMState()
        {
            return String.Empty;
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        /// <summary>
        /// Runs ErrorValidate, then reads cash register 241 and throws on failure. ZReport also
        /// uses this value, so that read can throw.
        /// </summary>
        public decimal GetCashSumm()
        {
            ErrorValidate();
            _driver.RegisterNumber = 241;
            CheckResult(_driver.GetCashReg(), true);
            
            return _driver.ContentsOfCashRegister;
        }

        /// <summary>
        /// Calls ThrowKKMOffException when the full status query fails; otherwise returns the
        /// serial number filled in by that query.
        /// </summary>
        public String GetKKMNumber()
        {
            ErrorValidate();
            var status = _driver.GetECRStatus();
            if (status != 0)
            {
                ThrowKKMOffException();
            }
            return _driver.SerialNumber;
        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get { return KkmDataValidateSupport.WithInfoFromKkm; }
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }

        /// <summary>
        /// Cancels any open receipt and checks device state before printing. Lines for which
        /// CheckForQRCode returns true are not drawn as text; all others are wrapped. Five blank
        /// lines follow, then a cut unless KKMSuppressCut is set, then the cliche, then a final
        /// state check.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            Annulate();

            ErrorValidate();

            if (printHeader)
            {
                PrintIfNotEmpty(HeaderText);
            }

            foreach (var line in lines)
            {
                if (!CheckForQRCode(line))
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

            _driver.PrintCliche();

            ErrorValidate();
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte. Example: bytes 0x0A and 0xFF give "0aff"; an
        /// empty array gives "".
        /// </summary>
        public static string ToHexString(byte[] ba)
        {
            var hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        /// <summary>
        /// The ASCII bytes are loaded in 64-byte blocks numbered from 0, and one print command then
        /// covers all of them starting at block 0 with the total length. Example: 150 bytes give
        /// (150 + 63) / 64 = 3 blocks, starting at offsets 0, 64 and 128. Non-ASCII characters
        /// become '?' before loading.
        /// </summary>
        protected override void PrintQRCode(string barcode)
        {
            byte[] data = Encoding.ASCII.GetBytes(barcode);
            var len = data.Length;
            var blocksCount = (len + blockSize - 1) / blockSize;

            for (var i = 0; i < blocksCount; i++)
            {
                var dataBlock = data.SubstringTaleSafeMode(i * blockSize, blockSize);
                _driver.BlockType = 0;
                _driver.BlockNumber = i;

                _driver.BlockDataHex = ToHexString(dataBlock);
                _driver.LoadBlockData();
            }

            _driver.BarcodeType = 3;
            _driver.BarcodeStartBlockNumber = 0;
            _driver.BarcodeDataLength = len;
            _driver.BarcodeParameter1 = 0;
            _driver.BarcodeParameter2 = 0;
            _driver.BarcodeParameter3 = 3;
            _driver.BarcodeParameter4 = 0;
            _driver.BarcodeParameter5 = 2;
            _driver.BarcodeAlignment = Interop.SHTRIH_FFD_12.TBarcodeAlignment.baCenter;

            _driver.Print2DBarcode();
            _driver.WaitForPrinting();
        }

        #region Извлечение справочной информации о ККМ

        private int ZReportNumber
        {
            get
            {
                // Returns 0 when the fiscal-storage status query fails. With life state 3 and
                // readable session parameters it returns the session number. Otherwise it falls
                // back to operation register 159, which also reads as 0 on failure.
                var zReportNumber = 0;

                if (_driver.FNGetStatus() == 0)
                {
                    ARMLogger.Debug(string.Format("FNLifeState = {0}", _driver.FNLifeState));
                    if ((_driver.FNLifeState == 3)
                        && (_driver.FNGetCurrentSessionParams() == 0))
                    {                                               
                        ARMLogger.Debug(string.Format("SessionNumber = {0}", _driver.SessionNumber));
                        zReportNumber = _driver.SessionNumber;
                    }
                    else
                    {
                        zReportNumber = GetOperationRegister(159);
                    }
                }
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении статуса ККМ: {0}",
                        _driver.ResultCodeDescription));
                }

                return zReportNumber;
            }
        }

        /// <summary>
        /// Returns 0 unless the status query succeeds and ECRMode is 4, the mode SessionOpened
        /// treats as no open session. It prefers FNGetNonClearableSumm and falls back to cash
        /// register 244. On the .NET Framework the attribute lets the AccessViolationException
        /// catch run at all. That exception and any other are logged and yield 0.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private decimal GetNotResetSum()
        {
            var notResetSum = 0m;

            if (_driver.GetECRStatus() == 0)
            {
                if (_driver.ECRMode == 4)
                {
                    try
                    {
                        if (_driver.FNGetNonClearableSumm() == 0)
                        {
                            notResetSum = _driver.Summ1;
                        }
                        else
                        {
                            ARMLogger.Error(string.Format("Ошибка при получении необнуляемой суммы: {0}",
                                _driver.ResultCodeDescription));
                            notResetSum = GetCashRegister(244);
                        }
                    }
                    catch (AccessViolationException ex)
                    {
                        ARMLogger.Error(
                            "Ошибка при получении необнуляемой суммы на драйверах кассы ниже чем DrvFR_414_624:");
                        ARMLogger.Error(ex.ToString());
                    }
                    catch (Exception ex)
                    {
                        ARMLogger.Error(ex.ToString());
                    }
                }
            }
            else
            {
                ARMLogger.Error(string.Format("Ошибка при получении статуса ККМ: {0}",
                    _driver.ResultCodeDescription));
            }

            return notResetSum;
        }

        private decimal NotResetSum
        {
            // Recomputed on every read; nothing is cached.
            get { return GetNotResetSum(); }
        }

        /// <summary>
        /// Returns 0 and logs when the read fails, so a failure looks the same as an empty
        /// register.
        /// </summary>
        private decimal GetCashRegister(int registerNumber)
        {
            var result = 0m;
            _driver.RegisterNumber = registerNumber;
            if (_driver.GetCashReg() == 0)
            {
                result = _driver.ContentsOfCashRegister;
            }
            else
            {
                ARMLogger.Error(string.Format("Ошибка при получении денежного регистра {0}: {1}", registerNumber,
                    _driver.ResultCodeDescription));
            }

            return result;
        }

        /// <summary>
        /// Same pattern for operation registers: 0 and a log entry on failure.
        /// </summary>
        private int GetOperationRegister(int registerNumber)
        {
            var result = 0;
            _driver.RegisterNumber = registerNumber;
            if (_driver.GetOperationReg() == 0)
            {
                result = _driver.ContentsOfOperationRegister;
            }
            else
            {
                ARMLogger.Error(string.Format("Ошибка при получении операционного регистра {0}: {1}", registerNumber,
                    _driver.ResultCodeDescription));
            }

            return result;
        }

        /// <summary>
        /// Returns null and logs when the fiscal-storage serial cannot be read.
        /// </summary>
        private string FiscalStorageSerialNumber
        {
            get
            {
                _driver.Password = 30;

                if (_driver.FNGetSerial() == 0)
                {
                    return _driver.SerialNumber;
                }

                ARMLogger.Error(
                    string.Format("Ошибка при получении серийного номера фискального накопителя (метод FNGetSerial): {0}",
                        _driver.ResultCodeDescription + " " + _driver.ECRModeDescription));
                return null;
            }
        }

        public KKMZReport ZReport
        {
            // With a snapshot from PrintZReport, counters and sums come from the snapshot while
            // the report number and non-reset sum are read now. The snapshot is then dropped, so
            // the next read uses live registers. Without a snapshot every value is read from the
            // device at once. Failed register reads give 0, but GetCashSumm throws.
            get
            {
                if (preZReport != null)
                {
                    var result = new KKMZReport(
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
                        preZReport.OFDStatus);

                    this.preZReport = null;

                    return result;
                }

                return new KKMZReport(
                    ZReportNumber,
                    NotResetSum,
                    GetOperationRegister(72),
                    GetOperationRegister(74),
                    GetCashRegister(242),
                    GetCashRegister(243),
                    GetCashRegister(193),
                    GetCashRegister(197),
                    GetCashRegister(195),
                    GetCashRegister(199),
                    GetCashSumm(),
                    GetCashRegister(229),
                    GetCashRegister(225),
                    GetCashRegister(231),
                    GetCashRegister(227),
                    FiscalStorageSerialNumber,
                    OFDStatus);
            }
        }
        
        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus
        {
            // Returns null instead of throwing when the exchange status query fails. Otherwise it
            // returns the message count and the date and time of the first queued document,
            // seconds included.
            get
            {
                KKMOFDStatus ofdStatus;
                try
                {
                    ARMLogger.Trace("Получение статуса информационного обмена с ОФД");
                    _driver.Password = PASSWORD;
                    CheckResult(_driver.FNGetInfoExchangeStatus(), true);
                    ARMLogger.Trace("Количество сообщений для ОФД: {0}", _driver.MessageCount);
                    ARMLogger.Trace("Дата документа для ОФД первого в очереди: {0}", _driver.Date);
                    ARMLogger.Trace("Время документа для ОФД первого в очереди: {0}", _driver.Time);
                    ofdStatus = new KKMOFDStatus(_driver.MessageCount,
                        new DateTime(_driver.Date.Year, _driver.Date.Month, _driver.Date.Day,
                            _driver.Time.Hour, _driver.Time.Minute, _driver.Time.Second));
                }
                catch (KKMException ex)
                {
                    ARMLogger.Error("Ошибка при получении статуса информационного обмена с ОФД");
                    ARMLogger.Error(ex.ToString());
                    return null;
                }

                return ofdStatus;
            }
        }

        public decimal SalesSum
        {
            get
            {
                // Cash registers 193 and 197; a failed read counts as 0.
                return GetCashRegister(193) + GetCashRegister(197);
            }
        }

        public decimal ReturnsSum
        {
            get
            {
                // Cash registers 195 and 199; a failed read counts as 0.
                return GetCashRegister(195) + GetCashRegister(199);
            }
        }

        #endregion

        /// <summary>
        /// Releases nothing; the static driver object outlives the instance.
        /// </summary>
        public void Dispose()
        {
        }
        
        public void SetKKMOperatorName()
        {
            // Writes OperatorName into field 2 of row 30 in table 2.
            _driver.Password = PASSWORD;
            _driver.TableNumber = 2;
            _driver.FieldNumber = 2;
            _driver.RowNumber = 30;
            _driver.ValueOfFieldString = OperatorName;
            _driver.WriteTable();
        }

        public FiscalDocumentData FiscalDocumentData
        {
            get
            {
                // Calls FNFindDocument and copies the fiscal sign as a string and the document
                // number.
                _driver.Password = PASSWORD;
                var result = new FiscalDocumentData();
                _driver.FNFindDocument();
                result.FN = _driver.FiscalSignAsString;
                result.FD = (long)_driver.DocumentNumber;
                return result;
            }
        }

        public bool SessionOpened
        {
            get
            {
                // Refreshes the short status on each read. Only mode 4 counts as no open session;
                // every other mode reports true.
                _driver.GetShortECRStatus();
                var ecrModeInt = _driver.ECRMode;
                if (ecrModeInt == 4) return false;
                return true;
            }
        }

        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK kizMark)
        {
            // Explicit interface member that defers to the base class implementation.
            return base.GetKizMarkProcessStatus(kizMark);
        }
    }
}
