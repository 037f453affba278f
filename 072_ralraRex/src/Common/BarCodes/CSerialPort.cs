/*
 * A process-wide static wrapper over one Win32 serial port, driven through kernel32 calls with
 * overlapped I/O. Open creates and configures the handle and an empty subscriber list. Start
 * pushes a callback and, on first use, starts one background receive thread. That thread waits for
 * comm events, reads bytes one at a time, and at each carriage return hands the collected text to
 * the most recently added callback, on that thread. Close pops one callback and releases the
 * handle and thread once none remain. All fields are static, shared by every caller and unlocked,
 * and Start only registers after a successful Open.
 */
namespace ralraRex.Common.BarCodes
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using ralraRex.MetaData.Core;

    public class CSerialPort
    {
        /// <summary>
        /// Written by WaitCommEvent through Wait, then tested bit by bit in ReceiveThread.
        /// </summary>
        private static uint _eventMask;
        /// <summary>
        /// -1 is the Win32 invalid handle value and marks the port as not open.
        /// </summary>
        private static IntPtr _hPort;
        /// <summary>
        /// Shared by WaitCommEvent and ReadFile. Its event handle is set by ReceiveThread before
        /// the first wait.
        /// </summary>
        private static OVERLAPPED _overlapped;
        private static string _port = "COM1";
        private static bool _portOpen;
        /// <summary>
        /// Set by ReceiveThread once _overlapped is ready. Start waits on it for at most 500 ms.
        /// </summary>
        private static ManualResetEvent _receiveEvent;
        /// <summary>
        /// Used as a stack of callbacks: only the last one gets codes, and Close removes the last
        /// one. It is null whenever the port is closed.
        /// </summary>
        private static ArrayList _scannerSubscribers;
        private static Thread _waitThread;

        static CSerialPort()
        {
            try
            {
                // A non-empty ScanerComPort setting replaces the default port. A failure to read
                // settings is logged and the default is kept.
                string str = ConfigurationManager.AppSettings["ScanerComPort"];
                if (!string.IsNullOrEmpty(str))
                {
                    _port = str;
                }
            }
            catch
            {
                Logger.Error("Ошибка чтения конфигурационного параметра ScanerComPort");
            }
            _portOpen = false;
            _hPort = (IntPtr)(-1);
            _waitThread = null;
            _receiveEvent = null;
            _eventMask = 0;
            _scannerSubscribers = null;
        }

        [DllImport("kernel32.dll", EntryPoint = "BuildCommDCB")]
        private static extern bool BuildCommDCB(string lpDef, ref DCB lpDCB);
        [DllImport("kernel32.dll", EntryPoint = "CancelIo")]
        private static extern bool CancelIo(IntPtr hFile);
        [DllImport("kernel32.dll", EntryPoint = "ClearCommError")]
        private static extern bool ClearCommError(IntPtr hFile, out uint lpErrors, IntPtr lpStat);
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        private static extern bool CloseHandle(IntPtr hObject);
        
        public static void Close()
        {
            // Each Close drops one callback, whoever registered it. The port is released only when
            // the count reaches zero, so an Open without a Start is undone by one Close.
            if (_portOpen && (_scannerSubscribers != null))
            {
                if (_scannerSubscribers.Count > 0)
                {
                    _scannerSubscribers.RemoveAt(_scannerSubscribers.Count - 1);
                }
                if (_scannerSubscribers.Count == 0)
                {
                    CancelIo(_hPort);
                    // The field is cleared before the abort, so a later Start creates a fresh
                    // thread.
                    Thread thread = _waitThread;
                    _waitThread = null;
                    if (thread != null && thread != Thread.CurrentThread)
                    {
                        thread.Abort();
                    }
                    CloseHandle(_hPort);
                    _hPort = (IntPtr)(-1);
                    _portOpen = false;
                    _receiveEvent = null;
                    _scannerSubscribers = null;
                    // The receive thread closing the port after an error ends quietly here, once
                    // the port is released.
                    if (thread == Thread.CurrentThread)
                    {
                        thread.Abort();
                    }
                }
            }
        }

        public static void CloseAll()
        {
            // Emptying the list first makes the following Close release the port, however many
            // callbacks were registered.
            if (_scannerSubscribers != null)
            {
                _scannerSubscribers.Clear();
            }
            Close();
        }

        [DllImport("kernel32.dll", EntryPoint = "CreateFile")]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
        [DllImport("kernel32.dll", EntryPoint = "GetCommState")]
        private static extern bool GetCommState(IntPtr hFile, ref DCB lpDCB);
        public static bool Open()
        {
            // On an already open port, Open does nothing and returns true.
            if (!_portOpen)
            {
                try
                {
                    // Adds the Win32 device-namespace prefix unless the name already has one, e.g.
                    // COM3 becomes \\.\COM3.
                    string deviceName = _port.StartsWith(@"\\") ? _port : @"\\.\" + _port;
                    // Opens for read and write, with no sharing, an existing device only, and the
                    // overlapped flag that the OVERLAPPED calls below need.
                    _hPort = CreateFile(deviceName, 0xc0000000, 0, IntPtr.Zero, 3, 0x40000000, IntPtr.Zero);
                    if (_hPort == (IntPtr)(-1))
                    {
                        _portOpen = false;
                        return false;
                    }
                    // From here, failures go through Close, which with an empty subscriber list
                    // closes the handle and resets the fields.
                    _portOpen = true;
                    _scannerSubscribers = new ArrayList();
                    uint lpErrors = 0;
                    ClearCommError(_hPort, out lpErrors, IntPtr.Zero);
                    // Clears pending errors, then purges both buffers and pending operations, so
                    // bytes left from earlier are dropped.
                    PurgeComm(_hPort, 15);
                    DCB lpDCB = new DCB();
                    if (!GetCommState(_hPort, ref lpDCB))
                    {
                        Close();
                        return false;
                    }
                    // Fills the DCB read by GetCommState with the line settings from the mode
                    // string. SetCommState then applies it.
                    if (!BuildCommDCB("baud=9600 parity=S data=7 stop=2", ref lpDCB))
                    {
                        Close();
                        return false;
                    }
                    if (!SetCommState(_hPort, ref lpDCB))
                    {
                        Close();
                        return false;
                    }
                    if (!SetupComm(_hPort, 0x100, 0x100))
                    {
                        Close();
                        return false;
                    }
                    // A maximum interval with zero totals makes ReadFile return at once with
                    // whatever is buffered. This is what ends the byte loop in ReceiveThread.
                    COMMTIMEOUTS lpCommTimeouts = new COMMTIMEOUTS
                    {
                        readIntervalTimeout = uint.MaxValue,
                        readTotalTimeoutConstant = 0,
                        readTotalTimeoutMultiplier = 0,
                        writeTotalTimeoutMultiplier = 0,
                        writeTotalTimeoutConstant = 0
                    };
                    SetCommTimeouts(_hPort, ref lpCommTimeouts);
                }
                catch (Exception)
                {
                    Close();
                    return false;
                }
            }
            return true;
        }

        [DllImport("kernel32.dll", EntryPoint = "PurgeComm")]
        private static extern bool PurgeComm(IntPtr hFile, uint flags);
        [DllImport("kernel32.dll", EntryPoint = "ReadFile", SetLastError=true)]
        private static extern bool ReadFile(IntPtr hFile, [Out] byte[] lpBuffer, uint nNumberOfBytesToRead, out uint nNumberOfBytesRead, ref OVERLAPPED lpOverlapped);
        private static void ReceiveThread()
        {
            string str = string.Empty;
            uint nNumberOfBytesRead = 0;
            // One byte per ReadFile call, so a code is built a character at a time.
            byte[] lpBuffer = new byte[1];
            AutoResetEvent handle = new AutoResetEvent(false);
            _overlapped = new OVERLAPPED { offset = 0, offsetHigh = 0, hEvent = handle.Handle };
            _receiveEvent.Set();
            try
            {
                while (true)
                {
                    // Mask 1 asks for received-character events. Wait returns once one arrives,
                    // and a false result just repeats the loop.
                    if (SetCommMask(_hPort, 1) && Wait(handle))
                    {
                        // Bit 0x80 leads to an error check. Any error value other than 0x10 alone
                        // releases the port and ends the thread.
                        if ((_eventMask & 128) != 0)
                        {
                            uint lpErrors = 0x10;
                            ClearCommError(_hPort, out lpErrors, IntPtr.Zero);
                            if (((lpErrors > 0) && (lpErrors != 0x10)))
                            {
                                CloseAll();
                                throw new Exception("Произошла ошибка при опросе сканера штрих-кодов");
                            }
                        }
                        else if ((_eventMask & 1) != 0)
                        {
                            // Reads until a call returns no byte, which the timeouts from Open
                            // cause as soon as the buffer is empty.
                            do
                            {
                                nNumberOfBytesRead = 0;
                                if (ReadFile(_hPort, lpBuffer, 1, out nNumberOfBytesRead, ref _overlapped) && (nNumberOfBytesRead == 1))
                                {
                                    // A carriage return ends the code: bytes 52 53 54 13 deliver
                                    // "456". The callback runs on this thread. Then errors are
                                    // cleared and any bytes still buffered, such as a trailing
                                    // line feed, are purged.
                                    if (lpBuffer[0] == 13)
                                    {
                                        if ((_scannerSubscribers != null) && (_scannerSubscribers.Count > 0))
                                        {
                                            ((BarCodeScannedDelegate)(_scannerSubscribers[_scannerSubscribers.Count - 1]))(str);
                                        }
                                        str = string.Empty;
                                        uint commErrors = 0;
                                        ClearCommError(_hPort, out commErrors, IntPtr.Zero);
                                        PurgeComm(_hPort, 15);
                                    }
                                    else if ((lpBuffer[0] != 13) && (lpBuffer[0] != 10))
                                    {
                                        // Encoding.ASCII turns bytes above 0x7f into '?'.
                                        str = str + Encoding.ASCII.GetString(lpBuffer);
                                    }
                                }
                            }
                            while (nNumberOfBytesRead > 0);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Close stops this thread with Abort, so ThreadAbortException is the normal exit.
                // Any other error releases the port first.
                if (!(exception is ThreadAbortException))
                {
                    CloseAll();
                    throw new Exception("Произошла ошибка при опросе сканера штрих-кодов");
                }
            }
        }
        [DllImport("kernel32.dll", EntryPoint = "SetCommMask")]
        private static extern bool SetCommMask(IntPtr hFile, uint dwEvtMask);
        [DllImport("kernel32.dll", EntryPoint = "SetCommState")]
        private static extern bool SetCommState(IntPtr hFile, [In] ref DCB lpDCB);
        [DllImport("kernel32.dll", EntryPoint = "SetCommTimeouts")]
        private static extern bool SetCommTimeouts(IntPtr hFile, [In] ref COMMTIMEOUTS lpCommTimeouts);
        [DllImport("kernel32.dll", EntryPoint = "SetupComm")]
        private static extern bool SetupComm(IntPtr hFile, uint dwInQueue, uint dwOutQueue);
        public static void Start(BarCodeScannedDelegate subscriber)
        {
            // Null is rejected. When the port is not open, the callback is dropped without error.
            if (subscriber == null)
            {
                throw new Exception("Недопустимый параметр");
            }
            if (_portOpen)
            {
                // Every call pushes, duplicates included, and each needs a matching Close.
                _scannerSubscribers.Add(subscriber);
                if (_waitThread == null)
                {
                    _receiveEvent = new ManualResetEvent(false);
                    _waitThread = new Thread(new ThreadStart(CSerialPort.ReceiveThread))
                    {
                        Name = "COMReceiver",
                        Priority = ThreadPriority.AboveNormal,
                        IsBackground = true
                    };
                    _waitThread.Start();
                    // If the thread has not set up _overlapped within 500 ms, Start returns
                    // anyway.
                    _receiveEvent.WaitOne(500, false);
                }
            }
        }

        [DllImport("kernel32.dll", EntryPoint = "WaitCommEvent", SetLastError=true)]
        private static extern bool WaitCommEvent(IntPtr hFile, ref uint lpEvtMask, ref OVERLAPPED lpOverlapped);
        /// <summary>
        /// Waits for the next comm event on _hPort. When WaitCommEvent reports 0x3e5 (pending), it
        /// blocks on signal until the event fires and _eventMask is filled. Any other error returns
        /// false.
        /// </summary>
        private static bool Wait(AutoResetEvent signal)
        {
            if (!WaitCommEvent(_hPort, ref _eventMask, ref _overlapped))
            {
                int errorCode = Marshal.GetLastWin32Error();
                if (errorCode == 0x3e5)
                {
                    signal.WaitOne();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public static string ComPort
        {
            get
            {
                return _port;
            }
            set
            {
                // Normalised before the check: " com3 " is stored as "COM3", while "COM" or "LPT1"
                // throws. A new name takes effect at the next Open, not on a port that is already
                // open.
                string str = value.Trim().ToUpper();
                if ((str.IndexOf("COM", 0) != 0) || (str.Length < 4))
                {
                    throw new Exception("Недопустимое значение");
                }
                _port = str;
            }
        }

        public delegate void BarCodeScannedDelegate(string barCode);

        [StructLayout(LayoutKind.Sequential, Pack=1)]
        private struct COMMTIMEOUTS
        {
            public uint readIntervalTimeout;
            public uint readTotalTimeoutMultiplier;
            public uint readTotalTimeoutConstant;
            public uint writeTotalTimeoutMultiplier;
            public uint writeTotalTimeoutConstant;
        }

        /// <summary>
        /// Field order follows the Win32 DCB. Bits1 carries its packed flag bits, filled by
        /// GetCommState and BuildCommDCB.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        private struct DCB
        {
            public uint DCBlength;
            public uint BaudRate;
            public uint Bits1;
            public ushort wReserved;
            public ushort XonLim;
            public ushort XoffLim;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
            public byte XonChar;
            public byte XoffChar;
            public byte ErrorChar;
            public byte EofChar;
            public byte EvtChar;
            public ushort wReserved2;
        }

        /// <summary>
        /// Layout of the Win32 OVERLAPPED passed to WaitCommEvent and ReadFile. Only hEvent is set
        /// by this code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct OVERLAPPED
        {
            public UIntPtr internalLow;
            public UIntPtr internalHigh;
            public uint offset;
            public uint offsetHigh;
            public IntPtr hEvent;
        }
    }
}
