/*
 * Drives a fiscal device through the Fptr driver library. Initialize connects it; after that the
 * class prints sale and return receipts, cash income and outcome, reports and plain text,
 * validates marking codes and reads register totals. Nearly every operation follows one pattern:
 * setParam calls on the shared static _driver, one driver command, then CheckResult or CheckState,
 * which turn a non-OK error into an exception carrying the driver's description. PrintCheque is
 * the main path: operator login, receipt opening, per-item splitting and RegisterItem, discount
 * lines, then CloseCheck and CheckDocumentClosed. Marking codes go through CheckKizMark, which
 * records results with SetKizValidationResult; RegisterItem reads them from kizValidationResults
 * and CloseCheck clears them. PrintZReport caches one-shot values that the next ZReport and
 * NotResetSum reads consume.
 */
namespace ralraRex.ARMCasher.AtolDriver_v10_FFD_1_2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ralraRex.ARMCommon.Log;
    using KKMWrapper;
    using Atol.Drivers99.Fptr;
    using ralraRex.ARMCommon.Config;
    using System.Threading;
    using System.Text;
    using System.Runtime.ExceptionServices;
    using System.Xml;

    
    public class AtolDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Fallback cap on the item name sent to the device. RegisterItem applies it only when
        /// KkmWrapperSettings.MaxItemNameLength did not already shorten the name.
        /// </summary>
        const int goodsNameMaxLength = 128;
        /// <summary>
        /// _driver is static, so every instance uses the Fptr created by the latest Initialize.
        /// Disposing any instance, or finalizing the instance that created it, closes and destroys
        /// it for all of them.
        /// </summary>
        private static IFptr _driver;
        /// <summary>
        /// The Fptr this instance created in Initialize. The finalizer compares it with the static
        /// _driver so that only the creating instance closes the shared driver when it is
        /// collected.
        /// </summary>
        private IFptr _ownedDriver;

        private int _portNumber;
        private int _ipPortNumber;
        private string _ipAddress;
        private string _connectionType;
        /// <summary>
        /// Printable line width, read from the device in Initialize by GetRibbonLength. Every
        /// padded line (extra item data and the КТН and Код СИЗ lines) is sized against it, so it
        /// must be set before any receipt is printed.
        /// </summary>
        private uint _ribbonLength;
        /// <summary>
        /// Register values captured by PrintZReport just before the Z report. The next ZReport read
        /// uses them once and then resets this field to null.
        /// </summary>
        KKMZReport _preZReport;
        /// <summary>
        /// True until the first item of the current PrintCheque prints its extra price line. Each
        /// later item prints a blank line before its own price line.
        /// </summary>
        bool _firstItem;

        long _baudRate;

        /// <summary>
        /// One-shot value stored by PrintZReport after the report. NotResetSum returns it once and
        /// clears it, then goes back to querying the device.
        /// </summary>
        decimal? _notResetSumAfterZReport = null;

        /// <summary>
        /// These connection setters only store values. Initialize reads them, so they must be
        /// assigned before it runs.
        /// </summary>
        public override int PortNumber
        {
            set
            {
                _portNumber = value;
            }
        }

        public override int IpPortNumber
        {
            set
            {
                _ipPortNumber = value;
            }
        }

        public override string IpAddress
        {
            set
            {
                _ipAddress = value;
            }
        }

        public override long PortBaudRate
        {
            set
            {
                _baudRate = value;
            }
        }

        public override string ConnectionType
        {
            set
            {
                _connectionType = value;
            }
        }

        /// <summary>
        /// Creates a new Fptr, configures the port from _connectionType, opens the connection and
        /// reads the ribbon length. The attribute lets an AccessViolationException raised inside
        /// the native driver reach the catch below on .NET Framework, where it becomes a plain
        /// connection error; other open failures surface from CheckResult.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Initialize()
        {
            // Replaces the shared static driver, so every instance now talks to this connection.
            // The Fptr that was there before is not closed here.
            _driver = new Fptr();
            _ownedDriver = _driver;
            // Only the exact strings "TCP/IP" and "USB" select those transports. Any other value,
            // null included, falls through to a serial port named "COM" plus _portNumber (for
            // example, 3 gives COM3) at _baudRate.
            if (_connectionType == "TCP/IP")
            {
                _driver.setSingleSetting("Port", ((int)LIBFPTR_PORT.LIBFPTR_PORT_TCPIP).ToString());
                _driver.setSingleSetting("IPAddress", _ipAddress);
                _driver.setSingleSetting("IPPort", _ipPortNumber.ToString());
            }
            else if (_connectionType == "USB")
            {
                _driver.setSingleSetting("Port", ((int)LIBFPTR_PORT.LIBFPTR_PORT_USB).ToString());
            }
            else
            {
                _driver.setSingleSetting("Port", ((int)LIBFPTR_PORT.LIBFPTR_PORT_COM).ToString());
                _driver.setSingleSetting("ComFile", "COM" + _portNumber);
                _driver.setSingleSetting("BaudRate", _baudRate.ToString());
            }            

            // Settings are only collected by setSingleSetting and take effect together at
            // applySingleSettings, which has to come before open.
            _driver.setSingleSetting("OfdChannel", 2.ToString());
            _driver.setSingleSetting("ValidateMarksWithFnmOnly", "0");
            _driver.applySingleSettings();
            _driver.getSettings();
            {
                try
                {
                    // CheckResult throws with the driver's error description if open fails, so the
                    // isOpened test below is reached only when open reported success.
                    CheckResult(_driver.open());
                    GetRibbonLength();
                }
                catch (AccessViolationException)
                {
                    throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmDriver());
                }
            }

            if (!_driver.isOpened())
            {
                ARMLogger.Error(string.Format("Не удалось установить связь с ККМ: {0}, {1}", _driver.errorCode(), _driver.errorDescription()));
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm());
            }
        }

        /// <summary>
        /// Runs queryData with data type 18 and stores parameter 65601 in _ribbonLength. A failed
        /// query throws through CheckResult and aborts Initialize.
        /// </summary>
        void GetRibbonLength()
        {
            _driver.setParam(65587, 18u);
            CheckResult(_driver.queryData());
            _ribbonLength = _driver.getParamInt(65601);
        }

        /// <summary>
        /// Throws when either the command's return code or the driver's current error code is not
        /// LIBFPTR_OK, after logging both at trace level. The exception message is the driver's
        /// errorDescription. Being static, it always inspects the shared _driver.
        /// </summary>
        static void CheckResult(int resultCode)
        {
            if ((resultCode != (int)Libfptr_error.LIBFPTR_OK) || (_driver.errorCode() != (int)Libfptr_error.LIBFPTR_OK))
            {
                _driver.errorCode();
                _driver.errorDescription();
                ARMLogger.Trace("Ошибка: {0} {1}", _driver.errorCode(), _driver.errorDescription());
                throw new Exception(_driver.errorDescription());
            }

        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get
            {
                return KkmDataValidateSupport.AfterDisassembledItemRegistration;
            }
        }

        /// <summary>
        /// Sets the QR code text and its print parameters, then prints it. The printBarcode result
        /// is not checked, so a failure here does not throw.
        /// </summary>
        protected override void PrintQRCode(string qrCode)
        {
            _driver.setParam(65576, qrCode);
            _driver.setParam(65538, 1u);
            _driver.setParam(65580, 4u);
            _driver.setParam(65574, 5u);
            _driver.setParam(65577, 11u);
            _driver.printBarcode();
        }

        /// <summary>
        /// Logs the operator in by name and INN without checking the result. CheckKizMark and
        /// OpenSession call it before opening a shift.
        /// </summary>
        private void SetOperator()
        {
            _driver.setParam(1021, OperatorName);//ФИО оператора
            _driver.setParam(1203, OperatorInn);//ИНН оператора
            _driver.operatorLogin();
        }

        /// <summary>
        /// Opens a sale receipt with cheque.SNO. The buyer contact goes to tag 1008 when noPrint or
        /// DigitalOnly is set; only DigitalOnly also marks the receipt paperless. An opening
        /// failure throws through CheckResult before any item is registered.
        /// </summary>
        private void OpenSale(bool noPrint, KKM_CHEQUE cheque)
        {
            _driver.setParam(65545, (uint)LIBFPTR_RECEIPT_TYPE.LIBFPTR_RT_SELL);
            if (noPrint)
            {
                _driver.setParam(1008, cheque.ClientID); // Телефон или эл. адрес покупателя
            }

            if (cheque.DigitalOnly)
            {
                _driver.setParam(1008, cheque.ClientID); // Телефон или эл. адрес покупателя
                _driver.setParam(65572, true); // Безбумажный чек
            }

            ARMLogger.Trace("СНО чека продажи:" + cheque.SNO);
            _driver.setParam(1055, (double)cheque.SNO);
            ARMLogger.Trace("Открываем чек продажи");
            CheckResult(_driver.openReceipt());
        }


        /// <summary>
        /// Works like OpenSale but for a sale return. There is no DigitalOnly branch, so that flag
        /// does not make a return receipt paperless.
        /// </summary>
        private void OpenReturn(bool noPrint, KKM_CHEQUE cheque)
        {
            _driver.setParam(65545, (uint)LIBFPTR_RECEIPT_TYPE.LIBFPTR_RT_SELL_RETURN);
            if (noPrint)
            {
                _driver.setParam(1008, cheque.ClientID); // Телефон или эл. адрес покупателя
            }

            ARMLogger.Trace("СНО чека возврата:" + cheque.SNO);
            _driver.setParam(1055, (double)cheque.SNO);
            ARMLogger.Trace("Открываем чек возврата");
            CheckResult(_driver.openReceipt());
        }

        /// <summary>
        /// Turns a mark into ASCII bytes. A mark starting with "MDE" is first decoded from Base64
        /// to a UTF-8 string, so an invalid Base64 string with that prefix throws FormatException.
        /// </summary>
        private byte[] GetKizBytes(string kiz)
        {
            if (kiz.StartsWith("MDE"))
            {
                byte[] data = Convert.FromBase64String(kiz);
                kiz = Encoding.UTF8.GetString(data);
            }
            return System.Text.Encoding.ASCII.GetBytes(kiz);
        }

        /// <summary>
        /// Registers one receipt line with the device. Callers pass the already rounded price,
        /// quantity, line total and discount, so PrintCheque may call it twice for one cheque item.
        /// Supplier and agent TLVs are built first, then item parameters are set, registration is
        /// sent, and optional extra lines print afterwards. industryInfo is the block from
        /// SetAdditionalChequeInfo and is used only for marked items.
        /// </summary>
        private void RegisterItem(decimal priceWithDiscount, decimal quantity, decimal totalSumm, decimal totalDiscount, KKM_CHEQUE_ITEM item, KkmContractorInfo contractorInfo, byte[] industryInfo, decimal? vatSumm)
        {
            // A null item or a zero item.QUANTITY registers nothing, even when the quantity
            // argument is non-zero.
            if (item == null || item.QUANTITY == 0)
                return;

            byte[] agentInfo = SetAgentInfo(item, contractorInfo);
            byte[] supplierInfo = SetSupplierInfo(item, contractorInfo);

            #region PrintExtraChequeItemData

            // The price-without-discount line is printed before the item is registered, and only
            // for lines that carry a discount.
            if (KkmWrapperSettings.PrintPriceForItemWithoutDiscount && totalDiscount > 0)
            {
                if (!_firstItem)
                {
                    DrawString(" ", 0);
                }

                _firstItem = false;
                PrintExtraChequeItemData("ЦЕНА БЕЗ СКИДКИ", item.LOT_PRICE_VAT.FormatDecimal(2));
            }
            #endregion

            StringBuilder title = new StringBuilder();
            title.Append(item.TITLE);

            if (item.SCALING_RATIO_FACTOR)
            {
                title.Append(string.Format(" Серия:{0} СГ:{1}", string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES, string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
            }

            // Truncation example: with MaxItemNameLength 40, a 60-character title is cut to 40.
            // With MaxItemNameLength 0, or with 200 and a 150-character title, the first test
            // fails and the else branch cuts the title to 128.
            int maxItemNameLength = KkmWrapperSettings.MaxItemNameLength;
            string itemName = title.ToString();
            if (maxItemNameLength > 0 && itemName.Length > maxItemNameLength)
            {
                itemName = itemName.Substring(0, maxItemNameLength);
            }
            else if (itemName.Length > goodsNameMaxLength)
            {
                itemName = itemName.Substring(0, goodsNameMaxLength);
            }
            _driver.setParam(65631, itemName); // Имя

            // With merging of disassembled items on and a partial unit (Numerator < Denominator),
            // the line is sent as one unit at the whole line price. For example, price 10.00 and
            // quantity 0.5 become price 5.00 and quantity 1.
            if (AppConfigManager.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)
            {
                _driver.setParam(65632, Convert.ToDouble(priceWithDiscount * quantity)); // Цена за единицу товара
                _driver.setParam(65633, Convert.ToDouble(1)); // Количество
            }
            else
            {
                _driver.setParam(65632, Convert.ToDouble(priceWithDiscount)); // Цена за единицу товара
                _driver.setParam(65633, Convert.ToDouble(quantity)); // Количество
            }
            
            _driver.setParam(65634, Convert.ToDouble(totalSumm)); // Стоимость позиции
            _driver.setParam(1214, (double)item.ItemType); //  признак способа расчета
            // Tag 1212 is set only when SkipCalculationSign is off. The branches are tried in
            // order: a service that is also marked is sent as a service, and ItemType 1 to 3
            // applies only to unmarked goods.
            if (!AppConfigManager.SkipCalculationSign)
            {
                if (item.IsService)
                {
                    _driver.setParam(1212, 4u); // Услуга
                }
                else if (item.IsKiz)
                {
                    _driver.setParam(1212, 33u); // Маркированный товар
                }
                else if (item.ItemType == 1 || item.ItemType == 2 || item.ItemType == 3)
                {
                    _driver.setParam(1212, 10u);
                }
                else
                {
                    _driver.setParam(1212, 1u);
                }
            }

            _driver.setParam(65562, Convert.ToDouble(totalDiscount)); // Скидка на позицию чека
            ARMLogger.Trace(string.Format("Скидка на позицию чека: {0}", totalDiscount));
            // A null vatSumm, which GetVatSumm returns in every case but one, sends zero for
            // parameter 65570.
            if (vatSumm != null)
            {
                _driver.setParam(65570, Convert.ToDouble(vatSumm)); // Сумма НДС за предмет расчета
            }
            else
            {
                _driver.setParam(65570, 0u);
            }

            _driver.setParam(65569, GetTaxType(item));
            ARMLogger.Trace(string.Format("Налог товара в чеке: {0}", GetTaxType(item)));

            // Tag 1222 gets OffBalance only when the item is off-balance and SetAgentInfo produced
            // a TLV. Otherwise any supplier TLV makes it BankPaymentAggent, and with neither, 1222
            // is not set.
            if (item.OffBalance && agentInfo != null) // Атрибут агента
            {
                _driver.setParam(1222, (uint)AgentSupplierType.OffBalance);  
            }
            else if (supplierInfo != null)
            {
                _driver.setParam(1222, (uint)AgentSupplierType.BankPaymentAggent);   
            }
            if (item.OffBalance && agentInfo != null)
            {
                _driver.setParam(1223, agentInfo); //доп атрибуты     
            }
            if (supplierInfo != null)
            {
                _driver.setParam(1224, supplierInfo); //доп атрибуты     
            }

            if (item.SupplierInfo != null && item.SupplierInfo.INN != null)
            {
                _driver.setParam(1226, item.SupplierInfo.INN); // ИНН_ПОСТАВЩИКА
            }

            if (item.IsKiz && industryInfo != null)
            {
                _driver.setParam(1260, industryInfo); // ОТРАСЛЕВОЙ_ТЕГ_ФФД_1_2 3 байта
            }

            // For marked items, the mark from KIZ_MARK.GetKiz is logged with each character's code
            // (or with a short-mark note under 37 characters). It is then sent with the status and
            // result stored for it in kizValidationResults. The short-mark note affects only the
            // log.
            if (item.IsKiz && !string.IsNullOrEmpty(item.KIZ))
            {
                // КИЗ
                String kizMark = KIZ_MARK.GetKiz(item.KIZ);
                // Выведем КИЗ посимвольно
                StringBuilder sb = new StringBuilder();
                sb.Append("Запись в ККМ КИЗ: ");
                sb.AppendLine(kizMark);
                Char[] chars = kizMark.ToCharArray();
                if (chars.Length < 37)
                {
                    sb.AppendLine("Слишком короткий КИЗ");
                }
                else
                {
                    for (int count = 0; count < chars.Length; count++)
                    {
                        sb.AppendFormat("{0}) '{1}' = {2}", count, chars[count], (int)chars[count]);
                        sb.AppendLine();
                    }
                }
                ARMLogger.Trace(sb.ToString());


                // A fraction is sent only for a partial unit whose denominator differs from the
                // registered quantity. It is formatted as "quantity/Denominator" with quantity
                // cast to int, so quantity 2 and Denominator 10 give "2/10".
                if (item.Numerator < item.Denominator && item.Denominator != quantity)
                {
                    KizValidationResult cachedResult = new KizValidationResult();
                    // TryGetValue overwrites cachedResult with the stored entry, or with the
                    // type's default when the mark is not in the dictionary. The new instance
                    // above is therefore replaced either way.
                    kizValidationResults.TryGetValue(kizMark, out cachedResult);

                    _driver.setParam(65853, string.Format("{0}/{1}", (int)quantity, item.Denominator));
                    _driver.setParam(2108, 0u);
                    _driver.setParam(65760, kizMark); // Значение КИЗ
                    _driver.setParam(65846, (double)cachedResult.KMStatus);
                    _driver.setParam(2106, cachedResult.ValidationResult);
                    _driver.setParam(65852, 0u);
                }
                else
                {
                    KizValidationResult cachedResult = new KizValidationResult();
                    kizValidationResults.TryGetValue(kizMark, out cachedResult);

                    _driver.setParam(2108, 0u);
                    _driver.setParam(65760, kizMark); // Значение КИЗ
                    _driver.setParam(65846, (double)cachedResult.KMStatus);
                    _driver.setParam(2106, cachedResult.ValidationResult);
                                        
                    _driver.setParam(65852, 0u);
                }
            }
            else // если это не КИЗ
            {
                // Unmarked goods send BARCODE if present, else INTERNAL_BARCODE. With neither, no
                // product code is set.
                if (!string.IsNullOrWhiteSpace(item.BARCODE))
                {
                    _driver.setParam(65854, item.BARCODE); // Маркировка товара, код товара
                }
                else if (!string.IsNullOrWhiteSpace(item.INTERNAL_BARCODE))
                {
                    _driver.setParam(65854, item.INTERNAL_BARCODE); // Маркировка товара, код товара
                }

                _driver.setParam(2108, 0u);
            }

            // A registration failure throws here, after the extra price line may already have
            // printed.
            CheckResult(_driver.registration());

            #region PrintExtraChequeItemData
            if (KkmWrapperSettings.PrintSummForItemWithoutDiscount && totalDiscount > 0)
            {
                PrintExtraChequeItemData("СУММА БЕЗ СКИДКИ", (item.LOT_PRICE_VAT * item.QUANTITY).FormatDecimal(2));
            }

            if (KkmWrapperSettings.PrintSummDiscountForItem && totalDiscount > 0)
            {
                PrintExtraChequeItemData("СУММА СКИДКИ", totalDiscount.FormatDecimal(2));
            }
            #endregion

            // The КТН data goes on one line only when the ribbon is wider than GTIN, SGTIN and the
            // label plus one; otherwise each part prints on its own line. Example: ribbon 48, GTIN
            // 14, SGTIN 13 and the 5-character label give 33, so one line prints with 48 - 32 = 16
            // spaces between GTIN and SGTIN. The format places argument 3, the padding, before
            // argument 2.
            if (!string.IsNullOrEmpty(item.GTIN) && !string.IsNullOrEmpty(item.SGTIN))
            {
                string ktn = " КТН:";
                if (_ribbonLength <= item.GTIN.Length + item.SGTIN.Length + ktn.Length + 1)
                {
                    DrawString(ktn, 0);
                    DrawString(item.GTIN, 0);
                    DrawString(item.SGTIN, 0);
                }
                else
                {
                    DrawString(string.Format("{0}{1}{3}{2}"
                        , ktn
                        , item.GTIN
                        , item.SGTIN
                        , new string(' ', (int)_ribbonLength - (item.GTIN.Length + item.SGTIN.Length + ktn.Length))), 0);
                }
            }


            // The padding is the ribbon width minus the barcode and the 9-character label, so the
            // barcode ends at the right edge. For example, ribbon 48 and a 13-character code leave
            // 26 spaces.
            if (item.PRINT_GROUP_BARCODE && !string.IsNullOrEmpty(item.BARCODE))
            {
                string ktn = " Код СИЗ:";
                DrawString(string.Format("{0}{2}{1}"
                                        , ktn
                                        , item.BARCODE
                                        , new string(' ', (int)_ribbonLength - (item.BARCODE.Length + ktn.Length))), 0);
            }

            ARMLogger.Trace("Регистрация позиции чека");
        }

        /// <summary>
        /// Prints a header and a value, with "=" before the value, filling the line to
        /// _ribbonLength. Example: ribbon 32, header "СУММА СКИДКИ" (12 characters) and value
        /// "5.00" give 32 - 17 = 15 spaces, so the line is exactly 32 characters. Printing errors
        /// throw through CheckResult.
        /// </summary>
        void PrintExtraChequeItemData(string header, string value)
        {
            _driver.setParam(65537, 1u);
            _driver.setParam((int)LIBFPTR_PARAM.LIBFPTR_PARAM_TEXT, string.Format("{0}{1}{2}{3}", header, new string(' ', (int)_ribbonLength - (header.Length + value.Length + 1)), "=", value));
            CheckResult(_driver.printText());
        }

        /// <summary>
        /// Формирует код налога для позиции чека.
        /// </summary>
        private int GetTaxType(KKM_CHEQUE_ITEM item)
        {
            // Only rates 0 and 10 are mapped explicitly. Any other VAT_SAL, 20 included, is sent
            // as LIBFPTR_TAX_VAT18.
            switch (item.VAT_SAL)
            {
                case 0:
                    return (int)Libfptr_tax_type.LIBFPTR_TAX_NO;
                case 10:
                    return (int)Libfptr_tax_type.LIBFPTR_TAX_VAT10;
                default:
                    return (int)Libfptr_tax_type.LIBFPTR_TAX_VAT18;
            }
        }

        /// <summary>
        /// Sends the item's extra info as tag 1191 for marked items only, then throws through
        /// CheckState if the driver reports an error.
        /// </summary>
        private void SetAdditionalChequeItemInfo(KKM_CHEQUE_ITEM item)
        {
            if (item.IsKiz)
            {
                _driver.setParam(1191, GetAdditionalChequeItemInfo(item));
                CheckState();
            }
        }

        /// <summary>
        /// Chooses the supplier TLV for an item. It returns null without SupplierInfo; off-balance
        /// items and committent suppliers both go through the TLV builder; any other supplier also
        /// gives null.
        /// </summary>
        private byte[] SetSupplierInfo(KKM_CHEQUE_ITEM item, KkmContractorInfo contractorInfo)
        {
            if (item.SupplierInfo == null)
            {
                return null;
            }

            if (item.OffBalance)
            {
                // покупка у комитента
                return SetSupplierInfo(item, (int)AgentSupplierType.OffBalance); // комиссия
            }
            else if (item.SupplierInfo.IsComittent)
            {
                return SetSupplierInfo(item, (int)AgentSupplierType.BankPaymentAggent);
            }
            return null;
        }

        /// <summary>
        /// Builds the agent TLV (bank address, INN, name, operation text and phones) only for
        /// off-balance items that have contractor info. It forms the TLV with utilFormTlv and reads
        /// the bytes back from parameter 65624. Every other item gets null.
        /// </summary>
        private byte[] SetAgentInfo(KKM_CHEQUE_ITEM item, KkmContractorInfo contractorInfo)
        {
            if (item.OffBalance && contractorInfo != null)
            {
                if (item.SupplierInfo != null)
                {
                    SetSupplierInfo(item, (int)AgentSupplierType.OffBalance); // комиссия
                }
                _driver.setParam(1005, contractorInfo.BankAddress);//адрес банка
                _driver.setParam(1016, contractorInfo.BankInn);//инн банка
                _driver.setParam(1026, contractorInfo.Bank);//банк
                _driver.setParam(1044, "Оплата");//операция банк атента
                if (item.SupplierInfo != null)
                {
                    _driver.setParam(1073, item.SupplierInfo.Phone);//телефон поставщика
                }
                _driver.setParam(1074, contractorInfo.Phone);//телефон оператора перевода
                _driver.setParam(1075, contractorInfo.BankPhone);//телефон банка
                _driver.utilFormTlv();
                return _driver.getParamByteArray(65624);
            }
            return null;
        }

        /// <summary>
        /// Forms a TLV from the supplier phone (1171) and name (1225), setting each only when it is
        /// not empty. When both are empty, nothing is sent to the driver and null is returned.
        /// item.SupplierInfo must not be null; both callers check it first.
        /// </summary>
        private byte[] SetSupplierInfo(KKM_CHEQUE_ITEM item, int agent)
        {
            byte[] data = new byte[0];

            bool hasIndependentInfo = (!string.IsNullOrEmpty(item.SupplierInfo.Phone) || !string.IsNullOrEmpty(item.SupplierInfo.Name));
            if (hasIndependentInfo)
            {
                if (!string.IsNullOrEmpty(item.SupplierInfo.Phone))
                {
                    _driver.setParam(1171, item.SupplierInfo.Phone);
                }
                if (!string.IsNullOrEmpty(item.SupplierInfo.Name))
                {
                    _driver.setParam(1225, item.SupplierInfo.Name);//имя поставщика
                }
                _driver.utilFormTlv();
                data = _driver.getParamByteArray(65624);

                return data;
            }
            
            return null;
        }
        
        /// <summary>
        /// Returns null unless the item has a committent supplier. Otherwise it forms a TLV from
        /// the agent type, supplier phone and name.
        /// </summary>
        private byte[] GetAgentInfo(KKM_CHEQUE_ITEM item)
        {
            if (item.SupplierInfo == null || !item.SupplierInfo.IsComittent)
            {
                return null;
            }

            _driver.setParam(1222, (uint)AgentSupplierType.BankPaymentAggent);
            _driver.setParam(1171, item.SupplierInfo.Phone);
            _driver.setParam(1225, item.SupplierInfo.Name);
            _driver.utilFormTlv();
            return _driver.getParamByteArray(65624);
        }

        /// <summary>
        /// Finishes a sale or return: prints EndText and the compensation line, sends each non-zero
        /// payment, waits for marking-code checks, clears cached validations and closes the
        /// receipt. Cash income and outcome cheques return at once, because PrintCheque handled
        /// them without opening a receipt.
        /// </summary>
        private void CloseCheck(KKM_CHEQUE cheque)
        {
            // должно быть с 0 по 3
            // KKM_ChequeType -> 0 - чек продажи, 1 - чек возврата
            KKM_ChequeType chequeType = cheque.CHEQUE_TYPE_ENUM;
            if (chequeType == KKM_ChequeType.CashIncome || chequeType == KKM_ChequeType.CashOutcome)
            {
                return;
            }

            // When the amount received exceeds the total, the received amount is sent as cash. For
            // example, SUMM 95 and Recive 100 send 100; otherwise SUM_CASH is used.
            decimal sumCash = (cheque.Recive > cheque.SUMM) ? cheque.Recive : cheque.SUM_CASH;
            decimal sumElectronically = cheque.SUM_CARD;
            // SUM_CREDIT is paid as payment type 3 only when RegisterCreditPaymentsInKKM is set,
            // while SUM_PREPAYMENT is always sent as payment type 2. The credit amount is printed
            // as a text line in either case.
            decimal sumPrepayment = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0;
            decimal sumCredit = cheque.SUM_CREDIT;
            decimal cardPayment = cheque.SUM_PREPAYMENT;
            bool registerCreditPaymentsInKKM = cheque.RegisterCreditPaymentsInKKM;
            if (!string.IsNullOrWhiteSpace(EndText) && chequeType == KKM_ChequeType.SaleCheque)
            {
                DrawString(EndText, 0);
            }

            if (sumCredit > 0)
            {
                string format = registerCreditPaymentsInKKM
                    ? "Из них к возмещению СК: {0:0.00}"
                    : "Из них к возмещению по льготе: {0:0.00}";
                DrawString(string.Format(format, sumCredit), 0);
            }

            // Payments are sent in this order: cash (0), electronic (1), type 3, then type 2, each
            // rounded to two places. A zero amount skips its call, and any failure throws before
            // the receipt is closed.
            if (sumCash != 0)
            {
                _driver.setParam(65564, 0u);
                _driver.setParam(65565, Math.Round(Convert.ToDouble(sumCash), 2));
                CheckResult(_driver.payment());
            }

            if (sumElectronically != 0)
            {
                _driver.setParam(65564, 1u);
                _driver.setParam(65565, Math.Round(Convert.ToDouble(sumElectronically), 2));
                CheckResult(_driver.payment());
            }

            if (sumPrepayment != 0)
            {
                _driver.setParam(65564, 3u);
                _driver.setParam(65565, Math.Round(Convert.ToDouble(sumPrepayment), 2));
                CheckResult(_driver.payment());
            }

            if (cardPayment != 0)
            {
                _driver.setParam(65564, 2u);
                _driver.setParam(65565, Math.Round(Convert.ToDouble(cardPayment), 2));
                CheckResult(_driver.payment());
            }

            // Polls for up to 30 seconds, with no pause between calls, until parameter 65850
            // reports the marking-code checks ready. The outcome is only logged; the receipt is
            // closed in both cases.
            TimeSpan timer_timeout = TimeSpan.FromSeconds(30);
            DateTime timer_start = DateTime.Now;
            bool validationResultReceived = false;
            do
            {
                _driver.checkMarkingCodeValidationsReady();
                if (_driver.getParamBool(65850))
                {
                    validationResultReceived = true;
                    break;
                }
            }
            while ((DateTime.Now - timer_start) <= timer_timeout);

            if (validationResultReceived)
            {
                ARMLogger.LogMessage("Проверка выбытия всех кизов завершилась успешно");
            }
            else
            {
                ARMLogger.LogMessage("Проверка выбытия всех кизов завершилась неуспешно");
            }

            // Cached validation results are cleared before closeReceipt, so they are gone even if
            // closing fails.
            ClearKizValidationResults();

            CheckResult(_driver.closeReceipt());
        }

        /// <summary>
        /// Cancels the open receipt unless status flag 65644 is set. A failed status check throws
        /// KKMException. PrintCheque calls it when the receipt grows too large.
        /// </summary>
        public void Annulate()
        {
            if (_driver.checkDocumentClosed() < 0)
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedCheckDocumentStatus());

            if (!_driver.getParamBool(65644))
                _driver.cancelReceipt();

        }
        

        /// <summary>
        /// A zero amount does nothing. Any other amount, rounded to two places, is sent as cash
        /// income, and a driver error throws. PrintCheque calls this for CashIncome cheques instead
        /// of opening a receipt.
        /// </summary>
        public void CashIncome(decimal summ)
        {
            if (summ == 0)
            {
                return;
            }
            _driver.setParam(65613, Math.Round(Convert.ToDouble(summ), 2));
            CheckResult(_driver.cashIncome());
        }

        /// <summary>
        /// Mirrors CashIncome for a cash withdrawal: zero is skipped and other amounts are rounded
        /// to two places.
        /// </summary>
        public void CashOutcome(decimal summ)
        {
            if (summ == 0)
            {
                return;
            }
            _driver.setParam(65613, Math.Round(Convert.ToDouble(summ), 2));
            CheckResult(_driver.cashOutcome());
        }

        /// <summary>
        /// Builds the cheque-level TLV from tags 1262 to 1265 only when at least one item is
        /// marked; otherwise it returns null. PrintCheque passes these bytes to every RegisterItem
        /// call, which sends them as tag 1260 for marked items. After all items, PrintCheque sends
        /// them as tag 1261 through writeSalesNotice.
        /// </summary>
        private byte[] SetAdditionalChequeInfo(KKM_CHEQUE cheque)
        {
            if (cheque.CHEQUE_ITEMS == null || !cheque.CHEQUE_ITEMS.Any(i => i.IsKiz))
            {
                return null;
            }

            _driver.setParam(1262, "020"); //<значение>ОТРАСЛЕВОЙ_РЕКВИЗИТ_ИДЕНТИФИКАТОР_ФО_1_2_РФ.ЗНАЧЕНИЕ_ТЕГ_1262</значение>
            _driver.setParam(1263, "14.12.2018"); //< значение > ОТРАСЛЕВОЙ_РЕКВИЗИТ_ДАТА_ДОКУМЕНТА_ФФД_1_2_РФ.ЗНАЧЕНИЕ_ТЕГ_1263</ значение >
            _driver.setParam(1264, "1556"); //< значение > ОТРАСЛЕВОЙ_РЕКВИЗИТ_НОМЕР_ДОКУМЕНТА_ФФД_1_2_РФ.ЗНАЧЕНИЕ_ТЕГ_1264</ значение >
            _driver.setParam(1265, GetAdditionalChequeItemInfoValue(cheque)); //< значение > ОТРАСЛЕВОЙ_РЕКВИЗИТ_ЗНАЧЕНИЕ_РЕКВИЗИТА_ФФД_1_2_РФ.ЗНАЧЕНИЕ_ТЕГ_1265</ значение >

            _driver.utilFormTlv();

            return _driver.getParamByteArray(65624);
        }

        /// <summary>
        /// Reads the last fiscal document number with fnQueryData type 4 and parameter 65598. The
        /// query result is not checked.
        /// </summary>
        public long GetLastDocumentNUmber()
        {
            _driver.setParam(65622, 4u);
            _driver.fnQueryData();
            return _driver.getParamInt(65598);
        }

        /// <summary>
        /// Drops the cached validation for a barcode. The key comes from KIZ_MARK.GetKiz, the same
        /// key CheckKizMark uses.
        /// </summary>
        public override void RemoveKizMark(string kizBarcode)
        {
            string kizMark = KIZ_MARK.GetKiz(kizBarcode);
            kizValidationResults.Remove(kizMark);
        }

        /// <summary>
        /// Validates one marking code on the device before it goes into a receipt. It records the
        /// mark as InProcess, opens a shift when none is open, cancels any earlier validation, sets
        /// parameters by status, starts validation and polls once a second for up to 30 seconds.
        /// When an answer arrives it stores the result as Complete and accepts the code. On timeout
        /// it cancels, records Abort and throws.
        /// </summary>
        public override bool CheckKizMark(KIZ_MARK kizMark)
        {
            string kizSign = KIZ_MARK.GetKiz(kizMark.Kiz);
            KizValidationResult kizResult = new KizValidationResult { ValidationResult = 0, KMStatus = (int)KMStatus.NotSet, KizMark = kizMark };
            SetKizValidationResult(kizSign, kizResult, ProcessStatus.InProcess);
            
            // A shift that is not open is opened here with an unchecked login and openShift,
            // followed by a fixed 5-second pause before validation starts.
            uint ss = SessionState();
            if (ss != (uint)Libfptr_session_state.LIBFPTR_SS_OPENED)
            {
                SetOperator();
                _driver.openShift();
                Thread.Sleep(5000);
            }
            _driver.cancelMarkingCodeValidation();
            KMStatus km_status = kizMark.GetKMStatus();
            // An undetermined status throws after the mark was already recorded as InProcess, and
            // that entry stays as it is.
            if (km_status == KMStatus.NotSet)
            {
                // не можем определить тип КИЗ
                throw new Exception(KKMSysMessageUtils.GetMessageKizMarkProcessStatusIsUnknown());
            }

            // Sold and ShippedNotSold also send quantity 1 and the fraction
            // "Quantity/Denominator". Shipped and SoldNotOffline send only the mark and the
            // status. Any other status starts validation without these parameters.
            if (km_status == KMStatus.Sold || km_status == KMStatus.ShippedNotSold)
            {
                _driver.setParam(65826, 256u);
                _driver.setParam(65760, kizSign);
                _driver.setParam(65846, (uint)km_status);
                _driver.setParam(65633, 1u);
                _driver.setParam(65851, 0u);
                _driver.setParam(65845, true);
                _driver.setParam(65852, 0u);
                _driver.setParam(65853, string.Format("{0}/{1}", (int)kizMark.Quantity, kizMark.Denominator));
            }
            else if (km_status == KMStatus.Shipped || km_status == KMStatus.SoldNotOffline)
            {
                _driver.setParam(65826, 256u);
                _driver.setParam(65760, kizSign);
                _driver.setParam(65846, (uint)km_status);
                _driver.setParam(65845, true);
                _driver.setParam(65852, 0u);
            }
            
            _driver.beginMarkingCodeValidation();

            TimeSpan timer_timeout = TimeSpan.FromSeconds(30);
            DateTime timer_start = DateTime.Now;
            bool valid;
            while (true)
            {
                _driver.getMarkingCodeValidationStatus();
                if (_driver.getParamBool(65850))
                {
                    valid = true;
                    break;
                }
                else
                {
                    if ((DateTime.Now - timer_start) > timer_timeout)
                    {
                        valid = false;
                        break;
                    }
                    else
                    {
                        Thread.Sleep(1000);
                    }

                }
            }

            // valid в данном случае означает что мы дождались получения ответа,
            // а не то что проверка началась и завершилась успешно
            if (valid)
            {
                // CheckKizValidationResults runs before acceptMarkingCode, so if it throws, the
                // code is stored as Complete but is never accepted.
                uint v_result = _driver.getParamInt(2106);
                // обязательно назначить значение, иначе будет ошибка при выполнении  acceptMarkingCode
                kizResult.ValidationResult = v_result;
                kizResult.KMStatus = (int)km_status;
                SetKizValidationResult(kizSign, kizResult, ProcessStatus.Complete);
                CheckKizValidationResults(v_result);
                _driver.acceptMarkingCode(); // КМ можно добавить в чек
                return true;
            }
            _driver.cancelMarkingCodeValidation();
            SetKizValidationResult(kizSign, kizResult, ProcessStatus.Abort);

            throw new Exception(KKMSysMessageUtils.GetMessageFailedCheckMarkingCodeUsingKkm());
        }

        /// <summary>
        /// Prints a full cheque and returns the last fiscal document number. Cash income and
        /// outcome cheques skip opening a receipt. Each non-zero item is split by the rounding rule
        /// below and registered, then the receipt size is checked. Discount and credit lines,
        /// PrintDiscountInfo, payments, closing and the document check follow.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            _firstItem = true;
            CheckState();
            if (!string.IsNullOrWhiteSpace(HeaderText))
            {
                DrawString(HeaderText, 0);
            }

            SetOperatorCredentials();

            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                case KKM_ChequeType.SaleCheque: OpenSale(cheque.NoPrint, cheque); break;
                case KKM_ChequeType.ReturnCheque: OpenReturn(cheque.NoPrint, cheque); break;

                case KKM_ChequeType.CashIncome: CashIncome(cheque.SUMM); break;
                case KKM_ChequeType.CashOutcome: CashOutcome(cheque.SUMM); break;
            }

            byte[] additionalChequeInfo = SetAdditionalChequeInfo(cheque);

            // When AppConfigManager.IsGardeliaLic is set, a fixed text line is printed once if any
            // item has ItemType 1 or 2.
            if (AppConfigManager.IsGardeliaLic)
            {
                if (cheque.CHEQUE_ITEMS != null && cheque.CHEQUE_ITEMS.Any(x => x.ItemType == 2 || x.ItemType == 1))
                {
                    DrawString("Обеспечительный платеж, невозврат при невыкупе товара", 0);
                }
            }

            if (cheque.CHEQUE_ITEMS != null)
            {
                uint chequeSize = 0;

                foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                {
                    var QUANTITY = item.QUANTITY;
                    var SUMM = item.SUMM;
                    // CREDIT_DISCOUNT, rounded to cents, is removed from the line total before
                    // splitting, and it is added into cardDiscount below.
                    if (item.CREDIT_DISCOUNT > 0)
                    {
                        SUMM -= Math.Round(item.CREDIT_DISCOUNT, 2);
                    }

                    if (QUANTITY == 0)
                    {
                        continue;
                    }

                    // Whole-quantity lines are split so the fiscal total matches SUMM exactly. For
                    // SUMM 100.00 and QUANTITY 3, cardPrice is 33.33 and cardTotal is 99.99,
                    // leaving cardRest 0.01. The split then registers 2 × 33.33 = 66.66 and one
                    // unit at 33.34. Lines with a QUANTITY of 0 are skipped above, as RegisterItem
                    // would skip them.
                    var cardPrice = (Math.Floor((SUMM / QUANTITY) * 100)) / 100; // округленная цена товара без учета округления итоговой суммы
                    var cardTotal = Math.Floor(cardPrice * QUANTITY * 100) / 100;
                    var cardDiscount = Math.Round(item.SUMM_DISCOUNT + item.CREDIT_DISCOUNT, 2);
                    var cardRest = Math.Round((SUMM - cardTotal), 2);

                    if (Math.Abs(cardRest) > 0.00m && Math.Truncate(QUANTITY) == QUANTITY)
                    {
                        // The discount is split the same way. With cardDiscount 10.00 and QUANTITY
                        // 3, each unit gets 3.33, the two-unit line carries 6.66 and the single
                        // unit gets the remaining 3.34.
                        var discountForSingleCard = Math.Floor(cardDiscount / QUANTITY * 100) / 100;
                        QUANTITY -= 1;
                        var summDiscountForPosition = discountForSingleCard * QUANTITY;
                        var cardPosSumm = Math.Round(cardPrice * QUANTITY, 2);
                        // VAT is derived from the gross amount: at rate 20, a 66.66 line carries
                        // 66.66 × 20 / 120 = 11.11. GetVatSumm passes it on only in its one
                        // special case.
                        var chequeItemVatSumm = cardPosSumm * item.VAT_SAL / (100 + item.VAT_SAL);
                        RegisterItem(cardPrice, QUANTITY, cardPosSumm, summDiscountForPosition, item, cheque.ContractorInfo, additionalChequeInfo, GetVatSumm(cheque, chequeItemVatSumm, item.VAT_SAL));

                        var cardSingleRest = SUMM - cardPosSumm;
                        var restDisCount = cardDiscount - summDiscountForPosition;

                        var chequeSingleItemVatSumm = (cardSingleRest * item.VAT_SAL) / (100 + item.VAT_SAL);
                        RegisterItem(cardSingleRest, 1, cardSingleRest, restDisCount, item, cheque.ContractorInfo, additionalChequeInfo, GetVatSumm(cheque, chequeSingleItemVatSumm, item.VAT_SAL));
                    }
                    else if (Math.Truncate(QUANTITY) != QUANTITY)
                    {
                        RegisterItem(item.LOT_PRICE_VAT, QUANTITY, SUMM, 0, item, cheque.ContractorInfo, additionalChequeInfo, GetVatSumm(cheque, item.VAT_SUM, item.VAT_SAL));
                    }
                    else
                    {
                        RegisterItem(cardPrice, QUANTITY, cardTotal, cardDiscount, item, cheque.ContractorInfo, additionalChequeInfo, GetVatSumm(cheque, item.VAT_SUM, item.VAT_SAL));
                    }

                    // ReSharper disable once RedundantAssignment
                    _driver.setParam(65587, 37u); // 37 - размер чека
                    _driver.queryData();
                    chequeSize = _driver.getParamInt(65614);
                    // Above 30000 the receipt is cancelled through Annulate and KKMException is
                    // thrown, so later items are not registered. The size query itself is not
                    // checked.
                    if (chequeSize > 30000)
                    {
                        Annulate();
                        throw new KKMException(KKMSysMessageUtils.GetMessageCheckSizeExceeded());
                    }
                }
            }

            // The cheque-level TLV is written once per receipt, after all items.
            if (additionalChequeInfo != null)
            {
                _driver.setParam(1261, additionalChequeInfo); // ОТРАСЛЕВОЙ_РЕКВИЗИТ_ФФД_1_2 
                _driver.writeSalesNotice();
            }

            if (cheque.SUM_DISCOUNT > 0)
            {
                if (KkmWrapperSettings.PrintDiscountPercent)
                {
                    // The percent is taken against the pre-discount total: SUMM 90 and
                    // SUM_DISCOUNT 10 give 100 × 10 / 100 = 10.00%.
                    PrintExtraChequeItemData("СКИДКА НА ЧЕК", (100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal(2) + "%");
                }
                if (KkmWrapperSettings.PrintDiscountSumm)
                {
                    PrintExtraChequeItemData("СКИДКА НА ЧЕК", cheque.SUM_DISCOUNT.FormatDecimal(2));
                }
                if (KkmWrapperSettings.PrintSummForChequeWithoutDiscount)
                {
                    PrintExtraChequeItemData("ИТОГ ПО ЧЕКУ БЕЗ СКИДКИ", cheque.SumWithoutDiscount.FormatDecimal(2));
                }
            }

            // The credit share is relative to SUMM: SUM_CREDIT 25 on SUMM 100 prints 25%.
            if(KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_CREDIT > 0)
            {
                string format = cheque.RegisterCreditPaymentsInKKM
                    ? "Скидка на сумму чека по СК:{0:#.##}%"
                    : "Скидка на сумму чека по льготе:{0:#.##}%";
                DrawString(String.Format(format, 100 * cheque.SUM_CREDIT / cheque.SUMM), 0);
            }

            if (parameters != null)
            {
                PrintDiscountInfo(parameters);
            }

            // CloseCheck runs first and CheckDocumentClosed second. The second may cancel the
            // receipt and throw, or block waiting for paper, before the number is read.
            CloseCheck(cheque);
            CheckDocumentClosed();

            return GetLastDocumentNUmber();
        }

        /// <summary>
        /// Logs in with the INN only when one is set. A failed login throws.
        /// </summary>
        private void SetOperatorINN()
        {
            if (!string.IsNullOrEmpty(OperatorInn))
            {
                _driver.setParam(1203, OperatorInn); // ИНН оператора
                CheckResult(_driver.operatorLogin());
            }
        }

        /// <summary>
        /// Logs in with the operator name only when one is set. A failed login throws.
        /// </summary>
        public void SetKKMOperatorName()
        {
            if (!string.IsNullOrEmpty(OperatorName))
            {
                _driver.setParam(1021, OperatorName); // ФИО оператора
                CheckResult(_driver.operatorLogin());
            }
        }

        /// <summary>
        /// Logs in with the name and the INN (empty when null) only when OperatorName is set. With
        /// no name, no login is sent, even if an INN is present.
        /// </summary>
        public void SetOperatorCredentials()
        {
            if (!string.IsNullOrEmpty(OperatorName))
            {
                _driver.setParam(1021, OperatorName);
                _driver.setParam(1203, OperatorInn ?? string.Empty);
                CheckResult(_driver.operatorLogin());
            }
        }

        /// <summary>
        /// Returns the VAT amount rounded to cents in one case only: a return cheque issued after a
        /// fixed cutoff date, for a sale made before that date, at rate 18. Every other case gives
        /// null, and RegisterItem then sends zero.
        /// </summary>
        private decimal? GetVatSumm(KKM_CHEQUE cheque, decimal vatSumm, int vat)
        {
            var date = new DateTime(2019,1,1);
            if (DateTime.Now > date && cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.ReturnCheque && cheque.ChequeDateOfSale < date && vat == 18)
            {
                return Math.Round(vatSumm, 2);
            }
            return null;
        }

        /// <summary>
        /// The one-argument form used by the base class prints with left alignment.
        /// </summary>
        protected override void DrawString(string str)
        {
            DrawString(str, (int)LIBFPTR_TEXT_ALIGNMENT.LIBFPTR_ALIGNMENT_LEFT);
        }

        /// <summary>
        /// Prints one text line with the given alignment. Errors throw through CheckResult.
        /// </summary>
        void DrawString(string str, int alignment = 0)
        {
            _driver.setParam(65537, 1u);
            _driver.setParam(65538, alignment);
            _driver.setParam((int)LIBFPTR_PARAM.LIBFPTR_PARAM_TEXT, str);
            CheckResult(_driver.printText());
        }

        /// <summary>
        /// Blank input prints nothing. Lines are split on '\n' only, so a '\r' from Windows line
        /// endings stays at the end of each line. DrawString(line) binds to the one-argument
        /// override.
        /// </summary>
        void PrintMultilineText(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            foreach (string line in text.Split('\n'))
            {
                DrawString(line);
            }
        }

        /// <summary>
        /// Throws with the driver's description when its current error code is not OK. Unlike
        /// CheckResult, it looks at no command return value.
        /// </summary>
        void CheckState()
        {
            if (_driver.errorCode() != (int)Libfptr_error.LIBFPTR_OK)
            {
                ARMLogger.Trace("Ошибка: {0} {1}", _driver.errorCode(), _driver.errorDescription());
                throw new Exception(_driver.errorDescription());
            }
        }

        /// <summary>
        /// Prints the cashier name between blank lines, then runs report type 1. The report result
        /// is not checked.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            DrawString(" ", 0);
            DrawString(string.Format("Кассир:{0}", OperatorName), 0);
            DrawString(" ", 0);
            _driver.setParam(65546, 1);
            _driver.report();
        }

        /// <summary>
        /// Queries device status and returns the shift state from parameter 65592.
        /// PrintCurrentCalcStateReport and CheckKizMark compare it with LIBFPTR_SS_OPENED.
        /// </summary>
        uint SessionState()
        {
            _driver.setParam(65587, (uint)Libfptr_data_type.LIBFPTR_DT_STATUS);
            CheckResult(_driver.queryData());
            return _driver.getParamInt(65592);
        }

        /// <summary>
        /// Throws when the shift state is LIBFPTR_SS_OPENED or 2. Otherwise it prints report type
        /// 3, throwing on failure.
        /// </summary>
        public void PrintCurrentCalcStateReport()
        {
            CheckState();

            uint ss = SessionState();
            if (ss == (uint)Libfptr_session_state.LIBFPTR_SS_OPENED || ss == 2u)
            {
                throw new Exception(KKMSysMessageUtils.GetMessageShiftOpenedForCalcStateReport());
            }
            _driver.setParam(65546, 3u);
            CheckResult(_driver.report());
        }

        /// <summary>
        /// Checks the receipt that was just closed. A failed status query throws KKMException. When
        /// flag 65709 is false, continuePrint is retried after a modal no-paper message each time
        /// it fails, blocking until printing continues. A driver error left afterwards throws
        /// through CheckState.
        /// </summary>
        void CheckDocumentClosed()
        {
            bool succ = (_driver.checkDocumentClosed() >= 0);
            if (!succ)
            {
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedCheckDocumentStatus());
            }

            // If the flag Annulate also tests is false, the receipt is cancelled and an exception
            // is thrown.
            if (!_driver.getParamBool(65644))
            {
                _driver.cancelReceipt();
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedCheckDocumentStatus());
            }
            else if (!_driver.getParamBool(65709))
            {
                while (_driver.continuePrint() < 0)
                {
                    System.Windows.Forms.MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper(), "Ошибка", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            CheckState();
        }

        /// <summary>
        /// Prints the Z report. ZReport is read before the report so its counters reflect the
        /// closing shift. After a successful report those counters are kept in _preZReport, and
        /// NotResetSum is read again and cached. The next ZReport read then combines the old
        /// counters with the new numbers and sum.
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            CheckState();
            SetOperatorCredentials();

            if (!string.IsNullOrWhiteSpace(HeaderText))
            {
                DrawString(HeaderText, 0);
            }

            DrawString(" ", 0);
            KKMZReport preZReport = ZReport;
            _driver.setParam(65546, 0);
            CheckResult(_driver.report());
            // checkDocumentClosed is passed to CheckResult, so a non-zero status throws. A false
            // flag 65644 then throws KKMException before the pre-report values are cached.
            CheckResult(_driver.checkDocumentClosed());
            if (!_driver.getParamBool(65644))
            {
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedCheckDocumentStatus());
            }
            _preZReport = preZReport;
            _notResetSumAfterZReport = NotResetSum;
        }

        public void PrintTaxReport()
        {
        }

        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            PrintNonFiscalDoc(GetYReportData(yReportData), false);
        }

        /// <summary>
        /// Reads the device date and time with status query type 0 and writes a new value with
        /// writeDateTime. Both directions throw on error.
        /// </summary>
        public DateTime KkmDate
        {
            get
            {
                _driver.setParam(65587, 0u);
                CheckResult(_driver.queryData());
                return _driver.getParamDateTime(65590);
            }
            set
            {
                _driver.setParam(65590, value);
                CheckResult(_driver.writeDateTime());

            }
        }
        /// <summary>
        /// Takes the date from fiscal storage query type 4, the same query GetLastDocumentNUmber
        /// uses.
        /// </summary>
        public override DateTime LastChequeDate
        {
            get
            {
                _driver.setParam(65622, 4u);
                CheckResult(_driver.fnQueryData());

                return _driver.getParamDateTime(65590);
            }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        public void OpenDrawer()
        {
            _driver.openDrawer();
        }

        public string HeaderText { get; set; }

        public string EndText { get; set; }


        public string GetKKMState()
        {
            return string.Empty;
        }

        /// <summary>
        /// Reads the receipt number from status query type 0 (parameter 65597) and logs it at trace
        /// level.
        /// </summary>
        public long KKMChequeNumber
        {
            get
            {
                // последний номер документа смотри
                _driver.setParam(65587, 0u);
                CheckResult(_driver.queryData());
                uint chequeNumber = _driver.getParamInt(65597);
                ARMLogger.Trace(string.Format("Номер чека от ККМ: {0}", chequeNumber));
                return chequeNumber;
            }
        }

        /// <summary>
        /// Opens a shift first, then totals the session: cash, card and type 3 sales minus cash and
        /// card returns. Example: 100 + 50 + 20 - (10 + 5) = 155.
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                CheckState();
                OpenSession();
                decimal salesCash = SalesSumCash;
                decimal returnsCash = ReturnsSumCash;
                decimal salesCard = SalesSumCard;
                decimal returnsCard = ReturnsSumCard;
                decimal creditCard = SalesSumCredit;

                return salesCash + salesCard + creditCard - (returnsCash + returnsCard);
            }
        }

        /// <summary>
        /// Logs in and opens a shift without checking either result. Only checkDocumentClosed is
        /// passed to CheckResult.
        /// </summary>
        void OpenSession()
        {
            SetOperator();
            _driver.openShift();
            CheckResult(_driver.checkDocumentClosed());
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), false);
        }

        /// <summary>
        /// Returns the cash in the drawer. A failed query returns 0 instead of throwing.
        /// </summary>
        public decimal GetCashSumm()
        {
            _driver.setParam(65587, (uint)Libfptr_data_type.LIBFPTR_DT_CASH_SUM);
            if (_driver.queryData() != 0)
            {
                return 0;
            }
            return Convert.ToDecimal(_driver.getParamDouble(65613));
        }

        /// <summary>
        /// Reads the serial number from status query type 0. A failed query calls
        /// ThrowKKMOffException before the value is read.
        /// </summary>
        public string GetKKMNumber()
        {
            _driver.setParam(65587, 0u);
            if (_driver.queryData() != 0)
            {
                ThrowKKMOffException();
            }
            string serialNumber = _driver.getParamString(65559);
            ARMLogger.Trace("Заводской номер ККМ: {0}", serialNumber);
            return serialNumber;
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Печатает обычный документ (чек)
        /// *без контроля целостности чека (с определенным размером), без закрытия, без в целом отслеживания
        /// чего бы то ни было кроме простой печати источника и невозможности даже определить что напечаталось
        /// </summary>
        public void PrintText(string source)
        {
            // Prints the text, the cliché and a blank line, then cuts. If the cut with parameter
            // 65552 set to 1 fails, it retries once with 0 and ignores that result.
            DrawString(source, 0);
            _driver.printCliche();
            DrawString(" ", 0);

            _driver.setParam(65552, 1u);
            if (_driver.cut() != 0)
            {
                _driver.setParam(65552, 0u);
                _driver.cut();
            }
        }

        /// <summary>
        /// Prints each line except those for which CheckForQRCode returns true, with HeaderText
        /// first when printHeader is set (via PrintIfNotEmpty). It then prints the cliché and a
        /// blank line and uses the same two-step cut as PrintText.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            if (printHeader)
            {
                PrintIfNotEmpty(HeaderText);
            }

            foreach (var line in lines)
            {
                if (this.CheckForQRCode(line))
                {
                    continue;
                }
                DrawString(line, 0);
            }
            _driver.printCliche();
            DrawString(" ", 0);

            _driver.setParam(65552, 1u);
            if (_driver.cut() != 0)
            {
                _driver.setParam(65552, 0u);
                _driver.cut();
            }
        }

        public bool OpenCashSessionIncrementDocNimber
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the value cached by PrintZReport once and clears it. Otherwise it queries data
        /// type 25 for receipt type 1 and reads parameter 65613.
        /// </summary>
        decimal NotResetSum
        {
            get
            {
                if (_notResetSumAfterZReport.HasValue)
                {
                    decimal notResetSumAfterZReport = _notResetSumAfterZReport.Value;
                    _notResetSumAfterZReport = null;
                    return notResetSumAfterZReport;
                }
                _driver.setParam(65587, 25u);
                _driver.setParam(65545, 1u);
                CheckResult(_driver.queryData());
                return Convert.ToDecimal(_driver.getParamDouble(65613));
            }
        }

        /// <summary>
        /// Both report numbers come from status query type 0: ZReportNumber reads parameter 65599,
        /// ZReportNumberDevice reads 65598, and both are cast to int.
        /// </summary>
        int ZReportNumber
        {
            get
            {
                _driver.setParam(65587, 0u);
                CheckResult(_driver.queryData());
                return (int)_driver.getParamInt(65599);
            }
        }

        int ZReportNumberDevice
        {
            get
            {
                _driver.setParam(65587, 0u);
                CheckResult(_driver.queryData());
                return (int)_driver.getParamInt(65598);

            }
        }

        /// <summary>
        /// Returns Z report figures. Right after PrintZReport it reuses the captured counters once,
        /// with fresh report numbers and the cached sum. Otherwise it reads the registers. Failures
        /// inside the try block are logged and leave the remaining values at zero or null, but the
        /// VAT queries and OFDStatus below run outside it and can still throw.
        /// </summary>
        public KKMZReport ZReport
        {
            get
            {
                // KKMZReport wasn't reset before
                if (_preZReport != null)
                {
                    KKMZReport report = new KKMZReport(ZReportNumberDevice,
                                                       ZReportNumber,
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
                                                       _preZReport.ReturnsSumVAT18,
                                                       _preZReport.EKLZNum,
                                                       _preZReport.OFDStatus);
                    _preZReport = null;
                    return report;
                }
                int reportNum = 0;
                int kkmRegNumber = 0;
                int chequesSaleCount = 0;
                int chequesReturnCount = 0;
                decimal notResetSum = 0;
                decimal sumCashIn = 0;
                decimal sumCashOut = 0;
                decimal sumSalesCash = 0;
                decimal sumSalesCard = 0;
                decimal sumReturnsCash = 0;
                decimal sumReturnsCard = 0;
                decimal salesSumVAT10 = 0;
                decimal salesSumVAT18 = 0;
                decimal returnsSumVAT10 = 0;
                decimal returnsSumVAT18 = 0;
                string regNum = null;
                try
                {
                    reportNum = ZReportNumberDevice;
                    kkmRegNumber = ZReportNumber;
                    notResetSum = NotResetSum;
                    _driver.setParam(65587, 26u);
                    _driver.setParam(65545, 1u);
                    CheckResult(_driver.queryData());
                    chequesSaleCount = (int)_driver.getParamInt(65625);
                    _driver.setParam(65587, 26u);
                    _driver.setParam(65545, 2u);
                    CheckResult(_driver.queryData());
                    chequesReturnCount = (int)_driver.getParamInt(65625);
                    _driver.setParam(65587, 8u);
                    CheckResult(_driver.queryData());
                    sumCashIn = Convert.ToDecimal(_driver.getParamDouble(65613));
                    _driver.setParam(65587, 10u);
                    CheckResult(_driver.queryData());
                    sumCashOut = Convert.ToDecimal(_driver.getParamDouble(65613));
                    sumSalesCash = SalesSumCash;
                    sumSalesCard = SalesSumCard;
                    sumReturnsCash = ReturnsSumCash;
                    sumReturnsCard = ReturnsSumCard;
                    _driver.setParam(65622, 2u);
                    CheckResult(_driver.fnQueryData());

                    regNum = _driver.getParamString(65559);
                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException("Ошибка получения значений регистров ККМ", ex);
                }

                // The VAT totals use tax type 2 for the VAT10 fields and 1 for the VAT18 fields,
                // with receipt type 1 for sales and 2 for returns.
                _driver.setParam(65587, 23u);
                _driver.setParam(65545, 1u);
                _driver.setParam(65569, 2u);
                CheckResult(_driver.queryData());
                salesSumVAT10 = Convert.ToDecimal(_driver.getParamDouble(65613));
                _driver.setParam(65587, 23u);
                _driver.setParam(65545, 1u);
                _driver.setParam(65569, 1u);
                CheckResult(_driver.queryData());
                salesSumVAT18 = Convert.ToDecimal(_driver.getParamDouble(65613));
                _driver.setParam(65587, 23u);
                _driver.setParam(65545, 2u);
                _driver.setParam(65569, 2u);
                CheckResult(_driver.queryData());
                returnsSumVAT10 = Convert.ToDecimal(_driver.getParamDouble(65613));
                _driver.setParam(65587, 23u);
                _driver.setParam(65545, 2u);
                _driver.setParam(65569, 1u);
                CheckResult(_driver.queryData());
                returnsSumVAT18 = Convert.ToDecimal(_driver.getParamDouble(65613));
                return new KKMZReport(reportNum,
                                      kkmRegNumber,
                                      notResetSum,
                                      chequesSaleCount,
                                      chequesReturnCount,
                                      sumCashIn,
                                      sumCashOut,
                                      sumSalesCash,
                                      sumSalesCard,
                                      sumReturnsCash,
                                      sumReturnsCard,
                                      GetCashSumm(),
                                      salesSumVAT10,
                                      salesSumVAT18,
                                      returnsSumVAT10,
                                      returnsSumVAT18,
                                      regNum,
                                      OFDStatus);
            }
        }

        /// <summary>
        /// All five payment totals use data type 7 with a payment type (0 cash, 1 card, 3 for
        /// SalesSumCredit) and a receipt type (1 sale, 2 return). Each reads parameter 65613 as a
        /// decimal and throws on a failed query.
        /// </summary>
        private decimal SalesSumCash
        {
            get
            {
                _driver.setParam(65587, 7u);
                _driver.setParam(65564, 0u);
                _driver.setParam(65545, 1u);
                CheckResult(_driver.queryData());
                return Convert.ToDecimal(_driver.getParamDouble(65613));
            }
        }

        private decimal SalesSumCard
        {
            get
            {
                _driver.setParam(65587, 7u);
                _driver.setParam(65564, 1u);
                _driver.setParam(65545, 1u);
                CheckResult(_driver.queryData());
                return Convert.ToDecimal(_driver.getParamDouble(65613));
            }
        }

        private decimal SalesSumCredit
        {
            get
            {
                _driver.setParam(65587, 7u);
                _driver.setParam(65564, 3u);
                _driver.setParam(65545, 1u);
                CheckResult(_driver.queryData());
                return Convert.ToDecimal(_driver.getParamDouble(65613));
            }
        }

        private decimal ReturnsSumCash
        {
            get
            {
                _driver.setParam(65587, 7u);
                _driver.setParam(65564, 0u);
                _driver.setParam(65545, 2u);
                CheckResult(_driver.queryData());
                return Convert.ToDecimal(_driver.getParamDouble(65613));
            }
        }

        private decimal ReturnsSumCard
        {
            get
            {
                _driver.setParam(65587, 7u);
                _driver.setParam(65564, 1u);
                _driver.setParam(65545, 2u);
                CheckResult(_driver.queryData());
                return Convert.ToDecimal(_driver.getParamDouble(65613));
            }
        }

        /// <summary>
        /// Reads the unsent document count and date from fiscal storage query type 1. Errors throw.
        /// </summary>
        public KKMOFDStatus OFDStatus
        {
            get
            {
                _driver.setParam(65622, 1u);
                CheckResult(_driver.fnQueryData());
                int unsentDocCount = (int)_driver.getParamInt(65625);
                DateTime date = _driver.getParamDateTime(65590);
                return new KKMOFDStatus(unsentDocCount, date);
            }
        }

        /// <summary>
        /// FN is string parameter 65626 and FD is document number 65598, both from query type 4.
        /// Convert.ToInt32 throws OverflowException for a number above int.MaxValue.
        /// </summary>
        public FiscalDocumentData FiscalDocumentData
        {
            get
            {
                FiscalDocumentData result = new FiscalDocumentData();
                _driver.setParam(65622, 4u);
                CheckResult(_driver.fnQueryData());

                string finalInSmallLetters = _driver.getParamString(65626);
                result.FN = finalInSmallLetters;
                uint fdn = _driver.getParamInt(65598);
                result.FD = Convert.ToInt32(fdn);
                return result;
            }
        }

        /// <summary>
        /// Only state 0 reads as closed; every other value, including 2, reads as open.
        /// </summary>
        public bool SessionOpened
        {
            get
            {
                _driver.setParam(65587, 14u);
                CheckResult(_driver.queryData());
                uint sessionState = _driver.getParamInt(65592);
                if (sessionState == 0u)
                {
                    return false;
                }
                return true;
            }
        }

        public decimal SalesSum
        {
            get { return SalesSumCash + SalesSumCard; }
        }

        public decimal ReturnsSum
        {
            get { return ReturnsSumCash + ReturnsSumCard; }
        }

        public Func<long> GetKKMChequeNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Closes and destroys the shared driver and sets the static field to null, which affects
        /// all instances; a second call finds null and does nothing. Any member that uses _driver
        /// needs Initialize to run again first. GC.SuppressFinalize stops this instance's finalizer
        /// from running later.
        /// </summary>
        public void Dispose()
        {
            if (_driver != null)
            {
                _driver.close();
                _driver.destroy();
                _driver = null;
            }
            GC.SuppressFinalize(this);
        }

        ~AtolDriver()
        {
            // The finalizer closes the shared static driver only when this instance created it.
            if (_driver != null && _driver == _ownedDriver)
            {
                Dispose();
            }
        }
    }
}
