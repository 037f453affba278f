/*
 * Drives a fiscal cash register through one shared COM driver object. It turns cheques, cash-in
 * and cash-out operations, reports and date changes into property writes followed by method calls
 * whose return codes are checked. Initialize must run first: it creates and enables the shared
 * object, then programs the VAT captions and rates and the cutter mode. Each device call reads its
 * inputs from properties set just before it, so the order of assignments matters, and values left
 * by one call carry into the next. Z report figures are captured as a snapshot before the report
 * and completed with values read after it.
 */
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.KKMWrapper;
using Interop.AtolKkm_29072011;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.ARMCasher.AtolDriver_29072011
{
  public class AtolDriver : DefaultKKMDriver, IKkmDriver, IDisposable
  {
    /// <summary>
    /// Static, so every instance shares this one device object. It stays null until Initialize
    /// runs, so any member used before then fails on it.
    /// </summary>
    private static FprnM45Class driver = null;
    /// <summary>
    /// Sent as the device password on every mode change, and again by the cash-in and cash-out
    /// operations.
    /// </summary>
    private static string _password = "30";
    /// <summary>
    /// Set to true only after all three VAT captions and rates are written. While it is false,
    /// RegisterVAT adds no tax lines to cheques.
    /// </summary>
    private static bool VAT_SUPPORTED = false;
    /// <summary>
    /// Register snapshot taken by PrintZReport just before the Z report runs. ZReport returns it
    /// once, combined with fresh values, and then clears it.
    /// </summary>
    private KKMZReport preZReport;
    /// <summary>
    /// One-shot cache of the non-resettable sum read right after a Z report. NotResetSum returns it
    /// once and clears it, then falls back to reading the register.
    /// </summary>
    private decimal? notResetSumAfterZReport = new decimal?();

    /// <summary>
    /// Forwards the interface member to the base implementation.
    /// </summary>
    bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK a) => base.GetKizMarkProcessStatus(a);

    /// <summary>
    /// The device must be enabled before the VAT and cutter settings are written, since those
    /// writes go through the shared object.
    /// </summary>
    public void Initialize()
    {
      AtolDriver.driver = new FprnM45Class();
      AtolDriver.driver.DeviceEnabled = true;
      // Enabling is checked by reading the property back. If it stays false, the device's result
      // code and description are logged and a connection error is thrown, and the VAT and cutter
      // settings are never written.
      if (!AtolDriver.driver.DeviceEnabled)
      {
        ARMLogger.Error(string.Format("Не удалось установить связь с ККМ: {0}, {1}", (object) AtolDriver.driver.ResultCode, (object) AtolDriver.driver.ResultDescription));
        throw new Exception(KKMSysMessageUtils.GetMessageFailedToEstablishConnectionWithKkm());
      }
      this.SetVATRates();
      this.SetCutMode();
    }

    private void SetCutMode()
    {
      // When this config flag is set, the device's cutter setting is left as it is.
      if (AppConfigManager.DisableCutModeOverriding)
      {
        ARMLogger.Debug("Изменение режима отрезки отключено в app.config");
      }
      else
      {
        try
        {
          ARMLogger.Debug("Переходим в режим программирования");
          AtolDriver.SetMode(4);
          ARMLogger.Debug("Получаем текущий способ отрезки");
          // Value purpose 51 is both read and written as the same setting. Per the log messages, 2
          // means full cut and is replaced by 1 (partial cut), while any other value is kept.
          int cutMode = Convert.ToInt32(AtolDriver.GetValue(51));
          switch (cutMode)
          {
            case 2:
              ARMLogger.Debug("Стоит полная отрезка чеков в ККМ - меняем на неполную");
              AtolDriver.SetValue(51, 1.0);
              ARMLogger.Debug("Отрезчик настроен");
              break;
            default:
              ARMLogger.Debug(string.Format("Режим отрезки {0} - ничего не меняем", (object) cutMode));
              break;
          }
        }
        catch (Exception ex)
        {
          // Errors are logged and swallowed, so a failed cutter setup does not stop
          // initialization.
          ARMLogger.Error(string.Format("Ошибка при изменении настроек отрезчика ККМ: {0}", (object) ex.Message));
          ARMLogger.Error(ex.StackTrace);
        }
        finally
        {
          ARMLogger.Debug("Выходим из режима программирования");
          // Runs even when entering the mode failed. An error from ResetMode itself is not caught
          // here and leaves Initialize.
          AtolDriver.ResetMode();
        }
      }
    }

    private void SetVATRates()
    {
      try
      {
        ARMLogger.Debug("Переходим в режим программирования");
        // Mode 4 is the mode the log messages call programming mode; every caption and value below
        // is written inside it.
        AtolDriver.SetMode(4);
        ARMLogger.Debug("Устанавливаем ставку НДС 0");
        // Each rate is written as a caption purpose holding the rate's description, plus a
        // matching value purpose holding its percentage: 202 with 15 for 0, 203 with 16 for 10,
        // and 204 with 17 for 18.
        AtolDriver.SetCaption(202, KKMVATRate.ZERO.GetAttributeDescription());
        AtolDriver.SetValue(15, 0.0);
        ARMLogger.Debug("Устанавливаем ставку НДС 10");
        AtolDriver.SetCaption(203, KKMVATRate.TEN.GetAttributeDescription());
        AtolDriver.SetValue(16, 10.0);
        ARMLogger.Debug("Устанавливаем ставку НДС 18");
        AtolDriver.SetCaption(204, KKMVATRate.EIGHTEEN.GetAttributeDescription());
        AtolDriver.SetValue(17, 18.0);
        // Reached only if all six writes succeed, because any failing CheckResult throws into the
        // catch below and skips this line.
        AtolDriver.VAT_SUPPORTED = true;
        ARMLogger.Debug("Налоговые ставки успешно установлены");
      }
      catch (Exception ex)
      {
        // Logged and swallowed, so initialization continues without VAT support.
        ARMLogger.Error(string.Format("Ошибка при записи настроек налоговых ставок: {0}", (object) ex.Message));
        ARMLogger.Error(ex.StackTrace);
      }
      finally
      {
        ARMLogger.Debug("Выходим из режима программирования");
        AtolDriver.ResetMode();
      }
    }

    public KkmDataValidateSupport KkmDataValidateSupport => KkmDataValidateSupport.PAY_FN;

    /// <summary>
    /// Empty override: a QR code passed here produces no output.
    /// </summary>
    protected override void PrintQRCode(string qrCode)
    {
    }

    /// <summary>
    /// The purpose must be assigned before Value and the SetValue call, because the device reads
    /// both properties when the call is made.
    /// </summary>
    private static void SetValue(int purpose, double value)
    {
      AtolDriver.driver.ValuePurpose = purpose;
      AtolDriver.driver.Value = value;
      AtolDriver.CheckResult(AtolDriver.driver.SetValue());
    }

    /// <summary>
    /// The result is read from the Value property after the call. If the call fails, CheckResult
    /// throws before a stale value can be returned.
    /// </summary>
    private static double GetValue(int purpose)
    {
      AtolDriver.driver.ValuePurpose = purpose;
      AtolDriver.CheckResult(AtolDriver.driver.GetValue());
      return AtolDriver.driver.Value;
    }

    private static void SetCaption(int purpose, string value)
    {
      AtolDriver.driver.CaptionPurpose = purpose;
      AtolDriver.driver.Caption = value;
      AtolDriver.CheckResult(AtolDriver.driver.SetCaption());
    }

    /// <summary>
    /// Throws when either the call's return code or the device's own ResultCode is nonzero, so an
    /// error reported only through ResultCode still stops the operation. The exception message is
    /// the device's ResultDescription.
    /// </summary>
    private static void CheckResult(int resultCode)
    {
      if (resultCode == 0 && AtolDriver.driver.ResultCode == 0)
        return;
      ARMLogger.Trace("Ошибка: {0} {1}", (object) AtolDriver.driver.ResultCode, (object) AtolDriver.driver.ResultDescription);
      throw new Exception(AtolDriver.driver.ResultDescription);
    }

    /// <summary>
    /// Mode and password are set on the shared object before SetMode is invoked. A rejected mode or
    /// password surfaces as an exception from CheckResult.
    /// </summary>
    private static void SetMode(int mode)
    {
      AtolDriver.driver.Mode = mode;
      AtolDriver.driver.Password = AtolDriver._password;
      AtolDriver.CheckResult(AtolDriver.driver.SetMode());
    }

    private static void ResetMode() => AtolDriver.CheckResult(AtolDriver.driver.ResetMode());

    private void SaleItem(string goodsName, int quantity, decimal price)
    {
      // A zero quantity returns before any mode change, so nothing is opened on the device.
      if (quantity == 0)
        return;
      // Mode 1 is entered and the header is printed before the item registration opens the cheque.
      AtolDriver.SetMode(1);
      this.PrintIfNotEmpty(this.HeaderText);
      AtolDriver.driver.TextWrap = 2;
      AtolDriver.driver.Name = goodsName;
      // The price goes through double and is rounded to two places, e.g. 99.999 becomes 100.0.
      AtolDriver.driver.Price = Math.Round(Convert.ToDouble(price), 2);
      AtolDriver.driver.Quantity = (double) quantity;
      ARMLogger.Trace("Открытие чека продажи");
      AtolDriver.CheckResult(AtolDriver.driver.Registration());
    }

    /// <summary>
    /// Mirrors SaleItem but registers the line with Return, opening a return cheque instead of a
    /// sale.
    /// </summary>
    private void ReturnSaleItem(string goodsName, int quantity, decimal price)
    {
      if (quantity == 0)
        return;
      AtolDriver.SetMode(1);
      this.PrintIfNotEmpty(this.HeaderText);
      AtolDriver.driver.TextWrap = 2;
      AtolDriver.driver.Name = goodsName;
      AtolDriver.driver.Price = Math.Round(Convert.ToDouble(price), 2);
      AtolDriver.driver.Quantity = (double) quantity;
      ARMLogger.Trace("Открытие чека возврата");
      AtolDriver.CheckResult(AtolDriver.driver.Return());
    }

    /// <summary>
    /// Applies the discount line, VAT lines and payments to the open cheque and closes it. Cash-in
    /// and cash-out documents return at once because no item was registered for them.
    /// </summary>
    private void CloseCheck(KKM_CHEQUE cheque)
    {
      ARMLogger.Trace("Закрытие чека");
      switch (cheque.CHEQUE_TYPE_ENUM)
      {
        case KKM_ChequeType.CASH_INCOME:
        case KKM_ChequeType.CASH_OUTCOME:
          return;
        default:
          bool registerCreditPaymentsInKkm = cheque.RegisterCreditPaymentsInKKM;
          // When the amount received exceeds the total, the received amount is sent as the cash
          // payment; otherwise the cheque's cash share is used. Example: total 90 and received 100
          // sends a cash payment of 100.
          decimal sumCash = cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUM_CASH;
          decimal sumCard = cheque.SUM_CARD;
          // Credit amounts are either registered as a credit payment or folded into the discount.
          // Example: discount 10 and credit 20 give discount 10 and credit payment 20 when credit
          // payments are registered, and discount 30 with no credit payment when they are not.
          decimal sumCreditPayment = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0M;
          decimal sumDiscount = cheque.SUM_DISCOUNT + (cheque.RegisterCreditPaymentsInKKM ? 0M : cheque.SUM_CREDIT);
          decimal sumCredit = cheque.SUM_CREDIT;
          this.PrintIfNotEmpty(this.EndText);
          // The discount is applied to the whole cheque before any payment. With no credit,
          // PrintCheque registers total 90 plus discount 10 as an item of 100, and this discount
          // brings it back to 90.
          if (sumDiscount > 0M)
          {
            AtolDriver.driver.Destination = 0;
            AtolDriver.driver.Summ = Convert.ToDouble(sumDiscount);
            ARMLogger.Trace("Скидки");
            AtolDriver.CheckResult(AtolDriver.driver.SummDiscount());
            // The reimbursement line sits inside the discount branch, so it prints only when some
            // discount was applied. Its wording depends on whether credit payments are registered.
            if (sumCredit > 0M)
            {
              string reimbursementFormat = registerCreditPaymentsInKkm ? "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
              this.DrawString(string.Format(reimbursementFormat, (object) sumCredit));
            }
          }
          // VAT lines go after the discount and before any payment.
          this.RegisterVAT(cheque);
          // Each nonzero payment is registered with its own close type: 0 for cash, 3 for card and
          // 1 for credit, as the trace messages name them. Zero amounts are skipped.
          if (sumCash != 0M)
          {
            AtolDriver.driver.Summ = Convert.ToDouble(sumCash);
            AtolDriver.driver.TypeClose = 0;
            ARMLogger.Trace("Наличные");
            AtolDriver.CheckResult(AtolDriver.driver.Payment());
          }
          if (sumCard != 0M)
          {
            AtolDriver.driver.Summ = Convert.ToDouble(sumCard);
            AtolDriver.driver.TypeClose = 3;
            ARMLogger.Trace("Картой");
            AtolDriver.CheckResult(AtolDriver.driver.Payment());
          }
          if (sumCreditPayment != 0M)
          {
            AtolDriver.driver.Summ = Convert.ToDouble(sumCreditPayment);
            AtolDriver.driver.TypeClose = 1;
            ARMLogger.Trace("Кредитом");
            AtolDriver.CheckResult(AtolDriver.driver.Payment());
          }
          AtolDriver.CheckResult(AtolDriver.driver.CloseCheck());
          ARMLogger.Trace("Закрытие чека завершено");
          // The trailing blank line is printed after the cheque is closed. Any error from it is
          // ignored, so a print failure at this point does not surface.
          try
          {
            this.DrawString(" ");
            break;
          }
          catch
          {
            break;
          }
      }
    }

    public void CashIncome(decimal summ)
    {
      // A zero amount returns without touching the device; otherwise mode 1 is entered and the
      // amount is deposited in one call.
      if (summ == 0M)
        return;
      AtolDriver.SetMode(1);
      AtolDriver.driver.TextWrap = 2;
      AtolDriver.driver.Password = AtolDriver._password;
      AtolDriver.driver.Summ = Convert.ToDouble(summ);
      AtolDriver.CheckResult(AtolDriver.driver.CashIncome());
    }

    public void CashOutcome(decimal summ)
    {
      // Same flow as CashIncome, but the amount is withdrawn.
      if (summ == 0M)
        return;
      AtolDriver.SetMode(1);
      AtolDriver.driver.TextWrap = 2;
      AtolDriver.driver.Password = AtolDriver._password;
      AtolDriver.driver.Summ = Convert.ToDouble(summ);
      AtolDriver.CheckResult(AtolDriver.driver.CashOutcome());
    }

    public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
    {
      ARMLogger.Trace("Печать чека: {0}", (object) cheque.CHEQUE_TYPE_ENUM);
      // A cheque left open on the device is cancelled first. The cheque number is then read before
      // the new document is registered, so the returned number is the register value from before
      // this cheque.
      AtolDriver.driver.GetStatus();
      if (AtolDriver.driver.CheckState != 0)
        AtolDriver.CheckResult(AtolDriver.driver.CancelCheck());
      long kkmChequeNumber = this.KKMChequeNumber;
      switch (cheque.CHEQUE_TYPE_ENUM)
      {
        case KKM_ChequeType.CHEQUE:
          // Sales and returns are registered as a single line at total plus discount; CloseCheck
          // takes the discount off again.
          this.SaleItem("Продажа", 1, cheque.SUMM + cheque.SUM_DISCOUNT);
          break;
        case KKM_ChequeType.RETURN_CHEQUE:
          this.ReturnSaleItem("Возврат", 1, cheque.SUMM + cheque.SUM_DISCOUNT);
          break;
        case KKM_ChequeType.CASH_INCOME:
          this.CashIncome(cheque.SUMM);
          break;
        case KKM_ChequeType.CASH_OUTCOME:
          this.CashOutcome(cheque.SUMM);
          break;
      }
      // Items and footer are printed for every cheque type, including cash-in and cash-out, before
      // CloseCheck runs.
      this.PrintChequeItemsATOL(cheque);
      this.PrintChequeFooterATOL(cheque, parameters, AtolDriver.driver.CharLineLength);
      this.CloseCheck(cheque);
      return kkmChequeNumber;
    }

    private void RegisterVAT(KKM_CHEQUE chq)
    {
      // Adds one tax line per entry from the cheque's VAT sums, each rounded to two places. Keys 0
      // and 10 select those rates, and any other key is registered at the 18 rate.
      if (!AtolDriver.VAT_SUPPORTED)
        return;
      try
      {
        foreach (KeyValuePair<int, Decimal> keyValuePair in chq.GetVatSum())
        {
          AtolDriver.driver.Destination = 0;
          AtolDriver.driver.Summ = Convert.ToDouble(Math.Round(keyValuePair.Value, 2));
          switch (keyValuePair.Key)
          {
            case 0:
              AtolDriver.driver.TaxTypeNumber = KKMVATRate.ZERO.ToInt();
              break;
            case 10:
              AtolDriver.driver.TaxTypeNumber = KKMVATRate.TEN.ToInt();
              break;
            default:
              AtolDriver.driver.TaxTypeNumber = KKMVATRate.EIGHTEEN.ToInt();
              break;
          }
          AtolDriver.CheckResult(AtolDriver.driver.SummTax());
        }
      }
      catch (Exception ex)
      {
        // Logged and swallowed, so the cheque still proceeds to payments without the remaining tax
        // lines.
        ARMLogger.Error(string.Format("Ошибка при регистрации НДС в чеке: {0}", (object) ex.Message));
        ARMLogger.Error(ex.StackTrace);
      }
    }

    protected override void DrawString(string str)
    {
      ARMLogger.Trace("Печать строки: {0}", (object) str);
      // Text wrap is set to 1 for plain lines, while registrations use 2. Because the property is
      // shared, each caller sets its own value.
      AtolDriver.driver.TextWrap = 1;
      AtolDriver.driver.Caption = str;
      AtolDriver.CheckResult(AtolDriver.driver.PrintString());
    }

    public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
    {
      // Cancels any open cheque and prints the cashier line as a separate document. It then runs
      // report type 2 in mode 2 and leaves the mode. The startReport and cashSession arguments are
      // not read.
      AtolDriver.driver.GetStatus();
      if (AtolDriver.driver.CheckState != 0)
        AtolDriver.CheckResult(AtolDriver.driver.CancelCheck());
      AtolDriver.driver.BeginDocument();
      this.DrawString(string.Format("Кассир:{0}", (object) this.OperatorName));
      AtolDriver.driver.EndDocument();
      AtolDriver.SetMode(2);
      AtolDriver.driver.ReportType = 2;
      AtolDriver.CheckResult(AtolDriver.driver.Report());
      AtolDriver.ResetMode();
    }

    public void PrintCurrentCalcStateReport()
    {
    }

    public void PrintZReport(KKM_CASH_SESSION cashSession)
    {
      // The Z report needs its figures taken first. ZReport is read into the snapshot while the
      // shift values are still present, and only then does report type 1 run in mode 3.
      AtolDriver.driver.GetStatus();
      if (AtolDriver.driver.CheckState != 0)
        AtolDriver.CheckResult(AtolDriver.driver.CancelCheck());
      AtolDriver.driver.BeginDocument();
      this.DrawString(string.Format("Кассир:{0}", (object) this.OperatorName));
      this.PrintIfNotEmpty(this.HeaderText);
      AtolDriver.driver.EndDocument();
      AtolDriver.SetMode(3);
      this.preZReport = this.ZReport;
      AtolDriver.driver.ReportType = 1;
      AtolDriver.CheckResult(AtolDriver.driver.Report());
      AtolDriver.ResetMode();
      // The non-resettable sum is read from the device after the report and cached for the next
      // ZReport or NotResetSum read.
      this.notResetSumAfterZReport = new decimal?(this.NotResetSum);
      // An X report is printed right after, with true as the start flag.
      this.PrintXReport(true, cashSession);
    }

    public void PrintTaxReport()
    {
    }

    public void PrintYReport(List<KKM_YReportData> yReportData) => this.PrintNonFiscalDoc(this.GetYReportData((IEnumerable<KKM_YReportData>) yReportData), false);

    public DateTime KkmDate
    {
      get
      {
        // GetStatus fills the date and time properties read below; its return code is not checked.
        AtolDriver.driver.GetStatus();
        return new DateTime(AtolDriver.driver.Year, AtolDriver.driver.Month, AtolDriver.driver.Day, AtolDriver.driver.Hour, AtolDriver.driver.Minute, AtolDriver.driver.Second);
      }
      set
      {
        AtolDriver.driver.Year = value.Year;
        AtolDriver.driver.Month = value.Month;
        AtolDriver.driver.Day = value.Day;
        int result = AtolDriver.driver.SetDate();
        // The date is written before the time. A first SetDate result of -3893 triggers one retry
        // whose result is checked; any other nonzero result throws with the device's description.
        if (result == -3893)
          AtolDriver.CheckResult(AtolDriver.driver.SetDate());
        else if (result != 0)
          throw new Exception(AtolDriver.driver.ResultDescription);
        AtolDriver.driver.Hour = value.Hour;
        AtolDriver.driver.Minute = value.Minute;
        AtolDriver.driver.Second = value.Second;
        AtolDriver.CheckResult(AtolDriver.driver.SetTime());
      }
    }

    public void PrintChequeCopy(KKM_CHEQUE cheque) => this.PrintNonFiscalDoc(this.GetChequeCopyToPrint(cheque), true);

    /// <summary>
    /// Prints the footer and cuts when ForceCut is set, falling back to a full cut if the partial
    /// cut returns nonzero. It then leaves the mode entered by PrintNonFiscalDoc.
    /// </summary>
    private void CloseNonFiscalDoc()
    {
      AtolDriver.driver.PrintFooter();
      if (AppConfigManager.ForceCut && AtolDriver.driver.PartialCut() != 0)
        AtolDriver.driver.FullCut();
      AtolDriver.ResetMode();
    }

    public void OpenDrawer() => AtolDriver.driver.OpenDrawer();

    public void Annulate()
    {
    }

    public string HeaderText { get; set; }

    public string EndText { get; set; }

    /// <summary>
    /// Reads the cheque number from register 19; a failed read throws through CheckResult.
    /// </summary>
    private long KKMChequeNumber
    {
      get
      {
        AtolDriver.driver.RegisterNumber = 19;
        AtolDriver.CheckResult(AtolDriver.driver.GetRegister());
        return (long) AtolDriver.driver.CheckNumber;
      }
    }

    /// <summary>
    /// Reads register 1 for check type 1 and for check type 2 and returns the first minus the
    /// second, e.g. 1000 and 150 give 850. Any open cheque is cancelled and a shift opened first,
    /// so reading this property changes device state.
    /// </summary>
    public decimal KKMCashSessionSum
    {
      get
      {
        AtolDriver.driver.GetStatus();
        if (AtolDriver.driver.CheckState != 0)
          AtolDriver.CheckResult(AtolDriver.driver.CancelCheck());
        AtolDriver.OpenSession();
        AtolDriver.driver.RegisterNumber = 1;
        AtolDriver.driver.CheckType = 1;
        AtolDriver.CheckResult(AtolDriver.driver.GetRegister());
        decimal salesSum = Convert.ToDecimal(AtolDriver.driver.Summ);
        AtolDriver.driver.RegisterNumber = 1;
        AtolDriver.driver.CheckType = 2;
        AtolDriver.CheckResult(AtolDriver.driver.GetRegister());
        decimal returnsSum = Convert.ToDecimal(AtolDriver.driver.Summ);
        return salesSum - returnsSum;
      }
    }

    /// <summary>
    /// Does nothing when a shift is already open. Otherwise it leaves the current mode, enters mode
    /// 1 and opens the shift with no caption. The result of OpenSession is not checked.
    /// </summary>
    private static void OpenSession()
    {
      if (AtolDriver.driver.SessionOpened)
        return;
      AtolDriver.ResetMode();
      AtolDriver.SetMode(1);
      AtolDriver.driver.Caption = null;
      AtolDriver.driver.OpenSession();
    }

    public string GetKKMState() => string.Empty;

    public void PrintSectionReport(
      List<KKM_SectionReportData> reportData,
      decimal summTotal)
    {
      this.PrintNonFiscalDoc(this.GetSectionReportToPrint(reportData, summTotal), false);
    }

    /// <summary>
    /// Returns 0 when GetSumm reports an error, so a failed read looks the same as an empty drawer.
    /// </summary>
    public decimal GetCashSumm() => AtolDriver.driver.GetSumm() != 0 ? 0M : Convert.ToDecimal(AtolDriver.driver.Summ);

    /// <summary>
    /// Register 22 supplies the serial number; a failed read is turned into a device-off exception.
    /// </summary>
    public string GetKKMNumber()
    {
      AtolDriver.driver.RegisterNumber = 22;
      if (AtolDriver.driver.GetRegister() != 0)
        this.ThrowKKMOffException();
      return AtolDriver.driver.SerialNumber;
    }

    public bool AllowPrintChequeWithoutOpenCashSession => false;

    protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
    {
      // Mode 2 is entered here and left by CloseNonFiscalDoc. A null line list still prints the
      // header, if requested, and the footer.
      AtolDriver.SetMode(2);
      if (printHeader)
        this.PrintIfNotEmpty(this.HeaderText);
      if (lines != null)
      {
        foreach (string str in lines)
          this.DrawString(str);
      }
      this.CloseNonFiscalDoc();
    }

    /// <summary>
    /// Returns the cached post-Z-report value once and clears it. Otherwise it reads register 14
    /// with counter type 1 and operation type 0, logging and returning 0 if the read fails.
    /// </summary>
    private decimal NotResetSum
    {
      get
      {
        decimal notResetSum = 0M;
        if (this.notResetSumAfterZReport.HasValue)
        {
          notResetSum = this.notResetSumAfterZReport.Value;
          this.notResetSumAfterZReport = new decimal?();
        }
        else
        {
          AtolDriver.driver.RegisterNumber = 14;
          AtolDriver.driver.CounterType = 1;
          AtolDriver.driver.OperationType = 0;
          if (AtolDriver.driver.GetRegister() == 0)
            notResetSum = Convert.ToDecimal(AtolDriver.driver.Summ);
          else
            ARMLogger.Error(string.Format("Ошибка при получении необнуляемой суммы (регистр 14): {0}", (object) AtolDriver.driver.ResultDescription));
        }
        return notResetSum;
      }
    }

    /// <summary>
    /// Shift number from register 21, or 0 after logging if the read fails.
    /// </summary>
    private int ZReportNumber
    {
      get
      {
        AtolDriver.driver.RegisterNumber = 21;
        if (AtolDriver.driver.GetRegister() == 0)
          return AtolDriver.driver.Session;
        ARMLogger.Error(string.Format("Ошибка при получении номера смены (регистр 21): {0}", (object) AtolDriver.driver.ResultDescription));
        return 0;
      }
    }

    /// <summary>
    /// Returns null after logging when the status call fails.
    /// </summary>
    private string EKLZNum
    {
      get
      {
        if (AtolDriver.driver.EKLZGetStatus() == 0)
          return AtolDriver.driver.SerialNumber;
        ARMLogger.Error(string.Format("Ошибка при получении серийного номера ЭКЛЗ (метод EKLZGetStatus): {0}", (object) AtolDriver.driver.ResultDescription));
        return null;
      }
    }

    /// <summary>
    /// One-shot: with a pending snapshot, the report is built from it plus the current shift number
    /// and non-resettable sum. The snapshot is then cleared, so a second read takes the live path.
    /// </summary>
    public KKMZReport ZReport
    {
      get
      {
        if (this.preZReport != null)
        {
          KKMZReport kkmzReport = new KKMZReport(this.ZReportNumber, this.NotResetSum, this.preZReport.SalesCount, this.preZReport.ReturnsCount, this.preZReport.CashInSum, this.preZReport.CashOutSum, this.preZReport.SalesSumCash, this.preZReport.SalesSumCard, this.preZReport.ReturnsSumCash, this.preZReport.ReturnsSumCard, this.preZReport.CashSum, this.preZReport.SalesSumVAT10, this.preZReport.SalesSumVAT18, this.preZReport.ReturnsSumVAT10, this.preZReport.ReturnsSumVAT18, this.preZReport.EKLZNum, (KKMOFDStatus) null);
          this.preZReport = null;
          return kkmzReport;
        }
        // Live path: each register read that fails is logged and leaves its value at 0. An
        // exception stops the remaining reads but keeps whatever was already gathered.
        int zReportNumber = 0;
        decimal notResetSum = 0M;
        int salesCount = 0;
        int returnsCount = 0;
        decimal cashInSum = 0M;
        decimal cashOutSum = 0M;
        decimal salesSumCash = 0M;
        decimal salesSumCard = 0M;
        decimal returnsSumCash = 0M;
        decimal returnsSumCard = 0M;
        string eklzNum = null;
        try
        {
          zReportNumber = this.ZReportNumber;
          notResetSum = this.NotResetSum;
          eklzNum = this.EKLZNum;
          // Selector properties persist on the shared object, so the CheckType left by the count
          // reads is still set when registers 4 and 5 are read.
          AtolDriver.driver.RegisterNumber = 6;
          AtolDriver.driver.CheckType = 1;
          if (AtolDriver.driver.GetRegister() == 0)
          {
            salesCount = AtolDriver.driver.Count;
          }
          else
          {
            ARMLogger.Error(string.Format("Ошибка при получении количества продаж за смену (регистр 6): {0}", (object) AtolDriver.driver.ResultDescription));
          }
          AtolDriver.driver.RegisterNumber = 6;
          AtolDriver.driver.CheckType = 2;
          if (AtolDriver.driver.GetRegister() == 0)
          {
            returnsCount = AtolDriver.driver.Count;
          }
          else
          {
            ARMLogger.Error(string.Format("Ошибка при получении количества возвратов за смену (регистр 6): {0}", (object) AtolDriver.driver.ResultDescription));
          }
          AtolDriver.driver.RegisterNumber = 4;
          if (AtolDriver.driver.GetRegister() == 0)
          {
            cashInSum = Convert.ToDecimal(AtolDriver.driver.Summ);
          }
          else
          {
            ARMLogger.Error(string.Format("Ошибка при получении суммы внесений (регистр 4): {0}", (object) AtolDriver.driver.ResultDescription));
          }
          AtolDriver.driver.RegisterNumber = 5;
          if (AtolDriver.driver.GetRegister() == 0)
          {
            cashOutSum = Convert.ToDecimal(AtolDriver.driver.Summ);
          }
          else
          {
            ARMLogger.Error(string.Format("Ошибка при получении суммы выплат (регистр 5): {0}", (object) AtolDriver.driver.ResultDescription));
          }
          salesSumCash = this.SalesSumCash;
          salesSumCard = this.SalesSumCard;
          returnsSumCash = this.ReturnsSumCash;
          returnsSumCard = this.ReturnsSumCard;
        }
        catch (Exception ex)
        {
          ARMLogger.ErrorException("Ошибка получения значений регистров ККМ", ex);
        }
        // The four VAT sums are passed as 0. The cash sum comes from GetCashSumm outside the try,
        // so a failed read there yields 0 rather than an exception.
        return new KKMZReport(zReportNumber, notResetSum, salesCount, returnsCount, cashInSum, cashOutSum, salesSumCash, salesSumCard, returnsSumCash, returnsSumCard, this.GetCashSumm(), 0M, 0M, 0M, 0M, eklzNum, (KKMOFDStatus) null);
      }
    }

    public Func<long> GetKKMChequeNumber { get; set; }

    public KKMOFDStatus OFDStatus => null;

    private decimal SalesSumCash
    {
      get
      {
        // The four payment-sum getters each read register 3 with a check type (1 for sales, 2 for
        // returns, per the log messages) and a close type (0 cash, 3 card). The default is zero
        // with two decimal places and is kept when a read fails.
        decimal d = new decimal(0, 0, 0, false, (byte) 2);
        AtolDriver.driver.RegisterNumber = 3;
        AtolDriver.driver.CheckType = 1;
        AtolDriver.driver.TypeClose = 0;
        if (AtolDriver.driver.GetRegister() == 0)
          d = Convert.ToDecimal(AtolDriver.driver.Summ);
        else
          ARMLogger.Error(string.Format("Ошибка при получении суммы наличных платежей (регистр 3): {0}", (object) AtolDriver.driver.ResultDescription));
        return d;
      }
    }

    private decimal SalesSumCard
    {
      get
      {
        decimal d = new decimal(0, 0, 0, false, (byte) 2);
        AtolDriver.driver.RegisterNumber = 3;
        AtolDriver.driver.CheckType = 1;
        AtolDriver.driver.TypeClose = 3;
        if (AtolDriver.driver.GetRegister() == 0)
          d = Convert.ToDecimal(AtolDriver.driver.Summ);
        else
          ARMLogger.Error(string.Format("Ошибка при получении суммы безналичных платежей (регистр 3): {0}", (object) AtolDriver.driver.ResultDescription));
        return d;
      }
    }

    private decimal ReturnsSumCash
    {
      get
      {
        decimal d = new decimal(0, 0, 0, false, (byte) 2);
        AtolDriver.driver.RegisterNumber = 3;
        AtolDriver.driver.CheckType = 2;
        AtolDriver.driver.TypeClose = 0;
        if (AtolDriver.driver.GetRegister() == 0)
          d = Convert.ToDecimal(AtolDriver.driver.Summ);
        else
          ARMLogger.Error(string.Format("Ошибка при получении суммы возвратов (наличные, регистр 3): {0}", (object) AtolDriver.driver.ResultDescription));
        return d;
      }
    }

    private decimal ReturnsSumCard
    {
      get
      {
        decimal d = new decimal(0, 0, 0, false, (byte) 2);
        AtolDriver.driver.RegisterNumber = 3;
        AtolDriver.driver.CheckType = 2;
        AtolDriver.driver.TypeClose = 3;
        if (AtolDriver.driver.GetRegister() == 0)
          d = Convert.ToDecimal(AtolDriver.driver.Summ);
        else
          ARMLogger.Error(string.Format("Ошибка при получении суммы возвратов (безналичные, регистр 3): {0}", (object) AtolDriver.driver.ResultDescription));
        return d;
      }
    }

    /// <summary>
    /// Each part is a separate register read, so the total reflects two device calls.
    /// </summary>
    public decimal SalesSum => this.SalesSumCash + this.SalesSumCard;

    public decimal ReturnsSum => this.ReturnsSumCash + this.ReturnsSumCard;

    public void Dispose()
    {
    }

    public void SetKKMOperatorName()
    {
    }

    public FiscalDocumentData FiscalDocumentData { get; private set; }

    /// <summary>
    /// Constant true, whatever the device's actual shift state.
    /// </summary>
    public bool SessionOpened => true;
  }
}
