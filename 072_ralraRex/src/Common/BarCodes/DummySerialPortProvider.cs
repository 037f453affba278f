/*
 * Exposes DummySerialPort's static members as an ISerialPortProvider, forwarding each call
 * unchanged. Factory returns it when the UseDummySerialPort setting is exactly "true", and all its
 * instances share one static console-driven port.
 */
namespace ralraRex.Common.BarCodes
{
    public class DummySerialPortProvider : ISerialPortProvider
    {
        public void Close()
        {
            DummySerialPort.Close();
        }

        public void CloseAll()
        {
            DummySerialPort.CloseAll();
        }

        public bool Open()
        {
            return DummySerialPort.Open();
        }

        public void Start(CSerialPort.BarCodeScannedDelegate subscriber)
        {
            DummySerialPort.Start(subscriber);
        }

        public string ComPort
        {
            get
            {
                return DummySerialPort.ComPort;
            }
            set
            {
                DummySerialPort.ComPort = value;
            }
        }
    }
}
