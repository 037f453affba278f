using System;
using System.IO;
using System.Text;

namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Журнал обмена с фискальным регистратором. Строки копятся в буфере и дописываются в файл
    /// FileName (в папке программы) при FlushLogsBuffer. При выключенном WriteLogEnabled ничего
    /// не пишется и не копится.
    /// </summary>
    public static class KKMLogger
    {
        private static readonly object SyncRoot = new object();
        private static readonly StringBuilder Buffer = new StringBuilder();

        public static bool WriteLogEnabled { get; set; }

        public static string FileName { get; set; } = "KKMLog.txt";

        /// <summary>
        /// Отметка начала сеанса работы с устройством.
        /// </summary>
        public static void WriteStart()
        {
            AddLine(string.Format("===== Начало работы {0:dd.MM.yyyy HH:mm:ss} =====", DateTime.Now));
            FlushLogsBuffer();
        }

        public static void AddLog(string text)
        {
            AddLine(string.Format("{0:HH:mm:ss.fff} {1}", DateTime.Now, text));
        }

        public static void AddLog(string caption, string data)
        {
            AddLine(string.Format("{0:HH:mm:ss.fff} {1} {2}", DateTime.Now, caption, data));
        }

        /// <summary>
        /// Сверка номера пакета запроса с номером в ответе.
        /// </summary>
        public static void AddLogIdMatch(byte requestId, byte responseId, bool isMatch)
        {
            AddLog("Id запроса/ответа:", string.Format("{0:X2}/{1:X2} {2}", requestId, responseId, isMatch ? "совпадают" : "не совпадают"));
        }

        public static void NewLine()
        {
            AddLine(string.Empty);
        }

        public static void FlushLogsBuffer()
        {
            lock (SyncRoot)
            {
                if (!WriteLogEnabled || Buffer.Length == 0)
                    return;
                try
                {
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
                    File.AppendAllText(path, Buffer.ToString(), Encoding.UTF8);
                }
                catch (IOException)
                {
                    // Журнал обмена не должен прерывать печать: недописанное остаётся в буфере.
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    return;
                }
                Buffer.Clear();
            }
        }

        private static void AddLine(string line)
        {
            if (!WriteLogEnabled)
                return;
            lock (SyncRoot)
            {
                Buffer.AppendLine(line);
            }
        }
    }
}
