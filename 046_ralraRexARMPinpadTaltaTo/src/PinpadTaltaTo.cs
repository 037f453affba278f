/*
 * Runs a card charge through a native payment library, passing zero-terminated code page 1251
 * strings through unmanaged buffers. The constructor checks that the configured library file
 * exists and keeps its path. Charge loads the library, creates a native session with eftp_create,
 * and repeats eftp_do with a first request. If a reply beginning with "31" arrived and the
 * terminal then reports busy, it sends a second request carrying the amount and reads the
 * remaining replies. The session is always destroyed, and every reply is appended to a log file
 * built from the static FileDirectory and FileName.
 */
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMSysMessage;
using ralraRex.ARMCasher.BusinessLogic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;

namespace ralraRex.ARMPinpad.TaltaTo
{
    /// <summary>
    /// Определение класса PinpadTaltaTo
    /// </summary>
    public class PinpadTaltaTo : IPinpad
    {
        /// <summary>
        /// Название точки входа в иниьбиблиотеку UCS
        /// </summary>
        private static readonly string eftp_create_name = "eftp_create";

        /// <summary>
        /// Операция выполнена успешно
        /// </summary>
        private const int EFTP_SUCCESS = 0;

        /// <summary>
        /// Платежный терминал занят, операцию надо повторить позже
        /// </summary>
        private const int EFTP_TRY_OPER_LATER = 9;

        /// <summary>
        /// Универсальный метод создания интерфейса
        /// </summary>
        /// <param name="path">Путь к библиотеке</param>
        /// <returns>Интерфейс для работы с библиотекой</returns>
        [DllImport("ucs_ms.dll", CallingConvention = CallingConvention.Cdecl)]
        static unsafe extern void* eftp_create(void* path);

        /// <summary>
        /// Универсальный метод освобождения интерфейса
        /// </summary>
        /// <param name="pvSelf">Указатель на интерфейс</param>
        [DllImport("ucs_ms.dll", CallingConvention = CallingConvention.Cdecl)]
        static unsafe extern void eftp_destroy(void* pvSelf);

        /// <summary>
        /// Обменивается данными с ПИНПАДом.
        /// </summary>
        [DllImport("ucs_ms.dll", CallingConvention = CallingConvention.Cdecl)]
        static unsafe extern int eftp_do(
            void* pvSelf,
            void* pchInBuffer,
            void* pchOutBuffer,
            void* pfIdle,
            void* pvData);

        /// <summary>
        /// Загрузка библиотеки в память и возвращает её адрес
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Работа с загруженной библиотеками
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procname);

        /// <summary>
        /// Имя файла лога
        /// </summary>
        private static string _fileName;
        /// <summary>
        /// Имя файла лога
        /// </summary>
        public static string FileName
        {
            get { return PinpadTaltaTo._fileName; }
            set
            {
                PinpadTaltaTo._fileName = value;
                // FilePath is recomputed only here, so FileName must be assigned before LogMessage
                // runs (until then FilePath is null), and a later change to FileDirectory does not
                // move it. Example: FileName "a.log" gives "Logs\KKM_Logs\a.log" on Windows.
                PinpadTaltaTo.FilePath = Path.Combine(PinpadTaltaTo.FileDirectory, PinpadTaltaTo._fileName);
            }
        }

        /// <summary>
        /// Папка с файлами для интеграции с кассой
        /// </summary>
        public static string FileDirectory = Path.Combine("Logs", "KKM_Logs");

        /// <summary>
        /// Путь к файлу лога
        /// </summary>
        public static string FilePath;

        /// <summary>
        /// Путь к файлу torlafen_ucs.dll
        /// </summary>
        public string TorlafenUCSPath;

        /// <summary>
        /// The existence check runs first, so a missing library throws here and no instance is
        /// created. The path is read from configuration once and kept for every later Charge.
        /// </summary>
        public PinpadTaltaTo()
        {
            CheckTorlafenExistance();
            this.TorlafenUCSPath = AppConfigurator.Torlafen_UCS_path;
        }

        /// <summary>
        /// Запись строки в лог
        /// </summary>
        /// <param name="logData">Строка для записи</param>
        public static void LogMessage(string logData)
        {
            // CreateDirectory does nothing when the folder exists, so it is safe to repeat on
            // every call, and it keeps AppendText from failing on a missing folder.
            Directory.CreateDirectory(FileDirectory);
            // AppendText creates the file if needed and appends; disposing the writer flushes and
            // closes it before returning, so each call writes one complete line.
            using (StreamWriter streamWriter = File.AppendText(FilePath))
            {
                streamWriter.WriteLine(logData);
            }
        }

        /// <summary>
        /// Shared by all instances and calls; it remembers whether the previous text passed to
        /// GetMessage matched the end marker.
        /// </summary>
        private static bool eofPrinted = false;

