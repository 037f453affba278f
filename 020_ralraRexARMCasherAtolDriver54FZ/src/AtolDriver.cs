/*
 * Drives a fiscal cash register through a single static COM driver object. It turns cheques, cash
 * movements, reports and status queries from the cashier application into driver property writes,
 * each followed by a command call. Initialize must run first: it creates the driver object, reads
 * the printed line width and sets the payment and tax codes that the rest of the class sends. Most
 * commands follow one pattern: cancel any open check, switch mode with SetMode, fill driver
 * properties, call the command and pass its result to CheckResult, which throws on error.
 * PrintCheque opens a sale or return, registers each item through RegisterItem with its extra
 * fiscal attributes, then CloseCheck sends the payments and closes the check. PrintZReport and the
 * ZReport property share a snapshot and a cached non-resettable sum, so the first ZReport read
 * after a Z report returns values captured around that report instead of fresh register reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.ARMCommon.Log;
using System.Xml;
using ralraRex.KKMWrapper;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.IO;
using ralraRex.ARMUtils;
using System.Runtime.ExceptionServices;



namespace ralraRex.ARMCasher.AtolDriver_54FZ
{
    /// <summary>
    /// Implements IKkmDriver on top of DefaultKKMDriver, from which it takes members used here but
    /// not declared here, such as OperatorName, OperatorInn, ThrowKKMOffException and the text
    /// builders for non-fiscal documents.
    /// </summary>
    public class AtolDriver : DefaultKKMDriver, ralraRex.KKMWrapper.IKkmDriver, IDisposable
    {
        // Пароль налогового инспектора
        private const string _password = "30";

        // Максимальная длина названия товара в чеке
        private const int goodsNameMaxLength = 128;
        /// <summary>
        /// These check type values go to driver.CheckType in two places: when a check is opened and
        /// when the sale or return counters of a register are selected.
        /// </summary>
        private const int CheckTypeSale = 1;
        private const int CheckTypeReturn = 2;

        /// <summary>
        /// The field is static, so one driver object is shared by every instance of this class and
        /// by the static helpers SetValue, CheckResult, SetMode, ResetMode and OpenSession. Each
        /// call to Initialize replaces it.
        /// </summary>
        private static Interop.ATOL_54FZ.FprnM45Class driver;

        #region Коды формы оплаты

        /// <summary>
        /// Payment form codes are passed as driver.TypeClose both by the payments in CloseCheck and
        /// by the register-3 reads. They stay 0 until InitKKMVersionValues assigns them during
        /// Initialize.
        /// </summary>
        private int Cash
        {
            get;
            set;
        }

        private int Card
        {
            get;
            set;
        }

        private int Credit
        {
            get;
            set;
        }

        private int Prepayment
        {
            get;
            set;
        }

        #endregion

        #region Коды НДС

        /// <summary>
        /// Tax rate codes are returned by GetTaxType and written to driver.TaxTypeNumber for each
        /// registered position. They are assigned in InitKKMVersionValues.
        /// </summary>
        private int NDS_NoNDS
        {
            get;
            set;
        }

        private int NDS_10
        {
            get;
            set;
        }

        private int NDS_18
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// PrintCheque sets this to true, and the first item that prints its "price without
        /// discount" line clears it. The blank separator line is therefore drawn only before the
        /// second and later such items.
        /// </summary>
        private bool _firstItem;

        /// <summary>
        /// PrintZReport takes this snapshot of ZReport just before it sends the report command. The
        /// next ZReport read copies its counters and sets it back to null, so it is used once.
        /// </summary>
        private KKMZReport preZReport;

        /// <summary>
        /// Written only by SessionOpened, on a successful register read.
        /// </summary>
        private bool _sessionIsOpened;

        /// <summary>
        /// Characters per printed line, read once in GetRibbonLength. It is used to pad label/value
        /// lines and marking-code lines so that they fill exactly one printed line.
        /// </summary>
        private int _ribbonLength;

        /// <summary>
        /// Holds the non-resettable sum read right after a Z report. NotResetSum returns it once
        /// and resets it to null, and later calls read the device register again.
        /// </summary>
        private decimal? notResetSumAfterZReport = null;

        /// <summary>
        /// The attribute lets the catch below receive an AccessViolationException raised inside the
        /// native driver on .NET Framework. Each call creates a new driver object and stores it in
        /// the shared static field.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Initialize()
        {
            driver = new Interop.ATOL_54FZ.FprnM45Class();
            try
            {
                // Enabling the device opens the connection, and GetRibbonLength then runs a real
                // register read. A crash in native code during either step is rethrown as a plain
                // exception carrying the driver-connection message.
                driver.DeviceEnabled = true;
                GetRibbonLength();
            }
            catch (AccessViolationException e)
            {
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkmDriver());
            }

            // Here the driver did not crash but still reports the device as disabled. The result
            // code and description are logged, and a separate "no connection with the register"
            // message is thrown, so InitKKMVersionValues never runs.
            if (driver.DeviceEnabled == false)
            {
                ARMLogger.Error(string.Format("Не удалось установить связь с ККМ: {0}, {1}", driver.ResultCode, driver.ResultDescription));
                throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm());
            }

            //Загрузка специфических настроек для данного ККМ.
            InitKKMVersionValues();
        }

        /// <summary>
        /// Enters mode 4 and reads setting register 24 into _ribbonLength, then leaves the mode.
        /// Any failing step throws through CheckResult, and Initialize converts that into the
        /// connection error only when it is an AccessViolationException.
        /// </summary>
        private void GetRibbonLength()
        {
            SetMode(4); // режим настройки
            driver.RegisterNumber = 24; // количество символов на ленте/длина строки в символах
            CheckResult(driver.GetRegister());
            _ribbonLength = driver.CharLineLength;
            ResetMode();
        }

        /// <summary>
        /// Инициализация параметров, зависящих от типа ККМ
        /// </summary>
        private void InitKKMVersionValues()
        {
            // форма оплаты
            Cash = 0;
            // These values are what CloseCheck, the register-3 reads and KKMCashSessionSum send as
            // TypeClose. Changing one affects both payment registration and the per-payment sums
            // read back.
            Card = 1;
            Credit = 3;
            Prepayment = 2;

            // ставка НДС
            NDS_NoNDS = 4;
            // With these values, GetTaxType sends 4 for rate 0, 2 for rate 10 and 3 for every
            // other rate.
            NDS_18 = 3;
            NDS_10 = 2;
        }

        #region IKkmDriver Members

        public AtolDriver() : base() { }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get
            {
                return KkmDataValidateSupport.None;
            }
        }

        /// <summary>
        /// Empty override: any QR code routed here through the base class produces no printed
        /// output on this device.
        /// </summary>
        protected override void PrintQRCode(string qrCode)
        {
        }

        #endregion

        /// <summary>
        /// Запись значения атрибута/переменной драйвера
        /// </summary>
        /// <param name="purpose">Назначение значения</param>
        /// <param name="value">Числовое значение</param>
        private static void SetValue(int purpose, double value)
        {
            // The purpose and the value are both set before SetValue is called. A nonzero result
            // throws through CheckResult.
            driver.ValuePurpose = purpose;
            driver.Value = value;
        
            CheckResult(driver.SetValue());
        }

        private static void CheckResult(int resultCode)
        {
            // Both the returned code and the driver's ResultCode property must be 0. A command
            // that returns 0 but leaves an error in ResultCode still throws. The exception message
            // is the driver's ResultDescription, which is also traced first.
            if (resultCode != 0 || driver.ResultCode != 0)
            {
                ARMLogger.Trace("Ошибка: {0} {1}", driver.ResultCode, driver.ResultDescription);
                throw new Exception(driver.ResultDescription);
            }
        }

        /// <summary>
        /// Установить режим работы драйвера
        /// </summary>
        /// <param name="mode"></param>
        private static void SetMode(int mode)
        {
            // Mode and the inspector password constant are written together before every SetMode
            // call. In this class, mode 1 is used for checks, cash movements and opening a shift,
            // mode 2 for the X and calculation-state reports, mode 3 for the Z report, and mode 4
            // for device settings.
            ARMLogger.Trace(string.Format("Переход в режим {0}", mode));

            driver.Mode = mode;
            driver.Password = _password;
            CheckResult(driver.SetMode());
        }

        /// <summary>
        /// Выход из текущего режима работы драйвера
        /// </summary>
        private static void ResetMode()
        {
            // Paired with SetMode in the report and settings paths. A failure throws like any
            // other command.
            CheckResult(driver.ResetMode());
        }

        /// <summary>
        /// Открытие чека продажи
        /// </summary>
        private void OpenSale(bool noPrint)
        {
            // Opening a check needs mode 1. TestMode is forced off, and CheckMode is 0 when
            // noPrint is set, otherwise 1. CloseCheck sends the buyer contact only for checks
            // opened with noPrint.
            SetMode(1);
            //check type
            driver.TestMode = false;
            driver.CheckType = CheckTypeSale;
            driver.CheckMode = noPrint ? 0 : 1; //режим печаты чека

            ARMLogger.Trace("Открываем чек продажи");
            CheckResult(driver.OpenCheck());
        }

        /// <summary>
        /// Открытие чека возврата
        /// </summary>
        private void OpenReturn(bool noPrint)
        {
            // Follows the same sequence as OpenSale but uses CheckTypeReturn. CloseCheck closes
            // both kinds in the same way, so the two methods must set the same properties.
            SetMode(1);
            // check type
            driver.TestMode = false;
            driver.CheckType = CheckTypeReturn;
            driver.CheckMode = noPrint ? 0 : 1; //режим печаты чека

            ARMLogger.Trace("Открываем чек возврата");
            CheckResult(driver.OpenCheck());
        }

        /// <summary>
        /// Builds one line of exactly _ribbonLength characters: header, padding spaces, '=' and
        /// value. Example: a 32-character ribbon, header "СУММА СКИДКИ" (12) and value "15.00" (5)
        /// give 32 − (12 + 5 + 1) = 14 spaces. Header and value together must fit in the ribbon
        /// width minus one, or the padding count becomes negative. Printing uses the TextWrap and
        /// Alignment values left by the previous print.
        /// </summary>
        private void PrintExtraChequeItemData(string header, string value)
        {
            driver.Caption = string.Format("{0}{1}{2}{3}", header, new string(' ', _ribbonLength - (header.Length + value.Length + 1)) ,"=", value);
            driver.PrintString();
        }

        /// <summary>
        /// Registers one cheque position from a price, quantity, line total and discount that
        /// PrintCheque has already split and rounded. It surrounds the position with optional
        /// printed lines: the price without discount before it, then the sums, the marking code and
        /// the group barcode after it. The skip test uses the item's own QUANTITY, not the quantity
        /// argument.
        /// </summary>
        private void RegisterItem(decimal priceWithDiscount, decimal quantity, decimal totalSumm, decimal totalDiscount, KKM_CHEQUE_ITEM item, decimal? vatSumm)
        {
            if (item == null || item.QUANTITY == 0)
                return;

            // Only the first such item of a cheque prints without the blank line. Every later item
            // that has a discount and this setting gets a blank line above its label.
            if (KkmWrapperSettings.PrintPriceForItemWithoutDiscount && totalDiscount > 0)
            {
                if (!_firstItem)
                    DrawString(" ", 0);
                _firstItem = false;

                PrintExtraChequeItemData("ЦЕНА БЕЗ СКИДКИ", item.LOT_PRICE_VAT.FormatDecimal(2));
            }
            // Wrap mode 2 is set before the item name is sent. DrawString switches it back to 1
            // for plain text lines.
            driver.TextWrap = 2;

            var title = new StringBuilder();

            title.Append(item.TITLE);

            // Если товар - контрольный товар, то добавляем серию и срок годности к названию
            if (item.SCALING_RATIO_FACTOR)
            {
                // A missing series or best-before value is printed as a run of underscores. The
                // extra text becomes part of the name, so the length cut below applies to it too.
                title.Append(string.Format(" Серия:{0} СГ:{1}", 
                    string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES, 
                    string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
            }

            // The name, price, quantity, sum, tax and all per-position attributes written in
            // SetAdditionalChequeItemInfo are set between BeginItem and EndItem.
            driver.BeginItem();
            var maxLength = KkmWrapperSettings.MaxItemNameLength;
            var itemName = title.ToString();
            // The configured limit applies only when it is positive and exceeded; otherwise the
            // 128-character cap still applies. Examples for a 150-character name: limit 50 gives
            // 50 characters; limit 200 gives 128, because the first test fails and the second one
            // cuts; limit 0 also gives 128.
            if (maxLength > 0 && itemName.Length > maxLength)
            {
                itemName = itemName.Substring(0, maxLength);
            }
            else if (itemName.Length > goodsNameMaxLength)
            {
                itemName = itemName.Substring(0, goodsNameMaxLength);
            }
            driver.Name = itemName;
            ARMLogger.Trace(string.Format("Наименование товара в чеке: {0}", driver.Name));

            // The decimal amounts are converted to double for the COM properties. Where
            // PrintCheque split the position, they have already been floored or rounded to two
            // decimals.
            driver.Price = Convert.ToDouble(priceWithDiscount);
            ARMLogger.Trace(string.Format("Цена товара в чеке: {0}", driver.Price));
            driver.Quantity = Convert.ToDouble(quantity);
            ARMLogger.Trace(string.Format("Количество товара в чеке: {0}", driver.Quantity));
            driver.Summ = Convert.ToDouble(totalSumm);
            // The item type code is sent unchanged as PaymentMode. ItemType is reduced to 10 for
            // the three goods kinds and to 1 for every other kind.
            driver.PaymentMode = item.ItemType;
            driver.ItemType = (item.ItemType == (int)KKM_ChequeItemType.ChequeItemGoods ||
              item.ItemType == (int)KKM_ChequeItemType.ChequeItemExciseGoods ||
              item.ItemType == (int)KKM_ChequeItemType.ChequeItemGoodsBeenSold)? 10 : 1;

            // Sends the marking data as a raw command: a fixed prefix followed by space-separated
            // hex bytes. The bytes come from GTIN and serial when both are present, otherwise from
            // the barcode. The timeouts are set before RunCommand. Any exception here, including
            // one from converting the codes, is logged with its stack trace and ignored, so the
            // position is still registered.
            try
            {
                string outboundStream = "E8 01 01 00 ";
                if (!String.IsNullOrEmpty(item.GTIN) && !String.IsNullOrEmpty(item.SGTIN))
                {
                    outboundStream += HexadecimalConverter.ByteArrayToHexStringSeparated(UtilsArm.ConvertGtin(item.GTIN, item.SGTIN), ' ');
                }
                else
                {
                    outboundStream += HexadecimalConverter.ByteArrayToHexStringSeparated(UtilsArm.ConvertGtinFromBarcode(item.BARCODE), ' ');
                }
                driver.StreamFormat = 5;
                driver.ACKTimeout = 3000;
                driver.ENQTimeout = 10000;
                driver.OutboundStream = outboundStream;
                driver.RunCommand();
            }
            catch (Exception ex)
            {
                ARMLogger.Trace(ex.Message);
                ARMLogger.LogMessage(ex.StackTrace);
            }

            // totalDiscount is sent as DiscountValue, with DiscountType 0 and department 0, in
            // advanced registration mode.
            driver.AdvancedRegistration = true;

            driver.Department = 0;
            driver.DiscountType = 0;
            driver.DiscountValue = Convert.ToDouble(totalDiscount);
            ARMLogger.Trace(string.Format("Скидка на позицию чека: {0}", totalDiscount));

            //Ставка НДС
            if (vatSumm != null)
            {
                // A tax amount is sent only when GetVatSumm returned one; otherwise TaxSumm is 0.
                // The tax type comes from GetTaxType in both branches.
                driver.TaxSumm = Convert.ToDouble(vatSumm);
                driver.TaxTypeNumber = GetTaxType(item);
            }
            else
            {
                driver.TaxSumm = 0;
                driver.TaxTypeNumber = GetTaxType(item);
            }

            ARMLogger.Trace(string.Format("Налог товара в чеке: {0}", driver.TaxTypeNumber));

            // установка дополнительных реквизитов позиции чека
            SetAdditionalChequeItemInfo(item);

            // The position is committed here. CheckResult then reads the driver's ResultCode, so
            // an error from EndItem throws before any of the after-item lines are printed.
            driver.EndItem();

            CheckResult(driver.ResultCode);
            // The after-item lines print only when the position has a discount. The undiscounted
            // sum is LOT_PRICE_VAT × QUANTITY of the whole item, e.g. 33.50 × 3 = 100.50. When
            // PrintCheque splits an item, each part with a nonzero discount prints this full
            // amount.
            if (KkmWrapperSettings.PrintSummForItemWithoutDiscount && totalDiscount > 0)
            {
                PrintExtraChequeItemData("СУММА БЕЗ СКИДКИ", (item.LOT_PRICE_VAT * item.QUANTITY).FormatDecimal(2));
            }
            if (KkmWrapperSettings.PrintSummDiscountForItem && totalDiscount > 0)
            {
                PrintExtraChequeItemData("СУММА СКИДКИ", totalDiscount.FormatDecimal(2));
            }

            if (!string.IsNullOrEmpty(item.GTIN) && !string.IsNullOrEmpty(item.SGTIN))
            {
                // если суммарная длина GTIN, разделителя "KTH:" и SGTIN меньше длины строки чека, печатаем в одну строку, иначе - в три строки
                var kthSeparator = " КТН:";
                // Example: with a 5-character separator, a 14-character GTIN and a 13-character
                // serial the threshold is 33. A 32-character ribbon gives three separate lines. A
                // 42-character ribbon gives one line with 42 − 32 = 10 spaces between GTIN and
                // serial.
                if (_ribbonLength <= item.GTIN.Length + item.SGTIN.Length + kthSeparator.Length + 1)
                {
                    DrawString(kthSeparator, 0);
                    DrawString(item.GTIN, 0);
                    DrawString(item.SGTIN, 0);
                }
                else
                    DrawString(String.Format("{0}{1}{3}{2}", 
                        kthSeparator, item.GTIN, item.SGTIN, new string(' ', _ribbonLength - (item.GTIN.Length + item.SGTIN.Length + kthSeparator.Length))), 0);
            }
            // Printed only for items flagged PRINT_GROUP_BARCODE that have a barcode. The
            // separator sits at the left and the padding pushes the barcode to the right edge.
            if (item.PRINT_GROUP_BARCODE && !string.IsNullOrEmpty(item.BARCODE))
            {
                string groupSeparator = " Код СИЗ:";
                // A barcode longer than the ribbon minus the separator gets no padding.
                DrawString(String.Format("{0}{2}{1}", 
                    groupSeparator, item.BARCODE, new string(' ', Math.Max(0, _ribbonLength - (item.BARCODE.Length + groupSeparator.Length)))), 0);
            }

            ARMLogger.Trace("Регистрация позиции чека");
        }

        /// <summary>
        /// Adds the buyer contact, payments and tax-system attribute, then closes the check. It
        /// relies on PrintCheque having opened a sale or return and registered the items first.
        /// </summary>
        private void CloseCheck(KKM_CHEQUE cheque)
        {
            #region Регистрация дополнительных тегов чека
            KKM_ChequeType chequeType = cheque.CHEQUE_TYPE_ENUM;
            //Для внесения и выплаты чек не закрывается
            if (chequeType == KKM_ChequeType.CashIncome ||
                chequeType == KKM_ChequeType.CashOutcome)
                return;

            // For a check opened without printing, the buyer contact in ClientID is written as
            // attribute 1008 with printing turned off.
            if (cheque.NoPrint && !string.IsNullOrWhiteSpace(cheque.ClientID))
            {
                ARMLogger.Trace("Отправка электронного чека на адрес покупателя: {0}", cheque.ClientID);
                driver.AttrNumber = 1008;
                driver.AttrPrint = 0;
                driver.AttrValue = cheque.ClientID;
                driver.WriteAttribute();
            }

            // регистрация дополнительных реквизитов чека + улучшенная процедура

            var chequeCash = cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUM_CASH;
            
            // The cash amount is the received sum when it exceeds the cheque total, otherwise
            // SUM_CASH; e.g. SUMM 950 with 1000 received sends 1000 as cash. Credit is sent as a
            // payment only when RegisterCreditPaymentsInKKM is set, but chequeCreditOut always
            // holds SUM_CREDIT for the printed compensation line.
            var chequeCard = cheque.SUM_CARD;
            var chequeCredit = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0;
            var chequeCreditOut = cheque.SUM_CREDIT;
            var chequePrepayment = cheque.SUM_PREPAYMENT;
            var registerCreditPaymentsInKKM = cheque.RegisterCreditPaymentsInKKM;

            // EndText is printed only on sale checks, and before any payment is sent.
            if (!string.IsNullOrWhiteSpace(EndText) && chequeType == KKM_ChequeType.Standart)
                DrawString(EndText, 0);

            // Информация к возмещению по СК в том случае, если СУММ_КРЕДИТ>0
            if (chequeCreditOut > 0)
            {
                // The label depends on whether credit is registered as a payment or shown as a
                // benefit. The amount is SUM_CREDIT in both cases, formatted to two decimals.
                var creditCompensationFormat = registerCreditPaymentsInKKM ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                DrawString(string.Format(creditCompensationFormat, chequeCreditOut ), 0);
            }

            // Payments are sent in a fixed order: cash, card, credit, prepayment. Each amount is
            // rounded to two decimals and skipped when zero. Every Payment call reads driver.Summ,
            // so each amount is set right before its own call. A failing payment throws and leaves
            // the check open.
            if (chequeCash != 0)
            {
                driver.Summ = Math.Round(Convert.ToDouble(chequeCash), 2);
                driver.TypeClose = Cash;
                CheckResult(driver.Payment());
            }

            if (chequeCard != 0)
            {
                driver.Summ = Math.Round(Convert.ToDouble(chequeCard), 2);
                driver.TypeClose = Card;
                CheckResult(driver.Payment());
            }

            if (chequeCredit != 0)
            {
                driver.Summ = Math.Round(Convert.ToDouble(chequeCredit), 2);
                driver.TypeClose = Credit;
                CheckResult(driver.Payment());
            }
            if (chequePrepayment != 0)
            {
                driver.Summ = Math.Round(Convert.ToDouble(chequePrepayment), 2);
                driver.TypeClose = Prepayment;
                CheckResult(driver.Payment());
            }

            #endregion

            // The tax system attribute is written only when SNO is nonzero.
            if (cheque.SNO != 0)
            {
                driver.AttrNumber = 1055;
                driver.AttrValue = cheque.SNO.ToString();
                driver.WriteAttribute();
            }

            // If the close fails, the exception reaches PrintCheque's caller with the check still
            // open. The next PrintCheque, report or KKMCashSessionSum call cancels it when
            // CheckState is nonzero.
            CheckResult(driver.CloseCheck());
        }
        /// <summary>
        /// Аннулирование открытого документа
        /// </summary>
        public void Annulate()
        {
            // Waits 100 ms before reading CheckState and again after annulling. Only a nonzero
            // CheckState is annulled, so with no open document the call only waits.
            System.Threading.Thread.Sleep(100);

            if (driver.CheckState != 0)
            {
                ARMLogger.Trace("Аннулирование открытого документа");
                CheckResult(driver.Annulate());

                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Внесение денег в кассу
        /// Сумма указывается абсолютной величиной в рублях.
        /// </summary>
        /// <param name="summ">Сумма</param>
        public void CashIncome(decimal summ)
        {
            if (summ == 0)   //если сумма внесения равна нулю, нет смысла производить команду внесения
                return;
            // Enters mode 1 and does not leave it afterwards. The amount is rounded to two
            // decimals, e.g. 250.456 becomes 250.46.
            SetMode(1);
            driver.Summ = Math.Round(Convert.ToDouble(summ), 2);
            CheckResult(driver.CashIncome());
        }

        /// <summary>
        /// Выплата денег из кассы
        /// Сумма указывается абсолютной величиной в рублях.
        /// </summary>
        /// <param name="summ">Сумма</param>
        public void CashOutcome(decimal summ)
        {
            if (summ == 0)   //если сумма выплаты равна нулю, нет смысла производить команду выплаты
                return;
            // Works like CashIncome but sends the outcome command. PrintCheque calls both for
            // cheques of those types, and CloseCheck then returns without closing anything.
            SetMode(1);
            driver.Summ = Math.Round(Convert.ToDouble(summ), 2);
            CheckResult(driver.CashOutcome());
        }

        /// <summary>
        /// Установка тегов чека (1084, 1085, 1086)
        /// </summary>
        private void SetAdditionalChequeInfo(KKM_CHEQUE cheque)
        {
            //необходимо установить только в том случае, когда один из товаров имеет тип КТН
            if (cheque.CHEQUE_ITEMS == null || !cheque.CHEQUE_ITEMS.Any(i => i.IsKiz))
                return;

            // открытие составного реквизита
            driver.AttrNumber = 1084;
            // PrintCheque calls this after the check is opened and before any position is
            // registered. Any failing step throws and leaves the complex attribute open.
            CheckResult(driver.BeginComplexAttribute());
            // запись заголовка реквизита
            driver.AttrNumber = 1085;
            driver.AttrValue = GetAdditionalChequeInfoHeader(cheque);
            CheckResult(driver.WriteAttribute());
            // запись значения реквизита
            driver.AttrNumber = 1086;
            driver.AttrValue = GetAdditionalChequeInfoValue(cheque);
            CheckResult(driver.WriteAttribute());
            // закрытие составного реквизита
            CheckResult(driver.EndComplexAttribute());
        }

        /// <summary>
        /// Установка дополнительных тегов чека для позиции чека
        /// </summary>
        private void SetAdditionalChequeItemInfo(KKM_CHEQUE_ITEM item)
        {
            // сведения о поставщике (теги 1222, 1226, 1224)
            SetSupplierInfo(item);
            // если тип товара КТН, передаётся тег 1191
            if (item.IsKiz)
            {
                // Marked items get attribute 1191 and no barcode attribute. Unmarked items with a
                // barcode get 1162 instead, so at most one of the two is written per position.
                driver.AttrNumber = 1191;
                driver.AttrValue = GetAdditionalChequeItemInfo(item);
                CheckResult(driver.WriteAttribute());
            }

            if (!string.IsNullOrEmpty(item.BARCODE) && item.IsKiz == false)
            {
                // The goods-code bytes are sent as uppercase two-digit hex separated by spaces;
                // e.g. bytes 10 and 255 become "0A FF".
                byte[] goodsCodeBytes = GetGoodsCodeTagValueBytes(item);
                string barCodeTag = String.Join(" ", goodsCodeBytes.Select(v => v.ToString("X2")));

                driver.AttrNumber = 1162;
                driver.AttrValue = barCodeTag;
                CheckResult(driver.WriteAttribute());
            }
        }
        /// <summary>
        /// Writes commission attributes only for items whose supplier is flagged as committent. The
        /// agent type and the supplier INN are always written. The supplier-data group holding
        /// phone and/or name is opened only when at least one of them is present, so no empty group
        /// is written.
        /// </summary>
        private void SetSupplierInfo(KKM_CHEQUE_ITEM item)
        {
            if (item.SupplierInfo == null || !item.SupplierInfo.IsComittent)
                return;

            driver.AttrNumber = 1222;
            driver.AttrValue = ((int)KKM_CommitentTypes.Commissioner).ToString();
            CheckResult(driver.WriteAttribute());

            driver.AttrNumber = 1226;
            driver.AttrValue = item.SupplierInfo.INN;
            CheckResult(driver.WriteAttribute());

            if (!string.IsNullOrEmpty(item.SupplierInfo.Phone) || !string.IsNullOrEmpty(item.SupplierInfo.Name))
            {
                driver.AttrNumber = 1224;
                CheckResult(driver.BeginComplexAttribute());
                if (!string.IsNullOrEmpty(item.SupplierInfo.Phone))
                {
                    driver.AttrNumber = 1171;
                    driver.AttrValue = item.SupplierInfo.Phone;
                    CheckResult(driver.WriteAttribute());
                }
                if (!string.IsNullOrEmpty(item.SupplierInfo.Name))
                {
                    driver.AttrNumber = 1225;
                    driver.AttrValue = item.SupplierInfo.Name;
                    CheckResult(driver.WriteAttribute());
                }
                CheckResult(driver.EndComplexAttribute());
            }
        }

        /// <summary>
        /// Печать чека. Сформированного из KKM_CHEQUE(может быть дробно количество товара)
        /// </summary>
        /// <param name="cheque">Чек</param>
        /// <param name="kkmName">Имя драйвера ККМ</param>
        /// <param name="parameters">Дополнительные параметры и секции</param>
        /// <returns>Номер чека ККМ</returns>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // Resets the per-cheque flag and cancels any check left open by an earlier failure, so
            // printing starts with no open document. GetStatus refreshes CheckState before it is
            // tested.
            _firstItem = true;
            driver.GetStatus();
            if (driver.CheckState != 0)
            {
                CheckResult(driver.CancelCheck());
            }

            // The number is read before this cheque is registered, so the returned value is the
            // device's last document number as it stood before printing. A failed or out-of-range
            // read gives 0, as KKMChequeNumber does.
            long result = KKMChequeNumber;

            //Печать шапки документа
            if (!string.IsNullOrWhiteSpace(HeaderText))
                DrawString(HeaderText, 0);

            // The header text and the operator INN attribute are both sent before the check is
            // opened, for every cheque type.
            SetOperatorINN();

            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                
                case KKM_ChequeType.Standart:
                    // Only sales first store the cashier name in the device settings. Returns open
                    // with whatever name was stored last.
                    SetKKMOperatorName();
                    OpenSale(cheque.NoPrint);
                    break;

                case KKM_ChequeType.Return:
                    OpenReturn(cheque.NoPrint);
                    break;

                // Cash movements run their own command here and open no check. The rest of the
                // method still runs, and CloseCheck returns early for these types.
                case KKM_ChequeType.CashIncome: // Внесение
                    CashIncome(cheque.SUMM);
                    break;

                case KKM_ChequeType.CashOutcome: // Выплата
                    CashOutcome(cheque.SUMM);
                    break;
            }

            // Set when any item has an 18% rate. After the check is closed it selects the extra
            // step for returns of sales made before the regulation date.
            bool taxesWithCalculation = false;

            SetAdditionalChequeInfo(cheque);
            // Under this licence, a fixed notice line is printed once when any item is ordinary or
            // excise goods.
            if (AppConfigurator.IsGardeliaLic)
            {
                if (cheque.CHEQUE_ITEMS != null && cheque.CHEQUE_ITEMS.Any(x => x.ItemType == (int)KKM_ChequeItemType.ChequeItemExciseGoods || x.ItemType == (int)KKM_ChequeItemType.ChequeItemGoods))
                    DrawString("Обеспечительный платеж, невозврат при невыкупе товара", 0);
            }
            if (cheque.CHEQUE_ITEMS != null)
            {
                foreach (KKM_CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                {
                    if (item.VAT_SAL == 18)
                        taxesWithCalculation = true;
                    //Регистрация товара/цены по-отдельности округленные как в юпосе во избежание расхождения сумм
                    decimal qty = item.QUANTITY;
                    // Positions with zero quantity are skipped entirely and never reach
                    // RegisterItem.
                    if (qty == 0)
                        continue;

                    // The credit discount, rounded to two decimals, is taken off the line sum
                    // before the unit price is derived from it.
                    var itemSum = item.SUMM;
                    if (item.CREDIT_DISCOUNT > 0)
                        itemSum -= Math.Round(item.CREDIT_DISCOUNT, 2);

                    // Price and sum are floored to two decimals, so price × quantity never exceeds
                    // the line sum. Example: SUMM 100.00, quantity 3 gives itemPrice 33.33, sum
                    // 99.99 and remainderSum 0.01.
                    var itemPrice = Math.Floor((itemSum / qty) * 100) / 100;
                    var sum = Math.Floor((itemPrice * qty) * 100) / 100;
                    var discSum = Math.Round(item.SUMM_DISCOUNT + item.CREDIT_DISCOUNT, 2);
                    var remainderSum = Math.Round(itemSum - sum, 2);

                    // A whole quantity with a remainder is split into quantity − 1 units at the
                    // floored price plus one unit priced at what is left. Continuing the example:
                    // 2 × 33.33 = 66.66, then one unit at 100.00 − 66.66 = 33.34, so the two
                    // positions add up to exactly 100.00. The discount is split the same way: the
                    // floored per-unit discount times the reduced quantity, with the rest on the
                    // single unit.
                    if (Math.Abs(remainderSum) > 0.00m && Math.Truncate(qty) == qty)
                    {
                        var itemDisk = Math.Floor((discSum / qty) * 100) / 100;
                        qty--;
                        var discSumAbove = itemDisk * qty;
                        var sumAbove = Math.Round(itemPrice * qty, 2);
                        // Tax is taken out of the gross amount as VAT/(100 + VAT) of it; e.g.
                        // 66.66 × 18 / 118 ≈ 10.17. It is sent only if GetVatSumm returns it.
                        var tax = sumAbove * item.VAT_SAL / (100 + item.VAT_SAL);
                        RegisterItem(itemPrice, qty, sumAbove, discSumAbove, item, GetVatSumm(cheque, tax, item.VAT_SAL));

                        var sumRemeainder = itemSum - sumAbove;
                        var remainderDiscSum = discSum - discSumAbove;
                        var remainderTax = sumRemeainder * item.VAT_SAL / (100 + item.VAT_SAL);
                        RegisterItem(sumRemeainder, 1, sumRemeainder, remainderDiscSum, item, GetVatSumm(cheque, remainderTax, item.VAT_SAL));
                    }
                    else if (Math.Truncate(qty) != qty)
                    {
                        // A fractional quantity is registered once, at the list price
                        // LOT_PRICE_VAT with the whole line sum and a zero discount argument.
                        RegisterItem(item.LOT_PRICE_VAT, qty, itemSum, 0, item, GetVatSumm(cheque, item.VAT_SUM, item.VAT_SAL));
                    }
                    else
                    {
                        // An exact split goes as a single position using the floored price and sum
                        // with the rounded total discount.
                        RegisterItem(itemPrice, qty, sum, discSum, item, GetVatSumm(cheque, item.VAT_SUM, item.VAT_SAL));
                    }
                }
            }

            // These summary lines print only when the cheque has an overall discount. The
            // percentage is taken against the undiscounted total: SUMM 900 with SUM_DISCOUNT 100
            // gives 100 × 100 / 1000 = 10.00%.
            if (cheque.SUM_DISCOUNT > 0)
            {
                if (KkmWrapperSettings.PrintDiscountPercent)
                {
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

            // Скидка/надбавка на весь чек
            if (KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_CREDIT > 0)
            {
                // The credit share is SUM_CREDIT as a percentage of SUMM in "#.##" format, so 125
                // out of 1000 prints as 12.5 with the trailing zero dropped.
                var creditAmountLabelFormat = cheque.RegisterCreditPaymentsInKKM ? "Скидка на сумму чека по СК:{0:#.##}%" : "Скидка на сумму чека по льготе:{0:#.##}%";
                DrawString(string.Format(creditAmountLabelFormat , 100 * cheque.SUM_CREDIT / cheque.SUMM), 0);
            }

            if (parameters != null)
            {
                // Extra discount lines come only from the optional parameters document.
                PrintDiscountInfo(parameters);
            }

            CloseCheck(cheque);

            var dateOfRegulation = new DateTime(2019, 1, 1);
            // After closing, this branch covers a return of a sale made before the regulation date
            // that contains an 18% item. It calls Registration and then CancelCheck, with
            // one-second pauses between them. Neither result is passed to CheckResult, so they
            // cannot change the returned number.
            if (DateTime.Now > dateOfRegulation && cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return && cheque.ChequeDateOfSale < dateOfRegulation)
            {
                if (taxesWithCalculation)
                {
                    System.Threading.Thread.Sleep(1000);
                    driver.Registration();
                    System.Threading.Thread.Sleep(1000);
                    driver.CancelCheck();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a tax amount rounded to two decimals, e.g. 10.1685 becomes 10.17, only for an
        /// 18% item on a return made after the regulation date of a sale made before it. In every
        /// other case it returns null, and RegisterItem then sends a zero tax sum.
        /// </summary>
        private decimal? GetVatSumm(KKM_CHEQUE cheque, decimal vatSumm, int vat)
        {
            // ФЗ от 03.07.2016 № 290-ФЗ Часть 3 Статья 9 Пункт 4
            // 4) при применении ставки налога на добавленную стоимость в размере 18/118 процентов применяется налоговая ставка в размере 20/120 процентов
            var dateOfRegulation = new DateTime(2019, 1, 1);
            if (DateTime.Now > dateOfRegulation && cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return && cheque.ChequeDateOfSale < dateOfRegulation && vat == 18)
            {
                return Math.Round(vatSumm, 2);
            }
            return null;
        }

        /// <summary>
        /// Floors a unit price to two decimals, as PrintCheque does with decimals: 10 / 3 gives
        /// floor(333.33) / 100 = 3.33. With qty 0, double division gives infinity or NaN instead of
        /// throwing.
        /// </summary>
        private double RoundItem(double sum, double qty)
        {
            return Math.Floor((sum / qty) * 100) / 100;
        }

        /// <summary>
        /// Floors a line sum to two decimals: 3.33 × 3 gives floor(999.0) / 100 = 9.99.
        /// </summary>
        private double RoundSum(double item, double qty)
        {
            return Math.Floor((item * qty) * 100) / 100;
        }

        private int GetTaxType(KKM_CHEQUE_ITEM item)
        {
            // Rate 0 maps to the no-VAT code and rate 10 to the 10% code. Any other rate,
            // including 18 and 20, falls to the default and gets the NDS_18 code. The position of
            // the default in the switch does not affect matching.
            switch (item.VAT_SAL)
            {
                case 0:
                    return NDS_NoNDS;
                default:
                    return NDS_18; // 20% Ставка
                case 10:
                    return NDS_10;
            }
        }

        /// <summary>
        /// Печать строки
        /// </summary>
        /// <param name="str"></param>
        protected override void DrawString(string str)
        {
            // Base-class printing goes through the private overload with alignment 0.
            DrawString(str, 0);
        }

        /// <summary>
        /// One-argument calls inside the class bind to the override above, which forwards here.
        /// Plain text uses wrap mode 1, and a failed PrintString throws through CheckResult.
        /// </summary>
        private void DrawString(string str, int alignment = 0)
        {
            driver.TextWrap = 1;
            driver.Alignment = alignment;
            driver.Caption = str;
            
            CheckResult(driver.PrintString());
        }

        /// <summary>
        /// Splits only on '\n', so text with "\r\n" keeps a trailing '\r' on each line. Null or
        /// blank text prints nothing.
        /// </summary>
        private void PrintMultilineText(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;

            foreach (string str in text.Split('\n'))
                DrawString(str);
        }

        /// <summary>
        /// Cancels any open check, prints the cashier line framed by blank lines, then runs report
        /// type 2 in mode 2 and leaves the mode.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            driver.GetStatus();
            if (driver.CheckState != 0)
            {
                CheckResult(driver.CancelCheck());
            }
            DrawString(" ");
            DrawString(string.Format("Кассир:{0}", OperatorName));
            DrawString(" ");

            SetMode(2);
            driver.ReportType = 2;
            CheckResult(driver.Report());

            ResetMode();
        }

        public void PrintCurrentCalcStateReport()
        {
            // This report is refused while a shift is open. Any open check is cancelled first, and
            // the exception is thrown before any mode change.
            driver.GetStatus();

            if (driver.CheckState != 0)
            {
                CheckResult(driver.CancelCheck());
            }

            if (driver.SessionOpened)
            {
                throw new Exception(KKMSysMessageUtils.GetMessageShiftOpenedForCalcStateReport());
            }

            SetMode(2);
            driver.ReportType = 42;
            CheckResult(driver.Report());

            ResetMode();
        }

        /// <summary>
        /// Order matters here. The cashier name and INN attributes are written and the header is
        /// printed. Then mode 3 is entered and ZReport is read into preZReport before the report
        /// command runs. After the mode is left, NotResetSum is read and cached, so the next
        /// ZReport read combines the snapshot with that value.
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            driver.GetStatus();

            if (driver.CheckState != 0)
            {
                CheckResult(driver.CancelCheck());
            }
            driver.AttrNumber = 1021;
            driver.AttrValue = OperatorName;
            CheckResult(driver.WriteAttribute());

            SetOperatorINN();

            if (!string.IsNullOrWhiteSpace(HeaderText))
                DrawString(HeaderText, 0);
            DrawString(" ");
           

            SetMode(3);

            preZReport = ZReport;
            driver.ReportType = 1;
            CheckResult(driver.Report());

            ResetMode();

            // The next NotResetSum call consumes this value; that call happens when ZReport builds
            // its result from preZReport.
            notResetSumAfterZReport = NotResetSum;
        }

        /// <summary>
        /// Writes the operator INN attribute only when one is set. It is called before checks and
        /// before the Z report.
        /// </summary>
        private void SetOperatorINN()
        {
            if (!string.IsNullOrEmpty(OperatorInn))
            {
                driver.AttrNumber = 1203;
                driver.AttrValue = OperatorInn;
                CheckResult(driver.WriteAttribute());
            }
        }

        /// <summary>
        /// Sends nothing to the device.
        /// </summary>
        public void PrintTaxReport()
        {
        }

        /// <summary>
        /// Печать X-отчета без выбора кассы и кассира
        /// </summary>
        /// <param name="yReportData"></param>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            // The Y report is printed as a non-fiscal document without the header text.
            PrintNonFiscalDoc(GetYReportData(yReportData), false);
        }


        public DateTime KkmDate
        {
            get
            {
                driver.GetStatus(); // фоллбэк для старых драйверов, чтобы можно было установить дату и время
                // The DateTime constructor throws if the status fields do not form a valid date.
                return new DateTime(driver.Year, driver.Month, driver.Day,
                                    driver.Hour, driver.Minute, driver.Second);
            }
            set
            {
                // The date is set before the time. Only the one listed result code is retried, and
                // only once; the retry's failure throws through CheckResult. Any other nonzero
                // code throws with the driver's description, and then the time is never set.
                driver.Year = value.Year;
                driver.Month = value.Month;
                driver.Day = value.Day;
                var resultCode = driver.SetDate();

                // Повтор команды, если не тот режим
                if (resultCode == -3893)
                    CheckResult(driver.SetDate());
                else if (resultCode != 0)
                    throw new Exception(driver.ResultDescription);
                driver.Hour = value.Hour;
                driver.Minute = value.Minute;
                driver.Second = value.Second;
                CheckResult(driver.SetTime());            
            }
        }

        public override DateTime LastChequeDate
        {
            get
            {
                driver.RegisterNumber = 51; //Регистр 51 содержит дату и номер последнего документа.
                CheckResult(driver.GetRegister());
                // The date and time come back in the same fields the status query fills. An
                // invalid combination makes the DateTime constructor throw.
                return new DateTime(driver.Year, driver.Month, driver.Day, driver.Hour, driver.Minute, driver.Second);
            }
        }

        /// <summary>
        /// Печатает копию чека нефискальным документом
        /// </summary>
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            // The copy is printed as a non-fiscal document with the header text first.
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        /// <summary>
        /// Prints the footer. When forced cutting is configured, it tries a partial cut and falls
        /// back to a full cut if that returns nonzero, then leaves the current mode.
        /// </summary>
        private void CloseNonFiscalDoc()
        {
            driver.PrintFooter();
            if (AppConfigManager.ForceCut)
            {
                if (driver.PartialCut() != 0)
                {
                    driver.FullCut();
                }
            }
            ResetMode();
        }

        public void OpenDrawer()
        {
            driver.OpenDrawer();
        }

        public string HeaderText
        {
            get;
            set;
        }

        /// <summary>
        /// Always returns an empty string; nothing is read from the device.
        /// </summary>
        public string GetKKMState()
        {
            string state = String.Empty;
            return state;
        }

        public string EndText
        {
            get;
            set;
        }

        /// <summary>
        /// Reads register 19. Any failure, including a number outside 0–9999, is logged and turned
        /// into 0 instead of an exception; e.g. a device value of 12345 returns 0.
        /// </summary>
        public long KKMChequeNumber
        {
            get
            {
                long chequeNumber = 0;

                try
                {
                    driver.RegisterNumber = 19; //19 - Номер последнего документа/Сквозной номер документа
                    CheckResult(driver.GetRegister());
                    chequeNumber = driver.CheckNumber;
                    ARMLogger.Trace(string.Format("Номер чека от ККМ: {0}", chequeNumber));
                    if (chequeNumber < 0 || chequeNumber > 9999)
                        throw new Exception();
                }
                catch (Exception e)
                {
                    ARMLogger.Trace(string.Format("Номер чека от ККМ при исключении: {0}", chequeNumber));
                    chequeNumber = 0;
                }
                return chequeNumber;
            }
        }

        /// <summary>
        /// Вычисляет сумму наличных денег в кассе из регистров продаж, возвратов, внесений и выплат
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                // Reading this property changes device state: it cancels an open check and opens a
                // shift if none is open. Only then does it read the sale, return and payment-type
                // registers.
                driver.GetStatus();

                if (driver.CheckState != 0)
                {
                    CheckResult(driver.CancelCheck());
                }

                OpenSession();

                //продажи
                driver.RegisterNumber = 1;
                driver.CheckType = CheckTypeSale;
                CheckResult(driver.GetRegister());
                decimal salesSum = Convert.ToDecimal(driver.Summ);

                //возвраты
                driver.RegisterNumber = 1;
                driver.CheckType = CheckTypeReturn;
                CheckResult(driver.GetRegister());
                decimal returnSum = Convert.ToDecimal(driver.Summ);

                //внесения
                driver.RegisterNumber = 3;
                driver.CheckType = CheckTypeSale;
                // Cash income and outcome are both read from register 3 using the Credit payment
                // code, with the sale check type for income and the return check type for outcome.
                driver.TypeClose = Credit;
                CheckResult(driver.GetRegister());
                decimal creditInSum = Convert.ToDecimal(driver.Summ);

                //выплаты
                driver.RegisterNumber = 3;
                driver.CheckType = CheckTypeReturn;
                driver.TypeClose = Credit;
                CheckResult(driver.GetRegister());
                decimal creditOutSum = Convert.ToDecimal(driver.Summ);

                // Example: sales 5000, income 1000, returns 300 and outcome 200 give 5000 + 1000 −
                // (300 + 200) = 5500.
                return salesSum + creditInSum - (returnSum + creditOutSum);
            }
        }

        /// <summary>
        /// Opens a shift only when none is open. It leaves the current mode first, then enters mode
        /// 1 before the open command.
        /// </summary>
        private static void OpenSession()
        {
            if (driver.SessionOpened == false)
            {
                ResetMode();
                SetMode(1);
                driver.OpenSession();
            }
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            // The section report is printed as a non-fiscal document without the header text.
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), false);
        }

        /// <summary>
        /// Returns 0 when GetSumm reports an error, otherwise the driver's Summ after the call.
        /// </summary>
        public decimal GetCashSumm()
        {
            if (driver.GetSumm() != 0)
            {
                return 0;
            }
            return Convert.ToDecimal(driver.Summ);
        }

        public string GetKKMNumber()
        {
            driver.RegisterNumber = 22; //22 Номер машины
            // Unlike most register reads in this class, a failure here calls ThrowKKMOffException
            // instead of logging and returning a default.
            if (driver.GetRegister() != ResultCode.Success) ThrowKKMOffException();
            string kkmNumber = driver.SerialNumber;
            ARMLogger.Trace("Заводской номер ККМ: {0}", kkmNumber);
            return kkmNumber;
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get
            {
                // Always false for this device.
                return false;
            }
        }

        /// <summary>
        /// Prints the text, then the device header, a blank line and a cut, falling back to a full
        /// cut when the partial cut returns nonzero. This path ignores the KKMSuppressCut setting
        /// that PrintNonFiscalDoc checks.
        /// </summary>
        public void PrintText(string source)
        {
            DrawString(source);
            driver.PrintHeader();
            DrawString(" ");
            if (driver.PartialCut() != 0)
            {
                driver.FullCut();
            }
        }

        /// <summary>
        /// Prints the optional header text, then the lines one by one, followed by the device
        /// header and a blank line. Cutting is skipped only when KKMSuppressCut is set.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            if (printHeader)
                PrintIfNotEmpty(HeaderText);

            foreach (var line in lines)
            {
                DrawString(line);
            }

            driver.PrintHeader();
            DrawString(" ");

            if (AppConfigManager.KKMSuppressCut == false)
            {
                if (driver.PartialCut() != 0)
                {
                    driver.FullCut();
                }
            }
        }

        /// <summary>
        /// Always false for this device.
        /// </summary>
        public bool OpenCashSessionIncrementDocNimber { get { return false; } }

        /// <summary>
        /// Получает количество накопленной суммы по необнуляемому регистру 14 (Вид счетчика: денежная сумма, тип операции: Увеличение)
        /// </summary>
        private decimal NotResetSum
        {
            // Returns the value PrintZReport cached, once, and clears it; later calls read
            // register 14 again. A failed read is logged and gives 0.
            get
            {
                decimal notResetSum = 0;
                if(notResetSumAfterZReport != null)
                {
                    notResetSum = notResetSumAfterZReport.Value;
                    notResetSumAfterZReport = null;
                }
                else
                {
                    driver.RegisterNumber = 14; //14 - Необнуляемая денежная сумма
                    driver.CounterType = 1; //1 - Денежная сумма
                    driver.OperationType = 0; //0 - Увеличение
                    if (driver.GetRegister() == ResultCode.Success)
                    {
                        notResetSum = Convert.ToDecimal(driver.Summ);
                    }
                    else
                    {
                        ARMLogger.Error(string.Format("Ошибка при получении необнуляемой суммы (регистр 14): {0}", driver.ResultDescription));
                    }
                }
                return notResetSum;
            }
        }

        /// <summary>
        /// Получает номер смены на ККМ
        /// </summary>
        private int ZReportNumber
        {
            // A failed read is logged and gives 0 instead of an exception.
            get
            {
                driver.RegisterNumber = 21; //21 – Номер смены
                if(driver.GetRegister() == ResultCode.Success)
                {
                    return driver.Session;
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении номера смены (регистр 21): {0}", driver.ResultDescription));
                    return 0;
                }
            }
        }

        /// <summary>
        /// Получает номер X-Отчета, сформированного на устройстве при выводе отчета с гашением
        /// </summary>
        private int ZReportNumberDevice
        {
            // Uses the same read pattern as ZReportNumber with register 53. The number comes from
            // driver.Session.
            get
            {
                driver.RegisterNumber = 53; //53 – Номер записи
                
                if(driver.GetRegister()== ResultCode.Success)
                {
                    return driver.Session;//Возвращает номер записи в ЭКЛЗ. Это же номер X-отчета.
                }
                else
                {
                    ARMLogger.Error(String.Format("Ошибка при получении номера отчета с гашением (регистр 53): {0}", driver.ResultDescription));
                    return 0;
                }
            }
        }

        /// <summary>
        /// There are two paths. Right after PrintZReport, the stored snapshot is combined with
        /// fresh report numbers and the cached non-resettable sum, then cleared. Otherwise every
        /// value is read from the device registers now.
        /// </summary>
        public KKMZReport ZReport
        {
            get
            {
                if (preZReport != null)
                {
                    var data = new KKMZReport(ZReportNumberDevice,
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
                    // Clearing the field makes the snapshot single-use, so the next read goes to
                    // the device.
                    preZReport = null;

                    return data;
                }
                int zReportNumberDevice = 0; //Номер X - отчета с гашением, сформированного на устройстве при выводе отчета с гашением
                int zReportNumber = 0;   //Порядковый номер смены ККМ
                decimal notResetSum = 0;    //Накопленная не обнуляемая касса. Необнуляемая денежная сумма.
                int salesCount = 0;         //Количество операций продажи в текущую смену ККМ
                int returnsCount = 0;       //Количество операций возврата в текущую смену ККМ
                decimal cashIn = 0;         //Внесения
                decimal cashOut = 0;        //Выплаты
                decimal salesSumCash = 0;   //Сумма продаж оплаченных наличными
                decimal salesSumCard = 0;   //Суммы продаж оплаченных электронными
                decimal returnsSumCash = 0; //Суммы возвратов оплаченых наличными
                decimal returnsSumCard = 0; //Суммы возвратов оплаченых электронными
                decimal salesSumVAT10 = 0;   //Сумма продаж с НДС 10%
                decimal salesSumVAT18 = 0;  //Сумма продаж с НДС 18%
                decimal returnsSumVAT10 = 0; //Суммы возвратов с НДС 10%
                decimal returnsSumVAT18 = 0;//Суммы возвратов с НДС 18%
                string eklzNum = null;

                // A failed register read is logged and leaves its value at 0 or null. An exception
                // anywhere in this block skips the remaining reads in it, which then keep their
                // defaults.
                try
                {
                    zReportNumberDevice = ZReportNumberDevice;

                    zReportNumber = ZReportNumber;

                    notResetSum = NotResetSum;

                    driver.RegisterNumber = 6;
                    driver.CheckType = CheckTypeSale;
                    if (driver.GetRegister() == ResultCode.Success)
                    {
                        salesCount = driver.Count;
                    }
                    else
                    {
                        ARMLogger.Error(string.Format("Ошибка при получении количества продаж за смену (регистр 6): {0}", driver.ResultDescription));
                    }

                    driver.RegisterNumber = 6;
                    driver.CheckType = CheckTypeReturn;
                    if (driver.GetRegister() == ResultCode.Success)
                    {
                        returnsCount = driver.Count;
                    }
                    else
                    {
                        ARMLogger.Error(string.Format("Ошибка при получении количества возвратов за смену (регистр 6): {0}", driver.ResultDescription));
                    }

                    driver.RegisterNumber = 4;
                    if(driver.GetRegister() == ResultCode.Success)
                    {
                        cashIn = Convert.ToDecimal(driver.Summ);
                    }
                    else
                    {
                        ARMLogger.Error(string.Format("Ошибка при получении суммы внесений (регистр 4): {0}", driver.ResultDescription));
                    }

                    driver.RegisterNumber = 5;
                    if(driver.GetRegister() == ResultCode.Success)
                    {
                        cashOut = Convert.ToDecimal(driver.Summ);
                    }
                    else
                    {
                        ARMLogger.Error(string.Format("Ошибка при получении суммы выплат (регистр 5): {0}", driver.ResultDescription));
                    }

                    //регистр 3
                    salesSumCash = this.SalesSumCash;

                    //регистр 3
                    salesSumCard = this.SalesSumCard;

                    //регистр 3
                    returnsSumCash = this.ReturnsSumCash;

                    //регистр 3
                    returnsSumCard = this.ReturnsSumCard;

                    driver.RegisterNumber = 47; //47 Заводской номер ФН
                    if(driver.GetRegister() == ResultCode.Success)
                    {
                        eklzNum = driver.SerialNumber; //Заводской номер ФН
                    }
                    else
                    {
                        ARMLogger.Error(string.Format("Ошибка при получении номера фискального накопителя (регистр 47): {0}", driver.ResultDescription));
                    }
                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException("Ошибка получения значений регистров ККМ", ex);
                }

                // Register 60 is read four times with different tax-type and check-type pairs. A
                // failed read keeps 0 without logging.
                driver.RegisterNumber = 60;
                driver.TaxTypeNumber = 2;
                driver.CheckType = CheckTypeSale;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    salesSumVAT10 = Convert.ToDecimal(driver.Summ);
                }
                driver.RegisterNumber = 60;
                driver.TaxTypeNumber = 1;
                driver.CheckType = CheckTypeSale;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    salesSumVAT18 = Convert.ToDecimal(driver.Summ);
                }
                driver.RegisterNumber = 60;
                driver.TaxTypeNumber = 2;
                driver.CheckType = CheckTypeReturn;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    returnsSumVAT10 = Convert.ToDecimal(driver.Summ);
                }
                driver.RegisterNumber = 60;
                driver.TaxTypeNumber = 1;
                driver.CheckType = CheckTypeReturn;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    returnsSumVAT18 = Convert.ToDecimal(driver.Summ);
                }
                // The cash sum is read now through GetCashSumm and the OFD status through
                // OFDStatus, after the VAT reads.
                return new KKMZReport(zReportNumberDevice,
                                      zReportNumber,
                                      notResetSum,
                                      salesCount,
                                      returnsCount,
                                      cashIn,
                                      cashOut,
                                      salesSumCash,
                                      salesSumCard,
                                      returnsSumCash,
                                      returnsSumCard,
                                      GetCashSumm(),
                                      salesSumVAT10,
                                      salesSumVAT18,
                                      returnsSumVAT10,
                                      returnsSumVAT18,
                                      eklzNum,
                                      OFDStatus);
            }
        }

        public Func<long> GetKKMChequeNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Получение статуса ОФД
        /// </summary>
        public KKMOFDStatus OFDStatus
        {
            get
            {
                // -1 marks a pending count that could not be read. The first pending document's
                // date stays null when its register read fails, or when the fields do not form a
                // valid date, which the inner catch absorbs. Seconds are always set to 0.
                int numberOfPendingDocuments = -1;
                driver.RegisterNumber = 44; //44 - Количество неоправленных в ОФД документов
                if (driver.GetRegister() == ResultCode.Success)
                {
                    numberOfPendingDocuments = driver.Count;
                    ARMLogger.Trace("Количество неотправленных ОФД документов: {0}", numberOfPendingDocuments);
                } 
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении количества неоптравленных в ОФД документов (регистр 44): {0}", driver.ResultDescription));
                }

                DateTime? dateOfFirstDocument = null;
                driver.RegisterNumber = 45; //45 - Дата и время первого неотправленного документа
                if (driver.GetRegister() == ResultCode.Success)
                {
                    try
                    {
                        dateOfFirstDocument = new DateTime(driver.Year, driver.Month, driver.Day, driver.Hour, driver.Minute, 0);
                        ARMLogger.Trace("Дата первого неотправленного документа: {0}", dateOfFirstDocument);
                    }
                    catch (Exception ex)
                    {
                        ARMLogger.Error(ex.ToString());
                    }
                }
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении даты самого раннего неотправленного ОФД документа (регистр 45): {0}", driver.ResultDescription));
                }

                return new KKMOFDStatus(numberOfPendingDocuments, dateOfFirstDocument);
            }
        }

        /// <summary>
        /// Получение суммы продаж за смену наличными
        /// </summary>
        private decimal SalesSumCash
        {
            get
            {
                // Register 3 is read for one check-type and payment-code pair; the other three sum
                // properties below choose the other pairs. A failed read is logged and gives 0.
                decimal salesSumCash = 0.00M;
                driver.RegisterNumber = 3; //Денежные суммы по типам платежей за задание или смену
                driver.CheckType = CheckTypeSale;
                driver.TypeClose = Cash;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    salesSumCash = Convert.ToDecimal(driver.Summ);
                }
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении суммы наличных платежей (регистр 3): {0}", driver.ResultDescription));
                }
                return salesSumCash;
            }
        }

        /// <summary>
        /// Получение суммы продаж за смену безналичными
        /// </summary>
        private decimal SalesSumCard
        {
            get
            {
                decimal salesSumCard = 0.00M;
                driver.RegisterNumber = 3; //Денежные суммы по типам платежей за задание или смену
                driver.CheckType = CheckTypeSale;
                driver.TypeClose = Card;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    salesSumCard = Convert.ToDecimal(driver.Summ);
                }
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении суммы безналичных платежей (регистр 3): {0}", driver.ResultDescription));
                }
                return salesSumCard;
            }
        }

        /// <summary>
        /// Суммы возвратов оплаченых наличными
        /// </summary>
        private decimal ReturnsSumCash
        {
            get
            {
                decimal returnsSumCash = 0.00M;
                driver.RegisterNumber = 3; //Денежные суммы по типам платежей за задание или смену
                driver.CheckType = CheckTypeReturn;
                driver.TypeClose = Cash;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    returnsSumCash = Convert.ToDecimal(driver.Summ);
                }
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении суммы возвратов (наличные, регистр 3): {0}", driver.ResultDescription));
                }
                return returnsSumCash;
            }
        }

        /// <summary>
        /// Суммы возвратов оплаченных электронными
        /// </summary>
        private decimal ReturnsSumCard
        {
            get
            {
                decimal returnsSumCard = 0.00M;
                driver.RegisterNumber = 3; //Денежные суммы по типам платежей за задание или смену
                driver.CheckType = CheckTypeReturn;
                driver.TypeClose = Card;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    returnsSumCard = Convert.ToDecimal(driver.Summ);
                }
                else
                {
                    ARMLogger.Error(string.Format("Ошибка при получении суммы возвратов (безналичные, регистр 3): {0}", driver.ResultDescription));
                }
                return returnsSumCard;
            }
        }

        /// <summary>
        /// Установка имени кассира в драйвере ФР
        /// </summary>
        public void SetKKMOperatorName()
        {
            // Stores OperatorName in the device settings at the given table, row and field, inside
            // mode 4, and leaves the mode afterwards.
            SetMode(4);
            driver.Table = 3;
            driver.Row = 30;
            driver.Field = 2;
            driver.FieldType = 1;
            driver.Caption = OperatorName;
            driver.SetSettings();
            ResetMode();
        }

        public FiscalDocumentData FiscalDocumentData
        {
            get
            {
                // Each field keeps its default when its register read fails. The fiscal sign comes
                // from register 52 and the document number from register 51.
                FiscalDocumentData data = new FiscalDocumentData();
                driver.RegisterNumber = 52;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    data.FN = driver.FiscalSign;
                }
                driver.RegisterNumber = 51;
                if (driver.GetRegister() == ResultCode.Success)
                {
                    data.FD = Convert.ToInt32(driver.DocNumber);
                }
                return data;
            }
        }

        public bool SessionOpened
        {
            get
            {
                // A successful read also stores the state in _sessionIsOpened. A failed read
                // returns false, which callers cannot tell apart from a closed shift.
                driver.RegisterNumber = 18; //18 - Состояние смены (открыта/закрыта)
                if (driver.GetRegister() == ResultCode.Success)
                {
                    return _sessionIsOpened = driver.SessionOpened;
                }
                return false;
            }
        }

        public decimal SalesSum
        {
            get
            {
                // Each call reads both registers again from the device.
                return SalesSumCash + SalesSumCard;
            }
        }

        public decimal ReturnsSum
        {
            get
            {
                return ReturnsSumCash + ReturnsSumCard;
            }
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Explicit interface implementation that forwards to the base class.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK g)
        {
            return base.GetKizMarkProcessStatus(g);
        }
    }
}
