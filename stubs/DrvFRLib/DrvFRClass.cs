// Stand-in for DrvFRLib.DrvFRClass, the COM driver (DrvFR) of the Shtrih fiscal registers. No device
// is attached on this machine: every command answers as an absent device (ResultCode -1 with its
// description, as DrvFR reports a lost connection), so the drivers take their own error path.
// Only the members the drivers call.
namespace DrvFRLib
{
    public class DrvFRClass
    {
        private const int NoConnection = -1;

        public int CharWidth { get; set; }
        public decimal ContentsOfCashRegister { get; set; }
        public int ContentsOfOperationRegister { get; set; }
        public bool CutType { get; set; }
        public System.DateTime Date { get; set; }
        public int Department { get; set; }
        public int DrawerNumber { get; set; }
        public int ECRAdvancedMode { get; set; }
        public int ECRMode { get; set; }
        public string ECRModeDescription { get; set; }
        public string EKLZNumber { get; set; }
        public int FieldNumber { get; set; }
        public int FontType { get; set; }
        public int Password { get; set; }
        public decimal Price { get; set; }
        public int PrintWidth { get; set; }
        public double Quantity { get; set; }
        public int QuantityFormat { get; set; }
        public bool ReceiptRibbonOpticalSensor { get; set; }
        public int RegisterNumber { get; set; }
        public int RegistrationNumber { get; set; }
        public int ResultCode { get; private set; }
        public string ResultCodeDescription { get; private set; }
        public int RowNumber { get; set; }
        public string SerialNumber { get; set; }
        public int SessionNumber { get; set; }
        public string StringForPrinting { get; set; }
        public decimal Summ1 { get; set; }
        public decimal Summ2 { get; set; }
        public decimal Summ3 { get; set; }
        public decimal Summ4 { get; set; }
        public int TableNumber { get; set; }
        public int Tax1 { get; set; }
        public int Tax2 { get; set; }
        public int Tax3 { get; set; }
        public int Tax4 { get; set; }
        public System.DateTime Time { get; set; }
        public bool TypeOfSumOfEntriesFM { get; set; }
        public int ValueOfFieldInteger { get; set; }
        public string ValueOfFieldString { get; set; }

        /// <summary>
        /// Every command here returns -1 at once and fills none of the properties. After
        /// GetECRStatus or GetCashReg, values such as ECRMode or ContentsOfCashRegister therefore
        /// keep whatever the caller last set, whereas the real driver reads them from the register
        /// when the command succeeds.
        /// </summary>
        public int CancelCheck()
        {
            return Absent();
        }

        public int CashIncome()
        {
            return Absent();
        }

        public int CashOutcome()
        {
            return Absent();
        }

        public int CloseCheck()
        {
            return Absent();
        }

        public int ConfirmDate()
        {
            return Absent();
        }

        public int ContinuePrint()
        {
            return Absent();
        }

        public int CutCheck()
        {
            return Absent();
        }

        public int Discount()
        {
            return Absent();
        }

        public int GetCashReg()
        {
            return Absent();
        }

        public int GetDeviceMetrics()
        {
            return Absent();
        }

        public int GetECRStatus()
        {
            return Absent();
        }

        public int GetEKLZSerialNumber()
        {
            return Absent();
        }

        public int GetFMRecordsSum()
        {
            return Absent();
        }

        public int GetFontMetrics()
        {
            return Absent();
        }

        public int GetOperationReg()
        {
            return Absent();
        }

        public int GetShortECRStatus()
        {
            return Absent();
        }

        public int OpenDrawer()
        {
            return Absent();
        }

        public int PrintHeader()
        {
            return Absent();
        }

        public int PrintReportWithCleaning()
        {
            return Absent();
        }

        public int PrintReportWithoutCleaning()
        {
            return Absent();
        }

        public int PrintString()
        {
            return Absent();
        }

        public int PrintTaxReport()
        {
            return Absent();
        }

        public int PrintWideString()
        {
            return Absent();
        }

        public int ReadTable()
        {
            return Absent();
        }

        public int ReturnSale()
        {
            return Absent();
        }

        public int Sale()
        {
            return Absent();
        }

        public int SetDate()
        {
            return Absent();
        }

        public int SetTime()
        {
            return Absent();
        }

        public int WriteTable()
        {
            return Absent();
        }

        /// <summary>Устройство не подключено: команда не выполнена.</summary>
        private int Absent()
        {
            ResultCode = NoConnection;
            ResultCodeDescription = "Нет связи с устройством";
            return ResultCode;
        }
    }
}