        /// <summary>
        /// Выбираем сообщение, которое надо будет вывести
        /// </summary>
        /// <param name="res">Ответ с пинпада</param>
        private static void GetMessage(string res)
        {
            // Drops everything before the first '|', e.g. "ab|x|" becomes "|x|". Text with no '|'
            // gives index -1, and Substring then throws ArgumentOutOfRangeException.
            res = res.Substring(res.IndexOf('|'), res.Length - res.IndexOf('|'));
            // Matches '|' and '+', then any run of '+', '|', '=' or whitespace, then '=' and '|';
            // "|+==|" and "|+ + =|" both match.
            string pattern = @"[|][\+][+|=\s]*[=][|]";
            bool eofFound = Regex.IsMatch(res, pattern, RegexOptions.IgnoreCase);
            res = res.Substring(0, res.LastIndexOf("|") + 1);
            
            // A first match sets the flag, a repeated match leaves it set, and any non-matching
            // text clears it.
            if (eofFound && !eofPrinted)
            {
                eofPrinted = true;
            }
            else if (eofFound && eofPrinted)
            {
             

            }
            else
                eofPrinted = false;
        }

        /// <summary>
        /// Проверяет в системе наличия библиотеки torlafen_ucs.dll
        /// </summary>
        private static void CheckTorlafenExistance()
        {
            // The message text is looked up by key from SysMessageForARM, so the exception wording
            // comes from that message table.
            if (!System.IO.File.Exists(AppConfigurator.Torlafen_UCS_path))
            {
                throw new System.Exception(SysMessageForARM.GetMessage("ARM_PINPAD_FAILED_FIND_TALTATO_LIBRARY"));
            }
        }

        /// <summary>
        /// Отменить операцию
        /// </summary>
        /// <param name="chequeId">Идентификатор чека</param>
        /// <param name="amount">Сумма</param>
        /// <param name="pars">Параметры эквайринга</param>
        /// <returns>Ответ на запрос</returns>
        public string Abort(Guid chequeId, uint amount = 0, ARMCasher.BusinessObjects.ACQUIRING_PARAMS pars = null)
        {
            throw new NotImplementedException();
        }

