// Stand-in for the PDX45 COM component (CipherLab data collection terminals, PDX1C type library).
// No terminal can be attached here: the component sees no device, and every device call sets a
// nonzero ResultCode with its description, as the component does without a terminal.
namespace PDX1C
{
    public class PDX45
    {
        private const int NoDeviceCode = -1;
        private const string NoDeviceText = "Терминал сбора данных не подключен";

        private bool deviceEnabled;

        /// <summary>Number of terminals found; none here.</summary>
        public int DeviceCount
        {
            get { return 0; }
        }

        public int ResultCode { get; private set; }

        public string ResultDescription { get; private set; }

        public bool ShowProgress { get; set; }

        /// <summary>Enabling fails without a terminal; disabling always succeeds.</summary>
        public bool DeviceEnabled
        {
            get { return deviceEnabled; }
            set
            {
                if (value)
                    Fail();
                else
                    Succeed();
                deviceEnabled = false;
            }
        }

        public int ReportRecordCount
        {
            get { return 0; }
        }

        public int ReportFieldCount
        {
            get { return 0; }
        }

        public int ReportFieldIndex { get; set; }

        public string ReportField
        {
            get { return string.Empty; }
        }

        public string ReportFieldName
        {
            get { return string.Empty; }
        }

        public void BeginReport()
        {
            Fail();
        }

        public void EndReport()
        {
            Succeed();
        }

        public void GetRecord()
        {
            Fail();
        }

        private void Fail()
        {
            ResultCode = NoDeviceCode;
            ResultDescription = NoDeviceText;
        }

        private void Succeed()
        {
            ResultCode = 0;
            ResultDescription = string.Empty;
        }
    }
}
