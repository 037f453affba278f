// Stand-in for Line1C.Line45Class, the COM driver of the ATOL customer displays.
// No display is attached on this machine: enabling it and every command answer as an absent device
// (result -1, ResultDescription "no connection"), as the display driver reports a lost connection.
// Only the members the cash register's display driver calls.
namespace Line1C
{
    public class Line45Class
    {
        private const int NoConnection = -1;

        /// <summary>Включение дисплея: без устройства не включается.</summary>
        public bool DeviceEnabled { get { return false; } set { if (value) Absent(); } }
        
        public int ResultCode { get; private set; }
        public string ResultDescription { get; private set; }

        public int Clear()
        {
            return Absent();
        }

        public int ClearText()
        {
            return Absent();
        }

        public int CreateWindow(int window, int row, int height, int width, int virtualHeight, int virtualWidth)
        {
            return Absent();
        }

        public int DisplayTextAt(int window, int column, string text, int attribute)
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
