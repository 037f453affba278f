/*
 * Wraps another IKkmDriver and forwards every member to it unchanged. After a cheque, a cheque
 * copy, an X, Y or Z report, or a drawer opening returns from the wrapped driver, the wrapper
 * raises the matching EventKkmDriver event with itself as sender. Annulment, section, tax,
 * current-state and non-fiscal printing raise nothing, and if the wrapped call throws, no event is
 * raised. Properties are read and written straight through with no caching, and Dispose disposes
 * the wrapped driver, so the wrapper owns it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Драйвер ККМ, через который программа работает с устройством (KkmWrapper.Driver): передаёт
    /// каждый вызов загруженному драйверу и после напечатанного документа (чека, копии, отчёта,
    /// открытия ящика) сообщает о нём событиями EventKkmDriver.
    /// </summary>
    internal sealed class EventRaisingKkmDriver : IKkmDriver
    {
        /// <summary>
        /// Never null after construction, and every member depends on it.
        /// </summary>
        private readonly IKkmDriver _driver;

        public EventRaisingKkmDriver(IKkmDriver driver)
        {
            // Rejecting null here keeps every forwarding member from failing later with
            // NullReferenceException.
            if (driver == null)
                throw new ArgumentNullException("driver");
            _driver = driver;
        }

        /// <summary>Загруженный драйвер устройства.</summary>
        public IKkmDriver Device
        {
            // Event handlers receive the wrapper as sender, so code that needs the device driver
            // itself reads it here.
            get { return _driver; }
        }

        public void Initialize()
        {
            _driver.Initialize();
        }

        public KkmDataValidateSupport KkmDataValidateSupport
        {
            get { return _driver.KkmDataValidateSupport; }
        }

        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            // The result is kept so the event can be raised before returning it; subscribers see
            // the cheque only after the device call has returned.
            long result = _driver.PrintCheque(cheque, kkmName, parameters);
            EventKkmDriver.OnChequePrint(this, cheque);
            return result;
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            _driver.PrintChequeCopy(cheque);
            EventKkmDriver.OnChequeCopyPrint(this, cheque);
        }

        public void Annulate()
        {
            _driver.Annulate();
        }

        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            // The startReport flag and the session are passed through, and the X report event is
            // raised whatever the flag.
            _driver.PrintXReport(startReport, cashSession);
            EventKkmDriver.OnXReportPrint(this);
        }

        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            _driver.PrintZReport(cashSession);
            EventKkmDriver.OnZReportPrint(this);
        }

        public void PrintCurrentCalcStateReport()
        {
            _driver.PrintCurrentCalcStateReport();
        }

        public void PrintTaxReport()
        {
            _driver.PrintTaxReport();
        }

        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            _driver.PrintYReport(yReportData);
            // The Y report data list is handed on as it is; the event carries none of it.
            EventKkmDriver.OnYReportPrint(this);
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            _driver.PrintSectionReport(reportData, summTotal);
        }

        public void PrintNonFiscalDoc(string dataString, bool printHeader)
        {
            _driver.PrintNonFiscalDoc(dataString, printHeader);
        }

        public void OpenDrawer()
        {
            _driver.OpenDrawer();
            // The drawer event is raised only after OpenDrawer returns, and it carries no data
            // about the drawer.
            EventKkmDriver.OnDrawerOpen(this);
        }

        public DateTime KkmDate
        {
            get { return _driver.KkmDate; }
            // Setting KkmDate writes straight to the device driver; the wrapper keeps no copy.
            set { _driver.KkmDate = value; }
        }

        public DateTime LastChequeDate
        {
            get { return _driver.LastChequeDate; }
        }

        public string HeaderText
        {
            get { return _driver.HeaderText; }
            set { _driver.HeaderText = value; }
        }

        public string EndText
        {
            get { return _driver.EndText; }
            set { _driver.EndText = value; }
        }

        public string GetKKMState()
        {
            return _driver.GetKKMState();
        }

        public string GetKKMNumber()
        {
            return _driver.GetKKMNumber();
        }

        public decimal KKMCashSessionSum
        {
            get { return _driver.KKMCashSessionSum; }
        }

        public decimal GetCashSumm()
        {
            return _driver.GetCashSumm();
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get { return _driver.AllowPrintChequeWithoutOpenCashSession; }
        }

        public bool NonFiscalMode
        {
            get { return _driver.NonFiscalMode; }
        }

        public KKMZReport ZReport
        {
            get { return _driver.ZReport; }
        }

        public Func<long> GetKKMChequeNumber
        {
            get { return _driver.GetKKMChequeNumber; }
            // The delegate is stored on the wrapped driver, so a delegate assigned through the
            // wrapper is the one the device driver holds.
            set { _driver.GetKKMChequeNumber = value; }
        }

        public KKMOFDStatus OFDStatus
        {
            get { return _driver.OFDStatus; }
        }

        public FiscalDocumentData FiscalDocumentData
        {
            get { return _driver.FiscalDocumentData; }
        }

        public bool SessionOpened
        {
            get { return _driver.SessionOpened; }
        }

        public decimal SalesSum
        {
            get { return _driver.SalesSum; }
        }

        public decimal ReturnsSum
        {
            get { return _driver.ReturnsSum; }
        }

        public void SetKKMOperatorName()
        {
            _driver.SetKKMOperatorName();
        }

        public bool GetKizMarkProcessStatus(KIZ_MARK kizMark)
        {
            return _driver.GetKizMarkProcessStatus(kizMark);
        }

        public bool CheckKizMark(KIZ_MARK kizMark)
        {
            return _driver.CheckKizMark(kizMark);
        }

        public void RemoveKizMark(string kizBarcode)
        {
            _driver.RemoveKizMark(kizBarcode);
        }

        public void Dispose()
        {
            // Disposing the wrapper disposes the device driver too, so Device must not be used
            // afterwards.
            _driver.Dispose();
        }
    }
}
