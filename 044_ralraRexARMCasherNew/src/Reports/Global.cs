/*
 * Static helpers for report code: a Config path beside the executable and null-tolerant decimal
 * reads from data rows.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Reports
{
    public class Global
    {
        public static string GetSettingsFile()
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Config");
        }

        public static decimal GetDecimal(DataRow rec, string name)
        {
            // DBNull becomes 0 so totals over nullable columns keep adding instead of failing.
            if (rec[name] == DBNull.Value)
                return 0;

            return Convert.ToDecimal(rec[name]);
        }
    }
}
