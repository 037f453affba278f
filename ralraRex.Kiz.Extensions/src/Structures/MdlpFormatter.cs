using System;
using System.Globalization;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Форматы значений документов ГИС "Маркировка".
    /// </summary>
    public static class MdlpFormatter
    {
        /// <summary>Дата документа: местная дата в виде дд.ММ.гггг.</summary>
        public static string GetDocDate(DateTime date)
        {
            return date.ToLocalTime().ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>Дата и время операции: местное время с часовым поясом.</summary>
        public static string GetOperationDate(DateTime date)
        {
            return date.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);
        }
    }
}
