/*
 * Mirrors CSerialPort's static API without any device. Open only marks the port open and creates
 * the subscriber list. Start pushes a callback and, on first use, starts a background thread that
 * prompts on the console, reads a line and passes it to the most recently added callback. Close
 * and CloseAll count callbacks as in CSerialPort, and Close aborts the thread once none remain.
 * All state is static and shared by every caller.
 */
namespace ralraRex.Common.BarCodes
{
    using System;
    using System.Collections;
    using System.Threading;

    public class DummySerialPort
    {
        /// <summary>
        /// Only stored and validated; nothing here opens a device with it.
        /// </summary>
        private static string _port = "COM1";
        private static bool _portOpen = false;
        /// <summary>
        /// Nothing in this class sets it, so the wait in Start always runs its full 500 ms.
        /// </summary>
        private static ManualResetEvent _receiveEvent = null;
        private static ArrayList _scannerSubscribers = null;
        private static Thread _waitThread = null;

        public static void Close()
        {
            if (_portOpen && (_scannerSubscribers != null))
            {
                if (_scannerSubscribers.Count > 0)
                {
                    _scannerSubscribers.RemoveAt(_scannerSubscribers.Count - 1);
                }
                if (_scannerSubscribers.Count == 0)
                {
                    _portOpen = false;
                    _receiveEvent = null;
                    _scannerSubscribers = null;
                    // Aborted last, as the receive thread itself may be closing the port.
                    if (_waitThread != null)
                    {
                        Thread thread = _waitThread;
                        _waitThread = null;
                        thread.Abort();
                    }
                }
            }
        }

        public static void CloseAll()
        {
            if (_scannerSubscribers != null)
            {
                _scannerSubscribers.Clear();
            }
            Close();
        }

        /// <summary>
        /// Returns true, also when the port is already open. The catch path is the only one that
        /// closes.
        /// </summary>
        public static bool Open()
        {
            if (!_portOpen)
            {
                try
                {
                    _portOpen = true;
                    _scannerSubscribers = new ArrayList();
                }
                catch (Exception)
                {
                    Close();
                    return false;
                }
            }
            return true;
        }

        private static void ReceiveThread()
        {
            try
            {
                while (true)
                {
                    // With no callback registered, the loop tests again without reading.
                    if ((_scannerSubscribers != null) && (_scannerSubscribers.Count > 0))
                    {
                        Console.WriteLine("Введите штрих-код:");
                        // At the end of console input ReadLine gives null, which is passed on
                        // unchanged. BarCodeTextBox turns null into an empty code.
                        string barCode = Console.ReadLine();
                        ((CSerialPort.BarCodeScannedDelegate)_scannerSubscribers[_scannerSubscribers.Count - 1])(barCode);
                    }
                }
            }
            catch (Exception exception)
            {
                // Close ends the thread with Abort. Other errors release the port and throw a new
                // exception.
                if (!(exception is ThreadAbortException))
                {
                    CloseAll();
                    throw new Exception("Произошла ошибка при опросе сканера штрих-кодов");
                }
            }
        }

        public static void Start(CSerialPort.BarCodeScannedDelegate subscriber)
        {
            if (subscriber == null)
            {
                throw new Exception("Недопустимый параметр");
            }
            if (_portOpen)
            {
                _scannerSubscribers.Add(subscriber);
                if (_waitThread == null)
                {
                    _receiveEvent = new ManualResetEvent(false);
                    _waitThread = new Thread(new ThreadStart(DummySerialPort.ReceiveThread))
                    {
                        Name = "COMReceiver",
                        Priority = ThreadPriority.AboveNormal,
                        IsBackground = true
                    };
                    _waitThread.Start();
                    _receiveEvent.WaitOne(500, false);
                }
            }
        }

        public static string ComPort
        {
            get
            {
                return _port;
            }
            set
            {
                // Same rule as CSerialPort.ComPort: " com3 " becomes "COM3", and names not
                // starting with COM, or shorter than four characters, throw.
                string str = value.Trim().ToUpper();
                if ((str.IndexOf("COM", 0) != 0) || (str.Length < 4))
                {
                    throw new Exception("Недопустимое значение");
                }
                _port = str;
            }
        }
    }
}
