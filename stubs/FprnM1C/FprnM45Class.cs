// Stand-in for FprnM1C.FprnM45Class, the ATOL fiscal-register COM driver (FprnM45) the driver part uses.
// No device is attached on this machine: every command answers as an absent device (ResultCode -1,
// "no connection", with its ResultDescription), so the driver takes its own error path.
// Only the members the driver calls.
namespace FprnM1C
{
    public class FprnM45Class
    {
        private const int NoConnection = -1;

        /// <summary>Включение устройства: без устройства не включается.</summary>
        public bool DeviceEnabled { get { return false; } set { if (value) Absent(); } }
        
        /// <summary>
        /// DeviceEnabled above always reads false here, and setting it to true only records
        /// ResultCode -1, whereas the real driver opens the port and reads true once a register
        /// answers.
        /// </summary>
        public string Caption { get; set; }
        public int CharLineLength { get; set; }
        public int CheckNumber { get; set; }
        public int CheckState { get; set; }
        public int CheckType { get; set; }
        public int Day { get; set; }
        public int Destination { get; set; }
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Mode { get; set; }
        public int Month { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public double Price { get; set; }
        public double Quantity { get; set; }
        public int RegisterNumber { get; set; }
        public int ReportType { get; set; }
        public int ResultCode { get; private set; }
        public string ResultDescription { get; private set; }
        public int Second { get; set; }
        public string SerialNumber { get; set; }
        public double Summ { get; set; }
        public int TextWrap { get; set; }
        public int TypeClose { get; set; }
        public int Year { get; set; }

        /// <summary>
        /// Every command returns -1 at once and fills none of the properties. After GetStatus,
        /// GetSumm or GetRegister, values such as CheckState, Summ or SerialNumber therefore keep
        /// what the caller last set, whereas the real driver reads them from the device on success.
        /// </summary>
        public int BeginDocument()
        {
            return Absent();
        }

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

        public int EndDocument()
        {
            return Absent();
        }

        public int FullCut()
        {
            return Absent();
        }

        public int GetCurrentMode()
        {
            return Absent();
        }

        public int GetRegister()
        {
            return Absent();
        }

        public int GetStatus()
        {
            return Absent();
        }

        public int GetSumm()
        {
            return Absent();
        }

        public int OpenDrawer()
        {
            return Absent();
        }

        public int PartialCut()
        {
            return Absent();
        }

        public int Payment()
        {
            return Absent();
        }

        public int PrintHeader()
        {
            return Absent();
        }

        public int PrintString()
        {
            return Absent();
        }

        public int Registration()
        {
            return Absent();
        }

        public int Report()
        {
            return Absent();
        }

        public int ResetMode()
        {
            return Absent();
        }

        public int Return()
        {
            return Absent();
        }

        public int SetDate()
        {
            return Absent();
        }

        public int SetMode()
        {
            return Absent();
        }

        public int SetTime()
        {
            return Absent();
        }

        public int SummDiscount()
        {
            return Absent();
        }

        /// <summary>Устройство не подключено: команда не выполнена.</summary>
        private int Absent()
        {
            ResultCode = NoConnection;
            ResultDescription = "Нет связи с устройством";
            return ResultCode;
        }
    }
}
