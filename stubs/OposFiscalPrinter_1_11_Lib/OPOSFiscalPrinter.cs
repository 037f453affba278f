// Stand-in for OposFiscalPrinter_1_11_Lib, the OPOS fiscal printer 1.11 COM interop the fiscal-register drivers use.
// No device is attached on this machine: every command answers as an absent device (OPOS_E_NOHARDWARE,
// with its error text where the driver reads one), so the drivers take their own error path.
// Only the members the drivers call.
namespace OposFiscalPrinter_1_11_Lib
{
    public interface IOPOSFiscalPrinter
    {
        string AdditionalHeader { get; set; }
        bool CapAdditionalHeader { get; }
        bool DeviceEnabled { get; set; }
        string ErrorString { get; }
        int FiscalReceiptType { get; set; }
        int PrinterState { get; }
        int TotalizerType { get; set; }
        int Open(string DeviceName);
        int ClaimDevice(int Timeout);
        int ReleaseDevice();
        int Close();
        int BeginFiscalReceipt(bool PrintHeader);
        int EndFiscalReceipt(bool PrintHeader);
        int BeginNonFiscal();
        int EndNonFiscal();
        int DirectIO(int Command, ref int pData, ref string pString);
        int GetData(int DataItem, out int OptArgs, out string Data);
        int GetDate(out string Date);
        int GetTotalizer(int VatID, int OptArgs, out string Data);
        int GetVatEntry(int VatID, int OptArgs, out int VatRate);
        int PrintNormal(int Station, string Data);
        int PrintRecCash(decimal Amount);
        int PrintRecItem(string Description, decimal Price, int Quantity, int VatInfo, decimal UnitPrice, string UnitName);
        int PrintRecMessage(string Message);
        int PrintRecSubtotal(decimal Amount);
        int PrintRecSubtotalAdjustment(int AdjustmentType, string Description, decimal Amount);
        int PrintRecTotal(decimal Total, decimal Payment, string Description);
        int PrintXReport();
        int PrintZReport();
        int ResetPrinter();
        int SetDate(string Date);
        int SetPOSID(string POSID, string CashierID);
        int SetVatTable();
        int SetVatValue(int VatID, string VatValue);
    }

    public class OPOSFiscalPrinter : IOPOSFiscalPrinter
    {
        /// <summary>OPOS_E_NOHARDWARE: устройство не отвечает.</summary>
        private const int NoHardware = 107;

        public string AdditionalHeader { get; set; }

        /// <summary>
        /// This is fixed at false, so a driver that checks it never sets AdditionalHeader; the real
        /// control reports what its service object supports.
        /// </summary>
        public bool CapAdditionalHeader { get { return false; } }

        /// <summary>
        /// This keeps any value set, even though ClaimDevice never succeeds; the real control
        /// leaves it false for a device that is not claimed.
        /// </summary>
        public bool DeviceEnabled { get; set; }

        public string ErrorString { get; private set; }

        public int FiscalReceiptType { get; set; }

        public int PrinterState { get { return 0; } }

        public int TotalizerType { get; set; }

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

        public int GetTotalizer(int VatID, int OptArgs, out string Data)
        {
            Data = null;
            return Absent();
        }

        public int GetVatEntry(int VatID, int OptArgs, out int VatRate)
        {
            VatRate = 0;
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

        public int SetVatTable()
        {
            return Absent();
        }

        public int SetVatValue(int VatID, string VatValue)
        {
            return Absent();
        }

        /// <summary>Устройство не подключено: команда не выполнена.</summary>
        private int Absent()
        {
            ErrorString = "Нет связи с устройством";
            // Every call gives the same 107, in any order, including Open with any device name and
            // Close after a failed Open; the real control answers OPOS_E_CLOSED to methods called
            // while it is not open.
            return NoHardware;
        }
    }
}
