/*
 * Appends the messages that carry a given error code to a text file, one line per message. The
 * file path, the columns and the separator are all read from app settings keyed by that code. The
 * chosen column names become positions in a fixed list, which are joined into a composite format
 * string used on each message. With no file setting nothing is written, and any exception goes to
 * Logger.Error instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using ralraRex.prinoTo.API.DAL;
using ralraRex.prinoTo.API.Models;
namespace ralraRex.prinoTo.API.Host
{
    public static class ErrorLogger
    {
        /// <summary>
        ///     Логгирование ошибок в файл
        /// </summary>
        public static void Log(int errorCode, List<PrinoToApiMessage> errors)
        {
            try
            {
                var separator = ConfigurationManager.AppSettings[string.Format("Error{0}LogValueSeparator", errorCode)] ?? ";";
                var logFile = ConfigurationManager.AppSettings[string.Format("Error{0}Log", errorCode)];
                if (string.IsNullOrEmpty(logFile))
                    return;
                var columns = ConfigurationManager.AppSettings[string.Format("Error{0}LogColumns", errorCode)] ?? "ITEMGUID"; // formatted column names
                var colMap = new[] { "CODE", "MESSAGE", "ITEMGUID", "ITEMID", "ISCRITICAL" }; // model list of properties
                // A missing columns setting falls back to ITEMGUID above, and an empty one falls
                // back to ITEMGUID here; names are compared after removing spaces and
                // upper-casing.
                var columnList = string.IsNullOrEmpty(columns) ? new[] { "ITEMGUID" } : columns.Replace(" ", string.Empty).ToUpper().Split(',');
                var format = string.Empty;
                // Example: "code, message" with the default separator gives CODE and MESSAGE, at
                // indexes 0 and 1, and the format "{0};{1}"; names not in colMap are skipped.
                foreach (var item in columnList)
                {
                    var modelItemIndex = Array.IndexOf(colMap, item);
                    if (modelItemIndex >= 0)
                        format += (format == string.Empty ? string.Empty : separator) + "{" + modelItemIndex + "}";
                }
                if (!string.IsNullOrEmpty(logFile))
                {
                    // Nothing is written unless at least one message matches the code and at least
                    // one column name was recognised.
                    if (errors.Count(e => e.Code == errorCode) > 0)
                        if (!string.IsNullOrEmpty(format))
                            File.AppendAllLines(logFile, errors.Where(e => e.Code == errorCode).Select(e => string.Format(format, e.Code, e.Message, e.ItemGuid, e.ItemId, e.IsCritical)));

                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }
    }
}
