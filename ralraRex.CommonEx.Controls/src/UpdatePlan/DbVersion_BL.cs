/*
 * Reads the database version and the installed patch versions in one batch. The first result set
 * always has one row: the DB_VERSION and DB_VERSION_DATE option values, either NULL if the option
 * is missing. A second set, with the patches rows, comes only when that table exists. LoadItems
 * reads every set the same way, taking column 0 as the version and column 1 as the date, and
 * passes each row to Parse.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;

namespace ralraRex.CommonEx.UpdatePlan
{
    /// <summary>
    /// Версии базы: версия из констант DB_VERSION и DB_VERSION_DATE и установленные патчи
    /// (таблица patches, если она есть).
    /// </summary>
    public class DbVersion_BL
    {
        private static readonly DbVersion_BL instance = new DbVersion_BL();

        public static DbVersion_BL Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Callers see only the interface; this private class just carries the parsed values.
        /// </summary>
        private class DatedVersion : IDatedVersionNumber
        {
            public Version Version { get; set; }

            public DateTime VersionDate { get; set; }
        }

        private const string Sql = @"
SELECT (SELECT TOP 1 VALUE FROM dbo.SYS_OPTION WHERE CODE = 'DB_VERSION'), (SELECT TOP 1 VALUE FROM dbo.SYS_OPTION WHERE CODE = 'DB_VERSION_DATE');
IF OBJECT_ID('patches') IS NOT NULL
    EXEC('SELECT [version], [date] FROM [patches]');";

        /// <summary>
        /// Версия базы, затем патчи; строки без разбираемой версии пропускаются.
        /// </summary>
        public IEnumerable<IDatedVersionNumber> LoadItems()
        {
            List<IDatedVersionNumber> result = new List<IDatedVersionNumber>();
            using (SqlConnection connection = UpdatePlan_BL.Open())
            using (SqlDataReader reader = UpdatePlan_BL.Command(connection, Sql).ExecuteReader())
            {
                // The do/while reads the first result set before NextResult is called, then moves
                // on until there are no more sets.
                do
                {
                    while (reader.Read())
                    {
                        // A NULL version becomes an empty string through Convert.ToString, so
                        // Parse returns null and the row is skipped.
                        IDatedVersionNumber item = Parse(Convert.ToString(reader[0]), reader[1]);
                        if (item != null)
                            result.Add(item);
                    }
                }
                while (reader.NextResult());
            }
            return result;
        }

        /// <summary>Версия с датой; null - версия не разбирается.</summary>
        public static IDatedVersionNumber Parse(string version, object date)
        {
            Version parsed;
            // Version.TryParse needs two to four numeric parts: "7.1" parses, while "7" or text
            // with letters gives null.
            if (!Version.TryParse((version ?? string.Empty).Trim(), out parsed))
                return null;
            DateTime versionDate = DateTime.MinValue;
            // A missing or unreadable date leaves MinValue; a failed TryParse also sets its out
            // value to MinValue. Text dates are read in the invariant culture.
            if (date is DateTime)
                versionDate = (DateTime)date;
            else if (date != null && date != DBNull.Value)
                DateTime.TryParse(Convert.ToString(date), CultureInfo.InvariantCulture, DateTimeStyles.None, out versionDate);
            return new DatedVersion { Version = parsed, VersionDate = versionDate };
        }
    }
}
