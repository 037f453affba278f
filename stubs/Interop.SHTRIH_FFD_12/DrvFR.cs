// Stand-in for Interop.SHTRIH_FFD_12.DrvFR, the COM driver (DrvFR, FFD 1.2) of the Shtrih fiscal registers.
// No device is attached on this machine: every command answers as an absent device (ResultCode -1 with
// its description, as DrvFR reports a lost connection), so the driver takes its own error path.
// Only the members the driver calls.
namespace Interop.SHTRIH_FFD_12
{
    public class DrvFR
    {
        private const int NoConnection = -1;

        public string BarCode { get; set; }
        public TBarcodeAlignment BarcodeAlignment { get; set; }
        public int BarcodeDataLength { get; set; }
        public int BarcodeParameter1 { get; set; }
        public int BarcodeParameter2 { get; set; }
        public int BarcodeParameter3 { get; set; }
        public int BarcodeParameter4 { get; set; }
        public int BarcodeParameter5 { get; set; }
        public int BarcodeStartBlockNumber { get; set; }
        public int BarcodeType { get; set; }
        public string BlockDataHex { get; set; }
        public int BlockNumber { get; set; }
        public int BlockType { get; set; }
        public int CharWidth { get; set; }
        public int CheckItemLocalError { get; set; }
        public int CheckItemLocalResult { get; set; }
        public int CheckItemMode { get; set; }
        public int CheckType { get; set; }
        public decimal ContentsOfCashRegister { get; set; }
        public int ContentsOfOperationRegister { get; set; }
        public string CustomerEmail { get; set; }
        public bool CutType { get; set; }
        public System.DateTime Date { get; set; }
        public string Denominator { get; set; }
        public int Department { get; set; }
        public bool DivisionalQuantity { get; set; }
        public int DocumentNumber { get; set; }
        public int DrawerNumber { get; set; }
        public int ECRAdvancedMode { get; set; }
        public int ECRMode { get; set; }
        public string ECRModeDescription { get; set; }
        public int FNLifeState { get; set; }
        public int FieldNumber { get; set; }
        public string FiscalSignAsString { get; set; }
        public int FontType { get; set; }
        public int ItemStatus { get; set; }
        public int KMServerCheckingStatus { get; set; }
        public int KMServerErrorCode { get; set; }
        public int MarkingType2 { get; set; }
        public int MeasureUnit { get; set; }
        public int MessageCount { get; set; }
        public string Numerator { get; set; }
        public int Password { get; set; }
        public int PaymentItemSign { get; set; }
        public int PaymentTypeSign { get; set; }
        public decimal Price { get; set; }
        public int PrintWidth { get; set; }
        public double Quantity { get; set; }
        public int RegisterNumber { get; set; }
        public int ResultCode { get; private set; }
        public string ResultCodeDescription { get; private set; }
        public decimal RoundingSumm { get; set; }
        public int RowNumber { get; set; }
        public string SerialNumber { get; set; }
        public int SessionNumber { get; set; }
        public string StringForPrinting { get; set; }
        public decimal Summ1 { get; set; }
        public decimal Summ14 { get; set; }
        public decimal Summ2 { get; set; }
        public decimal Summ3 { get; set; }
        public decimal Summ4 { get; set; }
        public string TLVDataHex { get; set; }
        public int TableNumber { get; set; }
        public int TagID { get; set; }
        public int TagNumber { get; set; }
        public int TagType { get; set; }
        public System.DateTime TagValueDateTime { get; set; }
        public decimal TagValueFVLN { get; set; }
        public int TagValueInt { get; set; }
        public string TagValueStr { get; set; }
        public string TagValueVLN { get; set; }
        public int Tax1 { get; set; }
        public int TaxType { get; set; }
        public System.DateTime Time { get; set; }
        public int ValueOfFieldInteger { get; set; }
        public string ValueOfFieldString { get; set; }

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

        public int FNAcceptMakringCode()
        {
            return Absent();
        }

        public int FNAddTag()
        {
            return Absent();
        }

        public int FNBeginSTLVTag()
        {
            return Absent();
        }

        public int FNBuildCalculationStateReport()
        {
            return Absent();
        }

        public int FNCheckItemBarcode()
        {
            return Absent();
        }

        public int FNCloseCheckEx()
        {
            return Absent();
        }

        public int FNFindDocument()
        {
            return Absent();
        }

        public int FNGetCurrentSessionParams()
        {
            return Absent();
        }

        public int FNGetInfoExchangeStatus()
        {
            return Absent();
        }

        public int FNGetNonClearableSumm()
        {
            return Absent();
        }

        public int FNGetSerial()
        {
            return Absent();
        }

        public int FNGetStatus()
        {
            return Absent();
        }

        public int FNOpenSession()
        {
            return Absent();
        }

        public int FNOperation()
        {
            return Absent();
        }

        public int FNSendCustomerEmail()
        {
            return Absent();
        }

        public int FNSendItemBarcode()
        {
            return Absent();
        }

        public int FNSendSTLVTag()
        {
            return Absent();
        }

        public int FNSendSTLVTagOperation()
        {
            return Absent();
        }

        public int FNSendTag()
        {
            return Absent();
        }

        public int FNSendTagOperation()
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

        /// <summary>
        /// ECRMode, ECRAdvancedMode and ECRModeDescription are left as they were, which is zero or
        /// null unless the caller set them; the real driver fills them from the device's answer
        /// when the call succeeds.
        /// </summary>
        public int GetECRStatus()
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

        public int GetTagAsTLV()
        {
            return Absent();
        }

        public int LoadBlockData()
        {
            return Absent();
        }

        public int OpenCheck()
        {
            return Absent();
        }

        public int OpenDrawer()
        {
            return Absent();
        }

        public int OpenSession()
        {
            return Absent();
        }

        public int Print2DBarcode()
        {
            return Absent();
        }

        public int PrintCliche()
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

        public int SetDate()
        {
            return Absent();
        }

        public int SetTime()
        {
            return Absent();
        }

        public int WaitForPrinting()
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
            // Only the result pair is written. Properties that the real driver reads as command
            // arguments, such as Password, Summ1 and StringForPrinting, are never read here.
            // Output properties are never filled, so no command ever gives the caller data from a
            // device.
            ResultCode = NoConnection;
            ResultCodeDescription = "Нет связи с устройством";
            return ResultCode;
        }
    }
}
