/*
 * Drives a fiscal cash register through the PriroRiaProtocol transport over TCP/IP or a serial
 * port. It prints sale and return receipts, cash deposits and withdrawals, X, Z and settlement
 * reports and non-fiscal text, and it checks marking codes and reads counters. Connection settings
 * are set through the property setters, then Initialize connects and reads the paper width that
 * all text padding depends on. Most operations build a typed request tagged with a command string
 * and pass it through SendRequest, which serializes, sends, deserializes and checks the result
 * under one static lock. Shift state is shared through a static flag: OpenSession sets it and
 * PrintZReport clears it. PrintCheque clears the marking validation results that CheckKizMark
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.VelvoNia._2.Data;
using ralraRex.ARMCasher.VelvoNia._2.Data.Common;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.ARMCasher.VelvoNia._2.Data.Request;
using ralraRex.ARMCasher.VelvoNia._2.Data.Response;
using ralraRex.ARMCommon.IO;
using ralraRex.ARMCommon.Log;
using ralraRex.KKMWrapper;
using ReceiptType = ralraRex.ARMCasher.VelvoNia._2.Data.Request.ReceiptType;

namespace ralraRex.ARMCasher.VelvoNia._2
{
/// <summary>
/// Most of this class's public surface is reached through IKkmDriver, and the connection setters
/// must be assigned before Initialize, because Initialize reads those fields to build the
/// transport.
/// </summary>
public class PriroRiaDriver : DefaultKKMDriver, IKkmDriver, IDisposable
{
//MSSBRF-1846
private const int goodsNameMaxLength = 128;

private int _sleepTime;
private int _timeout;
private long _baudRate;
private int _portNumber;
//ширина печатной ленты в символах, зависит от аппаратной конфигурации
private int _paperWidth; 
private string _connectionType; //COM, TCP/IP
private IDataTransmitionProtocol _device;
private int _ipPortNumber;
private string _ipAddress;
private bool _writeLog;
/// <summary>
/// Set from the device's answer to each fiscal receipt and returned by LastChequeDate.
/// </summary>
private DateTime _lastChequeDateTime;
		/// <summary>
		/// Snapshot of the counters taken just before a shift closes; the ZReport getter returns it
		/// once and then sets it to null.
		/// </summary>
		private KKMZReport preZReport = null;

/// <summary>
/// A single instance that PrintCheque overwrites with the fiscal document number and sign of the
/// latest receipt.
/// </summary>
private FiscalDocumentData _fiscalData = new FiscalDocumentData();
private object locker = new object();

/// <summary>
/// Builds the transport from the fields set earlier, connects, and reads the status so that
/// _paperWidth is known before any receipt or report is formatted.
/// </summary>
public void Initialize()
{
    try
    {
        // The exact string "TCP/IP" selects the network transport; any other value, including
        // null, is treated as a serial port name below.
        if (_connectionType == "TCP/IP")
        {
            // A zero port or an empty address creates no new device, so _device keeps its previous
            // value, and the Connect call below then runs on that value.
            if (_ipPortNumber != 0 && !string.IsNullOrEmpty(_ipAddress))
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
        else
        {
            // The connection type string itself becomes the serial port name, with baud rate,
            // delay and timeout taken from the setters.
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

        _device.Connect();
        ArmGetStatusResponseData status = GetStatus();
        // Every padding calculation in this class subtracts fixed label lengths from this width,
        // so it must be read before anything is printed.
        _paperWidth = status.PaperWidth;
    }
        catch (Exception exc)
    {
        string msg = KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm();
        ARMLogger.Error(msg);
        ARMLogger.Error(exc.ToString());
        // The caller gets only the generic connection-failure message; the underlying exception is
        // available only in the error log written just above.
        throw new Exception(msg);
    }
}


public override int PortNumber
{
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

/// <summary>
/// Reports full validation support to callers.
/// </summary>
public KkmDataValidateSupport KkmDataValidateSupport
{
    get { return KkmDataValidateSupport.Full; }
}

/// <summary>
/// Static, so requests from every instance of this driver in the process are serialized, not only
/// those from this object.
/// </summary>
private static readonly object LockObj = new object();

/// <summary>
/// Wraps the payload in an ArmRequest tagged with the command string, sends its text form,
/// deserializes the reply into ArmResponse of TRes and returns only the data object. Protocol-level
/// errors reported by the device surface as exceptions from CheckResult.
/// </summary>
private TRes SendRequest<TReq, TRes>(string command, TReq requestDataObject)
    where TReq : ArmData
    where TRes : ArmData
{
    lock (LockObj)
    {
            ArmRequest<TReq> request = new ArmRequest<TReq>(command)
        {
            RequestDataObject = requestDataObject
        };

        ResponseData response =
                _device.SendMessage(
                new PriroRiaRequestData(request.ToString()));

        ArmResponse<TRes> armResponse = ArmUtils.DeserializeObject<ArmResponse<TRes>>(response.Response);

        // Runs inside the lock, so a failing reply throws before any other request can be sent.
        CheckResult(armResponse.ResponseBody);

            return armResponse.ResponseDataObject;
    }
}

/// <summary>
/// A null body is treated as success; a non-zero Result is logged with the error code and turned
/// into an exception whose message is the device's error description.
/// </summary>
private static void CheckResult(ResponseBody response)
{
    if (response == null) return;

    if (response.Result != 0)
    {
        ARMLogger.Trace("Ошибка: {0} {1}", response.ErrorCode, response.ErrorDescription);
        throw new Exception(response.ErrorDescription);
    }
}

public void Annulate()
{
    throw new NotImplementedException(KKMSysMessageUtils.GetMessageNotImplementedAnnulate());
}


/// <summary>
/// A zero amount sends nothing. CashOutcome uses the same command and payload and differs only in
/// MoneyOperationType.
/// </summary>
private void CashIncome(decimal summ)
{
    if (summ == 0) return;

    ARMLogger.Trace("Внесение денежных средств.");

    var request = new ArmMoneyOperationRequestData
    {
        MoneyOperationType = Data.Request.MoneyOperationType.CashIn,
        UserLoginName = OperatorName,
        CashSumm = summ,
		HeaderText = HeaderText
	};

    SendRequest<ArmMoneyOperationRequestData, ArmMoneyOperationResponseData>("38", request);
}

private void CashOutcome(decimal summ)
{
    if (summ == 0) return;

    ARMLogger.Trace("Изъятие денежных средств.");

    var request = new ArmMoneyOperationRequestData
    {
        MoneyOperationType = Data.Request.MoneyOperationType.CashOut,
        UserLoginName = OperatorName,
        CashSumm = summ,
		HeaderText = HeaderText
	};

    SendRequest<ArmMoneyOperationRequestData, ArmMoneyOperationResponseData>("38", request);
}


/// <summary>
/// Returns an empty string for codes of 31 characters or fewer; for longer codes, for example one
/// of 83 characters, only the first 31 characters are converted.
/// </summary>
private string GetGtinSgtin(string kizToCheck)
{
    string gtin = string.Empty;
    if (kizToCheck.Length > 31)
    {

        gtin = kizToCheck.Substring(0, 31);
        gtin = GtinConverter.ConvertFromStringToHex(gtin, "");
    }

    return gtin;
}

/// <summary>
/// Records the code as Received before contacting the device and as Handled only after the check
/// request and CheckKizValidationResults both return without throwing, so a failure leaves the
/// Received entry. The shift is opened first if needed.
/// </summary>
public override bool CheckKizMark(KIZ_MARK kizMark)
{
    string kiz = KIZ_MARK.GetKiz(kizMark.Kiz);

    KizValidationResult kizValidationResult = new KizValidationResult()
    {
        ValidationResult = 1,
        KMStatus = 0,
        KizMark = kizMark
    };

    SetKizValidationResult(kiz, kizValidationResult, ProcessStatus.Received);

    OpenSession();
    //получить gtin и sgtin

    string gtin = GetGtinSgtin(kiz);

    // Unlike gtin, the whole code string is converted here, whatever its length.
    string sgtin = GtinConverter.ConvertFromStringToHex(kiz, "");

    KMStatus kmStatus = kizMark.GetKMStatus();


    // An UNKNOWN status is rejected before any request is built or sent.
    if (kmStatus == KMStatus.UNKNOWN) throw new Exception(KKMSysMessageUtils.GetMessageKizMarkProcessStatusIsUnknown());

    ArmCheckMarkingCodeRequestData request = new ArmCheckMarkingCodeRequestData();

    request.Barcode = new Barcode();

    // Part-sale statuses carry a fractional quantity. The nominator is cast to int, so a Quantity
    // of 2.7 is sent as 2, while the outer Quantity stays 1.
    if (kmStatus == KMStatus.PART || kmStatus == KMStatus.SOLD_PART)
    {
        request.Barcode.Code = gtin;

        request.MarkingCode = sgtin;

        request.Measurement = 0x00;

        request.Quantity = 1;

        // The numeric value of the KMStatus enum is sent as the planned item status, so the enum's
        // values must match what the device expects.
        request.PlannedItemStatus = (int)kmStatus;

        request.MarkingCodeProcessingRegime = 0x00;

        request.FractionalQuantity =
            new FractionalQuantity
            {
                Nominator = (int)kizMark.Quantity,
                Denominator = kizMark.Denominator
            };
    }
    else if (kmStatus == KMStatus.PIECE || kmStatus == KMStatus.SOLD_PIECE)
    {
        request.Barcode.Code = gtin;

        request.MarkingCode = sgtin;

        request.Measurement = 0x00;

        request.Quantity = 1;

        request.PlannedItemStatus = (int)kmStatus;
        request.MarkingCodeProcessingRegime = 0x00; // ни одна проверка не отключена
    }


    ArmCheckMarkingCodeResponseData response = SendRequest<ArmCheckMarkingCodeRequestData, ArmCheckMarkingCodeResponseData>("76", request);

    CheckKizValidationResults(response.GoodsCheckResult);

    SetKizValidationResult(kiz, kizValidationResult, ProcessStatus.Handled);

    return true;
}

/// <summary>
/// Cash-in and cash-out cheques become money operations and return 0. Every other type is printed
/// as a sale receipt if it is Sell, otherwise as a return, and the device's receipt number is
/// returned. Any exception is logged and rethrown unchanged.
/// </summary>
public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
{
        try
        {
            ARMLogger.Trace("Печать чека.");

            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                case KKM_ChequeType.UnconditionalCashIn:
                    CashIncome(cheque.SUMM);
                    return 0;
                case KKM_ChequeType.UnconditionalCashOut:
                    CashOutcome(cheque.SUMM);
                    return 0;
                default:
                    //Подвал чека
                    var footer1 =
                        String.Format("{0}{1}{2}",
                                      "Сайт ОФД",
                                      new string(' ', _paperWidth - 14),
                                      "ofd.ru");

                    // The 15-character text is centred between equal runs of spaces on a new line;
                    // width 32 gives (32 - 15) / 2 = 8 spaces on each side.
                    var footer2 =
                        String.Format("{2}{0}{1}{0}",
                                      new string(' ', (_paperWidth - 15) / 2), "Будьте здоровы!", Environment.NewLine);

                    var request = new ArmRequest<ArmReceiptRequestData>("8")
                        {
                            RequestDataObject = new ArmReceiptRequestData
                                {
                                    ReceiptType = (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sell)
                                                      ? ReceiptType.Sell
                                                      : ReceiptType.Return,
                                    UserLoginName = OperatorName,
                                    TaxSystem = cheque.SNO == 0 ? 1 : cheque.SNO,
                                    ReceiptItems = cheque.CHEQUE_ITEMS.Select(item => CreateArmReceiptItem(item, cheque)).ToList(),
                                    HeaderText = HeaderText,
                                    CashSumm = cheque.SUM_CASH,
                                    NonCashSumm = cheque.SUM_CARD,
                                    PostcomingSumm = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0,
                                    CustomerAddress = cheque.ClientID,
                                    TextAfterDoc = footer1 + footer2,
                                    CashierInn = OperatorInn
                                }
                        };

                    // Null when no item carries a marking code.
                    request.RequestDataObject.ChequeBranchRequisite = SetAdditionalChequeInfo2(cheque);

                    // The footer is assembled by prepending blocks, so the printed order from top
                    // is: sum without discount, amount received, change, the credit note with a
                    // blank line, the discount info lines, and finally EndText.
                    string endText = EndText;
                    var additionalChqInfo = GetDiscountInfo(parameters, true);
                    if (additionalChqInfo != null)
                    {
                        endText = String.Format("{0}{1}{2}", string.Join(Environment.NewLine, additionalChqInfo), Environment.NewLine, EndText);
                    }

                    if (cheque.SUM_CREDIT > 0)
                    {
                        // The label depends on whether credit is registered in the device; the
                        // amount is formatted to two decimals.
                        string loss = String.Format(
                            cheque.RegisterCreditPaymentsInKKM
                                ? "Из них к возмещению СК:{0}"
                                : "Из них к возмещению по льготе:{0}", 
                            cheque.SUM_CREDIT.FormatDecimal(2));
                        if (KkmWrapperSettings.PrintDiscountPercent)
                        {
                            // The percentage is 100 × credit / total; for example, credit 250 on a
                            // cheque of 1000 prints 25.
                            loss +=
                                String.Format(cheque.RegisterCreditPaymentsInKKM
                                                  ? "{1}Скидка на сумму чека по СК:{0}%"
                                                  : "{1}Скидка на сумму чека по льготе:{0}%",
                                              (100*cheque.SUM_CREDIT/cheque.SUMM).FormatDecimal(2),
                                              Environment.NewLine);
                        }
                        endText =
                            String.Format("{0}{1}{1}{2}", loss, Environment.NewLine,
                                          endText);
                    }

                    // Only when more was received than the cash part of the cheque. Each dot
                    // leader fills the line to exactly _paperWidth: with width 32, the 9-character
                    // label and a 7-character amount get 16 dots.
                    if ((cheque.Recive > cheque.SUM_CASH))
                    {
                        string recivedMoney = "ПОЛУЧЕНО:";
                        string backMoney = "СДАЧА:";

                        string changeString = recivedMoney + new string('.', _paperWidth - (recivedMoney.Length + cheque.Recive.FormatDecimal(2).Length)) + cheque.Recive.FormatDecimal(2);
                        string backString = backMoney + new string('.', _paperWidth - (backMoney.Length + (cheque.Recive- cheque.SUM_CASH).FormatDecimal(2).Length)) + (cheque.Recive -cheque.SUM_CASH).FormatDecimal(2);
                        // The change line is prepended first and the received line after it, so
                        // received is printed above change.
                        endText = String.Format("{0}{1}{2}",
                            string.Join(Environment.NewLine, new[] { backString }),
                            Environment.NewLine, endText);
                        endText = String.Format("{0}{1}{2}",
                            string.Join(Environment.NewLine, new[] { changeString }),
                            Environment.NewLine, endText);
                    }

                    if (cheque.SUM_DISCOUNT > 0)
                    {
                        String sumWithoutDiscount = "СУММА БЕЗ СКИДКИ";
						string sumStr = cheque.SumWithoutDiscount.FormatDecimal(2);
                        String sumWithoutDiscountStr = sumWithoutDiscount + new string('.', _paperWidth-(sumWithoutDiscount.Length+sumStr.Length)) + sumStr;
                        endText = String.Format("{0}{1}{2}",
                            string.Join(Environment.NewLine, new[] { sumWithoutDiscountStr }),
                            Environment.NewLine, endText);
                    }

                    request.RequestDataObject.Footer = endText;

                    ARMLogger.LogMessage(String.Format("Данные для передачи в ККМ {0}", request.ToString()));
                    ArmResponse<ArmReceiptResponseData> armResponse;
                    // A normal receipt is sent in compressed form; a copy sends a separate command
                    // with an empty payload, and its reply is read as a receipt response.
                    if (!cheque.PrintAsCopy)
                    {
                        PriroRiaRequestData requestData = new PriroRiaRequestData
                            {
                                Message = request.ToString(),
                                CompressedSending = true
                            };

                        // This takes the same static lock as SendRequest, so it serializes with
                        // all other requests.
                        lock (LockObj)
                        {
                            ResponseData responseData = _device.SendMessage(requestData);

                            armResponse = ArmUtils.DeserializeObject<ArmResponse<ArmReceiptResponseData>>(responseData.Response);
                        }

                        // This check runs before CheckResult, so this error code produces an
                        // exception with no message, not the device's description.
                        if (armResponse.ResponseBody.ErrorCode == 5003)
                        {
                            // В ККМ не пришел readerid, вызываем исключение типа "ошибка связи" чтобы 
                            // не реализовывать параллельную логику с увеличением счетчика
                            throw new Exception();
                        }
                    }
                    else
                    {
                        var req = new ArmRequest<ArmData>("28")
                        {
                            RequestDataObject = new ArmData()
                        };

                        lock (LockObj)
                        {
                            ResponseData responseData =
                                    _device.SendMessage(
                                    new PriroRiaRequestData(req.ToString()));
                            armResponse = ArmUtils.DeserializeObject<ArmResponse<ArmReceiptResponseData>>(responseData.Response);
                        }
                    }

                    // Both branches end here, so an error result from either throws before the
                    // validation results are cleared or the fiscal data is updated.
                    CheckResult(armResponse.ResponseBody);

                    // Validation results recorded by CheckKizMark are dropped only after the
                    // device has accepted the receipt.
                    ClearKizValidationResults();

                    _fiscalData.FD = armResponse.ResponseDataObject.FiscalDocNumber;
                    _fiscalData.FN = armResponse.ResponseDataObject.FiscalSign.ToString();
                    _lastChequeDateTime = armResponse.ResponseDataObject.DateTime;

                    return armResponse.ResponseDataObject.ReceiptNumber;
            }
        }
        catch (Exception exc)
        {
            ARMLogger.Trace("Ошибка печати чека");
            ARMLogger.Trace(exc.ToString());
            throw;
        }
}

/// <summary>
/// Returns null unless at least one item is marked; otherwise it returns fixed identifier and
/// source-document fields with a value computed from the whole cheque. CreateArmReceiptItem
/// attaches the same data to each item.
/// </summary>
private ChequeBranchRequisite SetAdditionalChequeInfo2(KKM_CHEQUE cheque)
{
    bool isExists = cheque.CHEQUE_ITEMS.Any(i => i.IsKiz);

    if (!isExists)
        return null;


    return new ChequeBranchRequisite
               {
                   IdFOIV = "020",
                   SourceDocumentDate = "14.12.2018",
                   SourceDocumentNumber = "1556",
                   BranchRequisiteValue = GetAdditionalChequeItemInfoValue(cheque)
               };
}

public override DateTime LastChequeDate
{
    get { return _lastChequeDateTime; }
}

/// <summary>
/// Returns null when no item is marked; otherwise it pairs a header and a value, both derived from
/// the cheque.
/// </summary>
private UserExtraRequisite SetAdditionalChequeInfo(KKM_CHEQUE cheque)
{
    bool isExists = cheque.CHEQUE_ITEMS.Any(i => i.IsKiz);

    if (!isExists) return null;

    UserExtraRequisite extraReq = new UserExtraRequisite
    {
        UserExtraRequisiteName = GetAdditionalChequeInfoHeader(cheque),
        UserExtraRequisiteValue = GetAdditionalChequeInfoValue(cheque)
    };
    return extraReq;
}

/// <summary>
/// Non-null only for marked items.
/// </summary>
private string SetAdditionalChequeItemInfo(KKM_CHEQUE_ITEM item)
{
    if (item.IsKiz)
        return GetAdditionalChequeItemInfo(item);
    else return null;
}

/// <summary>
/// Converts one cheque line into a receipt item: the name with optional series and best-before
/// text, price and quantity, combined discount, barcode or marking data, tax type and extra printed
/// lines. For marked items it writes the cheque-level branch requisite into each item.
/// </summary>
private ArmReceiptItem CreateArmReceiptItem(KKM_CHEQUE_ITEM item, KKM_CHEQUE cheque)
{

    var originalItem = new ArmReceiptItem();
    // Both discounts are summed and sent as one negative value: a discount of 15 plus a credit
    // discount of 5 gives -20.
    var itemDiscount = item.SUMM_DISCOUNT + item.CREDIT_DISCOUNT;
    var textToPrint = new System.Text.StringBuilder();
    textToPrint.Append(item.TITLE);
    if (item.SCALING_RATIO_FACTOR)
    {
        // Missing series or best-before values print as eight underscores so they can be filled in
        // by hand.
        textToPrint.Append(
            $" Серия:{ (String.IsNullOrEmpty(item.SERIES) ? "________" : item.SERIES) } СГ:{ (String.IsNullOrEmpty(item.BEST_BEFORE) ? "________" : item.BEST_BEFORE) }");
    }

    // MSSBRF-1846
    int maxTextLength = KkmWrapperSettings.MaxItemNameLength;
    string textToPrintStr = textToPrint.ToString();
    // A positive configured limit applies first and the 128 cap applies to what remains. A limit
    // of 64 cuts a 100-character name to 64, while a limit of 200 still cuts a 150-character name
    // to 128.
    if (maxTextLength > 0 && textToPrintStr.Length > maxTextLength)
        textToPrintStr = textToPrintStr.Substring(0, maxTextLength);
    else if (textToPrintStr.Length > goodsNameMaxLength)
        textToPrintStr = textToPrintStr.Substring(0, goodsNameMaxLength);

    originalItem.ItemName = textToPrintStr;

            // When merging is enabled and the item is a fraction of a pack, the line becomes one
            // unit at the line total: a lot price of 120 with quantity 0.25 becomes price 30,
            // quantity 1.
            if (AppConfigurator.EnableDisassembledItemsMerge && item.Numerator < item.Denominator)//MSSKTM-5381
            {
                originalItem.Price = item.LOT_PRICE_VAT * item.QUANTITY;
                originalItem.Quantity = 1;
            }
            else
            {
                originalItem.Price = item.LOT_PRICE_VAT;
                originalItem.Quantity = item.QUANTITY;
            }

    originalItem.ItemDiscounts = new List<ItemDiscount>
                                             {
                                                 new ItemDiscount
                                                     {
                                                         Value = -itemDiscount,
                                                         Name = string.Empty
                                                     }
                                             };

    originalItem.CalculationSign = 4;
    originalItem.Barcode = new Barcode();

    if (item.IsKiz && !String.IsNullOrEmpty(item.KIZ))
    {

        var kiz = KIZ_MARK.GetKiz(item.KIZ);

        KizValidationResult res;
        kizValidationResults.TryGetValue(kiz, out res);

        string gtin = GetGtinSgtin(kiz);
        string sgtin = GtinConverter.ConvertFromStringToHex(kiz, "");


        // Partial only when the item is a fraction and the denominator differs from the quantity.
        // Both marked branches force Quantity to 1, overriding the merge logic above.
        if (item.Numerator < item.Denominator && item.Denominator != item.QUANTITY)
        {
            originalItem.Barcode.Code = gtin;

            originalItem.MarkingCode = sgtin;

            originalItem.Measurement = 0x00;

            originalItem.Quantity = 1;
           

            originalItem.MarkingCodeProcessingRegime = 0x00; // ни одна проверка не отключена

            // QUANTITY is cast to int for the nominator, so any fractional part is dropped.
            originalItem.FractionalQuantity =
                new FractionalQuantity
                {
                    Nominator = (int)item.QUANTITY,
                    Denominator = item.Denominator
                };

            // Cheque types other than Sell and Return leave GoodsStatus at its default.
            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sell) originalItem.GoodsStatus = 0x02;// статус ЧАСТИЧНОЕ СГ
            else
            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return) originalItem.GoodsStatus = 0x04;// статус ЧАСТИЧНОЕ ВОЗВРАЩЕНО

        }
        else
        {
            originalItem.Barcode.Code = gtin;

            originalItem.MarkingCode = sgtin;

            originalItem.Measurement = 0x00;

            originalItem.Quantity = 1;


            originalItem.MarkingCodeProcessingRegime = 0x00; // ни одна проверка не отключена

            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sell) originalItem.GoodsStatus = 0x01;// статус ЕДИНИЧНЫЙ СГ
            else
            if (cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Return) originalItem.GoodsStatus = 0x03;// статус ЕДИНИЧНЫЙ ВОЗВРАЩЕНО

        }
        }
    else if(!String.IsNullOrEmpty(item.BARCODE))
    {
        GetMarkingType(item.BARCODE);
        string barcode = GtinConverter.ConvertFromStringToHex(item.BARCODE,"");
        // Barcodes of 14 or 13 characters go to Code_1302, 8 characters to Code_1301, and any
        // other length to Code_1300.
        if (item.BARCODE.Length == 14)
        {
            originalItem.Barcode.Code_1302 = barcode;
        }
        else if(item.BARCODE.Length == 13)
        {
            originalItem.Barcode.Code_1302 = barcode;
        }
        else if (item.BARCODE.Length == 8)
        {
            originalItem.Barcode.Code_1301 = barcode;
        }
        else
        {
            originalItem.Barcode.Code_1300 = barcode;
        }
    }
    else
    {
        // Lines with neither a marking code nor a barcode fall back to the internal barcode in
        // Code_1300.
        string barcode = GtinConverter.ConvertFromStringToHex(
            item.INTERNAL_BARCODE,
            "");
        originalItem.Barcode.Code_1300 = barcode;
    }

    originalItem.TaxType = GetTaxType(item);
    originalItem.SubjectSign = 1;

    string resultTextToPrint = string.Empty;

    // The spaces right-align the amount: width 32 with the 7-character label and a 6-character
    // amount gives 19 spaces, followed by a newline.
    if (item.SUMM_DISCOUNT > 0)
    {
        string tempStr0 = "Скидка:";
		string tempStr1 = item.SUMM_DISCOUNT.FormatDecimal(2);

		resultTextToPrint +=
            String.Format("{0}{2}{1}{3}",
               tempStr0,
               tempStr1, 
               new String(' ', _paperWidth - (tempStr0.Length + tempStr1.Length)),
               Environment.NewLine);
    }

    if(!string.IsNullOrEmpty(item.GTIN) && !string.IsNullOrEmpty(item.SGTIN))
            {
               // MSSKTM-5438
               string tempStr0 = " КТН:";

                // The 5-character label, both codes and one extra character must fit in the width,
                // or each is printed on its own line. For width 48, a GTIN of 14 and an SGTIN of
                // 13, 33 < 48, so one line is printed with 48 - 32 = 16 spaces before the SGTIN.
                if (_paperWidth <= (item.GTIN.Length + item.SGTIN.Length + tempStr0.Length+1))
                {
                    resultTextToPrint += string.Format("{0}{1}", tempStr0, Environment.NewLine);
                    resultTextToPrint += string.Format("{0}{1}", item.GTIN, Environment.NewLine);
                    resultTextToPrint += string.Format("{0}{1}", item.SGTIN, Environment.NewLine);
                }
                else
                {
                    resultTextToPrint +=
                        String.Format(
                            "{0}{1}{3}{2}{4}",
                            tempStr0,
                            item.GTIN,
                            item.SGTIN,
                            new String(' ', _paperWidth - (item.GTIN.Length + item.SGTIN.Length + tempStr0.Length)),
                            Environment.NewLine);
                }
            }

    if(item.PRINT_GROUP_BARCODE && !string.IsNullOrEmpty(item.BARCODE))
            {
                // The 9-character label and the barcode are padded to the paper width, with no
                // trailing newline.
                string tempStr0 = " Код СИЗ:";
                resultTextToPrint +=

                    String.Format("{0}{2}{1}", 
                        tempStr0,
                        item.BARCODE, 
                        new String(' ', _paperWidth - (item.BARCODE.Length + tempStr0.Length)));
            }
        originalItem.CalculationSubjectExtraRequisite = SetAdditionalChequeItemInfo(item);
        originalItem.ChequeBranchRequisite = SetAdditionalChequeInfo2(cheque);

    if(!String.IsNullOrEmpty(resultTextToPrint))
        originalItem.ItemText = resultTextToPrint;

    return originalItem;
}

/// <summary>
/// Chooses one of three fixed strings by barcode length: 13, 8, or any other.
/// </summary>
private string GetMarkingType(string barcode)
{
    string result;
    if (barcode.Length == 13)
    {
        result = "$45$0D$";
    }
    else if (barcode.Length == 8)
    {
        result = "$45$08$";
    }
    else
    {
        result = "$00$00$";
    }
    return result;
}

/// <summary>
/// VAT 0 and 10 map to their own types, and every other rate, including any not listed, maps to
/// NDS18.
/// </summary>
private TaxType GetTaxType(KKM_CHEQUE_ITEM item)
{
    TaxType type = TaxType.NDS18;

    switch (item.VAT_SAL)
    {
        case 0:
            type = TaxType.NDSNO;
            break;
        case 10:
            type = TaxType.NDS10;
            break;
        default:
            type = TaxType.NDS18;
            break;
    }

    return type;
}


protected override void DrawString(string str)
{
}

/// <summary>
/// The arguments are not sent; only the operator name goes to the device.
/// </summary>
public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
{
    ARMLogger.Trace("Печать X-отчета.");

    var request = new ArmXReportRequestData
    {
        UserLoginName = OperatorName,
    };

    SendRequest<ArmXReportRequestData, ArmXReportResponseData>("46", request);
}

public void PrintCurrentCalcStateReport()
{
    ARMLogger.Trace("Печать отчета о текущем состоянии расчетов.");

    var request = new ArmSettlementReportRequestData
    {
        UserLoginName = OperatorName,
    };

    SendRequest<ArmSettlementReportRequestData, ArmSettlementReportResponseData>("12", request);
}

/// <summary>
/// Closes the shift on the device and then clears the static session flag, so the next OpenSession
/// call queries the device again.
/// </summary>
public void PrintZReport(KKM_CASH_SESSION cashSession)
{
    ARMLogger.Trace("Печать Z-отчета.");

    // The counters are read before the shift closes and cached, so the first ZReport read after
    // closing returns pre-close values. If they cannot be read, the shift is still closed and no
    // snapshot is kept.
    try
    {
        preZReport = ZReport;
    }
    catch (Exception)
    {
        preZReport = null;
    }

    var request = new ArmShiftCloseRequestData
                      {
                          UserLoginName = OperatorName,
						  Header = HeaderText,
                          UserInn = OperatorInn
                      };

    SendRequest<ArmShiftCloseRequestData, ArmShiftCloseResponseData>("6", request);

    _sessionOpened = false;
}

public void PrintTaxReport()
{
}

/// <summary>
/// The Y-report is printed as non-fiscal text without the header.
/// </summary>
public void PrintYReport(List<KKM_YReportData> yReportData)
{
    ARMLogger.Trace("Печать Y-отчета.");

    PrintNonFiscalDoc(GetYReportData(yReportData), false);
}

/// <summary>
/// Reading asks the device for its clock; assigning sends the new value. Both go through the shared
/// lock and throw on a device error.
/// </summary>
public DateTime KkmDate
{
    get
    {
        ARMLogger.Trace("Получение даты/времени ККМ");

        ArmGetDateTimeResponseData response =
                SendRequest<ArmData, ArmGetDateTimeResponseData>(
                "22",
            new ArmData());

        return response.DateTime;
    }
    set
    {
        ARMLogger.Trace("Изменение даты/времени ККМ");

        ArmSetDateTimeData requestData = new ArmSetDateTimeData
        {
            DateTime = value
        };

        SendRequest<ArmSetDateTimeData, ArmData>("24", requestData);
    }
}


/// <summary>
/// Prints a non-fiscal copy with the header; PrintCheque with PrintAsCopy uses the device's own
/// copy command instead.
/// </summary>
public void PrintChequeCopy(KKM_CHEQUE cheque)
{
    ARMLogger.Trace("Печать копии чека.");
    PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
}

public void OpenDrawer()
{
    ARMLogger.Trace("Открытие денежного ящика.");

    SendRequest<ArmData, ArmRootResponseData>("36", new ArmData());
}

/// <summary>
/// Sent with money operations, receipts and shift closing, and printed above non-fiscal documents
/// when requested.
/// </summary>
public string HeaderText { get; set; }


public string GetKKMState()
{
    return string.Empty;
}

/// <summary>
/// Base receipt footer; PrintCheque prepends its computed blocks above it.
/// </summary>
public string EndText { get; set; }

/// <summary>
/// Opens the shift if needed, then returns shift income minus shift returns, each summing cash,
/// cashless and postpay: 1000 + 500 + 0 - (100 + 0 + 0) = 1400.
/// </summary>
public decimal KKMCashSessionSum
{
    get
    {
        ARMLogger.Trace("Получение счетчиков ККМ.");

        OpenSession();

        ArmKktCountersResponseData response = GetKKTCounters();

        return (response.ShiftTotalCounters.IncomeCounters.CumulativeTotalCash
                   + response.ShiftTotalCounters.IncomeCounters.CumulativeTotalCashless
                   + response.ShiftTotalCounters.IncomeCounters.CumulativeTotalPostpay)
               - (response.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCash
                  + response.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCashless
                  + response.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalPostpay);
    }
}

public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
{
    PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), false);
}

/// <summary>
/// Reads the counters again on every call, with no caching.
/// </summary>
public decimal GetCashSumm()
{
    return GetKKTCounters().MoneyOperationCounters.CashSumm;
}

public string GetKKMNumber()
{
    ARMLogger.Trace("Получение заводского номера ККМ");
    ArmKKTInfoResponseData infoResponse = SendRequest<ArmData, ArmKKTInfoResponseData>(
        "58",
        new ArmData());

    return infoResponse.KKTFactoryNumber;
}

public bool AllowPrintChequeWithoutOpenCashSession
{
    get { return false; }
}

/// <summary>
/// Word-wraps one line to _paperWidth. A word is added only if the current length plus the word is
/// strictly below the width, leaving room for its trailing space. For width 10, "aaa bbb cccc"
/// gives "aaa bbb " and "cccc ". A word that does not fit on an empty line is emitted alone and
/// left unbroken.
/// </summary>
private List<string> SplitString(string str)
{
    string[] items = str.Split(new [] {' '});
    str = string.Empty;

    int lineLimit = _paperWidth;
    int textInLine = 0;

    List<string> result = new List<string>();
    for (int i = 0; i < items.Length; i++)
    {
        {
            if (textInLine + items[i].Length < lineLimit)
            {
                str += items[i] + " ";
                textInLine += (items[i].Length + 1);
            }
            else if (textInLine == 0)
            {
                result.Add(items[i]);
            }
            else
            {
                textInLine = 0;
                result.Add(str);
                // The word that did not fit is retried on the fresh line after the current one is
                // flushed.
                i--;
                str = string.Empty;
            }
        }
    }
    // The last partial line is added even when it is empty.
    result.Add(str);
    return result;
}

/// <summary>
/// Builds one text block: an optional header and a blank line, then every input line wrapped by
/// SplitString and joined with newlines. CleanseString is applied to the whole block, header
/// included, before it is sent.
/// </summary>
protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
{
    ARMLogger.Trace("Печать нефискального документа.");

    ArmNonFiscalDocRequestData requestData = new ArmNonFiscalDocRequestData();

    if (printHeader && !string.IsNullOrWhiteSpace(HeaderText))
    {
        requestData.NonFiscalText = string.Format("{0}{1}{1}", HeaderText, Environment.NewLine);
    }

    var linesList = new List<string>();
    ARMLogger.Trace("lines");
    foreach (var line in lines)
    {
        linesList.AddRange(SplitString(line));
        ARMLogger.Trace(line);
    }
    ARMLogger.Trace("splittedLines");
    foreach (var splitStr in linesList)
    {
        ARMLogger.Trace(splitStr);
    }

    requestData.NonFiscalText += string.Join(Environment.NewLine, linesList);

    requestData.NonFiscalText = requestData.NonFiscalText.CleanseString();

    ARMLogger.Trace(requestData.ToString());
    try
    {
        SendRequest<ArmNonFiscalDocRequestData, ArmNonFiscalDocResponseData>("30", requestData);
    }
    catch (Exception exc)
    {
        ARMLogger.Trace(exc.ToString());
        throw;
    }
}

public bool OpenCashSessionIncrementDocNimber
{
    get { return false; }
}

/// <summary>
/// Returns the snapshot taken by PrintZReport once, so the first read after a shift close reports
/// pre-close values. Otherwise it reads the counters, status and shift data live. Not-reset sums
/// and all VAT sums are reported as 0, and the cash sum and OFD status each make one more device
/// request.
/// </summary>
public KKMZReport ZReport
{
    get
    {
        // Если есть сохраненный z-отчет - возвращаем его вместо реального
        if (preZReport != null)
        {
            var report = new KKMZReport(preZReport.ReportNumber,
                                        preZReport.NotResetSum,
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
            return report;
        }

        int shiftNumber = 0;
        decimal notResetSum = 0;
        int salesCount = 0;
        int returnCount = 0;
        decimal cashInSum = 0;
        decimal cashOutSum = 0;

        decimal salesSumCash = 0;
        decimal salesSumCashless = 0;
        decimal returnsSumCash = 0;
        decimal returnsSumCashless = 0;

        string sn = null;

        try
        {
                ArmKktCountersResponseData counters = GetKKTCounters();

                ArmGetStatusResponseData status = GetStatus();

                FNShortStatusResponseData fnStatus = GetFNShortStatus();

            shiftNumber = fnStatus.ShiftNumber;
            notResetSum = 0;
            salesCount = counters.ShiftTotalCounters.IncomeCounters.ChequesQuantity;
            returnCount = counters.ShiftTotalCounters.IncomeReturnCounters.ChequesQuantity;
            cashInSum = counters.MoneyOperationCounters.IncomeSum;
            cashOutSum = counters.MoneyOperationCounters.OutcomeSum;

            salesSumCash = counters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCash;
            salesSumCashless = counters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCashless;
            returnsSumCash = counters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCash;
            returnsSumCashless = counters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCashless;

            sn = status.FNStatus.FNFactoryNumber;

        }
        catch (Exception exc)
        {
            // Read failures are logged and rethrown, as is a failure of GetCashSumm below.
            ARMLogger.ErrorException("Ошибка получения значений регистров ККМ", exc);
            throw;
        }

        // GetCashSumm runs outside the try block, so its failures are not logged here; OFDStatus
        // catches its own errors.
        return new KKMZReport(shiftNumber, notResetSum, salesCount, returnCount, cashInSum, cashOutSum,
                              salesSumCash, salesSumCashless, returnsSumCash, returnsSumCashless, GetCashSumm(), 0, 0, 0, 0, sn, OFDStatus);
    }
}

public Func<long> GetKKMChequeNumber { get; set; }

/// <summary>
/// Never throws: on any failure it logs the error and reports an empty queue with no date. The date
/// of the first queued document is read only when the queue is non-empty.
/// </summary>
public KKMOFDStatus OFDStatus
{
    get
    {
        int queue = 0;
        DateTime? first = null;

        try
        {
            var status = GetStatus();
            queue = status.OFDStatus.QueueLength;
            if (queue > 0)
                first = status.OFDStatus.FirstQueueDocDateTime;
        }
        catch (Exception exc)
        {
            ARMLogger.Error("Ошибка получения состояния отправки документов ОФД");
            ARMLogger.Error(exc.ToString());
        }

        return new KKMOFDStatus(queue, first);
    }
}

/// <summary>
/// Sums the cash and cashless parts only, so postpay is excluded, unlike KKMCashSessionSum.
/// </summary>
public decimal SalesSum
{
    get
    {
        ArmKktCountersResponseData counters = GetKKTCounters();
        return counters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCash + counters.ShiftTotalCounters.IncomeCounters.CumulativeTotalCashless;
    }
}
public decimal ReturnsSum
{
    get
    {
        ArmKktCountersResponseData counters = GetKKTCounters();
        return counters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCash + counters.ShiftTotalCounters.IncomeReturnCounters.CumulativeTotalCashless;
    }
}

private ArmKktCountersResponseData GetKKTCounters()
{
    ARMLogger.Trace("Получение счетчиков KKT.");

    return SendRequest<ArmData, ArmKktCountersResponseData>(
        "40",
        new ArmData());
}

private ArmGetStatusResponseData GetStatus()
{
            ARMLogger.Trace("Запрос статуса ККМ");

        return SendRequest<ArmData, ArmGetStatusResponseData>(
        "2",
        new ArmData());
}

private FNShortStatusResponseData GetFNShortStatus()
{
    ARMLogger.Trace("Получение параметров смены ФН (номер и состояние).");

    return SendRequest<ArmData, FNShortStatusResponseData>(
        "44",
        new ArmData());
}

/// <summary>
/// Static, so one flag is shared by all instances. Once set, OpenSession makes no device request
/// until PrintZReport clears it.
/// </summary>
private static bool _sessionOpened = false;
private void OpenSession()
{
    try
    {
        if (_sessionOpened)
        {
            return;
        }

        var shiftStatus = GetFNShortStatus();
        // Only a zero shift state causes a shift-open request; any other state just marks the
        // session as open.
        if (shiftStatus.ShiftState == 0x00)
        {
            ARMLogger.Trace("Открытие кассовой смены.");

            var requestData = new ArmShiftOpenRequestData
            {
                UserName = OperatorName
            };

            SendRequest<ArmShiftOpenRequestData, ArmShiftOpenResponseData>("4", requestData);

            _sessionOpened = true;

        }
        else
        {
            _sessionOpened = true;
        }
    }
    catch (Exception exc)
    {
        ARMLogger.Trace("Ошибка Открытия кассовой смены.");
        ARMLogger.Trace(exc.ToString());
        // The error is logged and rethrown unchanged, and the flag stays false, so the next call
        // queries the device again.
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
/// Holds the values from the most recent PrintCheque; before any receipt it returns the initial
/// empty instance.
/// </summary>
public FiscalDocumentData FiscalDocumentData
{
    get { return _fiscalData; }
}

public bool SessionOpened
{
    get { return true; }
}
}
}
