using System;

namespace ralraRex.EDM.Data.Models.Converters
{
    /// <summary>
    ///     Формат пакета печати (DATA_FORMAT: pdf, xls ...) -> тип выгрузки печатной формы (IReportForm.Export)
    /// </summary>
    public class ReportFormatConverter
    {
        public string ConvertToExportType(string reportFormat)
        {
            // An empty format is exported as PDF, as the packets' own default is "pdf".
            switch ((reportFormat ?? "pdf").Trim().ToLowerInvariant())
            {
                case "pdf":
                    return "PDF";
                case "xls":
                    return "Excel";
                case "xlsx":
                    return "EXCELOPENXML";
                case "doc":
                    return "Word";
                case "docx":
                    return "WORDOPENXML";
                case "csv":
                    return "CSV";
                default:
                    throw new ArgumentOutOfRangeException("reportFormat", reportFormat, "Неизвестный формат выгрузки");
            }
        }
    }
}
