/*
 * Binds to a native card-payment library loaded at run time and exposes its exports as static
 * wrapper methods. Init must run first: it loads the library from the given path, looks up each
 * export by name and turns its address into a typed delegate kept in a static field; until a field
 * is bound, its wrapper returns -1 without calling native code. The packed structs mirror the
 * native answer records that the authorize, close-day and statistics calls fill in through ref
 * parameters, and the enums name the card-type and transaction codes. All binding state is static,
 * so one library serves the whole process and a second Init rebinds the wrappers.
 */
using System;
using System.Runtime.InteropServices;
using ralraRex.ARMPinpad;
using System.Text;

namespace ralraRex.ARMPinpadWrapper
{
    /// <summary>
    /// Named card-type codes; the numbering skips 7 and 8.
    /// </summary>
    public enum AcquiringCardType
    {
        Visa = 1,
        EuroCard_or_MasterCard = 2,
        Cirrus_or_Maestro = 3,
        Amex = 4,
        DinersClub = 5,
        VisaElectron = 6,
        Sbercard = 9,
    }

    /// <summary>
    /// AUTH is an alias with the same value 1 as Purchase, so a switch cannot list both as separate
    /// cases.
    /// </summary>
    public enum AcquiringTransaction
    {
        Purchase = 1,
        Return = 3,
        PreAuthorize = 51,
        Completion = 52,

        // Синоним: авторизация оплаты.
        AUTH = Purchase
    }

