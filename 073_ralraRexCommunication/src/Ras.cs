/*
 * Wraps Windows Remote Access Service calls: it lists phonebook entries and active dial-up
 * connections, and exposes imports for creating, editing, deleting, dialing and hanging up
 * entries. The structs mirror the native layouts with fixed-length ANSI strings. GetEntries and
 * GetConnections follow one pattern. Each writes the struct size into a small buffer, calls once
 * with a buffer size of zero to learn the bytes and count needed, then allocates that much and
 * calls again. It then copies each fixed-size record out by offset.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ralraRex.Communication
{
    public class Ras
    {
        private const string RasDll = "rasapi32.dll";

        //RAS Error Codes
        private const int RASBASE = 600;
        //ERROR_BUFFER_TOO_SMALL
        private const int ERROR_BUFFER_TOO_SMALL = 603;
        //Max Path Length
        private const int MAX_PATH = 260;
        //RAS Constants
        private const int RAS_MaxDeviceType = 16;
        /// <summary>
        /// Maximum string lengths. Every struct field built from one of these reserves one extra
        /// character for the terminating null, e.g. an entry name takes 256 + 1 = 257 bytes.
        /// </summary>
        private const int RAS_MaxEntryName = 256;
        private const int RAS_MaxDeviceName = 128;
        private const int RAS_MaxPhoneNumber = 128;
        private const int RAS_MaxCallbackNumber = 128;
        private const int UNLEN = 256;
        private const int PWLEN = 256;
        private const int DNLEN = 15;

        /// <summary>
        /// All members are static, so the class is never instantiated.
        /// </summary>
        private Ras()
        {
        }

        /// <summary>
        /// The caller sets swSize to the struct's marshaled size before passing it to
        /// RasGetEntryDialParams, RasSetEntryDialParams or RasDial.
        /// </summary>
        public struct RASDIALPARAMS
        {
            public int swSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxPhoneNumber + 1)]
            public string szPhoneNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxCallbackNumber + 1)]
            public string szCallbackNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UNLEN + 1)]
            public string szUserName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = PWLEN + 1)]
            public string szPassword;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DNLEN + 1)]
            public string szDomain;
        }

        /// <summary>
        /// The ANSI entry point is named explicitly. For the other imports, the default ANSI
        /// charset lets the runtime find the A-suffixed export.
        /// </summary>
        [DllImport(RasDll, EntryPoint = "RasCreatePhonebookEntryA")]
        public static extern int RasCreatePhonebookEntry(IntPtr hwnd, string lpcstr);

        [DllImport(RasDll)]
        public static extern int RasEnumEntries(
          IntPtr reserved, //must be null
          IntPtr lpszPhonebook, //RASPBDAlpha format
          IntPtr rasEntries,
          ref int bufferSize,
          ref int numEntries
        );

        [DllImport(RasDll)]
        public static extern int RasDeleteEntry(
          string lpszPhonebook, //RASPBDAlpha format
          string lpszEntry
        );

        [DllImport(RasDll)]
        public static extern int RasEditPhonebookEntry(IntPtr hWnd, string lpszPhonebook, string lpszEntry);


        [DllImport(RasDll)]
        public static extern int RasGetEntryDialParams(
          string lpszPhonebook,
          [In][Out] ref RASDIALPARAMS lprasdialparams,
          out bool lpfPassword
        );
        [DllImport(RasDll)]
        public static extern int RasSetEntryDialParams(
          string lpszPhonebook, //Phonebook Path :RASPBDAlpha format
         [In][Out]  ref RASDIALPARAMS lprasdialparams,
          bool fRemovePassword
        );

        /// <summary>
        /// The marshaled function pointer does not keep this delegate alive, so the caller must
        /// hold a reference while a dial is in progress.
        /// </summary>
        public delegate void RasDialFuncDelegate(int unMsg, int rasconnstate, int dwError);

        /// <summary>
        /// pRasConn should be IntPtr.Zero on entry. It receives the connection handle that
        /// RasHangUp later takes.
        /// </summary>
        [DllImport(RasDll)]
        public static extern int RasDial(
          IntPtr dialExtensions,
          string phoneBookPath, //RASPBDAlpha format
          [In][Out] ref RASDIALPARAMS lprasdialparams,
          int NotifierType,
          [MarshalAs(UnmanagedType.FunctionPtr)]
            RasDialFuncDelegate notifier,
          [In][Out] ref IntPtr pRasConn
        );  
     

        //RasDialDlg : RASDIALDLG
        public struct RASDIALDLG
        {
            public int dwSize;
            public IntPtr hwndOwner;
            public int dwFlags;
            public int xDlg;
            public int yDlg;
            public int dwSubEntry;
            public int dwError;
            public IntPtr reserved;
            public IntPtr reserved2;
        }

        /// <summary>
        /// Reports failure through its bool result. The error code is left in lpInfo.dwError, and
        /// dwSize must be set before the call.
        /// </summary>
        [DllImport("Rasdlg.dll")]
        public static extern bool RasDialDlg(
          string lpszPhonebook,
          string lpszEntry,
          string lpszPhoneNumber,
          ref RASDIALDLG lpInfo
        );

        /// <summary>
        /// The first argument is a raw buffer of RASCONN records rather than a managed array;
        /// GetConnections shows the sizing sequence.
        /// </summary>
        [DllImport(RasDll)]
        public static extern int RasEnumConnections(IntPtr lprasconn, ref int bufferSize, ref int numEntries); 

        [DllImport(RasDll)]
        public static extern int RasHangUp(IntPtr hrasconn);

        //RASENTRYNAME 
        public struct RASENTRYNAME
        {
            public int dwSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;
        }

        /// <summary>
        /// Read straight out of the native buffer by PtrToStructure, so the field order and fixed
        /// string sizes set the offsets of every later field.
        /// </summary>
        public struct RASCONN
        {
            public int dwSize;
            public IntPtr hrasconn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
            public string szDeviceType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
            public string szDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH + 1)]
            public string szPhonebook;
            public int dwSubEntry;
        }


        public static string[] GetEntries()
        {
            IntPtr lpRasEntryName = IntPtr.Zero;
            IntPtr pp = IntPtr.Zero;
            try
            {
                int dwSize = 0;
                int dwEntries = 0;
                // The marshaled struct size is written into the first four bytes, the dwSize
                // field, so the API knows which record layout to use.
                int nSize = Marshal.SizeOf(typeof(RASENTRYNAME));
                lpRasEntryName = Marshal.AllocHGlobal(nSize);
                Marshal.Copy(BitConverter.GetBytes(nSize), 0, lpRasEntryName, 4);
                // With a buffer size of zero, this probe returns 0 with no entries, or 603 with
                // dwSize and dwEntries set to what is needed.
                int retValue = RasEnumEntries(IntPtr.Zero, IntPtr.Zero, lpRasEntryName, ref dwSize, ref dwEntries);
                if (retValue == 0 && dwEntries == 0)
                {
                    return new string[0];
                }
                // Any result other than 603 at this point is treated as failure.
                if (retValue != ERROR_BUFFER_TOO_SMALL)
                {              
                    throw new Exception("ERROR_BUFFER_TOO_SMALL");;
                }               
                // Only the first record's dwSize is set, since that is the one the API reads.
                pp = Marshal.AllocHGlobal(dwSize);
                Marshal.Copy(BitConverter.GetBytes(nSize), 0, pp, 4);
                // The second call fills dwEntries records back to back; any nonzero result throws.
                retValue = RasEnumEntries(IntPtr.Zero, IntPtr.Zero, pp, ref dwSize, ref dwEntries);
                if (retValue != 0)    
                {                    
                    throw new Exception("ERROR_BUFFER_TOO_SMALL");;
                }
                string[] array = new string[dwEntries];
                int i = 0;
                while (i < array.Length)
                {
                    // Entries lie back to back, so entry i starts at i times the struct size, e.g.
                    // with a size of 264 the third starts at offset 528. The offset is added at full
                    // pointer width.
                    RASENTRYNAME rasentryname = (RASENTRYNAME)Marshal.PtrToStructure(new IntPtr(pp.ToInt64() + (long)nSize * i), typeof(RASENTRYNAME));
                    array[i] = rasentryname.szEntryName;
                    i++;
                }
                return array;
            }
            finally
            {
                // FreeHGlobal does nothing for IntPtr.Zero, so both frees are correct even after
                // the early return for zero entries.
                Marshal.FreeHGlobal(lpRasEntryName);
                Marshal.FreeHGlobal(pp);
            }
        }


        public static RASCONN[] GetConnections()
        {
            IntPtr lpRasConn = IntPtr.Zero;
            IntPtr lpRasConnPtr = IntPtr.Zero;
            try
            {
                // The same size both stamps dwSize and sets the stride between records, so it must
                // match the native RASCONN size.
                int nSize = Marshal.SizeOf(typeof(RASCONN));
                lpRasConn = Marshal.AllocHGlobal(nSize);
                Marshal.Copy(BitConverter.GetBytes(nSize), 0, lpRasConn, 4);
                int bufferSize = 0;
                int entries = 0;
                // A buffer size of zero makes this a probe: 0 with no entries means nothing is
                // connected, and 603 reports the required size.
                int retValue = RasEnumConnections(lpRasConn, ref bufferSize, ref entries);
                if (retValue == 0 && entries == 0)
                {
                    return new RASCONN[0];
                }
                if (retValue != ERROR_BUFFER_TOO_SMALL)
                {
                    // The message carries the RAS code; codes from 600 up are RAS errors.
                    throw new Exception("RAS Dial return error code " + retValue);
                }
                lpRasConnPtr = Marshal.AllocHGlobal(bufferSize);
                Marshal.Copy(BitConverter.GetBytes(nSize), 0, lpRasConnPtr, 4);
                // bufferSize now holds the size reported by the probe; a connection opened between
                // the two calls could make this second call fail.
                retValue = RasEnumConnections(lpRasConnPtr, ref bufferSize, ref entries);

                if (retValue!=0)
                {
                    throw new Exception("RAS Dial return error code " + retValue);
                }
                // Each record is copied by value. Its hrasconn can be passed to RasHangUp.
                RASCONN[] array = new RASCONN[entries];
                int i = 0;
                while (i < array.Length)
                {
                    // Record i sits at nSize times i, with the offset added at full pointer width.
                    RASCONN rasconnected = (RASCONN)Marshal.PtrToStructure(new IntPtr(lpRasConnPtr.ToInt64() + (long)nSize * i), typeof(RASCONN));
                    array[i] = rasconnected;
                    i++;
                }
                return array;
            }
            finally
            {
                Marshal.FreeHGlobal(lpRasConn);
                Marshal.FreeHGlobal(lpRasConnPtr);
            }
        }

    }
}
