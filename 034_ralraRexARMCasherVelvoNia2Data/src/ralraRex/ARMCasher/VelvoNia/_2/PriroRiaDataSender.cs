/*
 * Sends requests to a device through a serial-port connector and decides when a reply has fully
 * arrived. PriroRiaDataSender fills in default settings, builds the connector, attaches a
 * PriroRiaDataVerifier to it, and forwards every IDataSender call to that connector. The verifier
 * checks byte replies against a length taken from the packet header, and text replies for a
 * closing ArmResponse tag.
 */
using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.VelvoNia._2
{
    internal class PriroRiaDataSender : IDataSender
    {
        private readonly IDataTransmitter _connector;

        public PriroRiaDataSender(ISettingsDataTransmitter settings)
        {
            // Zero or negative SleepTime and Timeout are replaced by 1000 and 10, changing the
            // caller's settings object in place.
            settings.SleepTime = settings.SleepTime > 0 ? settings.SleepTime : 1000;
            settings.Timeout = settings.Timeout > 0 ? settings.Timeout : 10;
            settings.TransmitionType = DataTransmitionType.SerialPort;
            
            // TransmitionType was just set to SerialPort, so this switch takes that branch.
            // Settings must be an SPSettingsData, since otherwise the as cast hands the protocol
            // null.
            switch (settings.TransmitionType)
            {
                case DataTransmitionType.SerialPort:
                    _connector = new PriroRiaSerialPortProtocol(settings as SPSettingsData);
                    break;

                case DataTransmitionType.TCP:
                    _connector = new PriroRiaSerialPortProtocol(settings as SPSettingsData);
                    break;
            }

            _connector.Verifier = new PriroRiaDataVerifier();
        }

        #region IDataSender Members

        public string SendData(string request)
        {
            return _connector.SendData(request);
        }

        public byte[] SendData(byte[] package)
        {
            return _connector.SendData(package);
        }

        public void Dispose()
        {
            _connector.Dispose();
        }

        public void Connect()
        {
            _connector.Connect();
        }

        #endregion
    }

    internal class PriroRiaDataVerifier : IDataVerifier
    {
        #region IDataVerifier Members

        public bool RecievingCompleted(byte[] response)
        {
            long packageLength = 0;
            string hex = System.BitConverter.ToString(response).Replace("-", "");
            
            if (packageLength == 0)
            {
                if (CompressedProtocol.HeaderRecieved(hex))
                {
                    // The reply is compared as hex text, two characters per byte. A
                    // header-reported payload of 10 bytes gives 70 + 20 + 32 = 122 characters
                    // expected.
                    packageLength = 70 + CompressedProtocol.GetPayloadSize(hex) * 2L + 32;
                    
                    KKMLogger.AddLog("Payload     Size:", packageLength.ToString());
                }
            }

            KKMLogger.AddLog("Response  Length:", hex.Length.ToString());
            
            if ((packageLength != 0) && (hex.Length == packageLength))
                return true;

            return false;
        }

        public bool RecievingCompleted(string response)
        {
            // The closing tag is matched case-insensitively and must appear after the first
            // character.
            if (response.IndexOf("</ArmResponse>", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                return true;

            return false;
        }

        #endregion
    }
}
