/*
 * Declares Win32 Remote Access Service structures and functions from rasapi32.dll for marshalling,
 * plus two helpers that list phonebook entry names and active connections. Both helpers use the
 * same two-call pattern. A first enumeration call with a byte count of zero reports the required
 * size. A buffer of that size is then allocated, its first structure is stamped with its dwSize,
 * and the call is repeated. The result is read back one structure at a time, and all unmanaged
 * memory is freed in a finally block. The class has only static members and a private constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ralraRex.Common.Ras
{
    /// <summary>
    /// PInvoke structures/functions for using RAS
    /// </summary>
    public class Ras
    {
        #region Constants

        private const string RasDll = "rasapi32.dll";
        private const int RASBASE = 600;

        // Error codes
        private const int ERROR_BUFFER_TOO_SMALL = 603;

        // Constants
        private const int MAX_PATH = 260;
        /// <summary>
        /// Maximum character counts of RAS string fields. Each is used with +1 in SizeConst to
        /// leave room for the terminating null; for example, RAS_MaxDeviceType 16 gives a
        /// 17-character inline field.
        /// </summary>
        private const int RAS_MaxDeviceType = 16;
        private const int RAS_MaxEntryName = 256;
        private const int RAS_MaxDeviceName = 128;
        private const int RAS_MaxPhoneNumber = 128;
        private const int RAS_MaxCallbackNumber = 128;
        private const int UNLEN = 256;
        private const int PWLEN = 256;
        /// <summary>
        /// DNLEN is 15, so szDomain is marshalled as a 16-character inline field.
        /// </summary>
        private const int DNLEN = 15;

        #endregion

        private Ras()
        {
        }

        // Callback
        public delegate void RasDialFuncDelegate(int unMsg, int rasconnstate, int dwError);

        // Structures
        [StructLayout(LayoutKind.Sequential)]
        public struct RASENTRYNAME
        {
            /// <summary>
            /// RAS reads this to learn the structure size. GetEntries writes it straight into the
            /// first 4 bytes of the unmanaged buffer rather than through this field.
            /// </summary>
            public int dwSize;
            // Unlimited is documented as 256
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;
        }

        /// <summary>
        /// Sequential layout with ByValTStr fields keeps every string inline in the structure, so
        /// Marshal.SizeOf covers them all. With no CharSet given, the strings marshal as ANSI.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RASDIALPARAMS
        {
            // Structure size in bytes
            public Int32 swSize;
            // Phone-book entry name
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;
            // Phone number to dial
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxPhoneNumber + 1)]
            public string szPhoneNumber;
            // Callback phone number 
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxCallbackNumber + 1)]
            public string szCallbackNumber;
            // User name for authenticating the user
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UNLEN + 1)]
            public string szUserName;
            // Password for authenticating the user
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = PWLEN + 1)]
            public string szPassword;
            // Domain for authenticating the user
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DNLEN + 1)]
            public string szDomain;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RASCONN
        {
            /// <summary>
            /// GetConnections sets this to Marshal.SizeOf(RASCONN) in the first element of the
            /// buffer before enumerating.
            /// </summary>
            public Int32 dwSize;
            /// <summary>
            /// Connection handle that RasConnection.RasHangUp passes to Ras.RasHangUp.
            /// </summary>
            public IntPtr hrasconn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
            public string szDeviceType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
            public string szDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH + 1)]
            public string szPhonebook;
            public Int32 dwSubEntry;
        }

        #region Methods

        /// <summary>
        /// Bound explicitly to the ANSI export, so the string argument is marshalled as ANSI.
        /// </summary>
        [DllImport(RasDll, EntryPoint = "RasCreatePhonebookEntryA")]
        public static extern int RasCreatePhonebookEntry(IntPtr hwnd, string lpcstr);

        /// <summary>
        /// Called twice by GetEntries. A zero phonebook pointer selects the default phonebook,
        /// bufferSize is an in/out byte count, and numEntries receives the number of entries.
        /// </summary>
        [DllImport(RasDll)]
        public static extern int RasEnumEntries(IntPtr reserved, IntPtr lpszPhonebook,
            IntPtr rasEntries, ref int bufferSize, ref int numEntries);

        [DllImport(RasDll)]
        public static extern int RasDeleteEntry(string lpszPhonebook, string lpszEntry);

        [DllImport(RasDll)]
        public static extern int RasEditPhonebookEntry(IntPtr hWnd, string lpszPhonebook, string lpszEntry);

        [DllImport(RasDll)]
        public static extern int RasGetEntryDialParams(string lpszPhonebook,
            [In, Out] ref RASDIALPARAMS lprasdialparams, out bool lpfPassword);

        [DllImport(RasDll)]
        public static extern int RasSetEntryDialParams(string lpszPhonebook,
            [In, Out] ref RASDIALPARAMS lprasdialparams, bool fRemovePassword);

        /// <summary>
        /// RasConnection passes a null notifier, so the call runs synchronously and returns only
        /// when dialing has ended. pRasConn can receive a handle even when the call fails.
        /// </summary>
        [DllImport(RasDll)]
        public static extern int RasDial(IntPtr dialExtensions, string phoneBookPath,
            [In, Out] ref RASDIALPARAMS lprasdialparams, int NotifierType,
            [MarshalAs(UnmanagedType.FunctionPtr)] RasDialFuncDelegate notifier,
            [In, Out] ref IntPtr pRasConn);

        /// <summary>
        /// Uses the same size protocol as RasEnumEntries: bufferSize is an in/out byte count and
        /// numEntries receives the connection count.
        /// </summary>
        [DllImport(RasDll)]
        public static extern int RasEnumConnections(IntPtr lprasconn, ref int bufferSize, ref int numEntries);

        /// <summary>
        /// Takes a handle obtained from RasDial or from RASCONN.hrasconn.
        /// </summary>
        [DllImport(RasDll)]
        public static extern int RasHangUp(IntPtr hrasconn);

        /// <summary>
        /// Returns the entry names from the default phonebook. It returns an empty array when there
        /// are none, and throws RasDialException carrying the RAS code on any other failure.
        /// </summary>
        public static String[] GetEntries()
        {
            IntPtr buffer = IntPtr.Zero;
            IntPtr _tempBuffer = IntPtr.Zero;
            try
            {
                // Get a correctly sized buffer
                int size = 0;
                int entries = 0;
                int size2 = Marshal.SizeOf(typeof(RASENTRYNAME));
                buffer = Marshal.AllocHGlobal(size2);
                // Writes dwSize into the first 4 bytes of the buffer; RAS checks this value to
                // know which structure layout the caller uses.
                Marshal.Copy(BitConverter.GetBytes(size2), 0, buffer, 4);
                // size is 0 here, so when at least one entry exists this call is expected to fail
                // with ERROR_BUFFER_TOO_SMALL and set size to the number of bytes needed.
                int rc = RasEnumEntries(IntPtr.Zero, IntPtr.Zero, buffer, ref size, ref entries);
                // Success with zero entries means the phonebook is empty, which is not an error.
                if (rc == 0 && entries == 0)
                    return new string[] { };
                // At this point, any code other than 603 is treated as a real failure.
                if (rc != ERROR_BUFFER_TOO_SMALL)
                {
                    throw new RasDialException(rc);
                }

                // Sized from what the first call reported; for example, 3 entries give size = 3 *
                // size2 bytes.
                _tempBuffer = Marshal.AllocHGlobal(size);
                // Only the first element needs its dwSize set before the second call.
                Marshal.Copy(BitConverter.GetBytes(size2), 0, _tempBuffer, 4);

                // Get entry data
                rc = RasEnumEntries(IntPtr.Zero, IntPtr.Zero, _tempBuffer, ref size, ref entries);
                if (rc != 0)
                    throw new RasDialException(rc);

                String[] result = new String[entries];
                for (int i = 0; i < result.Length; i++)
                {
                    // Entries lie back to back, so entry i starts i * size2 bytes into the buffer.
                    // ToInt64 keeps the address arithmetic whole in 64-bit processes.
                    RASENTRYNAME rasEntry = (RASENTRYNAME)Marshal.PtrToStructure(
                        new IntPtr(_tempBuffer.ToInt64() + i * size2), typeof(RASENTRYNAME));
                    result[i] = rasEntry.szEntryName;
                }

                return result;
            }
            finally
            {
                // FreeHGlobal does nothing for IntPtr.Zero, so both handles can be released even
                // when the method returned before the second allocation.
                Marshal.FreeHGlobal(buffer);
                Marshal.FreeHGlobal(_tempBuffer);
            }
        }

        /// <summary>
        /// Lists active RAS connections the same way GetEntries lists entries and returns copies of
        /// the RASCONN structures. Failures surface as a plain Exception whose message carries the
        /// RAS code.
        /// </summary>
        public static RASCONN[] GetConnections()
        {
            IntPtr buffer = IntPtr.Zero;
            IntPtr bufferPtr = IntPtr.Zero;
            try
            {
                int sizeOfRASCONN = Marshal.SizeOf(typeof(RASCONN));
                buffer = Marshal.AllocHGlobal(sizeOfRASCONN);
                Marshal.Copy(BitConverter.GetBytes(sizeOfRASCONN), 0, buffer, 4);

                int size = 0;
                int entries = 0;

                // Get the required buffer size
                int rc = RasEnumConnections(buffer, ref size, ref entries);
                // No active connections yields an empty array rather than an exception.
                if (rc == 0 && entries == 0)
                {
                    return new RASCONN[] { };
                }
                if (rc != ERROR_BUFFER_TOO_SMALL)
                {
                    throw new Exception("RAS Dial return error code " + rc);
                }
                // Allocate the buffer for connection information
                bufferPtr = Marshal.AllocHGlobal(size);
                Marshal.Copy(BitConverter.GetBytes(sizeOfRASCONN), 0, bufferPtr, 4);

                // Get connection information
                rc = RasEnumConnections(bufferPtr, ref size, ref entries);


                if (rc != 0)
                {
                    throw new Exception("RAS Dial return error code " + rc);
                }

                RASCONN[] result = new RASCONN[entries];
                for (int i = 0; i < result.Length; i++)
                {
                    // Element i is read from offset i * sizeOfRASCONN in the filled buffer.
                    RASCONN rasConn = (RASCONN)Marshal.PtrToStructure(
                        new IntPtr(bufferPtr.ToInt64() + i * sizeOfRASCONN), typeof(RASCONN));
                    result[i] = rasConn;
                }
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
                Marshal.FreeHGlobal(bufferPtr);
            }
        }
        #endregion
    }
}