    //по правилам МКБ следующая структура должна быть упакована с размерностью в 1 байт
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    internal struct auth_answer
    {
        /// <summary>
        /// Pack = 1 lays fields end to end with no padding, so the offsets here must match the
        /// native record byte for byte; reordering, resizing or inserting a field shifts every
        /// field after it.
        /// </summary>
        public int TType;
        public uint Amount;
        /// <summary>
        /// ByValTStr embeds a fixed array of SizeConst characters inside the record rather than a
        /// pointer, so this field takes exactly 3 bytes of the layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string RCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string AMessage;
        public int CType;
        /// <summary>
        /// Check is a raw native pointer copied as is; nothing in this code reads or frees what it
        /// points to.
        /// </summary>
        public IntPtr Check;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct auth_answer7
    {
        /// <summary>
        /// The base record comes first, so the shared fields keep the same offsets in every
        /// extended answer and the extra fields start right after its last byte.
        /// </summary>
        public auth_answer auth_answ;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 07)]
        public string AuthCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string CardID;
        public int SberOwnCard;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct auth_answer9
    {
        public auth_answer auth_answ;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        public string AuthCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string CardID;
        public int SberOwnCard;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string Hash;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct auth_answer12
    {
        public auth_answer auth_answ;
        //код авторизации
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 07)]
        public string AuthCode;
        //номер карты. по заполнению соответсвует Slip("50")
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string CardID;
        //код ошибки 
        public int ErrorCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string TransDate;
        /// <summary>
        /// Though private, TransNumber is still marshaled as part of the layout and must stay, or
        /// SberOwnCard and every later field would move 4 bytes earlier.
        /// </summary>
        private int TransNumber;
        public int SberOwnCard;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string Hash;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 104)]
        public string Track3; //    track3: string[104]          // track 3
        public uint RequestID; //    REQID: word                  // уникальный номер запроса
        public uint Department; //    DEPARTNUM: word
        /// <summary>
        /// 13 characters leave room for a 12-character reference number plus its terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
        public string RRN; //    RRN: string[12]              // Retrieval Reference Number 
    };

    internal static class PinpadWrapperCore
    {

        /// <summary>
        /// Loading at run time lets Init bind to a library at whatever path it is given, instead of
        /// one fixed at compile time.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)]string procname);

        /// <summary>
        /// Export names passed to GetProcAddress; they must match the exported symbols exactly,
        /// leading underscore included.
        /// </summary>
        static readonly string CARD_AUTHORIZE_UNMANAGED_NAME = "_card_authorize12";
        static readonly string CARD_READ_NAME = "_ReadCardSB";
        static readonly string CLOSE_DAY_UNMANAGED_NAME = "_close_day";
        static readonly string READ_TRACK_2_UNMANAGED_NAME = "_ReadTrack2";
        static readonly string READ_CARD_FULL_UNMANAGED_NAME = "_ReadCardFull";
        static readonly string SUSPEND_TRX = "_SuspendTrx";
        static readonly string COMMIT_TRX = "_CommitTrx";
        static readonly string ROLLBACK_TRX = "_RollbackTrx";
        static readonly string GET_STATISTICS = "_get_statistics";

        /// <summary>
        /// Each field stays null until Init binds it, and each wrapper tests its field for null and
        /// returns -1 instead of calling.
        /// </summary>
        static _card_authorize12 CardAuthorizeWrap;
        static _card_read CardReadWrap;
        static _close_day CloseCashSessionWrap;
        static ReadTrack2Delegate ReadTrack2CallBack;
        static ReadCardFullDelegate ReadCardFullCallBack;
        static SuspendTrxDelegate SuspendTrxWrap;
        static CommitTrxDelegate CommitTrxWrap;
        static RollbackTrxDelegate RollbackTrxWrap;
        static _get_statistics GetStatisticsWrap;


        /// <summary>
        /// Delegate shapes must match the native signatures. A StringBuilder marshals as a writable
        /// character buffer sized by its capacity, so callers must give it enough capacity for
        /// whatever the native side writes.
        /// </summary>
        private delegate int CommitTrxDelegate(
            uint dwAmount,
            StringBuilder track2
            );

        private delegate int ReadCardFullDelegate(
            byte[] cardNo
            );

        private delegate int ReadTrack2Delegate(
            byte[] track2
            );

        private delegate int RollbackTrxDelegate(
            uint dwAmount, 
            StringBuilder track2
            );

        private delegate int SuspendTrxDelegate(
            uint dwAmount,
            StringBuilder track2
            );

        private delegate int _card_authorize12(
           StringBuilder track2, //out
           ref auth_answer12 auth_answer
        );

        /// <summary>
        /// The native code writes into the arrays passed in, so the caller must allocate them large
        /// enough beforehand.
        /// </summary>
        private delegate int _card_read(
            byte[] Last4Digit,
            byte[] Hash
            );

        private delegate int _close_day(
            ref auth_answer auth_answer
        );

        private delegate int _get_statistics(
            ref auth_answer auth_answer
        );

        internal static int CardRead(ref byte[] Last4Digit, ref byte[] Hash)
        {
            int res = -1;
            if (CardReadWrap != null)
            {
                res = CardReadWrap(Last4Digit, Hash);
            }
            return res;
        }

        internal static int ReadTrack2(ref string track2)
        {
            int res = -1;
            if (ReadTrack2CallBack != null)
            {
                // Fixed 40-byte buffer. ASCII decoding covers all 40 bytes, so a shorter track
                // comes back padded: 37 data bytes give a 40-character string ending in three '\0'
                // characters, which callers have to trim.
                var track2Value = new byte[40];
                res = ReadTrack2CallBack(track2Value);
                track2 = System.Text.Encoding.ASCII.GetString(track2Value);
            }
            return res;
        }

        internal static int ReadCardFull(ref byte[] cardNo)
        {
            int res = -1;
            if (ReadCardFullCallBack != null)
            {
                // When the library lacks the full-read export, Init binds this delegate to the
                // track-2 export, so this call then returns track-2 data.
                res = ReadCardFullCallBack(cardNo);
            }
            return res;
        }

        internal static int CardAutorize(StringBuilder track2, ref auth_answer12 data)
        {
            int res = -1;
            if (CardAuthorizeWrap != null)
            {
                res = CardAuthorizeWrap(track2, ref data);
                // If the native call leaves track2 empty, the buffer is filled with the answer's
                // CardID, so callers get the card number in its place.
                if (track2.Length == 0)
                {
                    track2.Clear();
                    track2.Append(data.CardID);
                }
            }
            return res;
        }

        /// <summary>
        /// Close-day and statistics calls fill only the base auth_answer record, not one of the
        /// extended ones.
        /// </summary>
        internal static int CloseDay(ref auth_answer data)
        {
            int res = -1;
            if (CloseCashSessionWrap != null)
            {
                res = CloseCashSessionWrap(ref data);
            }
            return res;
        }
        internal static int GetStatistics(ref auth_answer data)
        {
            int res = -1;
            if(GetStatisticsWrap != null)
            {
                res = GetStatisticsWrap(ref data);
            }
            return res;
        }
        /// <summary>
        /// Suspend, rollback and commit share one shape: an amount and a track-2 buffer passed
        /// straight through, with -1 when the export is unbound.
        /// </summary>
        internal static int SuspendTrx(uint dwAmount, StringBuilder track2)
        {
            int res = -1;
            if (SuspendTrxWrap != null)
            {
                res = SuspendTrxWrap(dwAmount, track2);
            }
            return res;
        }

        internal static int RollbackTrx(uint dwAmount, StringBuilder track2)
        {
            int res = -1;
            if (RollbackTrxWrap != null)
            {
                res = RollbackTrxWrap(dwAmount, track2);
            }
            return res;
        }
        internal static int CommitTrx(uint dwAmount, StringBuilder track2)
        {
            int res = -1;
            if (CommitTrxWrap != null)
            {
                res = CommitTrxWrap(dwAmount, track2);
            }
            return res;
        }

        internal static void Init(string PilotNTPath)
        {
            // Checking the file first gives a missing library its own message instead of a failed
            // load.
            if (!System.IO.File.Exists(PilotNTPath))
            {
                throw new Exception(
                    PinpadSysMessageUtils.GetMessageFailedFindPilotNtLibrary());
            }
            IntPtr ptr = LoadLibrary(PilotNTPath);

            IntPtr ptrCardAuthorize = GetProcAddress(ptr, CARD_AUTHORIZE_UNMANAGED_NAME);
            IntPtr ptrCloseDay = GetProcAddress(ptr, CLOSE_DAY_UNMANAGED_NAME);
            IntPtr ptrCardRead = GetProcAddress(ptr, CARD_READ_NAME);
            IntPtr ptrTrack2 = GetProcAddress(ptr, READ_TRACK_2_UNMANAGED_NAME);
            IntPtr ptrCardFull = GetProcAddress(ptr, READ_CARD_FULL_UNMANAGED_NAME);
            IntPtr suspendTrxHolder = GetProcAddress(ptr, SUSPEND_TRX);
            IntPtr commitTrxHolder = GetProcAddress(ptr, COMMIT_TRX);
            IntPtr rollbackTrxHolder = GetProcAddress(ptr, ROLLBACK_TRX);
            IntPtr getStatisticsHolder = GetProcAddress(ptr, GET_STATISTICS);

            CardAuthorizeWrap = (_card_authorize12)
                Marshal.GetDelegateForFunctionPointer(ptrCardAuthorize, typeof(_card_authorize12));
            CloseCashSessionWrap = (_close_day)
                Marshal.GetDelegateForFunctionPointer(ptrCloseDay, typeof(_close_day));
            // Only the card-read export gets an explicit check with a named message; for the
            // others a zero address makes GetDelegateForFunctionPointer throw
            // ArgumentNullException. Either way, delegates assigned before the throw stay bound.
            if (ptrCardRead == IntPtr.Zero)
            {
                throw new Exception(
                    PinpadSysMessageUtils.GetMessageIsNoFunctionInLibrary(("PilotNT.dll"), "_ReadCardSB"));
            }
            CardReadWrap = (_card_read)
               Marshal.GetDelegateForFunctionPointer(ptrCardRead, typeof(_card_read));
            ReadTrack2CallBack = (ReadTrack2Delegate)
                Marshal.GetDelegateForFunctionPointer(ptrTrack2, typeof(ReadTrack2Delegate));
            // Falls back to the track-2 export, whose signature matches, when the full-read export
            // is absent.
            ReadCardFullCallBack = (ReadCardFullDelegate)
                Marshal.GetDelegateForFunctionPointer(ptrCardFull != IntPtr.Zero ? ptrCardFull : ptrTrack2, typeof(ReadCardFullDelegate));
            SuspendTrxWrap = (SuspendTrxDelegate)
                Marshal.GetDelegateForFunctionPointer(suspendTrxHolder, typeof(SuspendTrxDelegate));
            CommitTrxWrap = (CommitTrxDelegate)
                Marshal.GetDelegateForFunctionPointer(commitTrxHolder, typeof(CommitTrxDelegate));
            RollbackTrxWrap = (RollbackTrxDelegate)
                Marshal.GetDelegateForFunctionPointer(rollbackTrxHolder, typeof(RollbackTrxDelegate));
            GetStatisticsWrap = (_get_statistics)
                Marshal.GetDelegateForFunctionPointer(getStatisticsHolder, typeof(_get_statistics));
        }

        internal static bool IsInitialized
        {
            // Tests only the authorize and close-day delegates, which Init assigns first, so true
            // here does not prove that the later wrappers are bound.
            get { return CardAuthorizeWrap != null && CloseCashSessionWrap != null; }
        }
    }
}
