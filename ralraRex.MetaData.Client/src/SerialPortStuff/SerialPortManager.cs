/*
 * Singleton that owns the serial port named in the application settings and turns the incoming
 * bytes into lines. Adding a DataReceived handler opens the port, and removing the last handler
 * closes it; both happen under the shared lock. The port's own event reads the available bytes,
 * buffers them until CR or LF, and raises DataReceived with the raw bytes and their text in the
 * system default encoding. Without a configured port name the instance still exists, but it has no
 * port and never raises the event.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO.Ports;
using System.Text;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.SerialPortStuff
{
    /// <summary>
    /// Сканер на последовательном порту: порт задаёт параметр SerialPort конфигурации (скорость -
    /// SerialPortBaudRate, по умолчанию 9600). Каждая принятая строка (до CR или LF) -
    /// событие DataReceived.
    /// </summary>
    public class SerialPortManager
    {
        public const string PortKey = "SerialPort";
        public const string BaudRateKey = "SerialPortBaudRate";

        /// <summary>
        /// Guards creation of the instance and the adding and removing of handlers.
        /// </summary>
        private static readonly object locker = new object();
        private static SerialPortManager instance;
        /// <summary>
        /// Bytes of the current unfinished line. The buffer survives between port events, so a line
        /// split across two reads is joined.
        /// </summary>
        private readonly List<byte> buffer = new List<byte>();
        private readonly SerialPort port;
        private EventHandler<SerialPortListenerDataReceivedEventArgs> dataReceived;

        private SerialPortManager(string portName, int baudRate)
        {
            // With no port name, port stays null and every later port operation is skipped.
            if (string.IsNullOrEmpty(portName))
                return;
            port = new SerialPort(portName, baudRate);
            port.DataReceived += OnPortDataReceived;
        }

        public static SerialPortManager Instance
        {
            get
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        int baudRate;
                        // A missing or non-numeric setting falls back to 9600. The settings are
                        // read only on first access.
                        if (!int.TryParse(ConfigurationManager.AppSettings[BaudRateKey], out baudRate))
                            baudRate = 9600;
                        instance = new SerialPortManager(ConfigurationManager.AppSettings[PortKey], baudRate);
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Принята строка. Порт открывается с первым подписчиком и закрывается без подписчиков.
        /// </summary>
        public event EventHandler<SerialPortListenerDataReceivedEventArgs> DataReceived
        {
            add
            {
                lock (locker)
                {
                    dataReceived += value;
                    // Called on every subscription; Open returns at once when the port is already
                    // open, so only the first effective subscriber opens it.
                    Open();
                }
            }
            remove
            {
                lock (locker)
                {
                    dataReceived -= value;
                    // Closes only when the last handler has gone.
                    if (dataReceived == null && port != null && port.IsOpen)
                        port.Close();
                }
            }
        }

        private void Open()
        {
            if (port == null || port.IsOpen)
                return;
            // A failure to open is logged, not thrown. The subscriber stays attached, and the next
            // subscription tries to open again.
            try
            {
                port.Open();
            }
            catch (Exception ex)
            {
                Logger.ErrorException(string.Format("Порт сканера {0} не открыт", port.PortName), ex);
            }
        }

        private void OnPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the thread that raises SerialPort.DataReceived, so DataReceived handlers run
            // on that thread as well.
            byte[] data = new byte[port.BytesToRead];
            // Read may return fewer bytes than requested, so only the first read bytes are
            // processed.
            int read = port.Read(data, 0, data.Length);
            for (int i = 0; i < read; i++)
            {
                // CR and LF each end a line. "12\r\n" gives a single event "12", because the LF
                // finds the buffer already empty.
                if (data[i] == 13 || data[i] == 10)
                    Flush();
                else
                    buffer.Add(data[i]);
            }
        }

        private void Flush()
        {
            // An empty buffer raises nothing, so blank lines and the second half of CR LF are
            // dropped.
            if (buffer.Count == 0)
                return;
            byte[] bytes = buffer.ToArray();
            // The buffer is cleared before the handlers run.
            buffer.Clear();
            // A local copy keeps the null check and the call on the same delegate.
            EventHandler<SerialPortListenerDataReceivedEventArgs> handler = dataReceived;
            if (handler != null)
                handler(this, new SerialPortListenerDataReceivedEventArgs(bytes, Encoding.Default.GetString(bytes)));
        }
    }
}
