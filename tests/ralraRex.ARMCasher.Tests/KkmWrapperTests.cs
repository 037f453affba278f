using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.KKMWrapper;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    [Collection("KkmWrapper")]
    public class KkmWrapperTests : IDisposable
    {
        public void Dispose()
        {
            KkmWrapper.Dispose();
        }

        [Fact]
        public void InitComComponent_LoadsDriverNamedInSettingsAndPrintsThroughIt()
        {
            KkmWrapper.InitComComponent(typeof(KkmWrapperTests).Assembly.GetName().Name, "RecordingDriver", "30", 115200, 3,
                "Аптека", "Спасибо", 5555, "127.0.0.1", true, false, 10, 5, "COM3");

            var driver = Assert.IsType<RecordingDriver>(KkmWrapper.DeviceDriver);
            Assert.True(driver.Initialized);
            Assert.Equal(3, driver.Port);
            Assert.Equal(115200, driver.BaudRate);
            Assert.Equal("Аптека", driver.HeaderText);

            var cheque = new CHEQUE { CHEQUE_TYPE = "RETURN" };
            var kkmCheque = new KKM_CHEQUE(cheque, "Cash", true, 0, DateTime.Now, false, null, null) { SUMM = 12.5m };
            long number = KkmWrapper.Driver.PrintCheque(kkmCheque, "ККМ", null);

            Assert.Equal(42, number);
            Assert.Same(kkmCheque, driver.Printed);

            KkmWrapper.SetDriverEndText("Акция");
            Assert.Equal("Акция", driver.EndText);
        }

        [Fact]
        public void InitComComponent_TestDriverNamedInCashRegisterSettings()
        {
            AppConfigurator.Apply(new Dictionary<string, string>
            {
                { "kkmEnable", "1" }, { "kkmDriverDllPath", "ralraRex.KKMWrapper" }, { "Name", "KkmMockDriver" }, { "portNumber", "4" }
            });
            KKMSettings settings = AppConfigurator.KKMSettings;
            Assert.True(settings.kkmEnable);

            KkmWrapper.InitComComponent(settings.kkmDriverDllPath, settings.Name, settings.password, settings.baudRate, settings.portNumber,
                settings.HeaderText, settings.EndText, settings.ipPortNumber, settings.ipAddress, settings.DiscountPrinting, settings.writeLog,
                settings.sleepTime, settings.timeout, settings.connectionType);

            Assert.Equal("KkmMockDriver", KkmWrapper.DeviceDriver.GetType().Name);
            Assert.Equal("0123456789", KkmWrapper.Driver.GetKKMNumber());
        }

        [Fact]
        public void InitComComponent_UnknownModelInMultiDriverAssemblyFails()
        {
            Assert.Throws<KKMException>(() => KkmWrapper.InitComComponent(typeof(KkmWrapperTests).Assembly.GetName().Name, "Nope",
                null, 0, 0, null, null, 0, null, true, false, 0, 0, null));
            Assert.Null(KkmWrapper.Driver);
        }

        [Fact]
        public void KizMarkCheckedOnceIsRemembered()
        {
            var driver = new RecordingDriver();
            var mark = new KIZ_MARK { Kiz = "0104601234567890215abcde\u001d93dGVz", Nominator = 1, Denominator = 2, ProcessType = KMProcessType.Sale };

            Assert.Equal(KMStatus.MeasuredSold, mark.GetKMStatus());
            Assert.False(((IKkmDriver)driver).GetKizMarkProcessStatus(mark));
            Assert.True(driver.CheckKizMark(mark));
            Assert.True(((IKkmDriver)driver).GetKizMarkProcessStatus(mark));

            driver.RemoveKizMark("0104601234567890215abcde");
            Assert.False(((IKkmDriver)driver).GetKizMarkProcessStatus(mark));
            Assert.Throws<KKMException>(() => driver.Validate(0x1));
        }
    }

    /// <summary>Driver of the tests: records what the wrapper hands it.</summary>
    public class RecordingDriver : DefaultKKMDriver, IKkmDriver
    {
        public bool Initialized;
        public int Port;
        public long BaudRate;
        public KKM_CHEQUE Printed;

        public override int PortNumber { set { Port = value; } }

        public override long PortBaudRate { set { BaudRate = value; } }

        public void Initialize() { Initialized = true; }

        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            Printed = cheque;
            return 42;
        }

        public override bool CheckKizMark(KIZ_MARK kizMark)
        {
            SetKizValidationResult(kizMark.Kiz, new KizValidationResult { KizMark = kizMark, ValidationResult = 3 }, ProcessStatus.Successful);
            return true;
        }

        public void Validate(uint result) { CheckKizValidationResults(result); }

        public KkmDataValidateSupport KkmDataValidateSupport => KkmDataValidateSupport.None;
        public void PrintChequeCopy(KKM_CHEQUE cheque) { }
        public void Annulate() { }
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession) { }
        public void PrintZReport(KKM_CASH_SESSION cashSession) { }
        public void PrintCurrentCalcStateReport() { }
        public void PrintTaxReport() { }
        public void PrintYReport(List<KKM_YReportData> yReportData) { }
        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal) { }
        public void OpenDrawer() { }
        public DateTime KkmDate { get; set; }
        public string HeaderText { get; set; }
        public string EndText { get; set; }
        public string GetKKMState() => string.Empty;
        public string GetKKMNumber() => "1";
        public decimal KKMCashSessionSum => 0;
        public decimal GetCashSumm() => 0;
        public bool AllowPrintChequeWithoutOpenCashSession => true;
        public KKMZReport ZReport => null;
        public Func<long> GetKKMChequeNumber { get; set; }
        public KKMOFDStatus OFDStatus => null;
        public FiscalDocumentData FiscalDocumentData => null;
        public bool SessionOpened => true;
        public decimal SalesSum => 0;
        public decimal ReturnsSum => 0;
        public void SetKKMOperatorName() { }
        public void Dispose() { }
        protected override void DrawString(string data) { }
        protected override void PrintQRCode(string qrCode) { }
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader = false) { }
    }

    /// <summary>Second driver in this assembly, so the model name must pick one.</summary>
    public class OtherDriver : RecordingDriver
    {
    }
}
