/*
 * Wraps a serial or TCP transmitter, chosen from the settings' transmission type, behind the
 * single sender that AtolProtocol uses, and registers itself as that transmitter's verifier. Byte
 * sends, string sends, Connect and Dispose are passed straight through to the transmitter.
 */
using System;
using System.Linq;
using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.AtolDriverUnified
{
    internal class AtolDataSender : IDataVerifier, IDataSender
    {
        private readonly IDataTransmitter _connector;
        private readonly DataTransmitionType _transmitionType;

        public AtolDataSender(ISettingsDataTransmitter settings)
        {
            _transmitionType = settings.TransmitionType;

            // COM settings are passed on as SPSettingsData and TCP settings as TCPSettingsData, so
            // the settings object has to be the matching subclass.
            switch (_transmitionType)
            {
                case DataTransmitionType.COM:
                    _connector = new AtolSerialPortProtocol(settings as SPSettingsData);
                    break;
                case DataTransmitionType.TCP:
                    _connector = new AtolTransmissionControlProtocol(settings as TCPSettingsData);
                    break;
            }

            // подключить верификатор
            _connector.Verifier = this;
        }

        public byte[] SendData(byte[] package)
        {
            return _connector.SendData(package);
        }

        public bool RecievingCompleted(byte[] response)
        {
            // Any non-empty buffer counts as a completed reception; no framing, length or CRC is
            // checked here.
            if (response != null && response.Any())
            {
                return true;
            }
            return false;
        }

        public bool RecievingCompleted(string response)
        {
            throw new NotImplementedException();
        }

        public string SendData(string request)
        {
            return _connector.SendData(request);
        }

        public void Dispose()
        {
            _connector.Dispose();
        }

        public void Connect()
        {
            _connector.Connect();
        }
    }
}
