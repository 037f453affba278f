/*
 * Simulates a cash register driver for IKkmDriver with no device behind it. Printing, drawer,
 * deposit, withdrawal and report calls each show a message box with text from KKMSysMessageUtils.
 * Report and cheque-copy printing use the base class's line builders and join their lines with
 * newlines into one box. The only state that changes is a cheque counter, which PrintCheque
 * increments and returns. Status members return fixed values: an open session, non-fiscal mode,
 * zero totals and decimal.MaxValue as the cash sum.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.KKMWrapper;

namespace ralraRex.KKMWrapper {
	internal class KkmMockDriver : DefaultKKMDriver, IKkmDriver, IDisposable {
		/// <summary>
		/// Read and written only through CashRegisterName; nothing else in this class uses it.
		/// </summary>
		private string _cashRegisterName;

		public string Name => "KkmMockDriver";

		public void Initialize() {}

		/// <summary>
		/// The setter discards its value, so reads always give the current local clock.
		/// </summary>
		public DateTime KkmDate {
			get => DateTime.Now;
			set { }
		}

		public void OpenDrawer() {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverCashDrawerOpening());
		}

		/// <summary>
		/// Starts at 0 and is never reset, so the first successful PrintCheque returns 1.
		/// </summary>
		private long KKMChequeNumber { get; set; }

		protected override void PrintQRCode(string qrCode) {}

		public decimal KKMCashSessionSum => 0;

		public string GetKKMState() => "Mock";

		public decimal GetCashSumm() => decimal.MaxValue;

		public string GetKKMNumber() => "0123456789";

		public bool AllowPrintChequeWithoutOpenCashSession => true;

		public override void PrintNonFiscalDoc(string dataString, bool printHeader) {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverNonFiscalDocumentBeenPrinted(dataString));
		}

		protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader) {
			// Joining first lets a multi-line document appear in a single message box through the
			// public overload.
			PrintNonFiscalDoc(string.Join(Environment.NewLine, lines), printHeader);
		}

		public string HeaderText {
			get => string.Empty;
			set { }
		}

		public override bool NonFiscalMode => true;

		public bool OpenCashSessionIncrementDocNumber => false;

		public void CashIn(decimal summ) {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverDepositForAmount(summ));
		}

		public void CashOut(decimal summ) {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverWithdrawalForAmount(summ));
		}

		public string CashRegisterName {
			get => _cashRegisterName;
			set => _cashRegisterName = value;
		}

		public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters) {
			// The throw comes before the increment, so a failed call uses up no cheque number.
			if (AppConfigManager.KkmMockErrorMode) {
				throw new Exception(KKMSysMessageUtils.GetMessageTestDriverErrorModePrintCheque());
			}
			// For example, after two successful prints the counter is 2, and this call makes it 3.
			KKMChequeNumber++;
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverChequePrinted(cheque.ToString()));

			return KKMChequeNumber;
		}

		public void PrintXReport(bool startReport, KKM_CASH_SESSION session) {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverXReportPrinted());
		}

		public void PrintCurrentCalcStateReport() {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverCalcStateReportPrinted());
		}

		public void PrintZReport(KKM_CASH_SESSION session) {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverZReportPrinted());
		}

		public void PrintTaxReport() {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverTaxReportPrinted());
		}

		public void PrintYReport(List<KKM_YReportData> yReportData) {
			MessageBox.Show(string.Join(Environment.NewLine, GetYReportData(yReportData)));
			}

		public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal) {
			MessageBox.Show(string.Join(Environment.NewLine, GetSectionReportToPrint(reportData, summTotal)));
		}

		public void PrintChequeCopy(KKM_CHEQUE cheque) {
			MessageBox.Show(string.Join(Environment.NewLine, GetChequeCopyToPrint(cheque)));
		}

		public KkmDataValidateSupport KkmDataValidateSupport => KkmDataValidateSupport.KkmNumberAndDate;

		public KKMZReport ZReport => null;

		public KKMOFDStatus OFDStatus => new KKMOFDStatus(0, null);

		public string EndText { get; set; }

		protected override void DrawString(string Data) { }

		public Func<long> GetKKMChequeNumber { get; set; }

		public void Annulate() {
			MessageBox.Show(KKMSysMessageUtils.GetMessageTestDriverAnnulate(), "Тестовый драйвер ККМ");
		}

		public decimal SalesSum => 0.00M;

		public decimal ReturnsSum => 0.00M;

		/// <summary>
		/// Only writes a log entry; no other cleanup happens here.
		/// </summary>
		public void Dispose() {
			ARMLogger.Info("Высвобождаем ресурсы, используемые драйвером ККМ.");
		}

		public void SetKKMOperatorName() { }

		public FiscalDocumentData FiscalDocumentData { get; private set; }
		public bool SessionOpened => true;

		/// <summary>
		/// As an explicit interface member, this is reachable only through an IKkmDriver reference,
		/// and it forwards to the base implementation.
		/// </summary>
		bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK kizMark) {
			return base.GetKizMarkProcessStatus(kizMark);
		}
	}
}
