using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Reporting
{
    /// <summary>
    /// Окно отчёта .rdlc: данные берутся процедурой с XML-параметром (LoadData), её наборы строк
    /// привязываются к наборам отчёта по номеру (BindDataSource), параметры отчёта копятся в
    /// ReportParameters (AddParameter). ExecuteReport показывает отчёт (без просмотра - сразу в
    /// виде страниц печати).
    /// </summary>
    public class ReportFormNew : Form
    {
        private readonly ReportViewer reportViewer;
        private readonly List<ReportParameter> reportParameters = new List<ReportParameter>();
        private DataSet data;

        public ReportFormNew()
        {
            reportViewer = new ReportViewer { Dock = DockStyle.Fill };
            Controls.Add(reportViewer);
            Width = 900;
            Height = 700;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public ReportViewer ReportViewer
        {
            get { return reportViewer; }
        }

        /// <summary>Название отчёта (заголовок окна, если его не задали отдельно).</summary>
        public string ReportFormName { get; set; }

        /// <summary>Файл отчёта .rdlc.</summary>
        public string ReportPath
        {
            get { return reportViewer.LocalReport.ReportPath; }
            set { reportViewer.LocalReport.ReportPath = value; }
        }

        /// <summary>Данные, прочитанные LoadData.</summary>
        public DataSet Data
        {
            get { return data; }
        }

        public List<ReportParameter> ReportParameters
        {
            get { return reportParameters; }
        }

        /// <summary>
        /// Читает данные отчёта процедурой procedureName с параметром @XML.
        /// </summary>
        public void LoadData(string procedureName, string xml)
        {
            using (SqlConnection connection = new SqlConnection(new DataService_BL().ConnectionString))
            using (SqlCommand command = new SqlCommand(procedureName, connection) { CommandType = CommandType.StoredProcedure, CommandTimeout = 0 })
            {
                command.Parameters.Add("@XML", SqlDbType.NVarChar, -1).Value = (object)xml ?? DBNull.Value;
                DataSet result = new DataSet();
                new SqlDataAdapter(command).Fill(result);
                data = result;
            }
        }

        /// <summary>
        /// Привязывает набор строк номер tableIndex из LoadData к набору отчёта name.
        /// </summary>
        public void BindDataSource(string name, int tableIndex)
        {
            if (data == null)
                throw new InvalidOperationException("Данные отчёта не загружены (LoadData)");
            if (tableIndex < 0 || tableIndex >= data.Tables.Count)
                throw new ArgumentOutOfRangeException("tableIndex", string.Format("Процедура вернула {0} наборов строк, нет набора {1}", data.Tables.Count, tableIndex));
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(name, data.Tables[tableIndex]));
        }

        public void AddParameter(string name, string value)
        {
            reportParameters.RemoveAll(p => p.Name == name);
            reportParameters.Add(new ReportParameter(name, value));
        }

        /// <summary>
        /// Передаёт параметры отчёту и показывает его (IsShowPreview) или печатает.
        /// </summary>
        public void ExecuteReport(IReportParams reportParams)
        {
            if (reportParameters.Count > 0)
                reportViewer.LocalReport.SetParameters(reportParameters);
            string title = reportParams == null ? null : reportParams.HeaderText;
            Text = string.IsNullOrEmpty(title) ? (ReportFormName ?? Text) : title;
            if (reportParams != null && !reportParams.IsShowPreview)
                reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            Show();
        }
    }
}
