// Stand-in for OposFiscalPrinter_CCO, the OPOS fiscal printer (CCO) COM interop the fiscal-register drivers use.
// No device is attached on this machine: every command answers as an absent device (OPOS_E_NOHARDWARE,
// with its error text where the driver reads one), so the drivers take their own error path.
// Only the members the drivers call.
namespace OposFiscalPrinter_CCO
{
    public class OPOSFiscalPrinterClass
    {
        /// <summary>OPOS_E_NOHARDWARE: устройство не отвечает.</summary>
        private const int NoHardware = 107;

        public string AdditionalHeader { get; set; }

        /// <summary>
        /// Always false in this stub, so callers never see the additional-header capability; a real
        /// OPOS control object reports what the attached device supports.
        /// </summary>
        public bool CapAdditionalHeader { get { return false; } }

        public bool DeviceEnabled { get; set; }

        public int FiscalReceiptType { get; set; }

        public int ResultCode { get; private set; }

        public int ResultCodeExtended { get { return NoHardware; } }

        public int Open(string DeviceName)
        {
            return Absent();
        }

        public int ClaimDevice(int Timeout)
        {
            return Absent();
        }

        public int ReleaseDevice()
        {
            return Absent();
        }

        public int Close()
        {
            return Absent();
        }

        public int BeginFiscalReceipt(bool PrintHeader)
        {
            return Absent();
        }

        public int EndFiscalReceipt(bool PrintHeader)
        {
            return Absent();
        }

        public int BeginNonFiscal()
        {
            return Absent();
        }

        public int EndNonFiscal()
        {
            return Absent();
        }

        public int DirectIO(int Command, ref int pData, ref string pString)
        {
            return Absent();
        }

        public int GetData(int DataItem, out int OptArgs, out string Data)
        {
            OptArgs = 0;
            Data = null;
            return Absent();
        }

        public int GetDate(out string Date)
        {
            Date = null;
            return Absent();
        }

        public int PrintNormal(int Station, string Data)
        {
            return Absent();
        }

        public int PrintRecCash(decimal Amount)
        {
            return Absent();
        }

        public int PrintRecItem(string Description, decimal Price, int Quantity, int VatInfo, decimal UnitPrice, string UnitName)
        {
            return Absent();
        }

        public int PrintRecMessage(string Message)
        {
            return Absent();
        }

        public int PrintRecRefund(string Description, decimal Amount, int VatInfo)
        {
            return Absent();
        }

        public int PrintRecSubtotal(decimal Amount)
        {
            return Absent();
        }

        public int PrintRecSubtotalAdjustment(int AdjustmentType, string Description, decimal Amount)
        {
            return Absent();
        }

        public int PrintRecTotal(decimal Total, decimal Payment, string Description)
        {
            return Absent();
        }

        public int PrintXReport()
        {
            return Absent();
        }

        public int PrintZReport()
        {
            return Absent();
        }

        public int ResetPrinter()
        {
            return Absent();
        }

        public int SetDate(string Date)
        {
            return Absent();
        }

        public int SetPOSID(string POSID, string CashierID)
        {
            return Absent();
        }

        /// <summary>Устройство не подключено: команда не выполнена.</summary>
        private int Absent()
        {
            // Each command in this stub ends here whatever its arguments: ResultCode and the
            // return value are both 107, where a real control object runs the command on the
            // device and sets ResultCode from the outcome.
            ResultCode = NoHardware;
            return NoHardware;
        }
    }
}