        public unsafe ICardAuthorizeTransaction Charge(decimal amount, CHEQUE cheque)
        {
            // Converts to minor units and truncates: 12.345 gives 1234.5 and then 1234. Negative
            // amounts, or amounts above uint.MaxValue/100, throw OverflowException on the cast.
            uint m_amount = (uint)(amount * 100);

            string message = string.Empty;
            string codeAuthOperation = string.Empty;

            // указатель на интерфейс вызова методов библиотеки 
            void* self = null;
            // The catch only writes to the console and rethrows, so callers receive the original
            // exception, and finally still destroys the session.
            try
            {
                //получение точки входа в dll
                IntPtr dllAddress = LoadLibrary(TorlafenUCSPath);
                IntPtr eftp_create_addr = GetProcAddress(dllAddress, PinpadTaltaTo.eftp_create_name);


                // One code page 1251 encoding and decoder serve every request and reply.
                Encoding en = Encoding.GetEncoding(1251);
                Decoder d = en.GetDecoder();
                // Marshal.Copy copies only the given bytes into memory that AllocHGlobal does not
                // zero, so the trailing "\0" marks where each string ends on the native side.
                byte[] pathBytes = en.GetBytes("some.sfg\0");
                byte[] inBytes = en.GetBytes("300019999370\0");
                // These managed arrays match the 512-byte unmanaged blocks and are reused, so each
                // read copies and decodes all 512 bytes.
                byte[] outBytes = new byte[512];
                char[] outChars = new char[512];
                // Each request must fit in 512 bytes with its terminator; the longest one built
                // here is 14 + 12 + 1 = 27 bytes.
                IntPtr path = Marshal.AllocHGlobal(512);
                IntPtr inBuffer = Marshal.AllocHGlobal(512);
                IntPtr outBuffer = Marshal.AllocHGlobal(512);

                Marshal.Copy(pathBytes, 0, path, pathBytes.Length);
                Marshal.Copy(inBytes, 0, inBuffer, inBytes.Length);
                // The returned pointer is the session used by every eftp_do and by eftp_destroy.
                // If anything throws before this assignment, self is still null when finally
                // passes it to eftp_destroy.
                self = eftp_create(path.ToPointer());

                // Set if any reply in the first loop begins with "31"; the amount request is sent
                // only then.
                bool code31Received = false;
                //создание библиотечного блока вызовом точки входа в dll
                // метод возвращает указатель на объект , создаётся объект в памяти self
                // с помощью eftp_do выполняется запрос
                // eftp_do  self указатель на объект создания и выполнения запросов
                //      inBuffer   вх. буфер
                // eftp_do  outBuffer  выходной буфер
                int re = -1;// операция стартовала
                // re was just set to -1, so this branch always runs.
                if (re == -1)//операции обменов успешно отправлены на платжный терминал
                {
                    // Sends the same first request every 200 ms as long as eftp_do returns
                    // EFTP_SUCCESS (0); any other code ends the loop and stays in re.
                    do
                    {
                        re = eftp_do(self, inBuffer.ToPointer(), outBuffer.ToPointer(), null, null);
                        Marshal.Copy(outBuffer, outBytes, 0, outBytes.Length);
                        d.GetChars(outBytes, 0, outBytes.Length, outChars, 0);
                        Console.WriteLine(outChars);

                        // The string is always 512 characters, including the NULs or leftover text
                        // after the reply, and all of it is logged. StartsWith checks only the
                        // first two characters.
                        string response = new string(outChars);
                        LogMessage(response);
                        if (response.StartsWith("31"))
                            code31Received = true;

                        // Sleep blocks the calling thread, so Charge takes at least 200 ms for
                        // each round that returns 0.
                        Thread.Sleep(200);
                    } while (re == EFTP_SUCCESS);

                    // Runs only when a "31" reply was seen and the last code was
                    // EFTP_TRY_OPER_LATER (9). Any other exit skips to the final read.
                    if (code31Received && re == EFTP_TRY_OPER_LATER)
                    {
                        // "D12" pads the minor-unit amount to twelve digits, e.g. 15.00 becomes
                        // 1500 and then "000000001500". A uint has at most ten digits, so it
                        // always fits.
                        inBytes = en.GetBytes("1000199993700C" + m_amount.ToString("D12") + "\0");
                        Marshal.Copy(inBytes, 0, inBuffer, inBytes.Length);
                        re = eftp_do(self, inBuffer.ToPointer(), outBuffer.ToPointer(), null, null);
                        LogMessage("Ответ: " + re);
                        Marshal.Copy(outBuffer, outBytes, 0, outBytes.Length);
                        d.GetChars(outBytes, 0, outBytes.Length, outChars, 0);
                        Console.WriteLine(outChars);

                        string statusResult = new string(outChars);
                        LogMessage("Response" + statusResult);

                        // Waits three seconds before polling for further replies.
                        Thread.Sleep(3000);

                        // The polling loop runs only if the amount request returned EFTP_SUCCESS.
                        if (re == EFTP_SUCCESS)
                        {
                            do
                            {
                                // A null input buffer polls for more output without sending a new
                                // request; polling repeats every 200 ms while the result is 0.
                                re = eftp_do(self, null, outBuffer.ToPointer(), null, null);
                                LogMessage("Ответ: " + re);
                                Marshal.Copy(outBuffer, outBytes, 0, outBytes.Length);
                                d.GetChars(outBytes, 0, outBytes.Length, outChars, 0);
                                Console.WriteLine(outChars);

                                string result = new string(outChars);
                                LogMessage("Response" + result);

                                Thread.Sleep(200);
                            } while (re == EFTP_SUCCESS);
                        }
                    }
                }

                // Reads outBuffer again after whichever path ran, so the final log line repeats
                // whatever the last eftp_do left there.
                Marshal.Copy(outBuffer, outBytes, 0, outBytes.Length);
                d.GetChars(outBytes, 0, outBytes.Length, outChars, 0);
                Console.WriteLine(outChars);

                string finalResponse = new string(outChars);
                LogMessage(finalResponse);            
            }
            catch
            {
                Console.WriteLine("Не удалось получить ответ от пинпада");
                throw;
            }
            finally
            {
                // Runs on both success and failure.
                eftp_destroy(self);
            }

            // The final code in re is not checked here: a transaction is returned whenever no
            // exception was thrown, carrying the cheque's global ID, the amount in minor units and
            // the two strings.
            return new TaltaToCardAuthorizeTransaction(cheque.ID_CHEQUE_GLOBAL, m_amount, codeAuthOperation, message, this);
        }

        /// <summary>
        /// Провести операцию
        /// </summary>
        /// <param name="amount">Сумма</param>
        /// <param name="chequeId">Идентификатор чека</param>
        /// <returns>Операция привязки карты</returns>
        public ICardAuthorizeTransaction Charge(decimal amount, Guid chequeId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Закрыть день
        /// </summary>
        /// <param name="idCashSessionGlobal">Глобальный идентификатор кассовой сессии</param>
        /// <returns>Отчет о закрытый баланса</returns>
        public string CloseDay(Guid idCashSessionGlobal)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Закрыть день
        /// </summary>
        /// <returns>Отчет о работе за день</returns>
        public string CloseDay()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получить полный отчет
        /// </summary>
        /// <returns>Полный отчет</returns>
        public string FullReport()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Вернуть отмененную операцию
        /// </summary>
        /// <param name="amount">Сумма</param>
        /// <param name="refundCheque">Чек-возврат</param>
        /// <param name="baseCheque">Чек-покупка</param>
        /// <param name="pars">Параметры эквайринга</param>
        /// <returns>Операция привязки карты</returns>
        public ICardAuthorizeTransaction Refund(decimal amount, CHEQUE refundCheque, CHEQUE baseCheque, ARMCasher.BusinessObjects.ACQUIRING_PARAMS pars)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Сервисное меню
        /// </summary>
        /// <returns>Ответ на запрос</returns>
        public IList<string> Service()
        {
            throw new NotImplementedException();

        }

        /// <summary>
        /// Получить краткий отчет
        /// </summary>
        /// <returns>Краткий отчет</returns>
        public string ShortReport()
        {
            throw new NotImplementedException();
        }
    }
}
