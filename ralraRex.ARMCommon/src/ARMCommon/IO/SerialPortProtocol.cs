/*
 * Sends requests to a device over a serial port and polls for the reply. Each send opens the port
 * if needed, clears pending input and writes the request. It then reads whatever bytes have
 * arrived, appending them to the answer until Verifier accepts it or the timeout runs out. Text
 * requests use the same loop, converted through code page 866. Payloads go to KKMLogger, whose
 * buffer Dispose flushes before closing the port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Обмен с устройством через COM-порт. Ответ читается, пока Verifier не признает его полным
    /// или не выйдет Timeout (секунды); между чтениями выдерживается SleepTime (мс).
    /// </summary>
    public class SerialPortProtocol : IDataTransmitter, ISpProtocol
    {
        protected readonly SPSettingsData Settings;
        private SerialPort _port;

        public SerialPortProtocol(SPSettingsData settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
            Settings = settings;
            // Sets the static logger switch, so the most recently constructed transmitter decides
            // logging for the whole process.
            KKMLogger.WriteLogEnabled = settings.WriteLog;
        }

        public IDataVerifier Verifier { get; set; }

        // Текстовый обмен фискальных регистраторов идёт в OEM 866.
        private static readonly Encoding TextEncoding = Encoding.GetEncoding(866);

        public virtual void Connect()
        {
            if (_port != null && _port.IsOpen)
                return;
            // A Speed of zero or less falls back to 9600 baud. Framing is fixed at 8N1, and the
            // reply-loop limit also bounds single reads and writes.
            _port = new SerialPort(Settings.PortName, Settings.Speed > 0 ? (int)Settings.Speed : 9600, Parity.None, 8, StopBits.One)
            {
                ReadTimeout = TimeoutMilliseconds,
                WriteTimeout = TimeoutMilliseconds
            };
            _port.Open();
        }

        public virtual byte[] SendData(byte[] package)
        {
            // This overload always waits for the answer; a call through ISpProtocol with one
            // argument defaults to not waiting.
            return SendData(package, true);
        }

        public virtual byte[] SendData(byte[] data, bool waitAnswer = false)
        {
            EnsureOpen();
            // Discards stale bytes from an earlier exchange so they are not taken as the start of
            // this reply.
            _port.DiscardInBuffer();
            _port.Write(data, 0, data.Length);
            KKMLogger.AddLog("Sending     Data:", HexadecimalConverter.ByteArrayToHexStringSeparated(data, ' '));
            // Without waiting, the reply stays in the port buffer until the next send discards it.
            if (!waitAnswer)
                return new byte[0];

            byte[] answer = new byte[0];
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                // Read is only called when bytes are waiting, so it does not block until
                // ReadTimeout.
                int count = _port.BytesToRead;
                if (count > 0)
                {
                    byte[] chunk = new byte[count];
                    int read = _port.Read(chunk, 0, count);
                    // Only the bytes actually read are appended. For example, if 3 and then 2
                    // bytes arrive, the verifier sees 3 and then 5 bytes; without a Verifier the
                    // first chunk is the whole reply.
                    answer = ArrayConverter.Combine(answer, ArrayConverter.Substring(chunk, 0, read));
                    if (IsCompleted(answer))
                        break;
                }
                if (watch.ElapsedMilliseconds > TimeoutMilliseconds)
                    throw new TimeoutException(string.Format("Нет ответа от устройства на порту {0}", Settings.PortName));
                Thread.Sleep(PollInterval);
            }
            KKMLogger.AddLog("Recieving   Data:", HexadecimalConverter.ByteArrayToHexStringSeparated(answer, ' '));
            return answer;
        }

        public virtual string SendData(string request)
        {
            EnsureOpen();
            _port.DiscardInBuffer();
            byte[] bytes = TextEncoding.GetBytes(request);
            _port.Write(bytes, 0, bytes.Length);
            KKMLogger.AddLog("Sending     Data:", request);

            StringBuilder answer = new StringBuilder();
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                int count = _port.BytesToRead;
                if (count > 0)
                {
                    byte[] chunk = new byte[count];
                    int read = _port.Read(chunk, 0, count);
                    // Code page 866 is single-byte, so decoding each chunk separately cannot split
                    // a character.
                    answer.Append(TextEncoding.GetString(chunk, 0, read));
                    if (Verifier == null || Verifier.RecievingCompleted(answer.ToString()))
                        break;
                }
                if (watch.ElapsedMilliseconds > TimeoutMilliseconds)
                    throw new TimeoutException(string.Format("Нет ответа от устройства на порту {0}", Settings.PortName));
                Thread.Sleep(PollInterval);
            }
            KKMLogger.AddLog("Recieving   Data:", answer.ToString());
            return answer.ToString();
        }

        /// <summary>
        /// Dropping the port makes a later send reopen it through Connect.
        /// </summary>
        public virtual void Dispose()
        {
            KKMLogger.FlushLogsBuffer();
            if (_port != null)
            {
                if (_port.IsOpen)
                    _port.Close();
                _port.Dispose();
                _port = null;
            }
        }

        protected int TimeoutMilliseconds
        {
            // Converts Timeout from seconds to milliseconds, with 10 s when it is zero or less.
            // For example, Timeout 3 gives 3000.
            get { return (Settings.Timeout > 0 ? Settings.Timeout : 10) * 1000; }
        }

        protected int PollInterval
        {
            get { return Settings.SleepTime > 0 ? Settings.SleepTime : 50; }
        }

        private bool IsCompleted(byte[] answer)
        {
            return Verifier == null || Verifier.RecievingCompleted(answer);
        }

        private void EnsureOpen()
        {
            if (_port == null || !_port.IsOpen)
                Connect();
            if (_port == null || !_port.IsOpen)
                throw new IOException(string.Format("Порт {0} не открыт", Settings.PortName));
        }
    }
}
