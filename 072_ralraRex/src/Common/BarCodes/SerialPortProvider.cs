/*
 * Exposes CSerialPort's static members as an ISerialPortProvider by forwarding each call
 * unchanged, so every instance drives the same process-wide port. Factory returns it unless
 * UseDummySerialPort is "true".
 */
namespace ralraRex.Common.BarCodes
{
    public class SerialPortProvider : ISerialPortProvider
    {
        public void Close()
        {
            CSerialPort.Close();
        }

        public void CloseAll()
        {
            CSerialPort.CloseAll();
        }

        public bool Open()
        {
            return CSerialPort.Open();
        }

        public void Start(CSerialPort.BarCodeScannedDelegate subscriber)
        {
            CSerialPort.Start(subscriber);
        }

        public string ComPort
        {
            get
            {
                return CSerialPort.ComPort;
            }
            set
            {
                CSerialPort.ComPort = value;
            }
        }
    }
}
