// Stand-in for the Terminals COM component of the Opticon data collection terminals' driver
// (AddIn type library). No terminal can be attached here: the device does not open, and every
// device call returns a nonzero code with its description, as the driver does without a terminal.
namespace AddIn
{
    public class TerminalsClass
    {
        private const int NoDeviceCode = -1;
        private const string NoDeviceText = "Терминал сбора данных не подключен";

        private int deviceEnabled;

        /// <summary>1 - the device is open; opening fails here, so it stays 0.</summary>
        public int DeviceEnabled
        {
            get { return deviceEnabled; }
            set
            {
                ResultDescription = value == 1 ? NoDeviceText : string.Empty;
                deviceEnabled = 0;
            }
        }

        public int ShowProgress { get; set; }

        public string ResultDescription { get; private set; }

        public string Field1 { get; private set; }
        public string Field2 { get; private set; }
        public string Field3 { get; private set; }
        public string Field4 { get; private set; }
        public string Field5 { get; private set; }
        public string Field6 { get; private set; }
        public string Field7 { get; private set; }
        public string Field8 { get; private set; }
        public string Field9 { get; private set; }
        public string Field10 { get; private set; }
        public string Field11 { get; private set; }
        public string Field12 { get; private set; }
        public string Field13 { get; private set; }
        public string Field14 { get; private set; }
        public string Field15 { get; private set; }
        public string Field16 { get; private set; }

        public int BeginReport()
        {
            return Fail();
        }

        public int EndReport()
        {
            ResultDescription = string.Empty;
            return 0;
        }

        public int GetRecordCount()
        {
            return 0;
        }

        public int GetFieldCount()
        {
            return 0;
        }

        public int GetRecord()
        {
            return Fail();
        }

        public void DeleteDevice()
        {
            deviceEnabled = 0;
        }

        private int Fail()
        {
            ResultDescription = NoDeviceText;
            return NoDeviceCode;
        }
    }
}
