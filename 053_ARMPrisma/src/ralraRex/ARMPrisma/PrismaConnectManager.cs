/*
 * Sends cash register events to a Prisma server through a native DLL export. The constructor finds
 * PSUKristal.dll in the working directory or under Lib\Components\, loads it, looks up
 * SendEventToUDP and stores it in a static delegate field. That field is shared by all instances,
 * so the last constructed instance decides the function every instance calls. Send turns each text
 * argument into a length-prefixed code page 1251 byte array cut to a fixed length, adds the stored
 * server address, port and current time, calls the export and casts its integer result to
 * PrismaAnswer.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace ralraRex.ARMPrisma
{
    internal class PrismaConnectManager
    {
        /// <summary>
        /// Tried first as a relative path, which File.Exists resolves against the process working
        /// directory.
        /// </summary>
        const string prismaDllName = "PSUKristal.dll";

        const string libPath = @"Lib\Components\";

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Ansi)]
        private static extern IntPtr LoadLibrary(string lpFileName);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procname);

        /// <summary>
        /// Sent as the first argument of every packet, cut to three characters.
        /// </summary>
        const string Prefix = "KKM";
        const string PRISMA_SEND_UNMANAGED_NAME = "SendEventToUDP";

        /// <summary>
        /// Must match the native export's argument order and types exactly, because the marshaller
        /// maps the function pointer positionally. Each byte array reaches native code as a pointer
        /// to a length byte followed by the text.
        /// </summary>
        private delegate Int32 SendEventToUDP(
                byte[] Prefix,
                byte[] Number,
                UInt16 Mode,
                byte[] CassirItem,
                byte[] Cassir,
                Int64 CK_Number,
                UInt16 Count,
                byte[] BarCode,
                byte[] GoodsItem,
                byte[] GoodsName,
                double GoodsPrice,
                double GoodsQuant,
                double GoodsSum,
                double Sum,
                byte[] CardType,
                byte[] CardNumber,
                double DiscStr,
                double DiscSum,
                byte[] ReceiverIP,
                UInt16 ReceiverPort,
                double DateTime
            );

        private IPAddress _serverIP;
        private UInt16 _port;

        public UInt16 Port { get => _port; private set => _port = value; }

        public IPAddress ServerIP { get => _serverIP; private set => _serverIP = value; }

        /// <summary>
        /// Throws if the DLL is in neither place. The address and port are kept per instance, but
        /// the delegate replaces any earlier one in the shared static field.
        /// </summary>
        internal PrismaConnectManager(IPAddress ServerIP, UInt16 Port)
        {
            this.ServerIP = ServerIP;
            this.Port = Port;

            string path = prismaDllName;

            if (!File.Exists(path))
            {
                path = libPath + prismaDllName;

                if (!File.Exists(path))
                    throw new Exception("Не удалось найти PSUKristall.dll");
            }

            IntPtr hModule = LoadLibrary(path);
            IntPtr pSendEvent = GetProcAddress(hModule, PRISMA_SEND_UNMANAGED_NAME);

            SendEventToUDPWrap =
                (SendEventToUDP)
                    Marshal.GetDelegateForFunctionPointer(pSendEvent, typeof(SendEventToUDP));
        }

        private static SendEventToUDP SendEventToUDPWrap = null;

        /// <summary>
        /// Builds a Pascal-style short string: one length byte, then the text. Null becomes the
        /// single byte 0, and longer text is cut to its first max_length characters. Example:
        /// "Иван" with max_length 30 gives five bytes, 4 followed by four code page 1251 codes.
        /// </summary>
        private static byte[] ConvertToDelphiString(string Str, int max_length)
        {
            UTF7Encoding utf7 = new UTF7Encoding();
            Encoding enc = Encoding.GetEncoding(1251);

            if (Str == null)
                Str = "";

            if (Str.Length > max_length)
                Str = Str.Substring(0, max_length);

            // The text is encoded as UTF-7, then Encoding.Convert decodes those bytes and
            // re-encodes them in code page 1251.
            byte[] str_bytes = utf7.GetBytes(Str);
            byte[] _1251_bytes = Encoding.Convert(utf7, enc, str_bytes);

            // Code page 1251 uses one byte per character, so the byte count is at most the
            // character limit, at most 30 for the calls in Send; the length therefore fits in one
            // byte.
            byte[] output = new byte[_1251_bytes.Length + 1];

            output[0] = Convert.ToByte(_1251_bytes.Length); //chr(length(string))+string  stores string length
            _1251_bytes.CopyTo(output, 1);

            return output;
        }

        /// <summary>
        /// Text arguments are cut to the limits in the call below: Number 6, CassirItem 20, Cassir
        /// 30, BarCode 13, GoodsItem and GoodsName 30, CardType 3 and CardNumber 20 characters.
        /// Numbers pass unchanged.
        /// </summary>
        public PrismaAnswer Send(string Number,
            UInt16 Mode, //режим 
            string CassirItem, //код операциониста
            string Cassir, //имя операциониста
            Int64 CK_Number, // (Параметр числовой 64-х битный) Номер чека
            UInt16 Count, // (Параметр целочисленный) Номер товарной позиции в чеке
            string BarCode, //  число 13 
            string GoodsItem, //  число 30
            string GoodsName, //  число 30
            double GoodsPrice, //  число  15.2  сумма со знаком
            double GoodsQuant, //  число 15.3  число со знаком
            double GoodsSum, //  число 15.2  сумма со знаком
            double Sum, //15.2
            string CardType, //undef string
            string CardNumber, //undef string
            double DiscStr,// 15.2
            double DiscSum //15.2
            )
        {



            if (SendEventToUDPWrap == null)
                throw new Exception("Попытка передачи пакета в Prisma без определенной функции пересылки");

            // The export's Int32 is cast without a check, so a code outside the enum gives an
            // unnamed PrismaAnswer value. A null ServerIP is sent as the byte 0. The time is sent
            // as an OLE Automation date, with whole days in the integer part and the time of day
            // as the fraction, so noon adds 0.5.
            return (PrismaAnswer)
                SendEventToUDPWrap
                (
                ConvertToDelphiString(Prefix, 3),
                ConvertToDelphiString(Number, 6),
                Mode,                                                   //Параметр целочисленный)
                ConvertToDelphiString(CassirItem, 20),
                ConvertToDelphiString(Cassir, 30),
                CK_Number,                                                 //Number, Номер чека
                Count,                                                  //Count, Номер товарной позиции в чеке
                ConvertToDelphiString(BarCode, 13),
                ConvertToDelphiString(GoodsItem, 30),
                ConvertToDelphiString(GoodsName, 30),
                GoodsPrice,                                             //(Параметр числовой с плавающей запятой)
                GoodsQuant,                                             //(Параметр числовой с плавающей запятой)
                GoodsSum,                                               //(Параметр числовой с плавающей запятой)
                Sum,                                                    //(Параметр числовой с плавающей запятой)
                ConvertToDelphiString(CardType, 3),
                ConvertToDelphiString(CardNumber, 20),
                DiscStr,                                                //(Параметр числовой с плавающей запятой)
                DiscSum,                                                //(Параметр числовой с плавающей запятой)
                ConvertToDelphiString(ServerIP == null ? "" : ServerIP.ToString(), 15),
                Port,
                DateTime.Now.ToOADate()
                );
        }

    }
}
