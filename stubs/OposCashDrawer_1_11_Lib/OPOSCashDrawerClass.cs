// Stand-in for OposCashDrawer_1_11_Lib, the OPOS cash drawer 1.11 COM interop the fiscal-register drivers use.
// No device is attached on this machine: every command answers as an absent device (OPOS_E_NOHARDWARE,
// with its error text where the driver reads one), so the drivers take their own error path.
// Only the members the drivers call.
namespace OposCashDrawer_1_11_Lib
{
    public interface IOPOSCashDrawer
    {
        bool DeviceEnabled { get; set; }
        bool DrawerOpened { get; }
        int Open(string DeviceName);
        int ClaimDevice(int Timeout);
        int ReleaseDevice();
        int Close();
        int OpenDrawer();
    }

    public class OPOSCashDrawerClass : IOPOSCashDrawer
    {
        /// <summary>OPOS_E_NOHARDWARE: устройство не отвечает.</summary>
        private const int NoHardware = 107;

        public bool DeviceEnabled { get; set; }

        public bool DrawerOpened { get { return false; } }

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

        public int OpenDrawer()
        {
            return Absent();
        }

        /// <summary>Устройство не подключено: команда не выполнена.</summary>
        private int Absent()
        {
            return NoHardware;
        }
    }
}
