/*
 * A lazy singleton that chooses the serial-port provider. The first read of Provider checks the
 * UseDummySerialPort app setting and caches the chosen provider, so every later caller, such as
 * each BarCodeTextBox, gets the same one.
 */
namespace ralraRex.Common.BarCodes
{
    using System.Configuration;

    public class Factory
    {
        private static Factory _instance = new Factory();
        private ISerialPortProvider _provider;

        private Factory()
        {
        }

        public static Factory Instance
        {
            get
            {
                return _instance;
            }
        }

        public ISerialPortProvider Provider
        {
            get
            {
                if (this._provider == null)
                {
                    // An exact, case-sensitive match. "True" or a missing key selects the real
                    // port.
                    if (ConfigurationManager.AppSettings["UseDummySerialPort"] == "true")
                    {
                        this._provider = new DummySerialPortProvider();
                    }
                    else
                    {
                        this._provider = new SerialPortProvider();
                    }
                }
                return this._provider;
            }
        }
    }
}
