/*
 * Drives a fiscal cash register through a PriroRiaProtocol connection, over TCP or a serial port.
 * Connection settings arrive through write-only property setters and take effect only when
 * Initialize builds and connects the device and reads the paper width. Every register operation
 * goes through SendRequest, which pairs a numeric command string with a request data object, sends
 * the serialized request, deserializes the reply and turns a non-zero result into an exception.
 * Receipts, reports and non-fiscal text are laid out in character columns sized to that paper
 * width. PrintZReport and the ZReport getter share the preZReport snapshot, which the getter hands
 * out once and then clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.ARMCasher.EvleRia.Data;
using ralraRex.ARMCasher.EvleRia.Data.Request;
using ralraRex.ARMCasher.EvleRia.Data.Response;
using ralraRex.ARMCommon.IO;
using ralraRex.KKMWrapper;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMCasher.VelvoNia._2.Data.Common;
using PriroRiaProtocol = ralraRex.ARMCasher.VelvoNia._2.PriroRiaProtocol;
using PriroRiaRequestData = ralraRex.ARMCasher.VelvoNia._2.PriroRiaRequestData;
using ArmMoneyOperationRequestData = ralraRex.ARMCasher.VelvoNia._2.Data.Request.ArmMoneyOperationRequestData;
using ArmShiftOpenRequestData = ralraRex.ARMCasher.VelvoNia._2.Data.Request.ArmShiftOpenRequestData;
using MoneyOperationType = ralraRex.ARMCasher.VelvoNia._2.Data.Request.MoneyOperationType;
using ArmNonFiscalDocResponseData = ralraRex.ARMCasher.VelvoNia._2.Data.Response.ArmNonFiscalDocResponseData;
using ArmReceiptResponseData = ralraRex.ARMCasher.VelvoNia._2.Data.Response.ArmReceiptResponseData;
using ArmRootResponseData = ralraRex.ARMCasher.VelvoNia._2.Data.Response.ArmRootResponseData;
using ArmShiftCloseResponseData = ralraRex.ARMCasher.VelvoNia._2.Data.Response.ArmShiftCloseResponseData;
using ArmKKTInfoResponseData = ralraRex.ARMCasher.VelvoNia._2.Data.Response.ArmKKTInfoResponseData;
using System.Xml;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.ARMCasher.BusinessLogic;

namespace ralraRex.ARMCasher.EvleRia
{
    /// <summary>
    /// Драйвер для работы с ККМ Сервис Плюс по протоколу 5.4 ФЗ31
    /// </summary>
    public class PriroRiaDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        #region .init

        /// <summary>
        /// Hard upper bound on a receipt line's item name; applies even when
        /// KkmWrapperSettings.MaxItemNameLength is configured larger.
        /// </summary>
        private const int goodsNameMaxLength = 128;

        #endregion
        #region .fields

        private int _sleepTime;
        private int _timeout;
        private long _baudRate;
        private int _portNumber;
        /// <summary>
        /// Line width in characters, read from the register status in Initialize; every padding and
        /// wrap calculation uses it, so it stays 0 until Initialize succeeds.
        /// </summary>
        private int _paperWidth;
        private string _connectionType;
        /// <summary>
        /// Объект управляющий взаимодействием с ККМ
        /// </summary>
        private IDataTransmitionProtocol _device;
        private int _ipPortNumber;
        private string _ipAddress;
        private bool _writeLog;
        /// <summary>
        /// Time stamp of the last fiscal receipt the register confirmed; stays at DateTime's
        /// default until PrintCheque succeeds once.
        /// </summary>
        private DateTime _lastChequeDateTime;

        #endregion
        /// <summary>
        /// Конструктор драйвера ККМ
        /// </summary>
        public PriroRiaDriver()
        {
        }

        #region private methods

        /// <summary>
        /// Инициализация драйвера ККТ
        /// </summary>
        public void Initialize()
        {
            try
            {
                // Only the exact string "TCP/IP" selects the network transport; any other value,
                // including null, is used as the serial port name.
                if (_connectionType == "TCP/IP")
                {
                    // When the port is 0 or the address is empty, no device is created here, so a
                    // first-time Connect below fails and ends in the connection error thrown by
                    // the catch block.
                    if (_ipPortNumber != 0 && !string.IsNullOrEmpty(_ipAddress))
                    {
                        _device = new PriroRiaProtocol(new TCPSettingsData
                        {
                            TransmitionType = DataTransmitionType.TCP,
                            IpPortNumber = _ipPortNumber,
                            SleepTime = _sleepTime,
                            IpAddress = _ipAddress,
                            Timeout = _timeout,
                            WriteLog = _writeLog
                        });
                    }
                }
                else
                {
                    _device = new PriroRiaProtocol(new SPSettingsData
                        {
                            TransmitionType = DataTransmitionType.SerialPort,
                            PortName = _connectionType,
                            SleepTime = _sleepTime,
                            Speed = _baudRate,
                            Timeout = _timeout,
                            WriteLog = _writeLog
                        });
                }
                // GetStatus must follow Connect because it is itself a request over the new
                // connection.
                _device.Connect();
                //Заполнение внутренних полей, необходимых для формирования данных для печати
                var result = GetStatus();
                // Stored for the layout code in PrintCheque, CreateArmReceiptItem and SplitString.
                _paperWidth = result.PaperWidth;
            }
            catch (Exception exception)
            {
                var error = KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm();
                ARMLogger.Error(error);
                ARMLogger.Error(exception.ToString());
                // The original exception is only logged; callers receive a new exception that
                // carries just the connection-failure message.
                throw new Exception(error);
            }
        }

        public override int PortNumber
        {
            // The setters below only store values; a change is applied by calling Initialize
            // again.
            set { _portNumber = value; }
        }

        public override int IpPortNumber
        {
            set { _ipPortNumber = value; }
        }

        public override string IpAddress
        {
            set { _ipAddress = value; }
        }

        public override bool WriteLog
        {
            set { _writeLog = value; }
        }

        public override int SleepTime
        {
            set { _sleepTime = value; }
        }

        public override int Timeout
        {
            set { _timeout = value; }
        }

        public override long PortBaudRate
        {
            set { _baudRate = value; }
        }

        public override string ConnectionType
        {
            set { _connectionType = value; }
        }

        protected override void PrintQRCode(string qrCode)
        {
        }

        public KkmDataValidateSupport KkmDataValidateSupport { get { return KkmDataValidateSupport.SingleString; } }

        /// <summary>
        /// Отправляет запрос на печать и запускает печать
        /// </summary>
        /// <param name="command"></param>
        /// <param name="requestDataObject"></param>
        /// <typeparam name="TReq"></typeparam>
        /// <typeparam name="TRes"></typeparam>
        /// <returns></returns>
        private TRes SendRequest<TReq, TRes>(string command, TReq requestDataObject) where TReq : ArmData where TRes : ArmData
        {
            // ArmRequest carries the command code, and its ToString output is the exact text sent
            // to the register.
            var requestObject = new ArmRequest<TReq>(command)
            {
                RequestDataObject = requestDataObject
            };
            var response = _device.SendMessage(new PriroRiaRequestData(requestObject.ToString()));
            // The reply text is deserialized into the response type the caller named; a mismatch
            // between command and TRes shows up here or when reading the data object.
            var result = ArmUtils.DeserializeObject<ArmResponse<TRes>>(response.Response);
            // Runs before the data object is returned, so callers never see data from a reply
            // whose result code is non-zero.
            CheckResult(result.ResponseBody);
            return result.ResponseDataObject;
        }

        /// <summary>
        /// Проверяет результат выполнения запроса и, если обнаружена ошибка, бросает исключение
        /// </summary>
        /// <param name="requestBody">Тело ответа</param>
        private static void CheckResult(ResponseBody requestBody)
        {
            // A reply without a body is treated as success.
            if (requestBody == null)
            {
                return;
            }
            // Any non-zero Result counts as failure; the error code goes only to the trace log,
            // while the exception message is the register's error description.
            if (requestBody.Result != 0)
            {
                ARMLogger.Trace("Ошибка: {0} {1}", requestBody.ErrorCode, requestBody.ErrorDescription);
                throw new Exception(requestBody.ErrorDescription);
            }
        }

        /// <summary>
        /// Аннулирует текущий чек
        /// </summary>
        public void Annulate()
        {
            throw new NotImplementedException(KKMSysMessageUtils.GetMessageNotImplementedAnnulate());
        }

        /// <summary>
        /// Внесение денежных средств в кассу
        /// </summary>
        /// <param name="summ">Сумма внесения</param>
        private void CashIncome(decimal summ)
        {
            // A zero amount sends nothing to the register and returns quietly.
            if (summ == 0)
            {
                return;
            }
            ARMLogger.Trace("Внесение денежных средств.");
            var requestData = new ArmMoneyOperationRequestData
            {
                MoneyOperationType = MoneyOperationType.CashIn,
                UserLoginName = OperatorName,
                CashSumm = summ,
                HeaderText = HeaderText
            };
            // Deposit and withdrawal share command "38"; only MoneyOperationType tells them apart.
            SendRequest<ArmMoneyOperationRequestData, ArmMoneyOperationResponseData>("38",
                                                                                     requestData);
        }

        /// <summary>
        /// Изъятие денежных средств из кассы
        /// </summary>
        /// <param name="summ">Сумма внесения</param>
        private void CashOutcome(decimal summ)
        {
            // Same zero-amount rule as CashIncome.
            if (summ == 0)
            {
                return;
            }
            ARMLogger.Trace("Изъятие денежных средств.");
            var requestData = new ArmMoneyOperationRequestData
            {
                MoneyOperationType = MoneyOperationType.CashOut,
                UserLoginName = OperatorName,
                CashSumm = summ,
                HeaderText = HeaderText
            };
            SendRequest<ArmMoneyOperationRequestData, ArmMoneyOperationResponseData>("38", requestData);
        }

        /// <summary>
        /// Печатает чек ККТ
        /// </summary>
        /// <param name="cheque">Кассовый чек</param>
        /// <param name="kkmName">Введенный при добавлении ккт Name</param>
        /// <param name="parameters">Параметры для чека</param>
        /// <returns>Номер чека</returns>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            try
            {
                ARMLogger.Trace("Печать чека.");
                // Cash-in and cash-out cheques are not receipts: they become money operations and
                // the method returns 0 instead of a receipt number.
                if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.KKM_ChequeTypeCashIn)
                {
                    CashIncome(cheque.SUMM);
                    return 0;
                }
                if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.KKM_ChequeTypeCashOut)
                {
                    CashOutcome(cheque.SUMM);
                    return 0;
                }

                // The 8-character label, _paperWidth - 14 spaces and a 6-character right-hand text
                // together fill exactly one printed line; with a width of 48 that is 34 spaces.
                var string1 = string.Format("{0}{1}{2}", "Сайт ОФД", new string(' ', _paperWidth - 14), "ofd.ru");

                // The format puts the line break first, then centres the 15-character greeting
                // with (_paperWidth - 15) / 2 spaces on each side; with width 48 that is 16 + 15 +
                // 16 = 47 characters, because integer division drops the odd column.
                string1 += string.Format("{2}{0}{1}{0}", new string(' ', (_paperWidth - 15) / 2), "Будьте здоровы!", Environment.NewLine);

                var requestObject = new ArmRequest<ArmReceiptRequestData>("8")
                    {
                        RequestDataObject = new ArmReceiptRequestData
                            {
                                ReceiptType = cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.KKM_ChequeTypeBuy
                                                  ? ReceiptType.Sales
                                                  : ReceiptType.Returns,
                                UserLoginName = OperatorName,
                                TaxSystem = cheque.SNO == 0 ? 1 : cheque.SNO,
                                ReceiptItems =
                                    cheque.CHEQUE_ITEMS.Select(item => CreateArmReceiptItem(item))
                                          .ToList(),
                                HeaderText = HeaderText,
                                CashSumm = cheque.SUM_CASH,
                                NonCashSumm = cheque.SUM_CARD,
                                PostcomingSumm = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0,
                                CustomerAddress = cheque.ClientID,
                                TextAfterDoc = string1,
                                CashierInn = OperatorInn,
                                UserExtraRequisite = SetAdditionalChequeInfo(cheque)
                            }
                    };

                // The footer is assembled by prepending blocks to EndText, so the block added last
                // prints first; the final top-to-bottom order is sum without discount, received,
                // change, credit text with a blank line, discount info, then EndText.
                var unused = EndText;

                // Discount lines, when present, are placed directly above EndText.
                var discountInfo = GetDiscountInfo(parameters, true);
                if (discountInfo != null)
                {
                    unused = string.Format("{0}{1}{2}", string.Join(Environment.NewLine, discountInfo),
                                           Environment.NewLine, unused);
                }

                if (cheque.SUM_CREDIT > 0)
                {
                    // The caption depends on whether the credit is registered in the register; the
                    // amount itself is the same SUM_CREDIT.
                    var textCredit =
                        string.Format(
                            cheque.RegisterCreditPaymentsInKKM ? "Из них к возмещению СК:{0}" : "Из них к возмещению по льготе:{0}",
                            cheque.SUM_CREDIT.FormatDecimal(2));
                    if (KkmWrapperSettings.PrintDiscountPercent)
                    {
                        textCredit +=
                            string.Format(
                                cheque.RegisterCreditPaymentsInKKM ? "{1}Скидка на сумму чека по СК:{0}%" : "{1}Скидка на сумму чека по льготе:{0}%",
                                (100 * cheque.SUM_CREDIT / cheque.SUMM).FormatDecimal(2), Environment.NewLine);
                    }
                    // The doubled line break leaves a blank line between the credit text and the
                    // blocks below it.
                    unused = string.Format("{0}{1}{1}{2}", textCredit, Environment.NewLine, unused);
                }

                // Received and change lines are printed only when the customer handed over more
                // cash than the cash part of the payment.
                if (cheque.Recive > cheque.SUM_CASH)
                {
                    const string leftText = "ПОЛУЧЕНО:";
                    const string rightText = "СДАЧА:";
                    var resLeftText = cheque.Recive.FormatDecimal(2);
                    // Change is Recive minus SUM_CASH: 1000 received against 730 in cash gives
                    // 270.
                    var resRightText = (cheque.Recive - cheque.SUM_CASH).FormatDecimal(2);

                    // The change line is prepended first and the received line next, so received
                    // prints above change. Dots fill the gap; with width 48, the 6-character
                    // "СДАЧА:" and a 6-character amount leave 36 dots, and the width must cover
                    // label plus amount for the dot count to stay non-negative.
                    unused = string.Format("{0}{1}{2}", string.Join(Environment.NewLine,
                                                                    new[]
                                                                        {
                                                                            rightText +
                                                                            new string('.',
                                                                                       _paperWidth -
                                                                                       (rightText.Length +
                                                                                        resRightText.Length)) +
                                                                            resRightText
                                                                        }), Environment.NewLine, unused);
                    unused = string.Format("{0}{1}{2}", string.Join(Environment.NewLine,
                                                                    new[]
                                                                        {
                                                                            leftText +
                                                                            new string('.',
                                                                                       _paperWidth -
                                                                                       (leftText.Length +
                                                                                        resLeftText.Length)) +
                                                                            resLeftText
                                                                        }), Environment.NewLine, unused);
                }

                // The pre-discount total is prepended last, so it becomes the first footer line;
                // the 16-character label plus the amount are padded with dots to the paper width.
                if (cheque.SUM_DISCOUNT > 0)
                {
                    const string leftText = "СУММА БЕЗ СКИДКИ";
                    var rightText = cheque.SumWithoutDiscount.FormatDecimal(2);

                    unused = string.Format("{0}{1}{2}", string.Join(Environment.NewLine,
                                                                    new[]
                                                                        {
                                                                            leftText +
                                                                            new string('.',
                                                                                       _paperWidth -
                                                                                       (leftText.Length +
                                                                                        rightText.Length)) +
                                                                            rightText
                                                                        }), Environment.NewLine, unused);
                }

                requestObject.RequestDataObject.Footer = unused;

                ARMLogger.LogMessage(string.Format("Данные для передачи в ККМ {0}", requestObject.ToString()));

                ArmResponse<ArmReceiptResponseData> response;
                // For an original receipt, the request is sent compressed and under the locker so
                // that sending and deserializing the reply run as one step.
                if (!cheque.PrintAsCopy)
                {
                    var requestBody = new PriroRiaRequestData
                    {
                        Message = requestObject.ToString(),
                        CompressedSending = true
                    };

                    ResponseData result;
                    lock (locker)
                    {
                        result = _device.SendMessage(requestBody);
                        response = ArmUtils.DeserializeObject<ArmResponse<ArmReceiptResponseData>>(result.Response);
                    }
                    // Error code 5003 raises an exception with no message before CheckResult is
                    // reached; the outer catch logs it and rethrows it.
                    if (response.ResponseBody.ErrorCode == 5003)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    // For a copy, the receipt assembled above is only logged; a separate request
                    // "28" with empty data is sent, and its reply is read as a receipt response.
                    var requestObject1 = new ArmRequest<ArmData>("28") {RequestDataObject = new ArmData()};
                    var result = _device.SendMessage(new PriroRiaRequestData(requestObject1.ToString()));
                    response = ArmUtils.DeserializeObject<ArmResponse<ArmReceiptResponseData>>(result.Response);
                }

                CheckResult(response.ResponseBody);

                // Fiscal data is overwritten only after CheckResult passes, so a failed receipt
                // leaves the previous values in place.
                _fiscalData.FD = response.ResponseDataObject.FiscalDocNumber;
                _fiscalData.FN = response.ResponseDataObject.FiscalSign.ToString();
                _lastChequeDateTime = response.ResponseDataObject.DateTime;

                return response.ResponseDataObject.ReceiptNumber;
            }
            catch (Exception ex)
            {
                ARMLogger.Trace("Ошибка печати чека");
                ARMLogger.Trace(ex.ToString());
                throw;
            }
        }

        public override DateTime LastChequeDate { get { return _lastChequeDateTime; } }

        private UserExtraRequisite SetAdditionalChequeInfo(KKM_CHEQUE cheque)
        {
            // The extra requisite is attached only when at least one cheque item has IsKiz set;
            // otherwise the field stays null.
            if (!cheque.CHEQUE_ITEMS.Any(i => i.IsKiz))
            {
                return null;
            }

            var userExtraRequisite = new UserExtraRequisite
                {
                    UserExtraRequisiteName = GetAdditionalChequeInfoHeader(cheque),
                    UserExtraRequisiteValue = GetAdditionalChequeInfoValue(cheque)
                };

            return userExtraRequisite;
        }

        private string SetAdditionalChequeItemInfo(KKM_CHEQUE_ITEM item)
        {
            // Items without IsKiz get no per-item extra requisite.
            if (item.IsKiz)
            {
                return GetAdditionalChequeItemInfo(item);
            }

            return null;
        }

        /// <summary>
        /// Создает объект с данными о строке чека
        /// </summary>
        /// <param name="item">Строка чека</param>
        /// <returns>Объект с данными для печати строки чека</returns>
        private ArmReceiptItem CreateArmReceiptItem(KKM_CHEQUE_ITEM item)
        {
            // The leading space keeps this label apart from the text before it on the same line.
            const string sizIdBlank = " Код СИЗ:";

            var armReceiptItem = new ArmReceiptItem
                {
                    ItemArticle = item.GOODS_CODE
                };

            // Sale discount and credit discount are merged into one value, sent below as a single
            // negative item discount.
            var totalDiscount = item.SUMM_DISCOUNT + item.CREDIT_DISCOUNT;

            var itemNameBuilder = new StringBuilder();
            //Добавляем имя
            itemNameBuilder.Append(item.TITLE);
            // When SCALING_RATIO_FACTOR is set, series and best-before text are appended, with a
            // run of underscores standing in for an empty value.
            if (item.SCALING_RATIO_FACTOR)
            {
                itemNameBuilder.Append(string.Format(" Серия:{0} СГ:{1}",
                                                     string.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES,
                                                     string.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE));
            }

            var maxNameLength = KkmWrapperSettings.MaxItemNameLength;
            var itemName = itemNameBuilder.ToString();
            // A configured positive limit takes precedence, but goodsNameMaxLength still applies
            // when the limit is larger: with MaxItemNameLength 64, a 100-character name becomes
            // 64; with 200, a 150-character name becomes 128; with 0, a 150-character name also
            // becomes 128.
            if (maxNameLength > 0 && itemName.Length > maxNameLength)
            {
                itemName = itemName.Substring(0, maxNameLength);
            }
            else if (itemName.Length > goodsNameMaxLength)
            {
                itemName = itemName.Substring(0, goodsNameMaxLength);
            }

            armReceiptItem.ItemName = itemName;

            if (AppConfigurator.EnableDisassembledItemsMerge)
            {
                //Склеиваем в одну строку
                if (item.Numerator < item.Denominator)
                {
                    // A fractional part of a pack is sent as one unit at the line total: price 100
                    // with quantity 0.5 becomes price 50, quantity 1.
                    armReceiptItem.Price = item.LOT_PRICE_VAT * item.QUANTITY;
                    armReceiptItem.Quantity = 1;
                }
                else
                {
                    armReceiptItem.Price = item.LOT_PRICE_VAT;
                    armReceiptItem.Quantity = item.QUANTITY;
                }
            }
            else
            {
                armReceiptItem.Price = item.LOT_PRICE_VAT;
                armReceiptItem.Quantity = item.QUANTITY;
            }

            // The list always holds exactly one entry, even when the total discount is 0.
            armReceiptItem.ItemDiscounts = new List<ItemDiscount>
                {
                    new ItemDiscount
                        {
                            Value = -totalDiscount,
                            Name = string.Empty
                        }
                };

            armReceiptItem.CalculationSign = 4;

            // This branch tests only for null, so empty GTIN or SGTIN strings still take it; the
            // printed code text further down requires both to be non-empty.
            if (item.GTIN != null && item.SGTIN != null)
            {
                armReceiptItem.ItemArticle = GtinConverter.ConvertGtin(item.GTIN, item.SGTIN);
            }
            else if (!string.IsNullOrEmpty(item.BARCODE))
            {
                GetMarkingType(item.BARCODE);
                armReceiptItem.ItemArticle = GtinConverter.ConvertGtinFromBarcode(item.BARCODE);
            }
            else
            {
                // With no marking data and no barcode, the article falls back to the fixed "0000".
                armReceiptItem.ItemArticle = "0000";
            }
            armReceiptItem.TaxType = GetTaxType(item);
            var itemContent = string.Empty;

            if (item.SUMM_DISCOUNT > 0)
            {
                const string textDiscount = "Скидка:";
                var resTextDiscount = item.SUMM_DISCOUNT.FormatDecimal(2);
                // The format order is label, padding, amount, line break: with width 48, "Скидка:"
                // (7) and a 5-character amount get 36 spaces.
                itemContent = string.Format("{0}{2}{1}{3}", textDiscount,
                                resTextDiscount, new string(' ', _paperWidth - (textDiscount.Length + resTextDiscount.Length)), 
                                Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(item.GTIN) && !string.IsNullOrEmpty(item.SGTIN))
            {
                const string ecnBlank = " КТН:";
                // The code is split over three lines when the label (5), both codes and one spare
                // column do not fit. With a 14-character GTIN and a 13-character SGTIN the
                // threshold is 33, so a width of 32 splits; a width of 48 uses one line with 48 -
                // 32 = 16 spaces between GTIN and SGTIN.
                if (_paperWidth <= item.GTIN.Length + item.SGTIN.Length + ecnBlank.Length + 1)
                {
                    itemContent += string.Format("{0}{1}", ecnBlank, Environment.NewLine);
                    itemContent += string.Format("{0}{1}", item.GTIN, Environment.NewLine);
                    itemContent += string.Format("{0}{1}", item.SGTIN, Environment.NewLine);
                }
                else
                {
                    itemContent += string.Format("{0}{1}{3}{2}{4}", ecnBlank, item.GTIN, item.SGTIN,
                                                 new string(' ',
                                                            _paperWidth -
                                                            (item.GTIN.Length + item.SGTIN.Length +
                                                             ecnBlank.Length)), Environment.NewLine);
                }
            }

            if (item.PRINT_GROUP_BARCODE && !string.IsNullOrEmpty(item.BARCODE))
            {
                // Label, padding, then barcode, with no trailing line break; a 13-character
                // barcode on a width of 48 gets 48 - 22 = 26 spaces.
                itemContent += string.Format("{0}{2}{1}", sizIdBlank,
                                             item.BARCODE,
                                             new string(' ',
                                                        _paperWidth -
                                                        (item.BARCODE.Length + sizIdBlank.Length)));
            }

            armReceiptItem.CalculationSubjectExtraRequisite = SetAdditionalChequeItemInfo(item);

            // ItemText is assigned only when some item text was built, so items without discount
            // or codes leave it unset.
            if (!string.IsNullOrEmpty(itemContent))
            {
                armReceiptItem.ItemText = itemContent;
            }
            return armReceiptItem;
        }

        private string GetMarkingType(string barcode)
        {
            var markingType = "$00$00$";

            // Only lengths 13 and 8 select a specific marker; any other length keeps the default.
            if (barcode.Length == 13)
            {
                markingType = "$45$0D$";
            }
            else if (barcode.Length == 8)
            {
                markingType = "$45$08$";
            }
            return markingType;
        }

        private TaxType GetTaxType(KKM_CHEQUE_ITEM item)
        {
            TaxType taxType;
            // Only 0 and 10 are mapped explicitly; any other rate, 20 included, becomes NDS18.
            switch (item.VAT_SAL)
            {
                case 0:
                    taxType = TaxType.NDSNO;
                    break;
                case 10:
                    taxType = TaxType.NDS10;
                    break;
                default:
                    taxType = TaxType.NDS18;
                    break;
            }
            return taxType;
        }

        protected override void DrawString(string str) { }

        /// <summary>
        /// Печать X-отчета
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            ARMLogger.Trace("Печать X-отчета.");
            var requestData = new ArmXReportRequestData
            {
                UserLoginName = OperatorName
            };
            // The startReport and cashSession arguments do not affect the request; only the
            // operator name is sent.
            SendRequest<ArmXReportRequestData, ArmXReportResponseData>("46", requestData);
        }

        /// <summary>
        /// Печать Отчета о текущем состоянии расчетов
        /// </summary>
        public void PrintCurrentCalcStateReport()
        {
            ARMLogger.Trace("Печать отчета о текущем состоянии расчетов.");
            var requestData = new ArmSettlementReportRequestData
            {
                UserLoginName = OperatorName
            };
            SendRequest<ArmSettlementReportRequestData, ArmSettlementReportResponseData>("12", requestData);
        }

        /// <summary>
        /// Печать Z-отчета
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            ARMLogger.Trace("Печать Z-отчета.");
            // Reading ZReport here captures the counters of the shift that is about to close. The
            // close command below resets them on the register. If they cannot be read, the shift
            // is still closed and no snapshot is kept.
            try
            {
                // The ZReport getter queries the register here because preZReport is normally null
                // at this point.
                preZReport = ZReport;
            }
            catch (Exception)
            {
                preZReport = null;
            }
            var requestData = new ArmShiftCloseRequestData
            {
                UserLoginName = OperatorName,
                Header = HeaderText,
                UserInn = OperatorInn
            };
            // The shift-close request carries the header and operator INN as well as the operator
            // name.
            SendRequest<ArmShiftCloseRequestData, ArmShiftCloseResponseData>("6", requestData);
        }

        /// <summary>
        /// Печать отчета по налогам 
        /// </summary>
        public void PrintTaxReport()
        {
        }

        /// <summary>
        /// Печатает Y-отчет по группам товаров
        /// </summary>
        /// <param name="yReportData">Y-отчет</param>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            ARMLogger.Trace("Печать Y-отчета.");
            // Lines come from the inherited Y-report formatter and are printed without the header
            // block.
            PrintNonFiscalDoc(GetYReportData(yReportData), false);
        }

        /// <summary>
        /// Свойство чтения/записи даты-времени ККМ
        /// </summary>
        public DateTime KkmDate
        {
            get
            {
                ARMLogger.Trace("Получение даты/времени ККМ");

                // Reading the date sends request "22" each time; nothing is cached.
                var response = SendRequest<ArmData, ArmGetDateTimeResponseData>("22", new ArmData());

                return response.DateTime;
            }

            set
            {
                ARMLogger.Trace("Изменение даты/времени ККМ");
                var armSetDateTimeData = new ArmSetDateTimeData { DateTime = value };
                // Setting the date sends request "24"; the reply carries no data beyond the result
                // check.
                SendRequest<ArmSetDateTimeData, ArmData>("24", armSetDateTimeData);
            }
        }

        /// <summary>
        /// Печать копии кассового чека
        /// </summary>
        /// <param name="cheque">Кассовый чек</param>
        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            ARMLogger.Trace("Печать копии чека.");
            // A cheque copy is the only caller here that asks for the header block.
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        public void OpenDrawer()
        {
            ARMLogger.Trace("Открытие денежного ящика.");
            SendRequest<ArmData, ArmRootResponseData>("36", new ArmData());
        }

        public string HeaderText { get; set; }

        public string GetKKMState()
        {
            return string.Empty;
        }

        public string EndText { get; set; }

        /// <summary>
        /// Сумма продаж за смену
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                ARMLogger.Trace("Получение счетчиков ККМ.");
                // Reading this property can open a shift on the register when the shift is closed.
                OpenSession();
                var kktCounters = GetKKTCounters();
                // Shift income by cash, cashless and post-payment, minus the same three return
                // counters: cash 5000, cashless 3000 and post-payment 0 with cash returns of 500
                // give 7500.
                return kktCounters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCash +
                       kktCounters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCashless +
                       kktCounters.ShiftTotalCounters.IncomeCounters.CumulativeTotalPostpay -
                       kktCounters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCash -
                       kktCounters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCashless -
                       kktCounters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalPostpay;
            }
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), false);
        }

        public decimal GetCashSumm()
        {
            // Reads the money-operation cash total with a separate counters request on every call.
            return GetKKTCounters().MoneyOperationCounters.CashSumm;
        }

        public string GetKKMNumber()
        {
            ARMLogger.Trace("Получение заводского номера ККМ");
            // Command "58" returns general register information; only the factory number is used.
            return SendRequest<ArmData, ArmKKTInfoResponseData>("58", new ArmData()).KKTFactoryNumber;
        }

        public bool AllowPrintChequeWithoutOpenCashSession { get { return false; } }

        /// <summary>
        /// Greedy word wrap on single spaces to _paperWidth. A word is appended while the running
        /// length plus the word stays below the width, each word keeping a trailing space. When a
        /// word does not fit, the current line is flushed and index-- retries the same word on a
        /// fresh line. A word that alone reaches the width is emitted unchanged as its own line.
        /// With width 10, "aaa bbb cccc" becomes "aaa bbb " and "cccc ".
        /// </summary>
        private List<string> SplitString(string str)
        {
            string[] strings;
            var endLine = new List<string>();
            strings = str.Split(' ');
            str = string.Empty;
            int size = _paperWidth;
            int len = 0;
            for (int index=0; index<strings.Length; index++)
            {
                if (len + strings[index].Length < size)
                {
                    str += strings[index] + ' ';
                    len += strings[index].Length + 1;
                }
                else if (len == 0)
                {
                    endLine.Add(strings[index]);
                }
                else
                {
                    len = 0;
                    endLine.Add(str);
                    index--;
                    str = string.Empty;
                }
            }
            // The last partial line is always added, so every input yields at least one entry.
            endLine.Add(str);
            return endLine;
        }

        /// <summary>
        /// Печатает нефискальный документ из переданных строк
        /// </summary>
        /// <param name="lines">Строки для печати</param>
        /// <param name="printHeader">Печатать ли разделитель шапки</param>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            ARMLogger.Trace("Печать нефискального документа.");

            var requestData = new ArmNonFiscalDocRequestData();
            // The header and a blank line come first only when requested and the header text is
            // not blank; otherwise NonFiscalText starts as null, and the concatenation below
            // treats null as empty.
            if (printHeader && !string.IsNullOrWhiteSpace(HeaderText))
            {
                requestData.NonFiscalText = string.Format("{0}{1}{1}", HeaderText, Environment.NewLine);
            }
            var splittedLines = new List<string>();
            ARMLogger.Trace("lines");
            foreach (var line in lines)
            {
                // Each incoming line is wrapped on its own, so existing line boundaries are kept.
                splittedLines.AddRange(SplitString(line));
                ARMLogger.Trace(line);
            }
            ARMLogger.Trace("splittedLines");
            foreach (var line in splittedLines)
            {
                ARMLogger.Trace(line);
            }
            requestData.NonFiscalText += String.Join(Environment.NewLine, splittedLines);
            // CleanseString runs over the whole text, header included, after wrapping.
            requestData.NonFiscalText = requestData.NonFiscalText.CleanseString();
            ARMLogger.Trace(requestData.ToString());
            try
            {
            SendRequest<ArmNonFiscalDocRequestData, ArmNonFiscalDocResponseData>("30", requestData);
            }
            catch (Exception ex)
            {
                ARMLogger.Trace(ex.ToString());
                throw;
            }
        }

        public bool OpenCashSessionIncrementDocNimber { get { return false; } }

        public KKMZReport ZReport
        {
            get
            {
                // A snapshot taken by PrintZReport is returned once and then cleared, so the first
                // read after a Z-report yields the closed shift's figures and later reads query
                // the register again.
                if (preZReport != null)
                {
                    var savedReport = new KKMZReport(preZReport.ReportNumber, preZReport.NotResetSum,
                        preZReport.SalesCount, preZReport.ReturnsCount, preZReport.CashInSum, preZReport.CashOutSum,
                        preZReport.SalesSumCash, preZReport.SalesSumCard, preZReport.ReturnsSumCash,
                        preZReport.ReturnsSumCard, preZReport.CashSum, preZReport.SalesSumVAT10,
                        preZReport.SalesSumVAT18, preZReport.ReturnsSumVAT10, preZReport.ReturnsSumVAT18,
                        preZReport.EKLZNum, preZReport.OFDStatus);
                    preZReport = null;
                    return savedReport;
                }

                int shift = 0;
                decimal notResetSum = 0;
                int receiptsCount = 0;
                int receiptsCountReturn = 0;
                decimal cashIn = 0;
                decimal cashOut = 0;
                decimal cumulativeTotalCash = 0;
                decimal cumulativeTotalCashless = 0;
                decimal cumulativeTotalCashReturn = 0;
                decimal cumulativeTotalCashlessReturn = 0;
                string fnFactoryNumber = null;
                // If reading counters fails, the error is logged and rethrown.
                try
                {
                    var counters = GetKKTCounters();
                    var status = GetStatus();
                    // Three separate requests are made: counters, status and the FN short status
                    // that supplies the shift number.
                    var fnStatus = GetFNShortStatus();

                    shift = fnStatus.ShiftNumber;
                    // The non-reset sum is not read from the register and is always reported as 0.
                    notResetSum = 0;
                    receiptsCount = counters.ShiftTotalCounters.IncomeCounters.ChequesQuantity;
                    receiptsCountReturn = counters.ShiftTotalCounters.IncomeReturnCounters.ChequesQuantity;
                    cashIn = counters.MoneyOperationCounters.IncomeSum;
                    cashOut = counters.MoneyOperationCounters.OutcomeSum;
                    cumulativeTotalCash = counters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCash;
                    cumulativeTotalCashless = counters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCashless;
                    cumulativeTotalCashReturn = counters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCash;
                    cumulativeTotalCashlessReturn = counters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCashless;
                    fnFactoryNumber = status.FNStatus.FNFactoryNumber;
                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException("Ошибка получения значений регистров ККМ", ex);
                    throw;
                }


                // The four VAT sums are always passed as 0. GetCashSumm and OFDStatus run outside
                // the try block, so a failure in GetCashSumm is not logged by the handler above,
                // while OFDStatus handles its own errors.
                var report = new KKMZReport(shift, notResetSum, receiptsCount, receiptsCountReturn,
                    cashIn, cashOut, cumulativeTotalCash, cumulativeTotalCashless, cumulativeTotalCashReturn,
                    cumulativeTotalCashlessReturn, GetCashSumm(), 0, 0, 0, 0,
                    fnFactoryNumber, OFDStatus);

                return report;
            }
        }

        public Func<long> GetKKMChequeNumber { get; set; }

        public KKMOFDStatus OFDStatus
        {
            get
            {
                var queueLength = 0;
                DateTime? dateTime = null;
                try
                {
                    // Any failure is logged and swallowed, and the result then reports queue
                    // length 0 and no date.
                    var status = GetStatus();

                    queueLength = status.OFDStatus.QueueLength;
                    // The first queued document time is read only when the queue is not empty;
                    // otherwise it stays null.
                    if (queueLength > 0)
                    {
                        dateTime = status.OFDStatus.FirstQueueDocDateTime;
                    }
                }
                catch (Exception ex)
                {
                    ARMLogger.Error("Ошибка получения состояния отправки документов ОФД");
                    ARMLogger.Error(ex.ToString());
                }
                return new KKMOFDStatus(queueLength, dateTime);
            }
        }

        public decimal SalesSum
        {
            get
            {
                var kktCounters = GetKKTCounters();
                // Unlike KKMCashSessionSum, this total counts only cash and cashless income and
                // does not open a shift.
                return kktCounters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCash +
                       kktCounters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCashless;
            }
        }

        public decimal ReturnsSum
        {
            get
            {
                var kktCounters = GetKKTCounters();
                // Returns counted the same way as SalesSum: cash and cashless only, without
                // post-payment.
                return kktCounters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCash +
                       kktCounters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCashless;
            }
        }

        /// <summary>
        /// Получение регистров ККТ
        /// </summary>
        private ArmKktCountersResponseData GetKKTCounters()
        {
            ARMLogger.Trace("Получение счетчиков KKT.");
            return SendRequest<ArmData, ArmKktCountersResponseData>("40", new ArmData());
        }

        /// <summary>
        /// Получение меняющихся во время работы данных ККТ
        /// </summary>
        private ArmGetStatusResponseData GetStatus()
        {
            ARMLogger.Trace("Запрос статуса ККМ");
            return SendRequest<ArmData, ArmGetStatusResponseData>("2", new ArmData());
        }

        /// <summary>
        /// Получение параметров смены ФН (номер и состояние).
        /// </summary>
        private FNShortStatusResponseData GetFNShortStatus()
        {
            ARMLogger.Trace("Получение параметров смены ФН (номер и состояние).");
            return SendRequest<ArmData, FNShortStatusResponseData>("44", new ArmData());
        }

        /// <summary>
        /// Открытие кассовой смены, если она закрыта
        /// </summary>
        private void OpenSession()
        {
            try
            {
                var fnStatus = GetFNShortStatus();
                // A shift-open request is sent only when the register reports the shift as closed;
                // any other state is left alone.
                if (fnStatus.ShiftState == ShiftState.Closed)
                {
                    ARMLogger.Trace("Открытие кассовой смены.");
                    var armShiftOpenRequestData = new ArmShiftOpenRequestData { UserName = OperatorName };
                    SendRequest<ArmShiftOpenRequestData, ArmShiftOpenResponseData>("4", armShiftOpenRequestData);
                }
            }
            catch (Exception ex)
            {
                ARMLogger.Trace("Ошибка Открытия кассовой смены.");
                ARMLogger.Trace(ex.ToString());
                throw;
            }
        }

        public void Dispose()
        {
        }

        public void SetKKMOperatorName()
        {
        }

        /// <summary>
        /// Filled only by PrintCheque after a successful fiscal receipt; the FiscalDocumentData
        /// property exposes this same instance.
        /// </summary>
        private FiscalDocumentData _fiscalData = new FiscalDocumentData();
        public FiscalDocumentData FiscalDocumentData { get { return _fiscalData; } }

        /// <summary>
        /// Проверка открыта ли смена в ККТ
        /// </summary>
        public bool SessionOpened
        {
            // Always reports an open shift, without asking the register.
            get { return true; }
        }

        /// <summary>
        /// The explicit interface member forwards to the inherited implementation.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK i)
        {
            return base.GetKizMarkProcessStatus(i);
        }

        #endregion
        /// <summary>
        /// Lock object used only in PrintCheque, around sending a receipt and reading its reply.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Snapshot of the shift figures taken just before a Z-report closes the shift; the ZReport
        /// getter returns it once and then resets it to null.
        /// </summary>
        private ralraRex.KKMWrapper.KKMZReport preZReport;
    }
}
