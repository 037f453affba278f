/*
 * Chooses a serial-port or TCP transport from the settings' transmission type and registers itself
 * as that transport's verifier. Each byte request is framed by a single 0x05 byte sent before it
 * and a single 0x06 byte sent after it. The caller gets the reply to the middle request.
 */
#region

using System;
using ralraRex.ARMCommon.IO;

#endregion

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    internal class ShtrihDataSender : IDataVerifier, IDataSender
    {
        /// <summary>
        /// Added to the length byte at index 2 to give the full expected reply length, so a length
        /// byte of 5 means a 9-byte reply.
        /// </summary>
        private const int ExtraInfoSize = 4;
  
        private readonly IDataTransmitter _connector;
        private readonly DataTransmitionType _transmitionType;

        public ShtrihDataSender(ISettingsDataTransmitter settings)
        {
            _transmitionType = settings.TransmitionType;
            switch (_transmitionType)
            {
                case DataTransmitionType.SerialPort:
                    _connector = new ShtrihSerialPortProtocol(settings as SPSettingsData);
                    break;
                case DataTransmitionType.TCP:
                    _connector = new ShtrihTransmissionControlProtocol(settings as TCPSettingsData);
                    break;
            }
            // Lets the transport call RecievingCompleted to decide when a reply has fully arrived.
            _connector.Verifier = this;
        }

        public byte[] SendData(byte[] package)
        {
            // Stays empty if the transmission type matches neither case.
            byte[] answer = new byte[0];
            byte[] first  = new byte[] {0x05};
            byte[] second = new byte[] {0x06};

            switch (_transmitionType)
            {
                case DataTransmitionType.SerialPort:
                    var sp = (ISpProtocol) _connector;

                    //Ïîñûëàåì ïåðåä çàïðîñîì 0x05
                    sp.SendData(first, true);

                    // Only this reply is returned; the replies to the 0x05 and 0x06 bytes are
                    // discarded.
                    answer = sp.SendData(package, true);

                    //Ïîñûëàåì ïîñëå çàïðîñà 0x06
                    sp.SendData(second);

                    break;
                case DataTransmitionType.TCP:
                    var t = (ITcpProtocol) _connector;
                    t.Connect();

                    // The 0x05 byte, the request and the 0x06 byte all go through this one stream,
                    // which is disposed after the 0x06 byte is written.
                    using (var stream = t.Client.GetStream())
                    {
                        //Ïîñûëàåì ïåðåä çàïðîñîì 0x05
                        t.SendData(stream, first, true);

                        answer = t.SendData(stream, package, true);

                        //Ïîñûëàåì ïîñëå çàïðîñà 0x06
                        t.SendData(stream, second);
                    }
                    break;
            }
            return answer;
        }

        public bool RecievingCompleted(byte[] response)
        {
            // A lone 0x15 byte counts as a complete reply.
            if (response != null && response.Length == 1 && response[0] == 0x15)
                return true;
            // The reply must start with 0x06, and its length must equal byte [2] plus 4. For
            // example, [0x06, x, 2, a, b, c] has length 6 = 2 + 4.
            if (response != null && response.Length > 3 && response[0] == 0x06 && response[2] + ExtraInfoSize == response.Length)
                return true;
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
