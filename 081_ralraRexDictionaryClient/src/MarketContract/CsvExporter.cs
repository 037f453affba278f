/*
 * Exports a per-contract report table to a semicolon-separated file that the user picks. The
 * public Export asks for a path first, then calls the supplied function with the row's Guid, and
 * passes the table to the private Export to write it.
 */
namespace ralraRex.Dictionary.Client.MarketContract
{
    using CoreUtils = ralraRex.MetaData.Core.Utils;
    using System;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    internal static class CsvExporter
    {
        public static void Export(string suffix, DataRowItem dataRowItem, Func<Guid, DataTable> func)
        {
            Guid guidContract = dataRowItem.Guid;

            // The default name is the code plus the suffix. For example, code "K17" and suffix "1"
            // give "K17_1", which the dialog offers as "K17_1.csv".
            string fileName = dataRowItem.Code + "_" + suffix;
            fileName = CoreUtils.ReplaceInvalidFileNameChars(fileName, '_');

            string path;
            using (SaveFileDialog saveDialogLog = new SaveFileDialog())
            {
                saveDialogLog.FileName = fileName + ".csv";

                if (saveDialogLog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                path = saveDialogLog.FileName;
            }

            // The report is built only after a path is chosen, so cancelling skips it. A null
            // table shows a warning and writes no file.
            DataTable table = func(guidContract);
            if (table != null)
            {
                Export(path, table);
                MessageBox.Show("OK");
            }
            else
            {
                MessageBox.Show("Нет данных для построения отчёта!", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private static void Export(string fileName, DataTable table)
        {
            // The file is overwritten, not appended to, and encoded in code page 1251. Every
            // value, the last one included, is followed by a semicolon, so columns A and B give
            // the header "A;B;".
            using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
            {
                foreach (DataColumn column in table.Columns)
                {
                    sw.Write("{0};", column.ColumnName);
                }

                sw.WriteLine();

                foreach (DataRow row in table.Rows)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        sw.Write("{0};", row[column]);
                    }

                    sw.WriteLine();
                }
            }
        }
    }
}
