/*
 * Drives a fiscal cash register through the IFptr interface. Initialize configures the connection
 * from the write-only port settings, opens the device and reads the receipt line width that later
 * pads printed lines. PrintCheque is the main path: it prints header text, logs in the operator,
 * opens a sale or return receipt (or books a cash income or outcome), registers each item through
 * RegisterItem, prints discount lines, records payments in CloseCheck and then checks that the
 * document was closed and printed. All instances share one static IFptr, parameters are staged
 * with setParam before the call that consumes them, and many results pass through CheckResult,
 * which throws with the device's error description. The remaining members read counters and sums
 * for shift, X and Z reports, and PrintZReport keeps the pre-close report so the next ZReport read
 * returns it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Atol.Drivers10.Fptr;
using System.Data;
using ralraRex.ARMCommon.Log;
using System.Xml;
using System.Xml.Linq;
using ralraRex.KKMWrapper;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon.Config;

namespace ralraRex.ARMCasher.AtolDriver_v10
{
    /// <summary>
    /// Драйвер Atol версии 10
    /// </summary>
    public class AtolDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Максимальная длина наименования товара
        /// </summary>
        private const int goodsNameMaxLength = 128;

        /// <summary>
        /// Ссылка на драйвер ККМ
        /// </summary>
        private static IFptr _driver;

        /// <summary>
        /// Экземпляр, создавший текущий драйвер
        /// </summary>
        private static AtolDriver _owner;

        /// <summary>
        /// Порт
        /// </summary>
        private int _portNumber = 0;

        /// <summary>
        /// Скорость порта
        /// </summary>
        private long _baudRate = 0;

        /// <summary>    
        /// Порт IP    
        /// </summary>    
        private int _ipPortNumber = 0;

        /// <summary>    
        /// IP-адрес    
        /// </summary>    
        private string _ipAddress;

        /// <summary>
        /// Тип подключения ККМ
        /// </summary>
        private string _connectionType;

        /// <summary>
        /// Ширина ленты
        /// </summary>
        private UInt32 _ribbonLength = 0;

        /// <summary>    
        /// Z-отчет предыдущей кассовой смены    
        /// </summary>    
        private KKMZReport _preZReport;

        /// <summary>
        /// Является ли итем первым
        /// </summary>
        private bool _firstItem;

        /// <summary>
        /// Не обнуляемая сумма после снятия Z отчета
        /// </summary>
        private decimal? _notResetSumAfterZReport;

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public override int PortNumber
        {
            // Stored only. Initialize uses it when the connection type is neither "TCP/IP" nor
            // "USB", appending it to "COM" to form the port name, so 3 becomes COM3 and the
            // default 0 gives COM0.
            set { _portNumber = value; }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public override int IpPortNumber
        {
            // Used only on the "TCP/IP" branch of Initialize, where it is sent to the device
            // settings as text.
            set { _ipPortNumber = value; }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public override string IpAddress
        {
            // Passed as is to the IP address setting on the "TCP/IP" branch of Initialize; other
            // connection types ignore it.
            set { _ipAddress = value; }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public override long PortBaudRate
        {
            // Sent as text in the baud rate setting on the COM branch of Initialize; USB and
            // TCP/IP connections ignore it.
            set { _baudRate = value; }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public override string ConnectionType
        {
            // Compared case-sensitively with "TCP/IP" and "USB" in Initialize; any other value,
            // null included, selects a COM connection.
            set { _connectionType = value; }
        }

        /// <summary>
        /// Процедура инициализации драйвера.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Initialize()
        {
            // The new device object goes into a static field shared by all instances, so it
            // replaces whatever an earlier instance created, and this instance becomes the owner
            // that Dispose checks before closing it.
            _driver = new Fptr();
            _owner = this;

            // The settings below are staged one by one with setSingleSetting and take effect
            // together when applySingleSettings runs, so every branch has to finish before that
            // call.
            if (_connectionType == "TCP/IP")
            {
                _driver.setSingleSetting(Constants.LIBFPTR_SETTING_PORT, Constants.LIBFPTR_PORT_TCPIP.ToString());
                _driver.setSingleSetting(Constants.LIBFPTR_SETTING_IPADDRESS, _ipAddress);
                _driver.setSingleSetting(Constants.LIBFPTR_SETTING_IPPORT, _ipPortNumber.ToString());
            }
            else if (_connectionType == "USB")
            {
                _driver.setSingleSetting(Constants.LIBFPTR_SETTING_PORT, Constants.LIBFPTR_PORT_USB.ToString());
            }
            else
            {
                _driver.setSingleSetting(Constants.LIBFPTR_SETTING_PORT, Constants.LIBFPTR_PORT_COM.ToString());
                _driver.setSingleSetting(Constants.LIBFPTR_SETTING_COM_FILE, "COM" + _portNumber);
                _driver.setSingleSetting(Constants.LIBFPTR_SETTING_BAUDRATE, _baudRate.ToString());
            }

            // Set after the connection branch so it applies to all three connection types.
            _driver.setSingleSetting(Constants.LIBFPTR_SETTING_OFD_CHANNEL, Constants.LIBFPTR_OFD_CHANNEL_PROTO.ToString());

            _driver.applySingleSettings();

            _driver.getSettings();

            // The HandleProcessCorruptedStateExceptions attribute on this method is what lets the
            // AccessViolationException below be caught on .NET Framework; it is turned into the
            // generic failed-connection message. Any other exception, including one thrown by
            // CheckResult, passes up unchanged.
            try
            {
                CheckResult(_driver.open());

                // Read right after opening because the width is kept in _ribbonLength and used to
                // pad item, discount and code lines; until this runs the width is 0, which yields
                // no padding.
                GetRibbonLength();
            }
            catch (AccessViolationException)
            {
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmDriver());
            }

            // A second check after the try block: when open reported success but the device does
            // not consider itself opened, the device error code and description are logged before
            // the localized failed-connection message is thrown.
            if (!(_driver.isOpened()))
            {
                ARMLogger.Error("Не удалось установить связь с ККМ: " + _driver.errorCode() + ", " + _driver.errorDescription());
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm());
            }
        }

        /// <summary>
        /// Получение ширины ленты
        /// </summary>
        private void GetRibbonLength()
        {
            // Selects the receipt line length as the data to query; queryData then fills
            // LIBFPTR_PARAM_RECEIPT_LINE_LENGTH, which is read back as an unsigned integer.
            _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_RECEIPT_LINE_LENGTH);

            CheckResult(_driver.queryData());

            _ribbonLength = _driver.getParamInt(Constants.LIBFPTR_PARAM_RECEIPT_LINE_LENGTH);
        }

        /// <summary>
        /// Проверка результата выполнения операции
        /// </summary>
        /// <param name="resultCode">Код выполнения операции</param>
        private static void CheckResult(int resultCode)
        {
            // Fails when either the call's own return code or the device error code is nonzero, so
            // a zero return with a pending device error still throws. The exception carries only
            // the device error description; the numeric code goes only to the trace log.
            if (!resultCode.Equals(0) || !_driver.errorCode().Equals(0))
            {
                int errCode = _driver.errorCode();
                string errDescription = _driver.errorDescription();

                ARMLogger.Trace("Ошибка: {0} {1}", _driver.errorCode(), _driver.errorDescription());
                throw new Exception(_driver.errorDescription());
            }
        }

        #region Реализация IKkmDriver

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public KkmDataValidateSupport KkmDataValidateSupport
        {
            // Reports support for every validation kind to callers of the interface.
            get { return KkmDataValidateSupport.All; }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        protected override void PrintQRCode(string qrCode)
        {
            // The barcode parameters are staged and consumed by the single printBarcode call: the
            // text is centered, with correction LIBFPTR_BC_3, scale 5 and QR type.
            _driver.setParam(Constants.LIBFPTR_PARAM_BARCODE, qrCode);
            _driver.setParam(Constants.LIBFPTR_PARAM_ALIGNMENT, Constants.LIBFPTR_ALIGNMENT_CENTER);
            _driver.setParam(Constants.LIBFPTR_PARAM_BARCODE_CORRECTION, Constants.LIBFPTR_BC_3);
            _driver.setParam(Constants.LIBFPTR_PARAM_SCALE, 5);
            _driver.setParam(Constants.LIBFPTR_PARAM_BARCODE_TYPE, Constants.LIBFPTR_BT_QR);
            _driver.printBarcode();
        }

        /// <summary>    
        /// Установка кассира    
        /// </summary>    
        private void SetOperator()
        {
            // Tag 1021 gets the operator name and tag 1203 the operator INN, both consumed by
            // operatorLogin. OpenSession is its caller; PrintCheque and PrintZReport use
            // SetOperatorCredentials instead, which skips the login when the name is empty.
            _driver.setParam(1021, OperatorName);
            _driver.setParam(1203, OperatorInn);
            _driver.operatorLogin();
        }

        private void OpenSale(bool noPrint, KKM_CHEQUE cheque)
        {
            // Parameters set here accumulate until openReceipt at the end consumes them, so
            // anything staged just before and not yet consumed, such as tag 1084 from
            // SetAdditionalChequeInfo, goes out with the same call.
            _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL);

            // With NoPrint, tag 1008 receives the client ID; a DigitalOnly receipt writes the same
            // tag again with the same value and also marks the receipt as electronic.
            if (noPrint)
            {
                _driver.setParam(1008, cheque.ClientID);
            }

            if (cheque.DigitalOnly)
            {
                _driver.setParam(1008, cheque.ClientID);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_ELECTRONICALLY, true);
            }

            ARMLogger.Trace("СНО чека продажи:" + cheque.SNO);
            // The tax system value is cast to double before being sent as tag 1055.
            _driver.setParam(1055, (double)cheque.SNO);

            ARMLogger.Trace("Открываем чек продажи");
            // CheckResult throws on failure, which stops PrintCheque before any item is
            // registered.
            CheckResult(_driver.openReceipt());
        }

        private void OpenReturn(bool noPrint, KKM_CHEQUE cheque)
        {
            // Same sequence as OpenSale but with the return receipt type; there is no DigitalOnly
            // branch, so only NoPrint adds the client ID as tag 1008.
            _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL_RETURN);

            if (noPrint)
            {
                _driver.setParam(1008, cheque.ClientID);
            }
            ARMLogger.Trace("СНО чека возврата:" + cheque.SNO);
            _driver.setParam(1055, (double)cheque.SNO);

            ARMLogger.Trace("Открываем чек возврата");
            CheckResult(_driver.openReceipt());
        }

        private byte[] GetKizBytes(string kiz)
        {
            if (kiz.StartsWith("MDE"))
            {
                byte[] bytes = Convert.FromBase64String(kiz);
                kiz = Encoding.UTF8.GetString(bytes);
            }
            return Encoding.ASCII.GetBytes(kiz);
        }

        /// <summary>
        /// Sends one receipt position: an optional undiscounted-price line, then name, price,
        /// quantity, sum, calculation sign, discount, tax and agent or supplier tags, then
        /// registration(), followed by optional sum, discount and code lines. PrintCheque may call
        /// it twice for one item when it splits off a kopeck remainder.
        /// </summary>
        private void RegisterItem(decimal priceWithDiscount, decimal quantity,
            decimal totalSumm, decimal totalDiscount, KKM_CHEQUE_ITEM item,
            KkmContractorInfo contractorInfo, decimal? vatSumm)
        {
            // Returns without touching the device for a null item or an item whose own QUANTITY is
            // zero.
            if (item == null || item.QUANTITY == 0)
            {
                return;
            }
            // Both TLV blocks are built before any position parameter is set; each builder stages
            // its own tag parameters, calls utilFormTlv and reads the bytes back from
            // LIBFPTR_PARAM_TAG_VALUE. Either result can be null, and that decides which agent
            // tags go with the position below.
            byte[] agentInfo = SetAgentInfo(item, contractorInfo);
            byte[] supplierInfo = SetSupplierInfo(item, contractorInfo);

            // Prints the undiscounted price ahead of the position when the setting is on and the
            // line carries a discount. Each such position after the first discounted one on the
            // receipt gets a blank separator line first; PrintCheque resets _firstItem to true at
            // the start of every receipt.
            if (KkmWrapperSettings.PrintPriceForItemWithoutDiscount && totalDiscount > 0)
            {
                if (!_firstItem)
                {
                    DrawString(" ", 0);
                }

                _firstItem = false;
                // For a merged fraction (Numerator below Denominator) the printed price is the lot
                // price times the quantity, matching the single-unit price registered below; a lot
                // price of 120.00 with quantity 0.25 prints 30.00.
                if (AppConfigurator.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)
                {
                    PrintExtraChequeItemData("ЦЕНА БЕЗ СКИДКИ", (item.LOT_PRICE_VAT * quantity).FormatDecimal(2));
                }
                else
                {
                    PrintExtraChequeItemData("ЦЕНА БЕЗ СКИДКИ", item.LOT_PRICE_VAT.FormatDecimal(2));
                }
            }

            StringBuilder name = new StringBuilder();
            name.Append(item.TITLE);
            //Есть наценка, выводим серию и срок годности 
            if (item.SCALING_RATIO_FACTOR)
            {
                //если нет данных, выводим пустые значения для ручного заполнения
                name.Append(string.Format(" Серия:{0} СГ:{1}",
                    string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES,
                    string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
            }

            // A positive MaxItemNameLength wins when the name exceeds it; otherwise the
            // 128-character limit applies. With a setting of 100, a 150-character name becomes 100
            // characters; with a setting of 200, a 150-character name fails the first test and is
            // cut to 128 by the second, while a 250-character name is cut to 200.
            int itemNameLength = KkmWrapperSettings.MaxItemNameLength;
            string strName = name.ToString();
            if (itemNameLength > 0 && strName.Length > itemNameLength)
            {
                strName = strName.Substring(0, itemNameLength);
            }
            else if (strName.Length > goodsNameMaxLength)
            {
                strName = strName.Substring(0, goodsNameMaxLength);
            }
            _driver.setParam(Constants.LIBFPTR_PARAM_COMMODITY_NAME, strName);

            // When disassembled-item merging is on and the item is a fraction of a pack, the
            // position is sent as one unit priced at the whole fraction: a price of 40.00 with
            // quantity 0.5 is sent as price 20.00 and quantity 1. Otherwise price and quantity go
            // as given.
            if (AppConfigurator.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_PRICE, Convert.ToDouble(priceWithDiscount * quantity));
                _driver.setParam(Constants.LIBFPTR_PARAM_QUANTITY, Convert.ToDouble(1));
            }
            else
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_PRICE, Convert.ToDouble(priceWithDiscount));
                _driver.setParam(Constants.LIBFPTR_PARAM_QUANTITY, Convert.ToDouble(quantity));
            }

            // The position sum comes from the caller rather than being recomputed from price and
            // quantity. Tag 1214 receives the item's ItemType unchanged.
            _driver.setParam(Constants.LIBFPTR_PARAM_POSITION_SUM, Convert.ToDouble(totalSumm));
            _driver.setParam(1214, item.ItemType);

            // Unless SkipCalculationSign is set, tag 1212 gets 4 for services, 10 for ItemType 1,
            // 2 or 3, and 1 for everything else; with the setting on, the tag is not sent at all.
            if (!AppConfigManager.SkipCalculationSign)
            {
                if (item.IsService)
                {
                    _driver.setParam(1212, 4);
                }
                else
                {
                    _driver.setParam(1212, 
                        item.ItemType == 1 || item.ItemType == 2 || item.ItemType == 3
                        ? 10 : 1);
                }
            }
            // The discount goes to the device as an informational sum alongside the position sum.
            _driver.setParam(Constants.LIBFPTR_PARAM_INFO_DISCOUNT_SUM, Convert.ToDouble(totalDiscount));
            ARMLogger.Trace("Скидка на позицию чека: {0}", totalDiscount);

            // A null VAT sum, which GetVatSumm returns in all but its one special case, is sent as
            // 0; the tax type is still set from the item's rate.
            if (vatSumm.HasValue)
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_TAX_SUM, Convert.ToDouble(vatSumm));
            }
            else
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_TAX_SUM, 0);
            }
            // GetTaxType is evaluated twice, once for the device and once for the trace message;
            // both give the same result because it reads only VAT_SAL.
            _driver.setParam(Constants.LIBFPTR_PARAM_TAX_TYPE, GetTaxType(item));
            ARMLogger.Trace("Налог товара в чеке: {0}", GetTaxType(item));

            // Tag 1222 is chosen in order: an off-balance item with agent data gets
            // LIBFPTR_AT_ANOTHER, otherwise any supplier TLV gets LIBFPTR_AT_COMMISSION_AGENT, and
            // with neither the tag is omitted. An off-balance item that has supplier data but no
            // contractor info therefore falls to the second case.
            if (item.OffBalance && agentInfo != null)
            {
                _driver.setParam(1222, Constants.LIBFPTR_AT_ANOTHER);
            }
            else if (supplierInfo != null)
            {
                _driver.setParam(1222, Constants.LIBFPTR_AT_COMMISSION_AGENT);
            }

            // The agent TLV goes as tag 1223 under the same condition that chose
            // LIBFPTR_AT_ANOTHER above, and the supplier TLV as tag 1224 whenever it was built.
            if (item.OffBalance && agentInfo != null)
            {
                _driver.setParam(1223, agentInfo);
            }

            if (supplierInfo != null)
            {
                _driver.setParam(1224, supplierInfo);
            }

            // The supplier INN goes as tag 1226 whenever it is present, regardless of whether a
            // supplier TLV was built.
            if (item.SupplierInfo != null
                && item.SupplierInfo.INN != null)
            {
                _driver.setParam(1226, item.SupplierInfo.INN);
            }



            // Tag 1162 is built from GTIN and SGTIN through GtinConverter when both are non-null;
            // otherwise the base class supplies the bytes.
            if (item.GTIN != null && item.SGTIN != null)
            {
                byte[] ktn = GtinConverter.ConvertGtin(item.GTIN, item.SGTIN);
                _driver.setParam(1162, ktn);
            }
            else
            {
                _driver.setParam(1162, GetGoodsCodeTagValueBytes(item));
            }


            // Adds tag 1191 for marked items; it has to be staged before registration() so it is
            // sent with this position.
            SetAdditionalChequeItemInfo(item);

            // registration() consumes every parameter staged above; the lines printed after it
            // appear below the position on the receipt.
            CheckResult(_driver.registration());

            // The undiscounted sum is the lot price times the item's own QUANTITY, so 25.00 with
            // quantity 4 prints 100.00.
            if (KkmWrapperSettings.PrintSummForItemWithoutDiscount && totalDiscount > 0)
            {
                PrintExtraChequeItemData("СУММА БЕЗ СКИДКИ", (item.LOT_PRICE_VAT * item.QUANTITY).FormatDecimal(2));
            }

            if (KkmWrapperSettings.PrintSummDiscountForItem && totalDiscount > 0)
            {
                PrintExtraChequeItemData("СУММА СКИДКИ", totalDiscount.FormatDecimal(2));
            }
            // The code line fits on one line only when the ribbon is wider than prompt, GTIN and
            // SGTIN plus one. On a 48-character ribbon, a 14-character GTIN, a 13-character SGTIN
            // and the 5-character prompt total 32, so 16 spaces separate GTIN and SGTIN and the
            // line fills 48 characters; on a 32-character ribbon, 32 ≤ 33 and the three parts
            // print on separate lines.
            if (!string.IsNullOrEmpty(item.GTIN) && !string.IsNullOrEmpty(item.SGTIN))
            {
                const string promt = " КТН:";
                if (_ribbonLength <= item.GTIN.Length + item.SGTIN.Length + promt.Length + 1)// +1 для красоты
                {
                    DrawString(promt);
                    DrawString(item.GTIN);
                    DrawString(item.SGTIN);
                }
                else
                {
                    // The format places the padding (argument 3) between GTIN and SGTIN, pushing
                    // SGTIN to the right edge.
                    DrawString(string.Format("{0}{1}{3}{2}", promt, item.GTIN, item.SGTIN, 
                        new string(' ', (int)_ribbonLength - (item.GTIN.Length + item.SGTIN.Length + promt.Length))
                    ));
                }
            }
            // Printed when PRINT_GROUP_BARCODE is set and BARCODE is non-empty; the 9-character
            // prompt sits left and the barcode right, so a 13-character barcode on a 32-character
            // ribbon gets 10 spaces.
            if (item.PRINT_GROUP_BARCODE && !string.IsNullOrEmpty(item.BARCODE))
            {
                const string promt = " Код СИЗ:";
                // If the prompt plus BARCODE is longer than the ribbon, no padding is added.
                DrawString(string.Format("{0}{2}{1}", promt, item.BARCODE,
                    new string(' ', Math.Max(0, (int)_ribbonLength - (item.BARCODE.Length + promt.Length)))
                ));
            }
            ARMLogger.Trace("Регистрация позиции чека");
        }

        /// <summary>
        /// Used for every label=value line: price and sum without discount and item discount from
        /// RegisterItem, and the receipt-level discount lines from PrintCheque.
        /// </summary>
        private void PrintExtraChequeItemData(string header, string value)
        {
            _driver.setParam(Constants.LIBFPTR_PARAM_TEXT_WRAP, 1);
            // The header goes on the left and "=value" is right-aligned to the ribbon width. On a
            // 32-character ribbon, a 12-character header with value "15.00" gets 32 − 18 = 14
            // spaces. If header and value together exceed the ribbon, no padding is added.
            _driver.setParam(Constants.LIBFPTR_PARAM_TEXT, string.Format("{0}{1}{2}{3}",
            header,
            new string(' ', Math.Max(0, (int)_ribbonLength - (header.Length + value.Length + 1))),
            "=",
            value));

            CheckResult(_driver.printText());
        }

        /// <summary>
        /// Maps VAT_SAL to a device tax type: 0 gives no tax, 10 gives VAT10, and every other rate,
        /// 18 or 20 alike, gives the VAT18 constant.
        /// </summary>
        private int GetTaxType(KKM_CHEQUE_ITEM item)
        {
            int taxType;
            switch (item.VAT_SAL)
            {
                case 0:
                    taxType = Constants.LIBFPTR_TAX_NO;
                    break;
                case 10:
                    taxType = Constants.LIBFPTR_TAX_VAT10;
                    break;
                default:
                    taxType = Constants.LIBFPTR_TAX_VAT18;
                    break;
            }
            return taxType;
        }

        /// <summary>
        /// Only marked (IsKiz) items get tag 1191, whose value comes from the base class;
        /// CheckState then throws if staging it left a device error.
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
        /// Returns a supplier TLV only when the item has SupplierInfo and is either off-balance or
        /// marked as committent, off-balance taking precedence. The helper returns null when
        /// neither phone nor name is filled, so a supplier with both empty yields no TLV.
        /// </summary>
        private byte[] SetSupplierInfo(KKM_CHEQUE_ITEM item, KkmContractorInfo contractorInfo)
        {
            if (item.SupplierInfo == null)
            {
                return null;
            }
            if (item.OffBalance)
            {
                return SetSupplierInfo(item, Constants.LIBFPTR_AT_ANOTHER);
            }
            if (item.SupplierInfo.IsComittent)
            {
                return SetSupplierInfo(item, Constants.LIBFPTR_AT_COMMISSION_AGENT);
            }
            return null;
        }


        /// <summary>
        /// Builds the agent TLV only for off-balance items with contractor info: bank address, bank
        /// INN and bank name go as tags 1005, 1016 and 1026, the fixed text "Оплата" as 1044, the
        /// supplier phone as 1073 when supplier data exists, and the contractor and bank phones as
        /// 1074 and 1075. Returns null in every other case.
        /// </summary>
        private byte[] SetAgentInfo(KKM_CHEQUE_ITEM item, KkmContractorInfo contractorInfo)
        {
            if (item.OffBalance && contractorInfo != null)
            {
                if (item.SupplierInfo != null)
                {
                    SetSupplierInfo(item, Constants.LIBFPTR_AT_ANOTHER);
                }
                _driver.setParam(1005, contractorInfo.BankAddress);
                _driver.setParam(1016, contractorInfo.BankInn);
                _driver.setParam(1026, contractorInfo.Bank);
                _driver.setParam(1044, "Оплата");
                if (item.SupplierInfo != null)
                {
                    _driver.setParam(1073, item.SupplierInfo.Phone);
                }
                _driver.setParam(1074, contractorInfo.Phone);
                _driver.setParam(1075, contractorInfo.BankPhone);
                _driver.utilFormTlv();
                var agentInfo = _driver.getParamByteArray(Constants.LIBFPTR_PARAM_TAG_VALUE);
                return agentInfo;
            }
            return null;
        }

        /// <summary>
        /// Both callers check SupplierInfo for null first, so it is non-null here. Tag 1171 is
        /// staged for a non-empty phone and tag 1225 for a non-empty name, then the TLV is formed
        /// from them; with both empty nothing is staged and null is returned.
        /// </summary>
        private byte[] SetSupplierInfo(KKM_CHEQUE_ITEM item, int agent)
        {
            var agentInfo = new byte[0];
            bool isSupplierInfo = !string.IsNullOrEmpty(item.SupplierInfo.Phone) ||
                                  !string.IsNullOrEmpty(item.SupplierInfo.Name);
            if (isSupplierInfo)
            {
                if (!string.IsNullOrEmpty(item.SupplierInfo.Phone))
                {
                    _driver.setParam(1171, item.SupplierInfo.Phone);
                }
                if (!string.IsNullOrEmpty(item.SupplierInfo.Name))
                {
                    _driver.setParam(1225, item.SupplierInfo.Name);
                }
                _driver.utilFormTlv();
                agentInfo = _driver.getParamByteArray(Constants.LIBFPTR_PARAM_TAG_VALUE);
                return agentInfo;
            }
            return null;
        }


        private byte[] GetAgentInfo(KKM_CHEQUE_ITEM item)
        {
            if (item.SupplierInfo == null || !item.SupplierInfo.IsComittent)
            {
                return null;
            }
            _driver.setParam(1222, Constants.LIBFPTR_AT_COMMISSION_AGENT);
            _driver.setParam(1171, item.SupplierInfo.Phone);
            _driver.setParam(1225, item.SupplierInfo.Name);
            _driver.utilFormTlv();
            var agentInfo = _driver.getParamByteArray(Constants.LIBFPTR_PARAM_TAG_VALUE);
            return agentInfo;
        }

        /// <summary>
        /// Закрытие чека
        /// </summary>
        private void CloseCheck(KKM_CHEQUE cheque)
        {
            // Cash income and outcome never open a receipt in PrintCheque, so there is nothing to
            // pay or close for them.
            KKM_ChequeType type = cheque.CHEQUE_TYPE_ENUM;
            if (type == KKM_ChequeType.CashIncome || type == KKM_ChequeType.CashOutcome)
            {
                return;
            }
            // When the amount received exceeds the receipt total, the received amount is
            // registered as cash in place of SUM_CASH; SUMM 940.00 with Recive 1000.00 registers
            // 1000.00 in cash.
            decimal sumCash = (cheque.Recive > cheque.SUMM) ? cheque.Recive : cheque.SUM_CASH;
            decimal sumCard = cheque.SUM_CARD;
            // Credit is paid as a device payment only when RegisterCreditPaymentsInKKM is set; a
            // positive SUM_CREDIT is still printed below either way, with the wording chosen by
            // the same flag.
            decimal sumCredit = (cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0);
            decimal returnedSumCredit = cheque.SUM_CREDIT;//сумма возврата которую не нужно отдавать клиенту, а возвращается СК
            decimal sumPrepayment = cheque.SUM_PREPAYMENT;
            bool printReturnedCreditSumm = cheque.RegisterCreditPaymentsInKKM;

            // EndText is printed only on sale receipts, before any payment is registered.
            if (!string.IsNullOrWhiteSpace(EndText) && type == KKM_ChequeType.Sale)
            {
                DrawString(EndText);
            }

            if (returnedSumCredit > 0)
            {
                string s = printReturnedCreditSumm
                    ? "Из них к возмещению СК: {0:0.00}"
                    : "Из них к возмещению по льготе: {0:0.00}";
                this.DrawString(string.Format(s, returnedSumCredit));
            }

            //Наличные
            if (sumCash != 0)
            {
                // Payments are registered in a fixed order: cash, card, credit, prepayment. Each
                // nonzero amount is converted to double and rounded to two decimals; zero amounts
                // are skipped.
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_CASH);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_SUM, Math.Round(Convert.ToDouble(sumCash), 2));
                CheckResult(_driver.payment());
            }

            //Карты
            if (sumCard != 0)
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_ELECTRONICALLY);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_SUM, Math.Round(Convert.ToDouble(sumCard), 2));
                CheckResult(_driver.payment());
            }

            //Кредит
            if (sumCredit != 0)
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_CREDIT);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_SUM, Math.Round(Convert.ToDouble(sumCredit), 2));
                CheckResult(_driver.payment());
            }

            //Предоплата
            if (sumPrepayment != 0)
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_PREPAID);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_SUM, Math.Round(Convert.ToDouble(sumPrepayment), 2));
                CheckResult(_driver.payment());
            }

            // After closeReceipt succeeds, PrintCheque still confirms closure and printing through
            // CheckDocumentClosed.
            CheckResult(_driver.closeReceipt());
        }

        /// <summary>    
        /// Аннулирование    
        /// </summary>    
        public void Annulate()
        {
            // A negative status result throws; a closed document is left untouched, and an open
            // one is cancelled.
            if (_driver.checkDocumentClosed() < 0)
            {
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedCheckDocumentStatus());
            }
            // Document was not closed
            if (!_driver.getParamBool(Constants.LIBFPTR_PARAM_DOCUMENT_CLOSED))
            {
                _driver.cancelReceipt();
                return;
            }
        }

        /// <summary>    
        /// Внесение    
        /// </summary>    
        /// <param name="summ">Сумма</param>    
        public void CashIncome(decimal summ)
        {
            // A zero amount returns without a device call. PrintCheque reaches this for CashIncome
            // receipts with cheque.SUMM.
            if (summ == 0)
            {
                return;
            }
            _driver.setParam(Constants.LIBFPTR_PARAM_SUM, Math.Round(Convert.ToDouble(summ), 2));
            CheckResult(_driver.cashIncome());
        }

        /// <summary>    
        /// Выдать    
        /// </summary>    
        /// <param name="summ">Сумма</param>    
        public void CashOutcome(decimal summ)
        {
            // Mirrors CashIncome: zero is skipped, any other amount is rounded to two decimals and
            // booked as cash outcome.
            if (summ == 0)
            {
                return;
            }
            _driver.setParam(Constants.LIBFPTR_PARAM_SUM, Math.Round(Convert.ToDouble(summ), 2));
            CheckResult(_driver.cashOutcome());
        }

        private void SetAdditionalChequeInfo(KKM_CHEQUE cheque)
        {
            // Tag 1084 is staged only when the item list exists and at least one item is marked;
            // it wraps a TLV of tags 1085 and 1086 whose values come from the base class. It stays
            // pending and goes out with the openReceipt call that follows in PrintCheque.
            if (cheque.CHEQUE_ITEMS == null || cheque.CHEQUE_ITEMS.Where(i => i.IsKiz).Any() == false)
            {
                return;
            }
            _driver.setParam(1085, GetAdditionalChequeInfoHeader(cheque));
            _driver.setParam(1086, GetAdditionalChequeInfoValue(cheque));
            _driver.utilFormTlv();
            var info = _driver.getParamByteArray(Constants.LIBFPTR_PARAM_TAG_VALUE);
            _driver.setParam(1084, info);
        }


        public long GetLastDocumentNUmber()
        {
            // Reads the number of the last receipt from fiscal storage data; PrintCheque returns
            // it as the number of the receipt it just closed.
            _driver.setParam(Constants.LIBFPTR_PARAM_FN_DATA_TYPE, Constants.LIBFPTR_FNDT_LAST_RECEIPT);
            _driver.fnQueryData();
            var docNumber = _driver.getParamInt(Constants.LIBFPTR_PARAM_DOCUMENT_NUMBER);
            return docNumber;
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        /// <param name="cheque"></param>    
        /// <param name="kkmName"></param>    
        /// <param name="parameters"></param>    
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // _firstItem is reset per receipt so the blank separator in RegisterItem starts fresh,
            // and CheckState throws if the device already reports an error before anything is
            // printed.
            _firstItem = true;
            CheckState();
            if (!string.IsNullOrWhiteSpace(HeaderText))
            {
                DrawString(HeaderText);
            }

            // Operator login happens before the receipt is opened, and only when OperatorName is
            // set.
            SetOperatorCredentials();

            // Has to run before OpenSale or OpenReturn: it only stages tag 1084, which the
            // following openReceipt call sends.
            SetAdditionalChequeInfo(cheque);

            // Sale and return open a receipt; CashIncome and CashOutcome book SUMM directly and
            // open nothing, which CloseCheck relies on. Any other type falls through with no
            // receipt opened.
            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                case KKM_ChequeType.Sale:
                    OpenSale(cheque.NoPrint, cheque);
                    break;
                case KKM_ChequeType.Return:
                    OpenReturn(cheque.NoPrint, cheque);
                    break;
                case KKM_ChequeType.CashIncome:
                    CashIncome(cheque.SUMM);
                    break;
                case KKM_ChequeType.CashOutcome:
                    CashOutcome(cheque.SUMM);
                    break;
            }
            // With IsGardeliaLic set, receipts containing ItemType 1 or 2 get the fixed deposit
            // notice line.
            if (AppConfigurator.IsGardeliaLic)
            {
                if (cheque.CHEQUE_ITEMS != null && cheque.CHEQUE_ITEMS.Any(x => x.ItemType == 2 || x.ItemType == 1))
                {
                    DrawString("Обеспечительный платеж, невозврат при невыкупе товара");
                }
            }

            // Per item, SUMM less the rounded credit discount is split into a unit price and line
            // total floored to kopecks. Whole quantities whose total falls short are registered as
            // two positions, fractional quantities go at the lot price, and the rest go as one
            // position.
            if (cheque.CHEQUE_ITEMS != null)
            {
                foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                {
                    int vat = item.VAT_SAL;
                    decimal quantity = item.QUANTITY;
                    decimal summ = item.SUMM;

                    // Если есть кредитная скидка, то вычитаем её из суммы продажи итогового чека на ККМ
                    if (item.CREDIT_DISCOUNT > 0)
                    {
                        summ -= Math.Round(item.CREDIT_DISCOUNT, 2);
                    }

                    // The unit price is floored to kopecks and the line total is recomputed from
                    // it, so price × quantity never exceeds the item sum. Example: SUMM 100.00 and
                    // QUANTITY 3 give a price of 33.33 and a totalSumm of 99.99, leaving 0.01
                    // over. A zero QUANTITY is skipped here, as RegisterItem would skip it.
                    if (quantity == 0)
                    {
                        continue;
                    }
                    decimal priceWithDiscount = Math.Floor(summ / quantity * 100) / 100;
                    decimal totalSumm = Math.Floor(priceWithDiscount * quantity * 100) / 100;
                    // The item and credit discounts are combined: SUMM_DISCOUNT 7.50 and
                    // CREDIT_DISCOUNT 2.50 give 10.00.
                    decimal totalDiscount = Math.Round((item.SUMM_DISCOUNT + item.CREDIT_DISCOUNT), 2);

                    decimal surplusSumm = Math.Round((summ - totalSumm), 2);

                    // Split branch, taken when a kopeck remainder is left and the quantity is
                    // whole. Example: summ 100.00, quantity 3, totalDiscount 10.00, VAT 10 give
                    // price 33.33, totalSumm 99.99, surplus 0.01; surplusDiscount 3.33, quantity
                    // drops to 2, eachSurplusDiscount 6.66, newSumm 66.66, newVatSumm 6.06. Two
                    // units register at 33.33 with sum 66.66, then one unit at 100.00 − 66.66 =
                    // 33.34 with discount 10.00 − 6.66 = 3.34, so the parts add back to 100.00 and
                    // 10.00.
                    if (Math.Abs(surplusSumm) > (decimal)0.00 && Math.Truncate(quantity) == quantity)
                    {
                        //Регистрация оставшейся (неполной цены из копеек)
                        decimal surplusDiscount = Math.Floor(totalDiscount / quantity * 100) / 100;
                        quantity--;//Так как продали одну штуку по определённой цене

                        decimal eachSurplusDiscount = (surplusDiscount * quantity);

                        decimal newSumm = Math.Round(priceWithDiscount * quantity, 2);
                        // VAT is extracted from a tax-inclusive sum as sum × rate / (100 + rate);
                        // it reaches the device only if GetVatSumm's special case applies.
                        decimal newVatSumm = (newSumm * vat) / (100 + vat);
                        RegisterItem(priceWithDiscount, quantity, newSumm, eachSurplusDiscount, item,
                            cheque.ContractorInfo, GetVatSumm(cheque, newVatSumm, item.VAT_SAL));



                        //Регистрация одной штуки
                        decimal oneItemSumm = summ - newSumm;
                        decimal oneDiscount = totalDiscount - eachSurplusDiscount;
                        decimal oneItemVatSumm = (oneItemSumm * vat) / (100 + vat);


                        RegisterItem(oneItemSumm, 1, oneItemSumm, oneDiscount, item, cheque.ContractorInfo,
                            GetVatSumm(cheque, oneItemVatSumm, item.VAT_SAL));

                    }
                    else if (Math.Truncate(quantity) != quantity)
                    {
                        // For a fractional quantity, the lot price and the summ reduced by the
                        // credit discount above are sent with zero discount.
                        RegisterItem(item.LOT_PRICE_VAT, quantity, summ, 0, item, cheque.ContractorInfo, GetVatSumm(cheque, item.VAT_SUM, item.VAT_SAL));
                    }
                    else
                    {
                        // Whole quantity with no remainder: one position at the floored price, so
                        // summ 90.00 over 3 units gives price 30.00 and totalSumm 90.00.
                        RegisterItem(priceWithDiscount, quantity, totalSumm, totalDiscount, item, cheque.ContractorInfo, GetVatSumm(cheque, item.VAT_SUM, item.VAT_SAL));
                    }

                }
            }

            // Receipt-level discount lines appear only when SUM_DISCOUNT is positive, and each
            // setting adds its own line, so with percent and sum both enabled the "СКИДКА НА ЧЕК"
            // label appears twice. The percent is the share of the pre-discount total: SUMM 90.00
            // with SUM_DISCOUNT 10.00 gives 100 × 10 / 100 = 10.00%.
            if (cheque.SUM_DISCOUNT > 0)
            {
                if (KkmWrapperSettings.PrintDiscountPercent)
                {
                    PrintExtraChequeItemData("СКИДКА НА ЧЕК", (100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal(2) + "%");
                }

                // Выводим сумму скидки на ККМ если стоит соответствующая настройка
                if (KkmWrapperSettings.PrintDiscountSumm)
                {
                    PrintExtraChequeItemData("СКИДКА НА ЧЕК", cheque.SUM_DISCOUNT.FormatDecimal(2));
                }

                if (KkmWrapperSettings.PrintSummForChequeWithoutDiscount)
                {
                    PrintExtraChequeItemData("ИТОГ ПО ЧЕКУ БЕЗ СКИДКИ", cheque.SumWithoutDiscount.FormatDecimal(2));
                }
            }

            // распечатаем скидку по ставке, если она не 0 и стоит соответствующая настройка
            if (KkmWrapperSettings.PrintDiscountPercent)
            {
                // The credit share is printed as a percent of SUMM with format #.##, which drops
                // trailing zeros: SUM_CREDIT 25.00 of SUMM 200.00 prints 12.5%.
                if (cheque.SUM_CREDIT > 0)
                {
                    string s = cheque.RegisterCreditPaymentsInKKM
                        ? "Скидка на сумму чека по СК:{0:#.##}%"
                        : "Скидка на сумму чека по льготе:{0:#.##}%";
                    this.DrawString(string.Format(s, 100 * cheque.SUM_CREDIT / cheque.SUMM));
                }
            }

            // Extra discount info from the XML parameters is printed by the base class before
            // payments are registered.
            if (parameters != null)
            {
                PrintDiscountInfo(parameters);
            }

            // For sales and returns CloseCheck registers payments and closes the receipt;
            // CheckDocumentClosed then confirms closure and printing before the document number is
            // read.
            CloseCheck(cheque);

            CheckDocumentClosed();

            return GetLastDocumentNUmber();
        }

        private void SetOperatorINN()
        {
            if (!string.IsNullOrEmpty(OperatorInn))
            {
                _driver.setParam(1203, OperatorInn);
                CheckResult(_driver.operatorLogin());
            }
        }

        /// <summary>
        /// Logs in with only the name tag when OperatorName is non-empty; CheckResult throws on a
        /// failed login.
        /// </summary>
        public void SetKKMOperatorName()
        {
            if (!string.IsNullOrEmpty(OperatorName))
            {
                _driver.setParam(1021, OperatorName);
                CheckResult(_driver.operatorLogin());
            }
        }

        /// <summary>
        /// Sends name and INN together, a null INN going as an empty string; nothing is sent when
        /// OperatorName is empty.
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
        /// Returns a rounded VAT sum only for a return receipt whose original sale predates a
        /// cutoff built into the method, when the current time is past that cutoff and the rate is
        /// 18; 10.1684 becomes 10.17. In every other case it returns null, and RegisterItem then
        /// sends a tax sum of 0.
        /// </summary>
        private decimal? GetVatSumm(KKM_CHEQUE cheque, decimal vatSumm, int vat)
        {
            var newVatDate = new DateTime(2019, 1, 1);
            if (DateTime.Now > newVatDate && cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return
                && cheque.ChequeDateOfSale < newVatDate && vat == 18)
            {
                return Math.Round(vatSumm, 2);
            }
            return null;
        }

        /// <summary>
        /// The override forwards with an explicit 0, so it binds to the private two-argument
        /// overload; one-argument calls inside this class resolve to this override, since C#
        /// prefers the candidate that needs no default argument filled in.
        /// </summary>
        protected override void DrawString(string str)
        {
            DrawString(str, 0);
        }

        /// <summary>
        /// Every printed line passes through here with text wrap set and the given alignment; a
        /// failed printText throws through CheckResult and aborts the document being built.
        /// </summary>
        private void DrawString(string str, int alignment = 0)
        {
            _driver.setParam(Constants.LIBFPTR_PARAM_TEXT_WRAP, 1);
            _driver.setParam(Constants.LIBFPTR_PARAM_ALIGNMENT, alignment);
            _driver.setParam(Constants.LIBFPTR_PARAM_TEXT, str);

            CheckResult(_driver.printText());
        }

        private void PrintMultilineText(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            var lines = text.Split('\n');
            foreach (string line in lines)
            {
                DrawString(line);
            }
        }

        /// <summary>
        /// Throws on a nonzero device error code; it issues no command of its own, so it reports
        /// whatever the last call left behind.
        /// </summary>
        private void CheckState()
        {
            // Check if an error occured
            if (_driver.errorCode() != 0)
            {
                ARMLogger.Trace("Ошибка: {0} {1}", _driver.errorCode(), _driver.errorDescription());
                throw new Exception(_driver.errorDescription());
            }
        }

        /// <summary>    
        /// Печать X-отчета смены    
        /// </summary>    
        /// <param name="startReport"></param>    
        /// <param name="cashSession"></param>    
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            // The cashier name is printed between blank lines before the X report is requested.
            DrawString(" ");
            DrawString(string.Format("Кассир:{0}", OperatorName));
            DrawString(" ");
            _driver.setParam(Constants.LIBFPTR_PARAM_REPORT_TYPE, Constants.LIBFPTR_RT_X);
            _driver.report();
        }

        /// <summary>
        /// Состояние сессии
        /// </summary>
        /// <returns></returns>
        private uint SessionState()
        {
            // Queries the status block and returns the shift state read from it.
            _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_STATUS);

            CheckResult(_driver.queryData());

            return _driver.getParamInt(Constants.LIBFPTR_PARAM_SHIFT_STATE);
        }

        /// <summary>    
        /// Печать отчета текущего состояния расчетов    
        /// </summary>    
        public void PrintCurrentCalcStateReport()
        {
            // The calculation-state report is refused while the shift is opened or expired, so it
            // runs only when the shift is in another state.
            CheckState();
            uint sessionState = SessionState();
            if (sessionState == Constants.LIBFPTR_SS_OPENED || sessionState == Constants.LIBFPTR_SS_EXPIRED)
            {
                throw new Exception(KKMSysMessageUtils.GetMessageShiftOpenedForCalcStateReport());
            }

            _driver.setParam(Constants.LIBFPTR_PARAM_REPORT_TYPE, Constants.LIBFPTR_RT_OFD_EXCHANGE_STATUS);
            CheckResult(_driver.report());
        }

        private void CheckDocumentClosed()
        {
            // A negative status result throws before the closed and printed flags are read; both
            // flags come from this same checkDocumentClosed call.
            if (_driver.checkDocumentClosed() < 0)
            {
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedCheckDocumentStatus());
            }

            // Document was not closed
            if (!_driver.getParamBool(Constants.LIBFPTR_PARAM_DOCUMENT_CLOSED))
            {
                // An unclosed receipt is cancelled, and an exception is raised.
                _driver.cancelReceipt();
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedCheckDocumentStatus());
            }

            // Document is not printed
            if (!_driver.getParamBool(Constants.LIBFPTR_PARAM_DOCUMENT_PRINTED))
            {
                // Loops without limit: each negative continuePrint result shows a modal no-paper
                // message and tries again once it is dismissed, so this blocks until printing
                // resumes.
                while (_driver.continuePrint() < 0)
                {
                    MessageBox.Show(KKMSysMessageUtils.GetMessageNoPaper(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // A device error left after printing resumed still throws here.
            CheckState();
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        /// <param name="cashSession"></param>    
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            // Sequence: header and a blank line, the current registers are read into preZReport
            // while the shift is still open, the shift is closed and closure is verified. Only
            // after a successful close are the pre-close report and the post-close non-resettable
            // sum stored for the next ZReport read.
            CheckState();
            SetOperatorCredentials();
            if (!string.IsNullOrWhiteSpace(HeaderText))
            {
                DrawString(HeaderText);
            }

            DrawString(" ");

            // Reading ZReport here captures the open shift's counters; it also consumes any report
            // or sum still cached from an earlier Z report, so a failure further down leaves both
            // caches empty.
            KKMZReport preZReport = ZReport;

            _driver.setParam(Constants.LIBFPTR_PARAM_REPORT_TYPE, Constants.LIBFPTR_RT_CLOSE_SHIFT);
            CheckResult(_driver.report());
            CheckResult(_driver.checkDocumentClosed());
            if (!_driver.getParamBool(Constants.LIBFPTR_PARAM_DOCUMENT_CLOSED))
            {
                throw new KKMException(KKMSysMessageUtils.GetMessageFailedCheckDocumentStatus());
            }
            _preZReport = preZReport;

            // The ZReport read above cleared the cache, so NotResetSum queries the device after
            // the close and the result is cached for the next ZReport read.
            _notResetSumAfterZReport = NotResetSum;
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public void PrintTaxReport()
        {
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        /// <param name="yReportData"></param>    
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            // The data is formatted by the base class and printed as a non-fiscal document without
            // the header text.
            PrintNonFiscalDoc(GetYReportData(yReportData));
        }

        /// <summary>    
        /// Дата и время ККМ    
        /// </summary>    
        public DateTime KkmDate
        {
            get
            {
                // Date and time come from the device status block.
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_STATUS);
                CheckResult(_driver.queryData());

                return _driver.getParamDateTime(Constants.LIBFPTR_PARAM_DATE_TIME);
            }
            set
            {
                DateTime newDateTime = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute,
                    value.Second);

                _driver.setParam(Constants.LIBFPTR_PARAM_DATE_TIME, value);

                CheckResult(_driver.writeDateTime());
            }
        }

        /// <summary>    
        /// Время и дата последнего чека    
        /// </summary>    
        public override DateTime LastChequeDate
        {
            get
            {
                // Taken from the last receipt recorded in fiscal storage rather than from the
                // device clock.
                _driver.setParam(Constants.LIBFPTR_PARAM_FN_DATA_TYPE, Constants.LIBFPTR_FNDT_LAST_RECEIPT);
                CheckResult(_driver.fnQueryData());
                return _driver.getParamDateTime(Constants.LIBFPTR_PARAM_DATE_TIME);
            }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        /// <param name="cheque"></param>    
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            // Unlike the other non-fiscal prints here, a receipt copy includes the header text.
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        /// <summary>    
        /// Открыть денежный ящик    
        /// </summary>    
        public void OpenDrawer()
        {
            _driver.openDrawer();
        }

        /// <summary>    
        /// Текст заголовка чека    
        /// </summary>    
        public string HeaderText { get; set; }

        /// <summary>    
        /// Текст заключительной части чека    
        /// </summary>    
        public string EndText { get; set; }

        /// <summary>    
        /// Состояние ККМ    
        /// </summary>    
        /// <returns></returns>    
        public string GetKKMState()
        {
            return string.Empty;
        }

        /// <summary>    
        /// Номер чека от ККМ    
        /// </summary>    
        public long KKMChequeNumber
        {
            get
            {
                // Reads the current receipt number from the status block and traces it.
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_STATUS);
                CheckResult(_driver.queryData());
                var chequeNumber = _driver.getParamInt(Constants.LIBFPTR_PARAM_RECEIPT_NUMBER);
                ARMLogger.Trace(string.Format("Номер чека от ККМ: {0}", chequeNumber));
                return chequeNumber;
            }
        }

        /// <summary>    
        /// Сумма сессии    
        /// </summary>    
        public decimal KKMCashSessionSum
        {
            get
            {
                // Reading this property opens a shift as a side effect through OpenSession. The
                // result is cash, card and credit sales minus cash and card returns: 1000 + 500 +
                // 200 − (100 + 50) = 1550.
                CheckState();

                OpenSession();

                var saleSumCash = SalesSumCash;
                var returnSumCash = ReturnsSumCash;

                var saleSumCard = SalesSumCard;
                var returnSumCard = ReturnsSumCard;

                var saleSumCredit = SalesSumCredit;

                var totalSum = saleSumCash + saleSumCard + saleSumCredit - (returnSumCash + returnSumCard);

                return totalSum;
            }
        }

        private void OpenSession()
        {
            // Logs in the operator, opens the shift, then checks document status through
            // CheckResult.
            SetOperator();

            _driver.openShift();

            CheckResult(_driver.checkDocumentClosed());
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        /// <param name="reportData"></param>    
        /// <param name="summTotal"></param>    
        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal));
        }

        /// <summary>
        /// Состояние суммы в денежном ящике
        /// </summary>
        /// <returns></returns>
        public decimal GetCashSumm()
        {
            // A failed query returns 0.00 instead of throwing, so ZReport still gets a drawer
            // value when the device cannot report it.
            _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_CASH_SUM);

            if (_driver.queryData() != 0)
            {
                return 0.00m;
            }

            return Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));
        }

        /// <summary>  
        /// Заводской номер ККМ  
        /// </summary>  
        public string GetKKMNumber()
        {
            // A failed status query raises the base class's device-off exception rather than the
            // device's error text.
            _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_STATUS);
            if (_driver.queryData() != 0)
            {
                ThrowKKMOffException();
            }

            string kkmNumber = _driver.getParamString(Constants.LIBFPTR_PARAM_SERIAL_NUMBER);
            ARMLogger.Trace("Заводской номер ККМ: {0}", kkmNumber);

            return kkmNumber;
        }

        /// <summary>    
        /// Возможность печати чека без открытия кассовой смены    
        /// </summary>    
        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return false; }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        /// <param name="source"></param>    
        public void PrintText(string source)
        {
            // After the text and the cliché, a partial cut is tried first, and a nonzero result
            // falls back to a full cut.
            DrawString(source);
            _driver.printCliche();

            DrawString(" ");

            _driver.setParam(Constants.LIBFPTR_PARAM_CUT_TYPE, Constants.LIBFPTR_CT_PART);

            if (_driver.cut() != 0)
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_CUT_TYPE, Constants.LIBFPTR_CT_FULL);
                _driver.cut();
            }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        /// <param name="lines"></param>    
        /// <param name="printHeader"></param>    
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader = false)
        {
            // Lines for which CheckForQRCode returns true are not drawn as text here. The document
            // then ends with the cliché, a blank line and a partial cut, falling back to a full
            // cut.
            if (printHeader)
            {
                PrintIfNotEmpty(HeaderText);
            }



            foreach (string item in lines)
            {
                if (!this.CheckForQRCode(item))
                {
                    DrawString(item);
                }
            }

            _driver.printCliche();

            DrawString(" ");

            _driver.setParam(Constants.LIBFPTR_PARAM_CUT_TYPE, Constants.LIBFPTR_CT_PART);
            if (_driver.cut() != 0)
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_CUT_TYPE, Constants.LIBFPTR_CT_FULL);
                _driver.cut();
            }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public bool OpenCashSessionIncrementDocNimber
        {
            get { return false; }
        }

        /// <summary>
        /// Получить необнуляемую сумму
        /// </summary>
        private decimal NotResetSum
        {
            // One-shot cache: a value stored by PrintZReport is returned once and cleared, so the
            // following read goes back to the device for the non-resettable sale sum.
            get
            {
                decimal result;
                if (_notResetSumAfterZReport.HasValue)
                {
                    result = _notResetSumAfterZReport.Value;
                    _notResetSumAfterZReport = null;
                }
                else
                {
                    _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_NON_NULLABLE_SUM);
                    _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL);
                    CheckResult(_driver.queryData());

                    result = Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));
                }
                return result;
            }
        }

        /// <summary>    
        /// Номер смены    
        /// </summary>    
        private int ZReportNumber
        {
            get
            {
                // Reads the shift number from the status block; each read issues its own query.
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_STATUS);
                CheckResult(_driver.queryData());
                return (int)_driver.getParamInt(Constants.LIBFPTR_PARAM_SHIFT_NUMBER);
            }
        }

        /// <summary>    
        /// Номер Z-отчета    
        /// </summary>    
        private int ZReportNumberDevice
        {
            get
            {
                // Reads the document number from the status block, separately from ZReportNumber's
                // query.
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_STATUS);
                CheckResult(_driver.queryData());
                return (int)_driver.getParamInt(Constants.LIBFPTR_PARAM_DOCUMENT_NUMBER);
            }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public KKMZReport ZReport
        {
            get
            {
                // After PrintZReport, the first read combines the stored pre-close counters with
                // the current shift and document numbers and the cached non-resettable sum, then
                // clears _preZReport so later reads query the device again.
                if (_preZReport != null)
                {
                    KKMZReport res = new KKMZReport(ZReportNumberDevice,
                        ZReportNumber, //int notZeroedNumber,
                        NotResetSum, //decimal notZeroedSum,
                        _preZReport.SalesCount, //int salesChequeCount,
                        _preZReport.ReturnsCount, //int returnsChequeCount,
                        _preZReport.CashInSum, //decimal cashInSum,
                        _preZReport.CashOutSum, //decimal cashOutSum,
                        _preZReport.SalesSumCash, //decimal salesSumCash,
                        _preZReport.SalesSumCard, //decimal salesSumCard,
                        _preZReport.ReturnsSumCash, //decimal returnsSumCash,
                        _preZReport.ReturnsSumCard,
                        _preZReport.CashSum,
                        _preZReport.SalesSumVAT10,
                        _preZReport.SalesSumVAT18,
                        _preZReport.ReturnsSumVAT10,
                        _preZReport.ReturnsSumVAT18,
                        _preZReport.EKLZNum,
                        _preZReport.OFDStatus
                    );
                    _preZReport = null;
                    return res;
                }

                // The values stay at zero or null for every register after the first failing
                // query, since the try block logs the error and stops there. The VAT totals and
                // OFD status are read outside it and throw on failure, while GetCashSumm returns 0
                // instead.
                int deviceNumber = 0; // Номер Z-отчета  
                int zReportNumber = 0; // Номер смены 
                int salesChequeCount = 0; // Количество продаж 
                int returnsChequeCount = 0; // Количество возвратов 
                decimal notZeroedSum = 0; // NotZeroedSum 
                decimal cashInSum = 0; // Сумма внесений 
                decimal cashOutSum = 0; // Сумма выдач 
                decimal salesSumCash = 0; // Сумма продаж наличными 
                decimal salesSumCard = 0; // Сумма продаж по карте 
                decimal returnsSumCash = 0; // Сумма возвратов наличными 
                decimal returnsSumCard = 0; // Сумма возвратов по карте 
                decimal salesSumVAT10 = 0; // Сумма продаж с НДС 10 
                decimal salesSumVAT18 = 0; // Сумма продаж с НДС 18 
                decimal returnsSumVAT10 = 0; // Сумма возвратов с НДС 10 
                decimal returnsSumVAT18 = 0; // Сумма возвратов с НДС 18 
                string eklzNum = null; // Номер ККМ
                try
                {
                    // Reading NotResetSum here also consumes a value cached by PrintZReport.
                    deviceNumber = ZReportNumberDevice;
                    zReportNumber = ZReportNumber;
                    notZeroedSum = NotResetSum;

                    // The same data type is queried twice with different receipt types, once for
                    // sales and once for returns.
                    _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_RECEIPT_COUNT);
                    _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL);
                    CheckResult(_driver.queryData());
                    salesChequeCount = (int)_driver.getParamInt(Constants.LIBFPTR_PARAM_DOCUMENTS_COUNT); // Количество продаж

                    _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_RECEIPT_COUNT);
                    _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL_RETURN);
                    CheckResult(_driver.queryData());
                    returnsChequeCount = (int)_driver.getParamInt(Constants.LIBFPTR_PARAM_DOCUMENTS_COUNT); // Количество возвратов

                    _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_CASHIN_SUM);
                    CheckResult(_driver.queryData());
                    cashInSum = Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM)); // Сумма внесений

                    _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_CASHOUT_SUM);
                    CheckResult(_driver.queryData());
                    cashOutSum = Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM)); // Сумма выдач


                    salesSumCash = SalesSumCash; // Сумма продаж наличными

                    salesSumCard = SalesSumCard; // Сумма продаж по карте

                    returnsSumCash = ReturnsSumCash; // Сумма возвратов наличными

                    returnsSumCard = ReturnsSumCard; // Сумма возвратов по карте

                    // eklzNum receives the serial number from fiscal storage data, not the one
                    // from the status block that GetKKMNumber reads.
                    _driver.setParam(Constants.LIBFPTR_PARAM_FN_DATA_TYPE, Constants.LIBFPTR_FNDT_FN_INFO);
                    CheckResult(_driver.fnQueryData());
                    eklzNum = _driver.getParamString(Constants.LIBFPTR_PARAM_SERIAL_NUMBER); // Номер ККМ
                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException("Ошибка получения значений регистров ККМ", ex);
                }

                // Сумма продаж по ставке НДС 10
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_SHIFT_TAX_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL);
                _driver.setParam(Constants.LIBFPTR_PARAM_TAX_TYPE, Constants.LIBFPTR_TAX_VAT10);
                CheckResult(_driver.queryData());

                salesSumVAT10 = Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));

                // Сумма продаж по ставке НДС 18
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_SHIFT_TAX_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL);
                _driver.setParam(Constants.LIBFPTR_PARAM_TAX_TYPE, Constants.LIBFPTR_TAX_VAT18);
                CheckResult(_driver.queryData());

                salesSumVAT18 = Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));

                // Сумма возвратов по ставке НДС 10
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_SHIFT_TAX_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL_RETURN);
                _driver.setParam(Constants.LIBFPTR_PARAM_TAX_TYPE, Constants.LIBFPTR_TAX_VAT10);
                CheckResult(_driver.queryData());

                returnsSumVAT10 = Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));

                // Сумма возвратов по ставке НДС 18
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_SHIFT_TAX_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL_RETURN);
                _driver.setParam(Constants.LIBFPTR_PARAM_TAX_TYPE, Constants.LIBFPTR_TAX_VAT18);
                CheckResult(_driver.queryData());

                returnsSumVAT18 = Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));

                // GetCashSumm and OFDStatus are evaluated while building the report, so the drawer
                // sum and exchange status are current as of this read.
                KKMZReport report = new KKMZReport(deviceNumber, // Номер Z-отчета
                    zReportNumber, // Номер смены 
                    notZeroedSum, // NotZeroedSum 
                    salesChequeCount, // Количество продаж 
                    returnsChequeCount, // Количество возвратов 
                    cashInSum, // Сумма внесений 
                    cashOutSum, // Сумма выдач 
                    salesSumCash, // Сумма продаж наличными 
                    salesSumCard, // Сумма продаж по карте 
                    returnsSumCash, // Сумма возвратов наличными 
                    returnsSumCard, // Сумма возвратов по карте 
                    GetCashSumm(), // Сумма в денежном ящике 
                    salesSumVAT10, // Сумма продаж с НДС 10 
                    salesSumVAT18, // Сумма продаж с НДС 18 
                    returnsSumVAT10, // Сумма возвратов с НДС 10 
                    returnsSumVAT18, // Сумма возвратов с НДС 18 
                    eklzNum, // ЭКЛЗ
                    OFDStatus
                );
                return report;
            }
        }

        /// <summary>    
        /// Сумма продаж наличными    
        /// </summary>    
        private decimal SalesSumCash
        {
            get
            {
                // The payment-sum properties share one pattern: payment type and receipt type
                // select a register, queryData fills LIBFPTR_PARAM_SUM, and the double is
                // converted to decimal. Each read is a separate device query.
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_PAYMENT_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_CASH);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL);
                CheckResult(_driver.queryData());

                return Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));
            }
        }

        /// <summary>    
        /// Сумма продаж по карте    
        /// </summary>    
        private decimal SalesSumCard
        {
            get
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_PAYMENT_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_ELECTRONICALLY);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL);
                CheckResult(_driver.queryData());

                return Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));
            }
        }

        /// <summary>    
        /// Сумма кредитовых продаж    
        /// </summary>    
        private decimal SalesSumCredit
        {
            get
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_PAYMENT_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_CREDIT);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL);
                CheckResult(_driver.queryData());

                return Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));
            }
        }

        /// <summary>    
        /// Сумма возвратов наличными    
        /// </summary>    
        private decimal ReturnsSumCash
        {
            get
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_PAYMENT_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_CASH);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL_RETURN);
                CheckResult(_driver.queryData());

                return Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));
            }
        }

        /// <summary>    
        /// Сумма возвратов по карте    
        /// </summary>    
        private decimal ReturnsSumCard
        {
            get
            {
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_PAYMENT_SUM);
                _driver.setParam(Constants.LIBFPTR_PARAM_PAYMENT_TYPE, Constants.LIBFPTR_PT_ELECTRONICALLY);
                _driver.setParam(Constants.LIBFPTR_PARAM_RECEIPT_TYPE, Constants.LIBFPTR_RT_SELL_RETURN);
                CheckResult(_driver.queryData());

                return Convert.ToDecimal(_driver.getParamDouble(Constants.LIBFPTR_PARAM_SUM));
            }
        }

        #region статус обработки ОФД

        public KKMOFDStatus OFDStatus
        {
            get
            {
                // Reads the OFD exchange status from fiscal storage; the count from
                // LIBFPTR_PARAM_DOCUMENTS_COUNT and the date-time are passed to KKMOFDStatus.
                _driver.setParam(Constants.LIBFPTR_PARAM_FN_DATA_TYPE, Constants.LIBFPTR_FNDT_OFD_EXCHANGE_STATUS);
                CheckResult(_driver.fnQueryData());

                int docNum = (int)_driver.getParamInt(Constants.LIBFPTR_PARAM_DOCUMENTS_COUNT);
                DateTime dt = _driver.getParamDateTime(Constants.LIBFPTR_PARAM_DATE_TIME);

                return new KKMOFDStatus(docNum, dt);
            }
        }

        #endregion

        /// <summary>
        /// Данные о фискальном документе
        /// </summary>
        public FiscalDocumentData FiscalDocumentData
        {
            get
            {
                FiscalDocumentData fdData = new FiscalDocumentData();

                // Both values come from the last receipt in fiscal storage: the fiscal sign string
                // goes to FN and the document number to FD. Convert.ToInt32 throws
                // OverflowException for a number above Int32.MaxValue.
                _driver.setParam(Constants.LIBFPTR_PARAM_FN_DATA_TYPE, Constants.LIBFPTR_FNDT_LAST_RECEIPT);
                CheckResult(_driver.fnQueryData());
                string signMark = _driver.getParamString(Constants.LIBFPTR_PARAM_FISCAL_SIGN);
                fdData.FN = signMark;

                uint docNumber = _driver.getParamInt(Constants.LIBFPTR_PARAM_DOCUMENT_NUMBER);
                fdData.FD = Convert.ToInt32(docNumber);
                return fdData;
            }
        }

        /// <summary>    
        /// Сессия открыта    
        /// </summary>    
        public bool SessionOpened
        {
            get
            {
                // Only the closed state returns false; an opened or expired shift both count as
                // opened.
                _driver.setParam(Constants.LIBFPTR_PARAM_DATA_TYPE, Constants.LIBFPTR_DT_SHIFT_STATE);
                CheckResult(_driver.queryData());

                uint isClosed = _driver.getParamInt(Constants.LIBFPTR_PARAM_SHIFT_STATE);
                if (isClosed == Constants.LIBFPTR_SS_CLOSED)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>    
        /// Сумма продаж    
        /// </summary>    
        public decimal SalesSum
        {
            // These totals include only the cash and card registers; credit sales, which
            // KKMCashSessionSum counts, are left out.
            get { return SalesSumCash + SalesSumCard; }
        }

        /// <summary>    
        /// Сумма возврата    
        /// </summary>    
        public decimal ReturnsSum
        {
            get { return ReturnsSumCash + ReturnsSumCard; }
        }

        /// <summary>    
        /// { @inheritdoc }    
        /// </summary>    
        public Func<long> GetKKMChequeNumber { get; set; }

        /// <summary>
        /// Закрытие соединения с ККМ
        /// </summary>
        public void Dispose()
        {
            // _driver is static and shared, so only the instance that last initialized it closes
            // it, and only once.
            if (_driver == null || !ReferenceEquals(_owner, this))
            {
                return;
            }
            // The device is closed, the native object destroyed and both static fields cleared, so
            // a later Dispose from any instance returns at the guard.
            _driver.close();
            _driver.destroy();
            _driver = null;
            _owner = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Деструктор
        /// </summary>
        ~AtolDriver()
        {
            // The finalizer goes through the same ownership check, so finalizing a non-owning
            // instance leaves the shared device open.
            this.Dispose();
        }


        /// <summary>
        /// The explicit interface implementation forwards to the base class's version of the
        /// method.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK kizMark)
        {
            return base.GetKizMarkProcessStatus(kizMark);
        }

        #endregion
    }
}
