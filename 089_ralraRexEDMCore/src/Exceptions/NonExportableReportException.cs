namespace ralraRex.EDM.Core.Exceptions
{
    using System;

    /// <summary>
    ///     Отчёт не может быть выгружен в файл для отправки
    /// </summary>
    public class NonExportableReportException : Exception
    {
        public NonExportableReportException(string message) : base(message)
        {
        }
    }
}
