/*
 * Sends requests to a device over TCP and polls the network stream, appending each read to the
 * answer until Verifier accepts it or the timeout runs out. The binary and text sends connect on
 * demand through EnsureConnected, while the stream overload writes to whatever stream it is given.
 * Text is encoded in code page 866. Payloads are logged through KKMLogger, whose buffer Dispose
 * flushes before closing the client.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Обмен с устройством по TCP/IP. Ответ читается, пока Verifier не признает его полным или не
    /// выйдет Timeout (секунды); между чтениями выдерживается SleepTime (мс).
    /// </summary>
    public class TransmissionControlProtocol : IDataTransmitter, ITcpProtocol
    {
        protected readonly TCPSettingsData Settings;

        public TransmissionControlProtocol(TCPSettingsData settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
            Settings = settings;
            // Sets the process-wide logger switch, so the most recently constructed transmitter
            // decides.
            KKMLogger.WriteLogEnabled = settings.WriteLog;
        }

        public IDataVerifier Verifier { get; set; }

        public TcpClient Client { get; private set; }

        // Текстовый обмен фискальных регистраторов идёт в OEM 866.
        private static readonly Encoding TextEncoding = Encoding.GetEncoding(866);

        /// <summary>
        /// Открывает новое подключение (прежнее закрывается).
        /// </summary>
        public virtual void Connect()
        {
            // Closes any earlier client first, so reconnecting does not leave the old one open.
            CloseClient();
            // The reply-loop limit also bounds single blocking socket reads and writes.
            Client = new TcpClient
            {
                ReceiveTimeout = TimeoutMilliseconds,
                SendTimeout = TimeoutMilliseconds
            };
            Client.Connect(Settings.IpAddress, Settings.IpPortNumber);
        }

        public virtual byte[] SendData(byte[] package)
        {
            EnsureConnected();
            return SendData(Client.GetStream(), package, true);
        }

        /// <summary>
        /// The stream is neither checked nor opened here; the caller must pass one from a connected
        /// client.
        /// </summary>
        public virtual byte[] SendData(NetworkStream stream, byte[] data, bool waitAnswer = false)
        {
            stream.Write(data, 0, data.Length);
            KKMLogger.AddLog("Sending     Data:", HexadecimalConverter.ByteArrayToHexStringSeparated(data, ' '));
            if (!waitAnswer)
                return new byte[0];

            byte[] answer = new byte[0];
            byte[] buffer = new byte[4096];
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                // Read is only called when data has arrived, so it does not block.
                if (stream.DataAvailable)
                {
                    // Reads up to 4096 bytes per pass. A longer reply is combined over several
                    // passes, for example 5000 bytes as 4096 and then 904.
                    int read = stream.Read(buffer, 0, buffer.Length);
                    answer = ArrayConverter.Combine(answer, ArrayConverter.Substring(buffer, 0, read));
                    // Without a Verifier, the first read is taken as the whole reply.
                    if (Verifier == null || Verifier.RecievingCompleted(answer))
                        break;
                }
                if (watch.ElapsedMilliseconds > TimeoutMilliseconds)
                    throw new TimeoutException(string.Format("Нет ответа от устройства {0}:{1}", Settings.IpAddress, Settings.IpPortNumber));
                Thread.Sleep(PollInterval);
            }
            KKMLogger.AddLog("Recieving   Data:", HexadecimalConverter.ByteArrayToHexStringSeparated(answer, ' '));
            return answer;
        }

        public virtual string SendData(string request)
        {
            EnsureConnected();
            NetworkStream stream = Client.GetStream();
            byte[] bytes = TextEncoding.GetBytes(request);
            stream.Write(bytes, 0, bytes.Length);
            KKMLogger.AddLog("Sending     Data:", request);

            StringBuilder answer = new StringBuilder();
            byte[] buffer = new byte[4096];
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                if (stream.DataAvailable)
                {
                    int read = stream.Read(buffer, 0, buffer.Length);
                    // Code page 866 is single-byte, so no character spans two reads.
                    answer.Append(TextEncoding.GetString(buffer, 0, read));
                    if (Verifier == null || Verifier.RecievingCompleted(answer.ToString()))
                        break;
                }
                if (watch.ElapsedMilliseconds > TimeoutMilliseconds)
                    throw new TimeoutException(string.Format("Нет ответа от устройства {0}:{1}", Settings.IpAddress, Settings.IpPortNumber));
                Thread.Sleep(PollInterval);
            }
            KKMLogger.AddLog("Recieving   Data:", answer.ToString());
            return answer.ToString();
        }

        public virtual void Dispose()
        {
            KKMLogger.FlushLogsBuffer();
            CloseClient();
        }

        protected int TimeoutMilliseconds
        {
            // Converts Timeout from seconds to milliseconds, with 10 s when it is zero or less.
            // For example, Timeout 5 gives 5000.
            get { return (Settings.Timeout > 0 ? Settings.Timeout : 10) * 1000; }
        }

        protected int PollInterval
        {
            // Pause between polls in milliseconds, 50 when SleepTime is zero or less.
            get { return Settings.SleepTime > 0 ? Settings.SleepTime : 50; }
        }

        private void EnsureConnected()
        {
            // A missing or disconnected client is replaced by a fresh Connect.
            if (Client == null || !Client.Connected)
                Connect();
        }

        private void CloseClient()
        {
            if (Client != null)
            {
                Client.Close();
                // A null Client makes the next EnsureConnected reconnect.
                Client = null;
            }
        }
    }
}
