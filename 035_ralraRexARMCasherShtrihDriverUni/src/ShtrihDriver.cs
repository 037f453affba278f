/*
 * Drives a Shtrih fiscal cash register through ShtrihProtocol over TCP or a serial port, and
 * covers receipts, cash in and out, X and Z reports, non-fiscal text and fiscal storage queries.
 * Nearly every command goes through CreateRequest, which puts the 4-byte password in front of the
 * payload. CreateRequest then calls SendRequest, which runs the exchange under one static lock and
 * throws when the device reports a nonzero result code. Initialize must run first, because it
 * creates the transport, sets the password and reads the ribbon width that all text layout depends
 * on. State is shared through fields: the static _ribbonLength and _kkmNumber, and the _preZReport
 * snapshot that PrintZReport stores and the ZReport getter consumes. After printing, report
 * commands call CheckForErrors, which polls the device state until the printer is ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon.IO;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.KKMWrapper;
using ralraRex.MetaData;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Connection settings come in through the overridden setters and are used only when Initialize
    /// builds the transport. The static _ribbonLength, _kkmNumber and lock are shared by every
    /// instance of this driver in the process.
    /// </summary>
    public class ShtrihDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Operator names written to the device table are cut to this length and padded with spaces
        /// to it. The value is also passed as a print flag for the buyer address line.
        /// </summary>
        private const int MaxLength = 64;
        /// <summary>
        /// Fallback limit for an item title when KkmWrapperSettings.MaxItemNameLength does not
        /// already shorten it.
        /// </summary>
        private const int goodsNameMaxLength = 128;
        /// <summary>
        /// Code page 1251 is used for every string sent to or read from the device, except the
        /// supplier name, which is encoded with 866.
        /// </summary>
        private readonly Encoding _encoding = Encoding.GetEncoding(1251);

        public string HeaderText { get; set; }
        public string EndText { get; set; }

        public Func<long> GetKKMChequeNumber { get; set; }

        public KkmDataValidateSupport KkmDataValidateSupport { get; private set; }

        public bool AllowPrintChequeWithoutOpenCashSession { get; private set; }

        /// <summary>
        /// Builds the transport, connects, and then prepares the driver state that later commands
        /// rely on.
        /// </summary>
        public void Initialize()
        {
            try
            {
                ARMLogger.LogMessage("Логирование ККМ включено: " + _writeLog);
                // Any value other than "TCP/IP" is used as the serial port name itself.
                if (_connectionType == "TCP/IP")
                {
                    // A TCP connection is created only when both the port and the address are set.
                    // Otherwise no device is created for this branch.
                    if (_ipPortNumber != 0 && !string.IsNullOrEmpty(_ipAddress))
                        _device = new ShtrihProtocol(new TCPSettingsData
                                                         {
                                                             TransmitionType = DataTransmitionType.Tcp,
                                                             IpPortNumber = _ipPortNumber,
                                                             SleepTime = _sleepTime,
                                                             IpAddress = _ipAddress,
                                                             Timeout = _timeout,
                                                             WriteLog = _writeLog
                                                         });
                }
                else
                {
                    _device = new ShtrihProtocol(new SPSettingsData
                                                     {
                                                         TransmitionType = DataTransmitionType.Com,
                                                         PortName = _connectionType,
                                                         SleepTime = _sleepTime,
                                                         Speed = _portBaudRate,
                                                         Timeout = _timeout,
                                                         WriteLog = _writeLog
                                                     });
                }
                // The steps run in this order because CreateRequest prefixes _password to every
                // command, so SetPassword must come before the first device query. The width and
                // factory number must be known before any printing starts.
                _device.Connect();

                SetPassword();
                SetKKMNumber();
                SetChequeWidth();
                // A document left open by an earlier run is annulled here, so the first receipt of
                // this session starts from a clean regime.
                CheckForOpenedDocument();
            }
            catch (Exception ex)
            {
                // Every failure in the block ends here, whether from connecting or from one of the
                // queries after it. The full exception text goes only to the log, and callers
                // receive a plain Exception that carries just the user-facing message.
                var message = KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm();
                ARMLogger.Error(message);
                ARMLogger.Error(ex.ToString());
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Reads the short state. Regime 8, which the comment below describes as an open document
        /// still being printed, is resumed and then cancelled.
        /// </summary>
        private void CheckForOpenedDocument()
        {
            KKMShortState state = GetKKMShortState();
            if (state.RegimeNum == 8)
            {
                //Когда документ открыт и продолжается печать
                CreateRequest(ShtrihActionCommand.ContinuePrinting);
                // The pause after ContinuePrinting gives the device time before the annul command
                // is sent.
                Thread.Sleep(500);
                Annulate();
            }
        }

        /// <summary>
        /// Joins the password and the payload into one array. Example: password 30 gives the bytes
        /// 30,0,0,0, so a payload {1} goes out as {30,0,0,0,1}. A null payload sends the password
        /// alone.
        /// </summary>
        public ShtrihResponseData CreateRequest(ShtrihActionCommand actionCommand, byte[] data = null)
        {
            data = data != null
                       ? ArrayConverter.Combine(new[] { _password, data })
                       : _password;
            return SendRequest(actionCommand, data);
        }

        /// <summary>
        /// Sends the data as given, with no password added. Commands that need no password, or that
        /// carry their own prefix, call this directly.
        /// </summary>
        public ShtrihResponseData SendRequest(ShtrihActionCommand actionCommand, byte[] data = null)
        {
            var request = new ShtrihRequestData { ActionCommand = actionCommand, Data = data };
            ShtrihResponseData response;
            // The lock is static, so exchanges from every driver instance and from CheckForErrors
            // are serialized. The error check below runs outside the lock.
            lock (lockObj) //Синхронизация вызовов драйвера ККМ
            {
                // The as-cast yields null when the transport returns some other type. The null is
                // passed on to callers, which then fail when they read Data.
                response = _device.SendMessage(request) as ShtrihResponseData;
            }
            // A nonzero result code becomes an exception carrying the device's own description.
            // This is why callers of CreateRequest only ever see successful responses.
            if (response != null && response.ErrorDescription.ResultCode != 0)
                throw new Exception(response.ErrorDescription.Description);
            return response;
        }

        /// <summary>
        /// Casts the raw byte to ShtrihErrorCodes and returns the description attribute of that
        /// enum member.
        /// </summary>
        public string GetErrorCode(byte errorCode)
        {
            return EnumDescriptionAttribute.GetEnumDescription((ShtrihErrorCodes)errorCode);
        }

        #region Действия с ККМ

        /// <summary>
        /// Left empty on purpose, so QR code requests from the base driver print nothing on this
        /// device.
        /// </summary>
        protected override void PrintQRCode(string qrCode)
        {
        }

        /// <summary>
        /// Установка пароля доступа к ККМ (используется значение по умолчанию)
        /// </summary>
        public void SetPassword()
        {
            int pass;
            // The text "30" parses as an integer. The password is therefore the 4 bytes from
            // BitConverter.GetBytes(30), and the hex branch runs only for a non-decimal value.
            string passCahsierAgent = "30"; //Значение по умолчанию в спецификации
            _password = int.TryParse(passCahsierAgent, out pass)
                           ? BitConverter.GetBytes(pass)
                           : HexadecimalConverter.StringToBytesArray(passCahsierAgent);
        }

        /// <summary>
        /// Asks for the parameters of font 1 and derives how many characters fit on one printed
        /// line.
        /// </summary>
        public void SetChequeWidth()
        {
            ShtrihResponseData response = CreateRequest(ShtrihActionCommand.FontParameters, new byte[] { 1 });
            // The first two bytes of the response hold the ribbon width in pixels as a
            // little-endian Int16.
            int ribbonWidthInPixels = BitConverter.ToInt16(ArrayConverter.Slice(response.Data, 0, 2), 0);
            // The font width field that starts at byte 2 is widened to two bytes before it is read
            // as Int16.
            int fontWidthInPixels =
                BitConverter.ToInt16(ArrayConverter.ExpandTo(ArrayConverter.Slice(response.Data, 2, 3), 2), 0);
            // Integer division drops the remainder. Example: 576 px / 12 px gives 48 characters,
            // and 580 px / 12 px also gives 48.
            _ribbonLength = ribbonWidthInPixels / fontWidthInPixels;
            // A zero or negative result falls back to 35 characters, so the padding arithmetic
            // used elsewhere has a positive width to work with.
            _ribbonLength = _ribbonLength <= 0 ? 35 : _ribbonLength;
        }

        #endregion

        #region Запросы к ККМ

        /// <summary>
        /// Номер текущего документа ККМ        
        /// </summary>
        public int KKMChequeNumber
        {
            // Reads the full state and decodes the first two bytes of CurrentDocumentNumber as a
            // signed 16-bit value.
            get
            {
                KKMFullState response = GetKKMFullState();
                return BitConverter.ToInt16(response.CurrentDocumentNumber, 0);
            }
        }

        /// <summary>
        /// Combines four money registers as r121 - r185 - (r123 - r187). Example: 1000 - 200 - (300
        /// - 50) = 550.
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                decimal result = GetMoneyRegister(121);
                decimal cashInSum = GetMoneyRegister(123);
                decimal cashOutSum = GetMoneyRegister(185);
                decimal cashExchSumCashOut = GetMoneyRegister(187);
                return result - cashOutSum - (cashInSum - cashExchSumCashOut);
            }
        }

        /// <summary>
        /// Sends the register number and reads the response from byte 1 onward, widened to 8 bytes,
        /// as an Int64 count of hundredths. Byte 0 is skipped.
        /// </summary>
        private decimal GetMoneyRegister(byte register)
        {
            ShtrihResponseData response = CreateRequest(ShtrihActionCommand.MoneyRegisters, new[] { register });
            decimal sumOnRegister = BitConverter.ToInt64(ArrayConverter.ExpandTo(ArrayConverter.Slice(response.Data, 1, response.Data.Length), 8), 0);
            // Decimal division keeps the kopecks exactly. Example: a raw value of 12345 becomes
            // 123.45.
            return sumOnRegister / 100; // Сумма в рублях и копейках
        }


        /// <summary>
        /// Works the same way as GetMoneyRegister, but reads two bytes after byte 0 as a signed
        /// Int16 counter with no scaling.
        /// </summary>
        private int GetOperationRegister(byte register)
        {
            ShtrihResponseData response = CreateRequest(ShtrihActionCommand.OperationRegisters, new[] { register });
            int countOnRegister = BitConverter.ToInt16(ArrayConverter.Slice(response.Data, 1, response.Data.Length), 0);
            return countOnRegister;
        }

        #endregion

        #region Методы интерфейса IKKMDriver

        // Номер последовательного порта
        public override int PortNumber { set { _portNumber = value; } }

        // IP-порт
        public override int IpPortNumber { set { _ipPortNumber = value; } }

        // IP-адрес
        public override string IpAddress { set { _ipAddress = value; } }

        // Логирование
        public override bool WriteLog { set { _writeLog = value; } }

        /// <summary>
        /// Pause setting passed to the transport settings in Initialize.
        /// </summary>
        public override int SleepTime { set { _sleepTime = value; } }

        // Таймаут на ответ в милисекундах
        public override int Timeout { set { _timeout = value; } }

        /// <summary>
        /// Serial speed, used only for a serial connection.
        /// </summary>
        public override long PortBaudRate { set { _portBaudRate = value; } }

        /// <summary>
        /// Either "TCP/IP" or a serial port name. Initialize chooses the transport from this value.
        /// </summary>
        public override string ConnectionType { set { _connectionType = value; } }

        /// <summary>
        /// The value is ignored. The password always comes from SetPassword.
        /// </summary>
        public override string Password { set { } }

        /// <summary>
        /// Reads the factory number from the full state as an Int32 and stores it as a decimal
        /// string. The field is static, so all instances see the last value read.
        /// </summary>
        public void SetKKMNumber()
        {
            KKMFullState response = GetKKMFullState();
            _kkmNumber = BitConverter.ToInt32(response.FactoryNumber, 0).ToString();
        }

        /// <summary>
        /// Sends the operator INN as TLV tag 1203 with a 2-byte tag, a 2-byte length fixed at 12,
        /// and the 1251-encoded INN. Nothing is sent when OperatorInn is empty.
        /// </summary>
        private void SetOperatorINN()
        {
            // Тег id="1203" для регистрации
            if (!string.IsNullOrEmpty(OperatorInn))
            {
                byte[] id = ArrayConverter.ConvertToArrayX(1203, 2);
                byte[] size = ArrayConverter.ConvertToArrayX(12, 2);
                byte[] value = ArrayConverter.StringToBytesArray(_encoding, OperatorInn);
                byte[] data = ArrayConverter.Combine(new[] { id, size, value });
                // Sent with TransmitTLFStructure, the same command that SetAdditionalInfo uses for
                // the other cheque-level tag. Item tags use WriteTLVStructure instead.
                CreateRequest(ShtrihActionCommand.TransmitTLFStructure, data);
            }
        }

        #region Печать чека

        /// <summary>
        /// Builds a line of the form header, spaces, "=", value that fills the ribbon exactly.
        /// Example: ribbon 36, header of 6 chars, value of 5 chars gives 24 spaces, for 6+24+1+5 =
        /// 36. If header plus value plus 1 is wider than the ribbon, the space count is negative
        /// and the string constructor throws.
        /// </summary>
        private void PrintExtraChequeItemData(string header, string value)
        {
            string str = string.Format("{0}{1}{2}{3}", header, new string(' ', _ribbonLength - (header.Length + value.Length + 1)), "=", value);
            // Flag 2 is the same flag that DrawString uses for ordinary lines.
            DrawStringParametrized(str, 2);
        }

        /// <summary>
        /// Prints one receipt and returns the device's current document number. Sale and return
        /// open a fiscal cheque, register every item, send the cheque-level tags and close the
        /// cheque, or annul it when a step before closing fails. Cash in and cash out send one
        /// command each. Any other cheque type only prints the register name.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // Reset for each cheque, so the first item's "price without discount" line is not
            // preceded by a blank line.
            _firstItem = true;
            // Opens a shift when it is closed and clears an unfinished document before any receipt
            // text is printed.
            CheckState(kkmName);
            // The register name is printed for every cheque type, before the type is checked.
            PrintMultilineText(kkmName);

            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sale ||
                cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return)
            {
                PrintMultilineText(HeaderText);
                // Byte 2 for a return and 0 for a sale. The same byte later selects the payment
                // type byte inside each item packet.
                byte chequeType = cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return ? (byte)2 : (byte)0;
                // The cheque is opened outside the try block, so a failure to open leaves nothing
                // to annul.
                CreateRequest(ShtrihActionCommand.OpenCheque, new[] { chequeType });
                //Фискализация
                try
                {
                    foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                    {
                        RegisterItemExtended(item, chequeType);
                    }
                    //Отправка ИНН оператора
                    SetOperatorINN();
                    //Отправка дополнительной информации по чеку
                    SetAdditionalInfo(cheque);

                    // Discount percent is measured against the pre-discount total. Example: SUMM
                    // 900 and SUM_DISCOUNT 100 give 100*100/1000 = 10.
                    if (cheque.SUM_DISCOUNT > 0)
                    {
                        //+Скидка в %, если KkmWrapperSettings.PrintDiscountPercent              
                        if (KkmWrapperSettings.PrintDiscountPercent)
                            PrintExtraChequeItemData("СКИДКА НА ЧЕК",
                                                     (100 * cheque.SUM_DISCOUNT /
                                                      (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal(2) + "%");
								
                        //+Скидка в денежном выражении, если KkmWrapperSettings.PrintDiscountSumm
                        if (KkmWrapperSettings.PrintDiscountSumm) 
                            PrintExtraChequeItemData("СКИДКА НА ЧЕК", cheque.SUM_DISCOUNT.FormatDecimal(2));
                        //+Итоговая сумма без скидки, если KkmWrapperSettings.PrintSummForChequeWithoutDiscount
                        if (KkmWrapperSettings.PrintSummForChequeWithoutDiscount) 
                            PrintExtraChequeItemData("ИТОГ ПО ЧЕКУ БЕЗ СКИДКИ", cheque.SumWithoutDiscount.FormatDecimal(2));
                    }
                    // Discount details from the parameters document are printed inside the open
                    // cheque, before closing.
                    if (parameters != null) PrintDiscountInfo(parameters);
                }
                catch (Exception)
                {
                    // A failure in item registration or tag sending annuls the cheque the device
                    // has opened, so the device does not stay in the open-document mode.
                    try
                    {
                        Annulate();
                    }
                    catch (Exception annulateEx)
                    {
                        ARMLogger.Error(annulateEx.ToString());
                    }
                    throw;
                }
                // Closing is outside the try block, so a failure while closing does not trigger
                // the annul.
                CloseChequeExtended(cheque);
            }
            else if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CashInput ||
                     cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.CashOutput)
            {
                switch (cheque.CHEQUE_TYPE_ENUM)
                {
                    case KKM_ChequeType.CashInput:
                        // The amount uses the same 5-byte, two-decimal encoding as item prices and
                        // payments.
                        CreateRequest(ShtrihActionCommand.CashIn, ArrayConverter.ConvertToArrayX(cheque.SUMM, 5, 2));
                        break;
                    case KKM_ChequeType.CashOutput:
                        CreateRequest(ShtrihActionCommand.CashOut, ArrayConverter.ConvertToArrayX(cheque.SUMM, 5, 2));
                        break;
                }
            }
            // The one-second pause comes before the document number is read back from the full
            // state.
            Thread.Sleep(1000);
            return KKMChequeNumber;
        }

        /// <summary>
        /// Печать позиции в чеке
        /// </summary>
        private void RegisterItemExtended(KKM_CHEQUE_ITEM item, byte chequeType)
        {
            // The item is registered at the price returned by ItemNewPrice. The summed discounts
            // serve only to decide which optional text lines are printed.
            decimal newPrice = item.ItemNewPrice();
            string title = item.TITLE;
            decimal sumDiscounts = item.SUMM_DISCOUNT + item.CREDIT_DISCOUNT;
            int vatSal = item.VAT_SAL;

            int itemType = item.ItemType;

            //+ Cумма без скидки реализации, если KkmWrapperSettings.PrintPriceForItemWithoutDiscount
            if (KkmWrapperSettings.PrintPriceForItemWithoutDiscount && sumDiscounts > 0)
            {
                // A blank line separates this extra line from the previous item. It is skipped
                // before the first such line of the cheque.
                if (!_firstItem) DrawString(" ");
                _firstItem = false;
                PrintExtraChequeItemData("ЦЕНА БЕЗ СКИДКИ", item.LOT_PRICE_VAT.FormatDecimal(2));
            }

            int maxItemNameLength = KkmWrapperSettings.MaxItemNameLength;
            // A positive MaxItemNameLength setting is applied first. When that setting does not
            // cut the title, the 128-char cap still does. Example: setting 200 and a 150-char
            // title gives a title cut to 128.
            if (maxItemNameLength > 0 && title.Length > maxItemNameLength) 
                title = title.Substring(0, maxItemNameLength);
            else if (title.Length > goodsNameMaxLength)
                title = title.Substring(0, goodsNameMaxLength);

            var paymentType = new byte[] { };
            byte[] count;
            byte[] price;
            // Byte 1 for a sale and 2 for a return. Any other cheque type byte leaves the field
            // empty.
            if (chequeType == 0)
            {
                paymentType = new byte[] { 1 };
            }
            else if (chequeType == 2)
            {
                paymentType = new byte[] { 2 };
            }
            
            // For a fraction of a disassembled item, quantity 1 is sent at the line total, so the
            // amount stays the same. Example: price 100 and quantity 0.25 are sent as 1 × 25.
            if (AppConfigurator.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)
            {
                // Quantities are encoded in 6 bytes with 6 decimals. Prices use 5 bytes with 2
                // decimals.
                count = ArrayConverter.ConvertToArrayX(1, 6, 6);
                price = ArrayConverter.ConvertToArrayX(newPrice * item.QUANTITY, 5, 2);
            }
            else
            {
                count = ArrayConverter.ConvertToArrayX(item.QUANTITY, 6, 6);
                price = ArrayConverter.ConvertToArrayX(newPrice, 5, 2);
            }
            
            //не поддерживаются: скидка до вычета суммы, наценка до вычета суммы, скидка от стоимости, наценка от стоимости
            byte[] margin = new byte[] { 255, 255, 255, 255, 255};
            // Margin and discount fields are filled with 0xFF in every byte, as the comment above
            // marks them as not supported.
            byte[] discount = new byte[] { 255, 255, 255, 255, 255};

            // The VAT rate is mapped to the device tax number by GetVatNumber.
            byte[] taxInfo = new[] { (byte)GetVatNumber(vatSal) };
            //не поддерживаются: секция, штриход-код
            byte[] sectionNumber = new byte[1];                       
            byte goodsType;
            // Item types 1, 2 and 3 are sent with goods type byte 10. Every other item type is
            // sent with goods type 1.
            switch (itemType)
            {
                case 1:
                case 2:
                case 3:
                    goodsType = 10;
                    break;
                default:
                    goodsType = 1;
                    break;
            }
            byte[] _goodsType = ArrayConverter.ConvertToArrayX(goodsType, 1);
            byte[] _itemType = ArrayConverter.ConvertToArrayX(itemType, 1);
            byte[] titleEncoded = ArrayConverter.StringToBytesArray(_encoding, title);

            // The field order here is the packet layout OperationV2 expects. Item type comes
            // before goods type, and the title is last.
            var data = ArrayConverter.Combine(new[] {paymentType, count, price, margin, discount, taxInfo, sectionNumber, _itemType, _goodsType,
                                                     titleEncoded });
            // Sent through CreateRequest, so a device error here throws into PrintCheque's catch,
            // which annuls the cheque.
            CreateRequest(ShtrihActionCommand.OperationV2, data);
            
            //Для ФФД 1.05 отправляем отдельным тегом
            if (!string.IsNullOrEmpty(item.GTIN) && !String.IsNullOrEmpty(item.SGTIN))
            {
                // When both GTIN and SGTIN are present, the tag is built from them together and
                // written right after the item.
                var gtin = UtilsArm.ConvertGtin(item.GTIN, item.SGTIN);
                CreateRequest(ShtrihActionCommand.WriteTLVStructure, gtin);                
            }
            //для ФФД 1.1 только КТН добавляется отдельным тегом, КИЗ уже идет в 1162
            else
            {
                // A null barcode is treated as empty, which gives marking type 0, and then no tag
                // is sent.
                var barcode = item.BARCODE ?? string.Empty;
                var markingType = GetMarkingType(barcode);
                // Fixed three-byte prefix of the record. The reversed 3-byte marking type and the
                // GTIN taken from the barcode follow it.
                var tag = new byte[] { 0x8A, 0x04, 0x08 };
                var markingCode = ArrayConverter.ConvertToArrayReverse(markingType, 3);
                var gtin = UtilsArm.ConvertGtinFromBarcode(barcode);
                var barcodeData = ArrayConverter.Combine(new[] {tag, markingCode, gtin});
                // Only 13- and 8-character barcodes produce a nonzero marking type. The record is
                // therefore sent only for those lengths.
                if (markingType != 0)
                {
                    CreateRequest(ShtrihActionCommand.WriteTLVStructure, barcodeData);
                }
            }

            //Установка дополнительных свойств по позиции
            SetAdditionalChequeItemProps(item);

            //+Сумма скидки, если KkmWrapperSettings.PrintSummDiscountForItem
            if (KkmWrapperSettings.PrintSummDiscountForItem && sumDiscounts > 0) 
                PrintExtraChequeItemData("СКИДКА", sumDiscounts.FormatDecimal(2));

            //+Сумма без скидки, если KkmWrapperSettings.PrintSummForItemWithoutDiscount
            if (KkmWrapperSettings.PrintSummForItemWithoutDiscount && sumDiscounts > 0)
                PrintExtraChequeItemData("СУММА БЕЗ СКИДКИ", (item.LOT_PRICE_VAT * item.QUANTITY).FormatDecimal(2));
            
            //+ КТН в отдельной строке, аналогично РЕКВИЗИТЫ ПОЗИЦИИ на ФР
            if (!string.IsNullOrEmpty(item.GTIN) && !String.IsNullOrEmpty(item.SGTIN))
            {
                var headerText = " КТН:";
                // When the header, GTIN and SGTIN do not fit with a space to spare, each is
                // printed on its own line.
                if (_ribbonLength <= item.GTIN.Length + item.SGTIN.Length + headerText.Length + 1)
                {
                    DrawString(headerText);
                    DrawString(item.GTIN);
                    DrawString(item.SGTIN);
                }
                else
                {
                    // Otherwise one line is printed: header, GTIN, padding, SGTIN, with the SGTIN
                    // pushed to the right edge. Example: ribbon 48, header 5, GTIN 14, SGTIN 13
                    // gives 16 spaces and a 48-char line.
                    DrawString(string.Format("{0}{1}{3}{2}", headerText, item.GTIN, item.SGTIN, new string(' ', _ribbonLength - (item.GTIN.Length + item.SGTIN.Length + headerText.Length))));
                }
            }

            //Печать штрих-кода на отдельной строке
            if (item.PRINT_GROUP_BARCODE && !String.IsNullOrEmpty(item.BARCODE))
            {
                var headerText = " Код СИЗ:";
                // The barcode is pushed to the right edge when the header and the barcode together
                // fit the ribbon. Otherwise no padding is added.
                DrawString(string.Format("{0}{2}{1}", headerText, item.BARCODE, new string(' ', Math.Max(0, _ribbonLength - (item.BARCODE.Length + headerText.Length))))); 
            }
        }

        /// <summary>
        /// Chooses the marking type constant from the barcode length alone: 13 chars gives 17677, 8
        /// chars gives 17672, and any other length gives 0.
        /// </summary>
        private int GetMarkingType(string barcode)
        {
            barcode = barcode ?? string.Empty;
            int markingType;
            //2050 код товара не маркированный, его тип берем из длины ШК
            if (barcode.Length == 13)
            {
                //Тип = 4 для EAN-13
                markingType = 17677;
            }
            else if (barcode.Length == 8)
            {
                //Тип = 9 для EAN-8
                markingType = 17672;
            }
            else
            {
                markingType = 0;
            }
            return markingType;
        }

        /// <summary>
        /// Запись TLV соьтветствующей команды в формате char, typint size
        /// </summary>        
        private void WriteTagData(ShtrihActionCommand command, int tag, string tagValue, int length = 0)
        {
            // Short values are padded with spaces up to the requested length. Longer values are
            // sent as they are, with no truncation.
            if (tagValue.Length < length)
                tagValue = String.Format("{0}{1}", tagValue, new string(' ', length - tagValue.Length));
            WriteTag(command, tag, ArrayConverter.StringToBytesArray(_encoding, tagValue));
        }

        /// <summary>
        /// Запись TLV соьтветствующей команды в формате int с размером size
        /// </summary>
        private void WriteTagData(ShtrihActionCommand command, int tag, int tagValue, int size)
        {
            // The integer is encoded into the given number of bytes before the tag is written.
            WriteTag(command, tag, ArrayConverter.ConvertToArrayX(tagValue, size));
        }

        /// <summary>
        /// Frames a TLV as a 2-byte tag, a 2-byte length equal to the value's byte count, and the
        /// value, then sends it with the password prefix. Example: tag 1222 with the 1-byte value
        /// 32 gives a length field of 1.
        /// </summary>
        private void WriteTag(ShtrihActionCommand command, int tagNum, byte[] tagValue)
        {
            byte[] tag = ArrayConverter.ConvertToArrayX(tagNum, 2);
            byte[] tagLen = ArrayConverter.ConvertToArrayX(tagValue.Length, 2);
            byte[] data = ArrayConverter.Combine(new[] { tag, tagLen, tagValue});            
            CreateRequest(command, data);
        }

        /// <summary>
        /// Builds one nested TLV without sending it, for composite tags such as 1224 and 1084. The
        /// length field size can be chosen, and 1251 is the default encoding.
        /// </summary>
        private byte[] AddTagValue(int tagNumber, string tagValueStr, int sizeLength, Encoding encoding = null)
        {
            if (encoding == null) encoding = _encoding;
            byte[] tagNum = ArrayConverter.ConvertToArrayX(tagNumber, 2);
            byte[] tagValue = ArrayConverter.StringToBytesArray(encoding, tagValueStr);
            byte[] tagLen = ArrayConverter.ConvertToArrayX(tagValue.Length, sizeLength);
            return ArrayConverter.Combine(new[] { tagNum, tagLen, tagValue });
        }

        /// <summary>
        /// Запись структуры TLV с дополнительными свойствами по позиции
        /// </summary>
        /// <param name="chequeItem">Элемент чека</param>
        private void SetAdditionalChequeItemProps(KKM_CHEQUE_ITEM chequeItem)
        {
            // Supplier tags are written first. Tag 1191 is added only for items flagged IsKiz.
            SetSupplierInfo(chequeItem);
            if (chequeItem.IsKiz)
            {
                //TLV с кодом маркировки и кодом проверки                
                WriteTagData(ShtrihActionCommand.WriteTLVStructure, 1191, GetAdditionalChequeItemInfo(chequeItem));
            }
        }

        private void SetSupplierInfo(KKM_CHEQUE_ITEM item)
        {
            // Only items whose supplier is marked as a committent get supplier tags. Any other
            // item returns at once.
            if (item.SupplierInfo == null || !item.SupplierInfo.IsComittent) return;
            // Tag 1222 is sent as a single byte with the value 32.
            WriteTagData(ShtrihActionCommand.WriteTLVStructure, 1222, 32, 1);
            //Телефон + имя поставщика
            if (!String.IsNullOrEmpty(item.SupplierInfo.Phone) || !String.IsNullOrEmpty(item.SupplierInfo.Name))
            {
                // Tag 1224 nests phone (1171) and name (1225). It is sent only when at least one
                // of them is non-empty, and a missing part contributes no bytes.
                byte[] phone = new byte[] { };
                byte[] name = new byte[] { };
                if (!string.IsNullOrEmpty(item.SupplierInfo.Phone))
                    phone = AddTagValue(1171, item.SupplierInfo.Phone, 2);
                if (!string.IsNullOrEmpty(item.SupplierInfo.Name))
                    name = AddTagValue(1225, item.SupplierInfo.Name, 2, Encoding.GetEncoding(866));//без этой кодировки русский текст получался в кракозябрах
                WriteTag(ShtrihActionCommand.WriteTLVStructure, 1224, ArrayConverter.Combine(new[] { phone, name }));
            }
            // The supplier INN is padded with spaces to 12 characters.
            WriteTagData(ShtrihActionCommand.WriteTLVStructure, 1226, item.SupplierInfo.INN, 12);      
        }

        /// <summary>
        /// Запись структуры TLV с дополнительными свойствами по чеку
        /// </summary>
        /// <param name="cheque">Чек</param>
        private void SetAdditionalInfo(KKM_CHEQUE cheque)
        {
            // Cheque-level tag 1084 is sent only when at least one item is flagged IsKiz.
            if (!cheque.CHEQUE_ITEMS.Any(i => i.IsKiz)) return;

            // Tag 1084 wraps the nested tags 1085 and 1086, built from the base helpers that
            // supply header and value text.
            WriteTag(
                ShtrihActionCommand.TransmitTLFStructure, 1084,
                ArrayConverter.Combine(new[] {
                    AddTagValue(1085, GetAdditionalChequeInfoHeader(cheque), 2),
                    AddTagValue(1086, GetAdditionalChequeInfoValue(cheque), 2)
                    })
                );
        }

        /// <summary>
        /// Закрытие чека
        /// </summary>        
        private void CloseCheque(KKM_CHEQUE cheque)
        {
            // Prints the closing text and handles the electronic-receipt request before the
            // payment amounts are sent.
            BeforeChequeClosing(cheque);

            // The cash amount sent is the greater of the received amount and SUM_CASH.
            decimal sumCash = cheque.Recive > cheque.SUM_CASH ? cheque.Recive : cheque.SUM_CASH;
            byte[] _sumCash = ArrayConverter.ConvertToArrayX(sumCash, 5, 2);
            byte[] _sumCard = ArrayConverter.ConvertToArrayX(cheque.SUM_CARD, 5, 2);
            // Credit is sent only when the cheque is set to register credit payments on the
            // device. Otherwise it is zero.
            byte[] _sumCredit = ArrayConverter.ConvertToArrayX(cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0M, 5, 2);
            byte[] _sumFive = new byte[5];
            // Per item: ItemNewPrice × QUANTITY − (SUMM − CREDIT_DISCOUNT), summed and scaled to
            // hundredths, with the cast dropping fractions. Example: 50 × 2 − (95 − 0) = 5, which
            // gives 500.
            int chequeSumWithDiscounts = (int) (cheque.CHEQUE_ITEMS.Sum(item => item.ItemNewPrice()*item.QUANTITY-(item.SUMM-item.CREDIT_DISCOUNT))*100);
            byte[] _chequeSumWithDiscounts = ArrayConverter.ConvertToArrayX(chequeSumWithDiscounts, 5);
            //не поддерживаются: скидка, налоговая группа, сумма налога
            byte[] discountValue, discountType, taxNumber, taxValue = new byte[1];
            discountValue = new byte[1];
            discountType = new byte[1];
            taxNumber = new byte[1];
            taxValue = new byte[1];
            var additional = new byte[40];

            byte[] data = ArrayConverter.Combine(new[] {_sumCash, _sumCard,_sumCredit, _sumFive, _chequeSumWithDiscounts,
                           discountValue, discountType, taxNumber, taxValue, additional });
            CreateRequest(ShtrihActionCommand.CloseCheque, data);
        }

        /// <summary>
        /// Builds the extended close packet: fifteen 5-byte payment sums (cash, card, credit and
        /// twelve zero fields), four zero bytes, the 2-byte reversed sum, 30 zero bytes and the tax
        /// system byte.
        /// </summary>
        private void CloseChequeExtended(KKM_CHEQUE cheque)
        {
            BeforeChequeClosing(cheque);
            // Cash, card and credit follow the same rules as in CloseCheque.
            decimal sumCash = cheque.Recive > cheque.SUM_CASH ? cheque.Recive : cheque.SUM_CASH;
            byte[] _sumCash = ArrayConverter.ConvertToArrayX(sumCash, 5, 2);
            byte[] _sumCard = ArrayConverter.ConvertToArrayX(cheque.SUM_CARD, 5, 2);
            byte[] _sumCredit = ArrayConverter.ConvertToArrayX(cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0M, 5, 2);
            byte[] _sumFive = new byte[5];
            byte[] _sumTen = new byte[5];
            byte[] _sum9 = new byte[5];
            byte[] _sum10 = new byte[5];
            byte[] _sum11 = new byte[5];
            byte[] _sum12 = new byte[5];
            byte[] _sum13 = new byte[5];
            byte[] _sum14 = new byte[5];
            byte[] _sum15 = new byte[5];
            byte[] _sum16 = new byte[5];
            byte[] _sum17 = new byte[5];
            byte[] _sum18 = new byte[5];
            int chequeSumWithDiscounts =
                (int) (cheque.CHEQUE_ITEMS.Sum(item => item.ItemNewPrice()*item.QUANTITY - (item.SUMM - item.CREDIT_DISCOUNT)) * 100);
            byte[] _chequeSumWithDiscounts = ArrayConverter.ConvertToArrayX(chequeSumWithDiscounts, 2);
            Array.Reverse(_chequeSumWithDiscounts);//Всегда будет фактически 2 байта, но если положить в 5, то ФР будет ругаться.
            byte[] additional = new byte[1];
            byte[] _additional = new byte[1];
            byte[] _additionalMark = new byte[1];
            byte[] _additionalTax = new byte[1];
            // The tax system code from cheque.SNO is sent as one byte at the end of the packet.
            byte[] _taxMode = new[] {(byte) cheque.SNO};
            byte[] _zero = new byte[30];
            var data = ArrayConverter.Combine(new[] { 
                _sumCash, _sumCard, _sumCredit, _sumFive, _sumTen, 
                _sum9, _sum10, _sum11, _sum12, _sum13, _sum14, _sum15, _sum16, _sum17, _sum18, 
                additional, _additional, _additionalMark, _additionalTax, _chequeSumWithDiscounts,
                _zero, _taxMode });

            CreateRequest(ShtrihActionCommand.CloseChequeExtendedV2, data);
            // Blocks until the device reports the printer ready, so the document number read
            // afterwards belongs to the closed cheque.
            CheckForErrors();
        }

        /// <summary>
        /// Prints EndText and, for a cheque with NoPrint set and a ClientID, sends the buyer
        /// address to the device.
        /// </summary>
        private void BeforeChequeClosing(KKM_CHEQUE cheque)
        {
            ARMLogger.Trace("Закрытие чека");

            //+Завершающий текст, если задан EndText                   
            PrintMultilineText(EndText);

            if (cheque.NoPrint && !string.IsNullOrWhiteSpace(cheque.ClientID))
            {
                ARMLogger.Trace("Отправка электронного чека на адрес покупателя: {0}", cheque.ClientID);
                byte[] client = ArrayConverter.StringToBytesArray(_encoding, cheque.ClientID);
                // Raw command 0xFF0C carries a 4-byte header with the ClientID character count,
                // followed by the 1251-encoded address. With a single-byte code page, that count
                // equals the byte count.
                CreateRequest((ShtrihActionCommand)0xFF0C,
                          ArrayConverter.Combine(new[] { new byte[] { 0xF0, 3, (byte)cheque.ClientID.Length, 0 }, client }));
                CreateRequest((ShtrihActionCommand)0x2E, new byte[] { 0x11, 12 });
                CreateRequest(ShtrihActionCommand.ReadTable, new byte[] { 0x11, 1, 0, 12 });
                string buyerAddr = "ЭЛ.АДР.ПОКУПАТЕЛЯ: " + cheque.ClientID;
                // The flag arguments are summed by DrawStringParametrized into one byte: 0 + 2 +
                // 64 = 66.
                DrawStringParametrized(buyerAddr, 0, 2, MaxLength);
            }
        }
        #endregion

        #region Отчёты

        #region Отчёт X

        /// <summary>
        /// Both parameters are ignored. The device builds the report, CheckForErrors waits until
        /// printing is done, and the two-second pause comes after that.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION session)
        {
            CreateRequest(ShtrihActionCommand.GetXReport);
            CheckForErrors();
            Thread.Sleep(2000);
        }

        #endregion

        #region Отчёт Z
        /// <summary>
        /// Печать Z-отчёта
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION session)
        {
            // The register values are captured before the Z report runs, so the ZReport getter can
            // return them afterwards. If an earlier snapshot was never read, the getter returns it
            // here and it becomes the stored snapshot again.
            _preZReport = ZReport;            
            CreateRequest(ShtrihActionCommand.GetZReport);
            CheckForErrors();
            Thread.Sleep(2000);
        }

        #endregion

        #region Отчёт X2
        /// <summary>
        /// Печать Х2-отчёта
        /// </summary>
        /// <param name="yReportData"></param>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            // Printed as non-fiscal text without the header.
            PrintNonFiscalDoc(GetYReportData(yReportData), false);
        }
        #endregion

        #region Отчёт X3

        /// <summary>
        /// Печать Х3-отчета
        /// </summary>
        /// <param name="reportData"></param>
        /// <param name="summTotal"></param>
        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            // Printed as non-fiscal text with the header.
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        #endregion

        #region Отчёт о текущем состоянии расчётов
        /// <summary>
        /// Печать отчёта о текущем состоянии расчётов
        /// </summary>
        public void PrintCurrentCalcStateReport()
        {
            // CheckForErrors waits for the printer to become ready before returning.
            CreateRequest(ShtrihActionCommand.CurrentCalcStateReport);
            CheckForErrors();
        }
        #endregion

        #region Отчет с результатами регистрации и отчет об изменении параметров регистрации ККТ
        /// <summary>
        /// Отчет с результатами регистрации и отчет об изменении параметров регистрации ККТ
        /// </summary>
        public void PrintTaxReport()
        {
            // The cashier line is printed before the report command, so it appears above the
            // report.
            DrawString(string.Format("Кассир: {0}", OperatorName));
            CreateRequest(ShtrihActionCommand.TaxReport);
            CheckForErrors();
            Thread.Sleep(2000);
        }
        #endregion

        #endregion

        #endregion

        #region Фискальный накопитель

        /// <summary>
        /// Статус состояния обмена с ОФД
        /// </summary>
        public KKMOFDStatus OFDStatus
        {
            get
            {
                try
                {
                    // The response is read at fixed offsets: bytes 2–3 hold the document count as
                    // Int16, and bytes 8–12 hold year offset, month, day, hour and minute.
                    ShtrihResponseData response = CreateRequest(ShtrihActionCommand.FNGetInfoExchangeStatus);

                    DateTime? datetime = null;
                    short cntData = BitConverter.ToInt16(ArrayConverter.Substring(response.Data, 2, 2), 0);
                    int currentIndex = 8;
                    int year = response.Data[currentIndex++];
                    int month = response.Data[currentIndex++];
                    int day = response.Data[currentIndex++];
                    int hour = response.Data[currentIndex++];
                    int minute = response.Data[currentIndex];
                    // When year, month and day are all zero, no date is produced and the datetime
                    // stays null.
                    if (year+month+day>0)
                        datetime = new DateTime(year + 2000, month, day, hour, minute, 0);

                    return new KKMOFDStatus(cntData, datetime);
                }
                catch (Exception exception)
                {
                    // Any failure, including a bad date, is logged and the property returns null.
                    ARMLogger.Error("Ошибка при получении статуса информационного обмена с ОФД");
                    ARMLogger.Error(exception.ToString());
                    return null;
                }
            }
        }

        public decimal SalesSum
        {
            // Adds two money registers. The Z report uses the same pair as sales by cash and by
            // card.
            get { return GetMoneyRegister(193) + GetMoneyRegister(197); }
        }

        public decimal ReturnsSum
        {
            // Adds two money registers. The Z report uses the same pair as returns by cash and by
            // card.
            get { return GetMoneyRegister(195) + GetMoneyRegister(199); }
        }

        public override DateTime LastChequeDate
        {
            get
            {
                try
                {
                    KKMFNState fnState = GetFnState();
                    // The last fiscal document number from the FN state is passed as raw bytes to
                    // look that document up. Its date and time are at response bytes 2–6, and the
                    // year is stored as an offset from 2000.
                    var response = CreateRequest(ShtrihActionCommand.FindFiscalDocument, fnState.LastFdNumber);
                    byte[] data = response.Data;
                    //3,4,5,6,7 - дата/время
                    int year = data[2] + 2000;
                    int month = data[3];
                    int day = data[4];
                    int hour = data[5];
                    int minute = data[6];
                    return new DateTime(year, month, day, hour, minute, 0);
                }
                catch (Exception exception)
                {
                    ARMLogger.Error("Не удалось преобразовать полученные данные от ККМ к типу DateTime");
                    ARMLogger.Error(exception.ToString());
                    // Failures are logged and return DateTime.MinValue instead of throwing.
                    return DateTime.MinValue;
                }
            }
        }

        public DateTime KkmDate
        {
            get
            {
                try
                {
                    var response = GetKKMFullState();
                    // In the full state the date is stored day, month, year and the time hour,
                    // minute, second.
                    var year = response.Date[2] + 2000;
                    var month = response.Date[1];
                    var day = response.Date[0];
                    var hour = response.Time[0];
                    var minutes = response.Time[1];
                    var seconds = response.Time[2];
                    return new DateTime(year, month, day, hour, minutes, seconds);
                }
                catch (Exception exception)
                {
                    ARMLogger.Error("Не удалось преобразовать полученные данные от ККМ к типу DateTime");
                    ARMLogger.Error(exception.ToString());
                    // A parse failure returns the default DateTime.
                    return new DateTime();
                }
            }
            set
            {
                try
                {
                    // Each part is converted with HexDateX, and the year is sent as an offset from
                    // 2000.
                    byte[] dateBytes = new[] 
                    { 
                        HexadecimalConverter.HexDateX(value.Day), 
                        HexadecimalConverter.HexDateX(value.Month), 
                        HexadecimalConverter.HexDateX(value.Year - 2000) 
                    };
                    CreateRequest(ShtrihActionCommand.SetDate, dateBytes);
                    // The date is sent twice, first to set it and then to confirm it with the same
                    // bytes. The time is set only after that.
                    CreateRequest(ShtrihActionCommand.ConfirmSetDate, dateBytes);

                    byte[] timeBytes = new[] 
                    { 
                        HexadecimalConverter.HexDateX(value.Hour), 
                        HexadecimalConverter.HexDateX(value.Minute), 
                        HexadecimalConverter.HexDateX(value.Second) 
                    };
                    CreateRequest(ShtrihActionCommand.SetTime, timeBytes);
                }
                catch (Exception exception)
                {
                    ARMLogger.Error("Не удалось установить дату на ККМ");
                    // Errors are logged but not rethrown, so the caller gets no signal that
                    // setting the date failed.
                    ARMLogger.Error(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Z-отчёт. Генерируется в фискальном режиме
        /// </summary>
        public KKMZReport ZReport
        {
            get
            {
                // The first read after PrintZReport rebuilds the report from the pre-report
                // snapshot, taking only the Z number and the non-reset sum fresh from the device.
                if (_preZReport != null)
                {

                    KKMZReport result = new KKMZReport(ZReportNumber,
                                       NotResetSum,
                                       _preZReport.SalesCount,
                                       _preZReport.ReturnsCount,
                                       _preZReport.CashInSum,
                                       _preZReport.CashOutSum,
                                       _preZReport.SalesSumCash,
                                      _preZReport.SalesSumCard,
                                       _preZReport.ReturnsSumCash,
                                      _preZReport.ReturnsSumCard,
                                      _preZReport.CashSum,
                                       _preZReport.SalesSumVAT10,
                                       _preZReport.SalesSumVAT18,
                                       _preZReport.ReturnsSumVAT10,
                                      _preZReport.ReturnsSumVAT18, _preZReport.EKLZNum, _preZReport.OFDStatus);
                    // The snapshot is cleared, so later reads query the live registers again.
                    _preZReport = null;
                    return result;
                }
                else
                    return new KKMZReport(ZReportNumber,
                                          NotResetSum,
                                          GetOperationRegister(72),
                                          GetOperationRegister(74),
                                          GetMoneyRegister(242),
                                          GetMoneyRegister(243),
                                          GetMoneyRegister(193),
                                         GetMoneyRegister(197),
                                          GetMoneyRegister(195),
                                         GetMoneyRegister(199),
                                          GetCashSumm(),
                                          GetMoneyRegister(229),
                                          GetMoneyRegister(225),
                                          GetMoneyRegister(231),
                                         GetMoneyRegister(227),
                                          FiscalStorageSerialNumber,
                                          OFDStatus);
            }
        }

        private string FiscalStorageSerialNumber
        {
            get
            {
                try
                {
                    // The whole response payload is decoded with code page 1251. A failure is
                    // logged and null is returned.
                    ShtrihResponseData response = CreateRequest(ShtrihActionCommand.FNSerialNumber);
                    return _encoding.GetString(response.Data);
                }
                catch (Exception)
                {

                    ARMLogger.Error("Ошибка при получении серийного номера фискального накопителя");
                    return null;
                }
            }
        }

        /// <summary>
        /// Номер смены текущей сессии
        /// </summary>
        public int ZReportNumber
        {
            get
            {
                int sessNum = 0;
                try
                {
                    // The session number comes from the fiscal storage only when setup is done and
                    // the fiscal regime is open. Otherwise it comes from operation register 159.
                    KKMFNState fnState = GetFnState();
                    if (fnState.CheckFlag(KKMFNState.LifeStateMasks.FnSettingIsDone) &&
                        fnState.CheckFlag(KKMFNState.LifeStateMasks.FiscalRegimeIsOpened))
                    {
                        var data = CreateRequest(ShtrihActionCommand.FNCurrentSessionParams).Data;
                        // Bytes 1–2 of the current session parameters are read as Int16.
                        sessNum = BitConverter.ToInt16(ArrayConverter.Substring(data, 1, 2), 0);
                    }
                    else
                    {
                        sessNum = GetOperationRegister(159);
                    }
                }
                catch (Exception)
                {
                    // On failure the result stays 0 and the exception itself is not logged.
                    ARMLogger.Error("Ошибка при получении статуса ККМ");
                }
                return sessNum;
            }
        }

        /// <summary>
        /// Each call asks the device again. Nothing is cached.
        /// </summary>
        private KKMFNState GetFnState()
        {
            var data = CreateRequest(ShtrihActionCommand.FNStatus).Data;
            var fnState = new KKMFNState(data);
            return fnState;
        }

        /// <summary>
        /// Невыводимая в отчёты сумма
        /// </summary>
        public decimal NotResetSum
        {
            get
            {
                // Sent through SendRequest, so this payload carries no password prefix. The first
                // 4 bytes of the response, widened to 8, are hundredths.
                ShtrihResponseData response = SendRequest((ShtrihActionCommand)0xFE, new byte[] { 0xF4, 0, 0, 0, 0 });
                decimal notResetSum = BitConverter.ToInt64(ArrayConverter.ExpandTo(ArrayConverter.Substring(response.Data, 0, 4), 8), 0);
                return notResetSum / 100;
            }
        }

        /// <summary>
        /// Печать копии чека
        /// </summary>
        /// <param name="cheque">Чек</param>
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            // PrintAsCopy asks the device for its own copy of the document. Otherwise the cheque
            // text is rebuilt and printed as a non-fiscal document with the header.
            if (cheque.PrintAsCopy)
                CreateRequest(ShtrihActionCommand.ChequeCopy);
            else PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        /// <summary>
        /// Открыть денежный ящик
        /// </summary>
        public void OpenDrawer()
        {
            const int openDrawerCommand = 0x28; // 40
            // Raw command 0x28 with a single zero byte.
            CreateRequest((ShtrihActionCommand)openDrawerCommand, new byte[] { 00 });
        }
        #endregion

        #region Методы, специфичные для данной ККМ

        #region Запросы к ККМ

        #region Состояние ККМ (фиск/нефиск и сессия открыта/закрыта) (Короткий запрос состояния ККМ)

        public string GetKKMState()
        {
            KKMFullState state = GetKKMFullState();
            return state.GetCurrentStateDescription();
        }

        public decimal GetCashSumm()
        {           
            // Read alone, this register is also the cash figure used in the Z report.
            return GetMoneyRegister(241);   // В ФР это количество наличных в денежном ящике
        }

        public string GetKKMNumber()
        {
            // Returns the value stored by SetKKMNumber, which stays null until Initialize has run
            // on some instance.
            return _kkmNumber;
        }

        /// <summary>
        /// Cuts the operator name to MaxLength, pads it with spaces to MaxLength, and writes it to
        /// the same table address that GetKKMOperatorName reads.
        /// </summary>
        public void SetKKMOperatorName()
        {
            string tableValue = OperatorName.Length > MaxLength
                        ? OperatorName.Substring(0, MaxLength)
                        : OperatorName;
            byte[] operValue = ArrayConverter.StringToBytesArray(_encoding, tableValue, MaxLength, ' ');
            byte[] data = ArrayConverter.Combine(new[] { new byte[] { 2, 30, 0, 2 }, operValue });

            CreateRequest(ShtrihActionCommand.WriteTable, data);
        }

        /// <summary>
        /// Данные фискального документа
        /// </summary>
        public FiscalDocumentData FiscalDocumentData
        {
            get
            {
                KKMFNState fnState = GetFnState();

                FiscalDocumentData fiscalDoc = new FiscalDocumentData();

                // FN is taken from bytes 11–14 of the found document as UInt32. FD is the last
                // document number decoded as Int32.
                var data = CreateRequest(ShtrihActionCommand.FindFiscalDocument, fnState.LastFdNumber);
                byte[] factoryBytes = ArrayConverter.Substring(data.Data, 11, 4);
                uint fn = BitConverter.ToUInt32(factoryBytes, 0);
                fiscalDoc.FN = fn.ToString();
                fiscalDoc.FD = BitConverter.ToInt32(fnState.LastFdNumber, 0);
                return fiscalDoc;
            }
        }
        /// <summary>
        /// Открыта ли сессия        
        /// </summary>
        public bool SessionOpened
        {
            get
            {
                var state = GetKKMShortState();
                // Only the closed-session regime counts as closed. Every other regime, including
                // error regimes, reports the session as open.
                if (state.RegimeNum == (byte)KKMRegimeNumbers.ClosedSession)
                    return false;
                return true;
            }
        }
        #endregion
        /// <summary>
        /// Имя оператора, установленное на фискальнике
        /// </summary>        
        public string GetKKMOperatorName()
        {
            ShtrihResponseData response = CreateRequest(ShtrihActionCommand.ReadTable, new byte[] { 2, 30, 0, 2 });
            // The raw field is decoded as is, so the space padding written by SetKKMOperatorName
            // comes back too.
            string operatorName = _encoding.GetString(response.Data);
            return operatorName;
        }

        public KKMFullState GetKKMFullState()
        {
            ShtrihResponseData response = CreateRequest(ShtrihActionCommand.FullStateRequest);
            return new KKMFullState(response.Data);
        }

        public KKMShortState GetKKMShortState()
        {
            ShtrihResponseData response = CreateRequest(ShtrihActionCommand.ShortStateRequest);
            return new KKMShortState(response.Data);
        }

        /// <summary>
        /// Перевод в необходимый режим
        /// </summary>       
        public void CheckState(string kkmName)
        {
            // Tries at most three times to reach a printable regime. A recovery or closed-session
            // regime is handled and then checked again.
            int tryCountOpenTurn = 3;
            while (tryCountOpenTurn > 0)
            {
                KKMFullState state = GetKKMFullState();
                switch (state.RegimeNum)
                {
                    // A document interrupted during printing is resumed and then annulled.
                    case (byte)(KKMRegimeNumbers.PrintDataInReceiptRecovery):
                        //Когда документ открыт и продолжается печать                        
                        CreateRequest(ShtrihActionCommand.ContinuePrinting);
                        Thread.Sleep(500);
                        Annulate();
                        break;
                    // With a closed shift, the register name is printed before the shift is
                    // opened, and the one-second wait lets the device change regime.
                    case (byte)(KKMRegimeNumbers.ClosedSession):                        
                        //Если смена закрыта                        
                        PrintMultilineText(kkmName);
                        CreateRequest(ShtrihActionCommand.OpenTurn);
                        Thread.Sleep(1000);
                        break;
                    case (byte)KKMRegimeNumbers.DataBlock:
                        // A blocked data regime stops the operation with the device's own state
                        // description.
                        throw new Exception(state.GetCurrentStateDescription());
                        default:
                        // Any other regime counts as ready and returns at once.
                        return;
                }
                // After three handled passes the method returns without checking the final regime.
                tryCountOpenTurn--;
            }            
        }

        #endregion

        #region Обработка ошибок      

        /// <summary>
        /// Обрабатывает ошибки
        /// </summary>
        /// <returns>1 - продолжить отправку; 0 - переход к следующему кадру; -1 - прервать печать</returns>
        public int CheckForErrors()
        {
            // Polls the short state in a loop until the printer is ready or an error path returns
            // or throws. This blocks the caller meanwhile.
            ShtrihRequestData req;
            ShtrihResponseData resp;
            bool connectionRetried = false;
            while (true)
            {
                // The request is built directly instead of through CreateRequest, so a nonzero
                // result code is examined here rather than thrown.
                req = new ShtrihRequestData { ActionCommand = ShtrihActionCommand.ShortStateRequest, Data = _password };
                lock (lockObj) //Синхронизация вызовов драйвера ККМ
                {
                    resp = _device.SendMessage(req) as ShtrihResponseData;
                }
                // A null response simply leads to another poll, with no pause.
                if (resp != null)
                {
                    var kkmState = new KKMShortState(resp.Data);
                    int errCode = resp.ErrorDescription.ResultCode;
                    string errDescription = resp.ErrorDescription.Description;
                    int modeNum = kkmState.RegimeNum;
                    byte submodeNum = kkmState.SubregimeNum;

                    // The first connection loss (code -1) gets one silent retry after 3 seconds. A
                    // second loss falls into the switch below.
                    if (errCode == -1 && !connectionRetried)
                    {
                        connectionRetried = true;
                        Thread.Sleep(3000);
                        continue;
                    }
                    //Сбои связи
                    else if (errCode != 0 && errCode != 0x6b && errCode != 0x6c)
                    {
                        switch (errCode)
                        {
                            case 0x50: //Неверный пароль
                                return -1;
                            case 0x06: //Неверный пароль
                                return -1;
                            case 0x58: //Команда в данном режиме недоступна
                                // This ContinuePrinting goes through CreateRequest, so a device
                                // error here throws out of this method.
                                CreateRequest(ShtrihActionCommand.ContinuePrinting);
                                return -1;
                            case 0x73: //Команда не поддерживается
                                throw new KKMException(KKMSysMessageUtils.GetMessageCommandIsNotSupportedInThisMode());
                            case -1: //Нет соединения
                                MessageBox.Show(
                                    KKMSysMessageUtils.GetMessageNoConnection(),
                                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return -1;
                            default:
                                MessageBox.Show(errDescription, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // Unknown errors show a modal message and return 1 without further
                                // polling.
                                return 1;
                        }
                        //Если нет сбоев связи
                    }
                    //Обработка состояний ККМ
                    switch (submodeNum)
                    {
                        //Принтер готов и бумага в наличии
                        case (byte)KKMSubregimeNumbers.PrinterIsReady:
                            // Only the ready submode ends the loop normally, with 0.
                            return 0;
                        //Бумага закончилась
                        case (byte)KKMSubregimeNumbers.PaperIsOver1:
                        case (byte)KKMSubregimeNumbers.PaperIsOver2:
                            // The message box is modal and polling repeats afterwards. If paper
                            // stays out, the message appears again on each pass.
                            MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        //Открыта крышка денежного ящика
                        case (byte)KKMSubregimeNumbers.CashCoverIsOpen:
                            // Перевод ККМ в разрешительный режим печати
                            CreateRequest(ShtrihActionCommand.ContinuePrinting);                            
                            // The short pauses keep the loop from polling at full speed while the
                            // device finishes its current state.
                            Thread.Sleep(200);
                            break;
                        //Не закрыт фискальный чек
                        case (byte)KKMSubregimeNumbers.ReceiptIsNotClosed1:
                        case (byte)KKMSubregimeNumbers.ReceiptIsNotClosed2:
                            Thread.Sleep(200);
                            break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Adds a title, then the name, sum, tax and a blank line for each record, and finally a
        /// total of SUM alone. Example: records of 100 and 50 give a total of 150. Tax is not added
        /// to the total.
        /// </summary>
        protected IEnumerable<string> GetYReportData(IEnumerable<KKM_YReportData> reportData)
        {
            var data = new List<string>();
            data.Add("СУТОЧНЫЙ ОТЧЕТ ПО НГ");
            data.Add("Отдел");
            decimal summary = 0;
            foreach (var rec in reportData)
            {
                data.Add(rec.TAX_RATE_NAME);
                data.Add(string.Format("  Сумма: ={0}", rec.SUM.FormatDecimal(2)));
                data.Add(string.Format("  Сумма налога: ={0}", rec.SUM_TAX.FormatDecimal(2)));
                data.Add(" ");
                summary += rec.SUM;
            }
            data.Add(string.Format("ИТОГО: ={0}", summary.FormatDecimal(2)));
            return data;
        }

        /// <summary>
        /// Each line is wrapped to the ribbon. Six blank lines follow to feed the paper, then a
        /// partial cut is made.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            if (printHeader && !String.IsNullOrEmpty(HeaderText)) PrintMultilineText(HeaderText);
            foreach (var line in lines)
            {
                DrawString(line, false, true);
            }
            //В конец клише 6 строк и перемотка
            for (int i = 0; i < 6; i++) DrawString(" ");
            // A full cut is tried only when the partial cut returns a nonzero code.
            if (PartialCutOff() != 0) FullCutOff();
        }

        private void PrintChequeCliche()
        {
            CreateRequest(ShtrihActionCommand.PrintChequeCliche);
        }

        /// <summary>
        /// Частичный разрез
        /// </summary>
        /// <returns>Код ошибки 0 - всё ок</returns>
        private int PartialCutOff()
        {
            // Returns the device result code from the response.
            return CreateRequest(ShtrihActionCommand.CutOff, new byte[] { 1 }).ErrorDescription.ResultCode;
        }

        /// <summary>
        /// Полный разрез
        /// </summary>
        private void FullCutOff()
        {
            const int fullCutOffCommand = 0x25; //37
            // Raw command 0x25 with a single zero byte.
            CreateRequest((ShtrihActionCommand)fullCutOffCommand, new byte[] { 0x00 });
        }

        /// <summary>
        /// Аннулирование документа
        /// </summary>
        public void Annulate()
        {
            // Cancels the open document on the device. It is used after a failed fiscal step and
            // when recovering an interrupted print.
            CreateRequest(ShtrihActionCommand.Annulate);
        }

        #region Вывод на печать

        private void PrintMultilineText(string text)
        {
            // Null or whitespace text prints nothing.
            if (String.IsNullOrWhiteSpace(text))
                return;
            // Lines are split on '\n' only, so a '\r' stays at the end of each line.
            string[] lines = text.Split('\n');
            foreach (var line in lines)
            {
                DrawString(line, false, true);
            }
        }

        protected override void DrawString(string data)
        {
            // The base class's single-string calls always take the wrapping path.
            DrawString(data, false, true);
        }

        /// <summary>
        /// Splits text into ribbon-width lines and expands the "%##%" marker into right alignment.
        /// The marker is left out when measuring the width.
        /// </summary>
        private void DrawString(string str, bool isWide, bool wrap)
        {
            var strings = new List<string>();

            if (str.Replace("%##%", "").Length > _ribbonLength)
            {
                if (wrap)
                {//чтобы бить не по символьно, а по словам
                    // Wrapping breaks at words. Spaces and newlines both end a word, and runs of
                    // them are collapsed.
                    string[] words = str.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    var splitString = new List<string>();
                    foreach (var word in words)
                    {
                        var wrd = word;
                        // A word longer than the ribbon is split into chunks of ribbon width, with
                        // the last chunk holding the remainder.
                        if (wrd.Length > _ribbonLength)
                        {
                            var w = wrd;
                            do
                            {
                                splitString.Add(w.Substring(0, w.Length > _ribbonLength ? _ribbonLength : w.Length));
                                w = w.Substring(w.Length > _ribbonLength ? _ribbonLength : w.Length, w.Length - (w.Length > _ribbonLength ? _ribbonLength : w.Length));
                            }
                            while (w.Length > 0);
                        }
                        else splitString.Add(wrd);
                    }
                    var ln = string.Empty;
                    foreach (var word in splitString)
                    {
                        var wrd = word;
                        // Words are packed greedily. Because ln starts empty, the first line
                        // begins with a space, while later lines begin with their first word.
                        if ((ln + " " + wrd).Length > (_ribbonLength))
                        {
                            strings.Add(ln);
                            ln = wrd;
                        }
                        else
                        {
                            ln = ln + " " + wrd;
                        }
                    }
                    strings.Add(ln);
                }
                else
                {
                    // Without wrapping, the text is cut at ribbon width and the rest is dropped.
                    strings.Add(str.Substring(0, _ribbonLength));
                }
            }
            else strings.Add(str);

            for (int i = 0; i < strings.Count; i++)
            {
                if (strings[i].IndexOf("%##%", StringComparison.Ordinal) != -1)
                {
                    var splString = strings[i].Split(new[] { "%##%" }, StringSplitOptions.None);
                    // With exactly one marker, the left part is padded so the right part ends at
                    // the ribbon edge. Example: ribbon 20 and "Итог%##%150" give "Итог" padded to
                    // 17 plus "150". Two or more markers are simply removed.
                    if (splString.Length == 2)
                        strings[i] = splString[0].PadRight(_ribbonLength - splString[1].Length) + splString[1];
                    else strings[i] = strings[i].Replace("%##%", "");
                }
            }
            int counter = 0;
            foreach (var s in strings)
            {
                ARMLogger.Trace("Печать строки: {0}", new object[] { s });
                // The printer state is checked before the 10th, 19th, 28th line and so on, so a
                // long text waits for the device every nine lines.
                if (counter > 8) { CheckForErrors(); counter = 0; }
                counter++;
                // Wide and normal lines are sent with the same flag, so isWide does not change the
                // output.
                if (!isWide)
                {
                    DrawStringParametrized(s, 2);
                }
                else
                {
                    DrawStringParametrized(s, 2);
                }

            }
        }        
        #endregion

        /// <summary>
        /// Печать строки указанными форматами
        /// </summary>
        /// <param name="data">Строка данных</param>
        /// <param name="flags">Форматы</param>
        protected void DrawStringParametrized(string data, params byte[] flags)
        {
            // The text is encoded with code page 1251 into a fixed 40-byte field. The flags are
            // added together into one byte that is put in front of the text.
            byte[] stringBytes = ArrayConverter.StringToBytesArray(_encoding, data, 40);
            byte flagsByte = 0;
            foreach (byte flag in flags) flagsByte += flag;
            ArrayConverter.AddFirst(ref stringBytes, flagsByte);
            CreateRequest(ShtrihActionCommand.PrintStandardString, stringBytes);
        }
        #endregion

        /// <summary>
        /// Maps a VAT rate to the device tax number: rate 0 gives 8, rate 10 gives 2, and any other
        /// rate gives 1.
        /// </summary>
        private static int GetVatNumber(int vat)
        {
            switch (vat)
            {
                case 0:
                    return 8;
                case 10:
                    return 2;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Releases the transport created in Initialize.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)_device).Dispose();
        }

        #region Поля
        /// Время тайм-аута
        private int _sleepTime;
        /// Таймаут на ответ в миллисекундах
        private int _timeout;
        /// Скорость порта
        private long _portBaudRate;
        /// <summary>
        /// Holds "TCP/IP" or a serial port name, and chooses the transport in Initialize.
        /// </summary>
        private string _connectionType;
        /// <summary>
        /// Set per cheque in PrintCheque and cleared after the first "price without discount" line,
        /// so only later such lines get a blank line before them.
        /// </summary>
        private bool _firstItem;
        /// Номер текущего последовательного порта
        private int _portNumber;
        /// IP-порт
        private int _ipPortNumber;
        /// IP-адрес
        private string _ipAddress;
        /// <summary>
        /// Passed to the transport settings and written to the log in Initialize.
        /// </summary>
        private bool _writeLog;

        /// <summary>
        /// Пароль администратора
        /// </summary>
        private byte[] _password;

        #region Для опредленеия ИНН кассира
        /// <summary>
        /// Номер ККМ
        /// </summary>
        private static string _kkmNumber;
        #endregion

        /// <summary>
        /// Ширина ленты в символах
        /// </summary>
        private static int _ribbonLength;

        /// <summary>
        /// Результат, возвращённый при снятии Z-отчёта     
        /// </summary>
        private KKMZReport _preZReport;

        /// <summary>
        /// Created in Initialize. Every request and the status polling go through it.
        /// </summary>
        private IDataTransmitionProtocol _device;
        #endregion

        /// <summary>
        /// Static, so all instances share one lock for device exchanges.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// Explicit interface implementation that only forwards to the base class.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK i)
        {
            return base.GetKizMarkProcessStatus(i);
        }
    }
}
