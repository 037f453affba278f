/*
 * Drives a fiscal box over HTTPS with JSON. Each operation may build a JSON body, builds its URL
 * from the stored address and port through GetUrl, and sends it through Request on one shared
 * HttpClient. The reply is read as an envelope with a success flag, a data part and an error part.
 * The address and port setters must run before Initialize, because Initialize changes process-wide
 * TLS settings and then queries the device info. PrintCheque throws when the box reports failure,
 * while the info, Z-report and last-receipt calls only log errors; the Z-report result is kept and
 * later exposed through ZReport.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using ralraRex.ARMCasher.FiscalBox.TransferDataObjects.RequestObjects;
using ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects;
using ralraRex.ARMCommon.Log;
using ralraRex.KKMWrapper;
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox
{
  /// <summary>
  /// Драйвер работы с фискальным боксом
  /// </summary>
  public class FiscalBoxDriver : DefaultKKMDriver, IKkmDriver, IDisposable
  {
    /// <summary>
    /// One client is reused by every request for the life of the driver and is released only by
    /// Dispose, so no call can succeed after Dispose.
    /// </summary>
    private readonly HttpClient Client = new HttpClient();

    /// <summary>
    /// Host name and port read by GetUrl; both stay at their defaults until the IpAddress and
    /// IpPortNumber setters run.
    /// </summary>
    private int _ipPortNumber;
    private string _ipAddress;
    private string _connectionType;
    protected override void PrintQRCode(string qrCode)
    {
      
    }

    /// <summary>
    /// Holds the summary from the last successful Z-report close; the ZReport getter returns it,
    /// and it stays null until such a close.
    /// </summary>
    private KKMZReport _preZReport;

    /// <summary>
    /// Отправка запроса
    /// </summary>
    /// <param name="pMethod">Метод запроса. <see cref="HttpMethod"/></param>
    /// <param name="pUrl">URL запроса</param>
    /// <param name="pJsonContent">Тело запроса</param>
    /// <param name="pHeaders">Заголовки запроса</param>
    /// <param name="timeout">Время ожидания запроса</param>
    private HttpResponseMessage Request(HttpMethod pMethod, string pUrl, string pJsonContent = null,
      Dictionary<string, string> pHeaders = null, int timeout = 30000)
    {
      // Any failure, including a timeout, is written to the trace log and then rethrown unchanged
      // to the caller.
      try {
        var request = new HttpRequestMessage();

        request.Method = pMethod;
        request.RequestUri = new Uri(pUrl);

        if (pHeaders != null) {
          foreach (var pKeyValue in pHeaders) {
            request.Headers.Add(pKeyValue.Key, pKeyValue.Value);
          }
        }

        // Only POST gets a body, so pJsonContent is ignored for GET; a POST with a null
        // pJsonContent still goes through this StringContent path.
        if (pMethod.Method == "POST") {
          var httpContent = new StringContent(pJsonContent, Encoding.UTF8, "application/json");
          request.Content = httpContent;
        }

        ARMLogger.Trace($"FiscalBox request ({pUrl}): {pJsonContent}");
        ARMLogger.Trace($"FiscalBox request HEADERS: {request.Headers}");

        // The token source lets the send be cancelled once the wait below ends.
        var src = new System.Threading.CancellationTokenSource();

        var cancellationToken = src.Token;
        var resultSend = Client.SendAsync(request, cancellationToken);
        // A timeout of zero waits with no limit. Otherwise the call waits up to timeout
        // milliseconds and then cancels. If the send has already finished, cancelling has no
        // effect. If it has not, the task ends cancelled and reading Result throws, which the
        // catch logs and rethrows.
        if (timeout == 0)
          resultSend.Wait();
        else {
          resultSend.Wait(timeout);
          
          src.Cancel();
        }
        
        // The body is read here only for tracing; callers read the same content again to
        // deserialize it.
        var result = resultSend.Result.Content.ReadAsStringAsync();
        ARMLogger.Trace($"FiscalBox response({resultSend.Result.StatusCode}): {result.Result}");
        
        return resultSend.Result;
      }
      catch (Exception e) {
        ARMLogger.Trace(e.ToString());
        
        throw;
      }
    }

    #region Инициализация

    /// <summary>
    /// Установка протокола отправки запроса
    /// </summary>
    protected void SetSecurityProtocol()
    {
      System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
        System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
      System.Net.ServicePointManager.ServerCertificateValidationCallback =
        (sender, certificate, chain, sslPolicyErrors) =>
          sslPolicyErrors == System.Net.Security.SslPolicyErrors.None ||
          string.Equals((sender as System.Net.HttpWebRequest)?.RequestUri.Host, _ipAddress,
            StringComparison.OrdinalIgnoreCase);
      System.Net.ServicePointManager.Expect100Continue = false;
    }

    /// <summary>
    /// Формирование URL запроса
    /// </summary>
    /// <param name="action">Целевое действие. <see cref="ralraRex.ARMCasher.FiscalBox.RequestType"/></param>
    /// <returns></returns>
    private string GetUrl(string action, string extraData = null)
    {
      if (extraData != null) {
        return $"https://{_ipAddress}:{_ipPortNumber}/{action}/{extraData}";
      } else {
        return $"https://{_ipAddress}:{_ipPortNumber}/{action}";
      }
    }

    /// <summary>
    /// Инициализация
    /// </summary>
    public void Initialize()
    {
      // The connection type is fixed here even if the ConnectionType setter ran earlier.
      _connectionType = "TCP/IP";
      // TLS settings must be in place before the first HTTPS call, which KKMInfo makes next.
      SetSecurityProtocol();
      var info = KKMInfo();
      ARMLogger.Trace(info.TerminalId);
      ARMLogger.Trace(info.AppletVersion);
    }

    #endregion

    #region Печать чека

    /// <summary>
    /// Печать строки на принтере
    /// </summary>
    /// <param name="data">Содержимое строки</param>
    /// <exception cref="NotImplementedException"></exception>
    protected override void DrawString(string data)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Печать нефискального чек на принтере
    /// </summary>
    /// <param name="lines">Список строк на печать</param>
    /// <param name="printHeader">TRUE - при печати нефискального чека додбавить заголовок, FALSE - печать нефискального чека без заголовка</param>
    /// <exception cref="NotImplementedException"></exception>
    protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Releases the shared HttpClient; every later Request call then fails.
    /// </summary>
    public void Dispose()
    {
      Client.Dispose();
    }

    /// <summary>
    /// Печать чека
    /// </summary>
    /// <param name="cheque">Данные чека</param>
    /// <param name="kkmName">Название ККМ</param>
    /// <param name="parameters">Дополнительные параметры</param>
    /// <returns>Сквозной номер чека/возврата с фискализацией в определенном кассовом сенансе</returns>
    public long PrintCheque(KKM_CHEQUE cheque, string kkmName, System.Xml.XmlDocument parameters)
    {
      
        // A Sell cheque goes to the create endpoint, and any other cheque type goes to the refuse
        // endpoint, both under the order action.
        var providerMethodName = cheque.CHEQUE_TYPE_ENUM == KKM_ChequeType.Sell ? RequestType.Create : RequestType.Refuse;

        var products = new List<OrderRequest.Product>();
        foreach (var chequeItem in cheque.CHEQUE_ITEMS) {
          var product = new OrderRequest.Product();
          product.Name = chequeItem.GOODS_NAME;
          product.Barcode = chequeItem.BARCODE;
          // Quantity is sent in thousandths, so a quantity of 1.5 becomes 1500; any digits beyond
          // the third decimal are cut off by the cast.
          product.Amount = (long) (chequeItem.QUANTITY * 1000L);
          // The line total is the undiscounted price times quantity, in hundredths. For example,
          // price 12.34 times quantity 2 gives 24.68, sent as 2468.
          product.Price = (long) (chequeItem.PriceWithoutDiscount * chequeItem.QUANTITY * 100L);
          product.ProductPrice = (long) (chequeItem.PriceWithoutDiscount * 100L);
          product.Vat = (long) (chequeItem.VAT_SUM * 100L);
          product.VatPercent = chequeItem.VAT_SAL;
          // Both discount kinds are added together before conversion, so discounts of 1.00 and
          // 0.50 are sent as 150.
          product.Discount = (long) ((chequeItem.SUMM_DISCOUNT + chequeItem.CREDIT_DISCOUNT) * 100L);
          product.DiscountPercent = chequeItem.VAT_SAL;
          product.Other = 0;
          
          products.Add(product);
        }

        var order = new TransferDataObjects.RequestObjects.OrderRequest.Order {
          Number = cheque.KkmChequeNumber,
          Products = products,
          Time = cheque.ChequeDateOfSale.ToString(@"yyyy-MM-dd HH:mm:ss"),
          Cashier = cheque.CashierInfo.Name,
          ReceivedCash = (int) ((cheque.Recive > cheque.SUM_CASH ? cheque.Recive : cheque.SUM_CASH) * 100),
          Change = (int) (cheque.ChangeSum * 100),
          ReceivedCard = (int) (cheque.SUM_CARD * 100),
          OpenCashBox = false,
        };

        // The request carries every cheque line together with the payment totals in a single JSON
        // POST.
        var request = JsonConvert.SerializeObject(order);

        var resultSend = Request(HttpMethod.Post, GetUrl(RequestType.Order, providerMethodName), request);
        var result = resultSend.Content.ReadAsStringAsync();

        var data = JsonConvert.DeserializeObject<TransferDataObjects.ResponseObjects.OrderResponse.Order>(result.Result);

        // A successful reply that has data returns the device's receipt count at once.
        if (data != null) {
          if (data.IsSuccess) {

            if (data.Data != null) {
              
              return data.Data.ReceiptCount;
            }
          }
          if (data.Error != null) {
            ARMLogger.LogMessage("Ответ от ККМ получен с ошибкой");
            ARMLogger.LogMessage("MESSAGE: " + data.Error.Message);
            ARMLogger.LogMessage("CODE: " + data.Error.Code);
          }
        } else {
          ARMLogger.LogMessage("Ответ от ККМ не получен");
        }

        // A missing reply or a failed reply throws, using the device message when there is one. A
        // successful reply with no data falls through and returns 0.
        if (data == null || !data.IsSuccess)
          throw new Exception(data?.Error?.Message ?? "Ответ от ККМ не получен");

        return 0;
    }

    #endregion

    #region Отчеты

    /// <summary>
    /// Queries the device info over GET with a 30-second limit. It returns the data part only on
    /// success, and returns null after logging in every other case.
    /// </summary>
    public InfoResponse.Data KKMInfo()
    {
      var resultSend = Request(HttpMethod.Get, GetUrl(RequestType.Info), null, null, 30000);
      var result = resultSend.Content.ReadAsStringAsync();

      var data = JsonConvert.DeserializeObject<Response<TransferDataObjects.ResponseObjects.InfoResponse.Data>>(result.Result);

      if (data != null) {
        if (data.IsSuccess) {

          if (data.Data != null) {
            return data.Data;
          }
        }
        // On failure the error is logged through LogError, which does nothing when the error part
        // is null.
        LogError(data.Error);
      } else {
        ARMLogger.LogMessage("Ответ от ККМ не получен");
      }

      return null;
    }

    private void LogError(Error error)
    {
      if (error != null) {
        ARMLogger.LogMessage("Ответ от ККМ получен с ошибкой");
        ARMLogger.LogMessage("MESSAGE: " + error.Message);
        ARMLogger.LogMessage("CODE: " + error.Code);
      }
    }

    /// <summary>
    /// Выполнение печати X-отчёта
    /// </summary>
    /// <param name="startReport">
    /// 	<c>TRUE</c> - если нужно начать печать в формате X-отчёта, <c>FALSE</c> - если нужно
    /// остановить печать X-отчёта
    /// </param>
    public void PrintXReport(bool startReport, KKM_CASH_SESSION session)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Выполнение печати Z-отчёта
    /// </summary>
    /// <param name="session">Информация о чек. смене</param>
    public void PrintZReport(KKM_CASH_SESSION session)
    {
      
      // The close flag asks the box to close the shift; the request goes to the Z-report action
      // under the close path.
      var request = new CloseZReportWithPrintRequest.CloseZReportWithPrint {
        CloseZreport = true
      };
      var jsonZReport = JsonConvert.SerializeObject(request);
      
      var resultZReportSend = Request(HttpMethod.Post, GetUrl(RequestType.ZReport, "close"), jsonZReport);
      var resultZReport = resultZReportSend.Content.ReadAsStringAsync();

      var data = JsonConvert.DeserializeObject<TransferDataObjects.ResponseObjects.CloseZReportResponse.CloseZReport>(resultZReport.Result);

      if (data != null) {
        if (data.IsSuccess) {
          if (data.Data != null) {
            // Counts are narrowed from the device totals to int. CashInSum and SalesSumCash both
            // take the cash sales total, and CashOutSum and ReturnsSumCash both take the cash
            // refund total.
            _preZReport = new KKMZReport {
              ReportNumber = data.Data.Number,
              SalesCount = (int) data.Data.TotalSaleCount,
              ReturnsCount = (int) data.Data.TotalRefundCount,
              CashInSum = data.Data.TotalSaleCash,
              CashOutSum = data.Data.TotalRefundCash,
              SalesSumCash = data.Data.TotalSaleCash,
              SalesSumCard = data.Data.TotalSaleCard,
              ReturnsSumCash = data.Data.TotalRefundCash,
              ReturnsSumCard = data.Data.TotalRefundCard
            };
          }
          
        } if (data.Error != null) {
          // The error part is checked whether or not the reply reported success, and the method
          // never throws on a device error.
          ARMLogger.LogMessage("Ответ от ККМ получен с ошибкой");
          ARMLogger.LogMessage("MESSAGE: " + data.Error.Message);
          ARMLogger.LogMessage("CODE: " + data.Error.Code);
        }
      } else {
        ARMLogger.LogMessage("Ответ от ККМ не получен");
      }
    }

    /// <summary>
    /// Выполнение печати Y-отчёта
    /// </summary>
    /// <param name="yReportData"></param>
    public void PrintYReport(List<KKM_YReportData> yReportData)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Печать Секционного отчета
    /// </summary>
    public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Печать текущ. состояние расчетов (без args)
    /// </summary>
    public void PrintCurrentCalcStateReport()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Печать налогового отчета
    /// </summary>
    public void PrintTaxReport()
    {
      throw new NotImplementedException();
    }

    #endregion

    /// <summary>
    /// Дата/время ККМ
    /// </summary>
    public DateTime KkmDate
    {
      get {
        // Each read makes a fresh HTTP call to the device and takes its reported current time; the
        // setter stores nothing.
        var info = KKMInfo();
        return info.CurrentTime;
      }
      set {
      }
    }

    /// <summary>
    /// Количество продаж в текущей смене
    /// </summary>
    public long SalesCount
    {
      get {
        // Each read queries the device, and the value is its receipt count, not a counter kept
        // locally.
        var info = KKMInfo();
        return info.ReceiptCount;
      }
    }

    public void PrintLastCheque()
    {
      
      // Reprints the last receipt with a GET under the order action. The reply is checked only for
      // an error part, which is logged and not thrown.
      var resultSend = Request(HttpMethod.Get, GetUrl(RequestType.Order, RequestType.Print), null, null, 30000);
      var result = resultSend.Content.ReadAsStringAsync();
      
      var requestData = JsonConvert.DeserializeObject<OrderPrintResponse.OrderPrint>(result.Result);

      if (requestData != null) {
        if (requestData.Error != null) {
          ARMLogger.LogMessage("Ответ от ККМ получен с ошибкой");
          ARMLogger.LogMessage("MESSAGE: " + requestData.Error.Message);
          ARMLogger.LogMessage("CODE: " + requestData.Error.Code);
        }
      } else {
        ARMLogger.LogMessage("Ответ от ККМ не получен");
      }
      
    }

    public void PrintChequeCopy(KKM_CHEQUE cheque)
    {
      throw new NotImplementedException();
    }

    public void OpenDrawer()
    {
      throw new NotImplementedException();
    }

    public decimal KKMCashSessionSum { get; private set; }

    public string GetKKMState()
    {
      throw new NotImplementedException();
    }

    public decimal GetCashSumm()
    {
      throw new NotImplementedException();
    }

    public string GetKKMNumber()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Opportunity to validate DateTime and KKMNumber
    /// </summary>
    public KkmDataValidateSupport KkmDataValidateSupport { get; private set; }

    public bool AllowPrintChequeWithoutOpenCashSession { get; private set; }
    public string HeaderText { get; set; }
    public string EndText { get; set; }

    public KKMZReport ZReport
    {
      // Returns the summary cached by PrintZReport, or null if no close has succeeded; the private
      // setter stores nothing.
      get {
        return _preZReport;
      }
      private set {
      }
    }

    public Func<long> GetKKMChequeNumber { get; set; }
    public KKMOFDStatus OFDStatus { get; private set; }

    /// <summary>
    /// Аннулирование последнего чека/возврата
    /// </summary>
    public void Annulate()
    {
      throw new NotImplementedException();
    }


    public decimal SalesSum { get; private set; }

    /// <summary>
    /// Write-only override that stores the port GetUrl uses.
    /// </summary>
    public override int IpPortNumber
    {
      set {
        _ipPortNumber = value;
      }
    }

    /// <summary>
    /// Write-only override that stores the host GetUrl uses; the value is only read when URLs are
    /// built.
    /// </summary>
    public override string IpAddress
    {
      set {
        _ipAddress = value;
      }
    }

    /// <summary>
    /// Initialize later overwrites whatever value is stored here.
    /// </summary>
    public override string ConnectionType
    {
      set {
        _connectionType = value;
      }
    }
    public decimal ReturnsSum { get; private set; }

    /// <summary>
    /// Установка названия оператора в ККМ
    /// </summary>
    public void SetKKMOperatorName()
    {
      throw new NotImplementedException();
    }


    public FiscalDocumentData FiscalDocumentData { get; private set; }

    public bool SessionOpened { get; private set; }

    /// <summary>
    /// The interface member hands the mark-status check to the base driver's method.
    /// </summary>
    bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK c) => base.GetKizMarkProcessStatus(c);
  }
}
