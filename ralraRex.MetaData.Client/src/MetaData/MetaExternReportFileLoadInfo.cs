/*
 * Result of reading one report file: one constructor sets only File, the other only Exception, and
 * the unset one stays null.
 */
using System;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Итог чтения файла отчётов: отчёт или ошибка.
    /// </summary>
    public class MetaExternReportFileLoadInfo
    {
        public MetaExternReportFileLoadInfo(MetaExternReportFile file)
        {
            File = file;
        }

        public MetaExternReportFileLoadInfo(Exception exception)
        {
            Exception = exception;
        }

        public MetaExternReportFile File { get; private set; }

        public Exception Exception { get; private set; }
    }
}
