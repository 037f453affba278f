// Stand-in for the Report Viewer's LocalReport. There is no RDLC renderer here: Render gives the report's
// parameters and data as plain text (mime type text/plain), whatever format is asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private readonly List<ReportParameter> _parameters = new List<ReportParameter>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public string ReportPath { get; set; }

        public ReportDataSourceCollection DataSources { get; private set; }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var parameter in parameters)
            {
                // Any name is accepted and replaces an earlier value with that name; the real
                // LocalReport rejects a parameter that its report definition does not declare.
                _parameters.RemoveAll(p => p.Name == parameter.Name);
                _parameters.Add(parameter);
            }
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            mimeType = "text/plain";
            encoding = Encoding.UTF8.WebName;
            fileNameExtension = "txt";
            streams = new string[0];
            warnings = new Warning[0];
            return Encoding.UTF8.GetBytes(ToText());
        }

        internal string ToText()
        {
            if (string.IsNullOrEmpty(ReportPath) || !File.Exists(ReportPath))
                throw new FileNotFoundException("Не найдено описание отчета.", ReportPath);
            var text = new StringBuilder(Path.GetFileNameWithoutExtension(ReportPath)).AppendLine();
            foreach (var parameter in _parameters)
                text.AppendLine(parameter.Name + " = " + string.Join(", ", parameter.Values.Cast<string>()));
            foreach (var source in DataSources)
            {
                text.AppendLine().AppendLine("[" + source.Name + "]");
                var table = source.Value as DataTable;
                if (table != null)
                {
                    text.AppendLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                    foreach (DataRow row in table.Rows)
                        text.AppendLine(string.Join("\t", row.ItemArray));
                }
                else if (source.Value is IEnumerable)
                    foreach (object item in (IEnumerable)source.Value)
                        text.AppendLine(string.Join("\t", item.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(item, null))));
            }
            return text.ToString();
        }
    }
}
