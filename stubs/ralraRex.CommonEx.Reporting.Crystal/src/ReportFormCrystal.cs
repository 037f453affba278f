// Plain stand-in for the Crystal Reports viewer window: the Crystal engine (.rpt layouts) can't be
// had here, so the window shows the report's data tables as they would be bound to the layout.
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Reporting
{
    /// <summary>
    /// Окно отчёта Crystal Reports (.rpt): заголовок, файл макета и данные отчёта (SetDataSource).
    /// Данные показываются таблицами по вкладкам - по одной на набор строк.
    /// </summary>
    public class ReportFormCrystal : Form
    {
        private readonly TabControl tabs;
        private DataSet data;

        public ReportFormCrystal()
        {
            tabs = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(tabs);
            Width = 900;
            Height = 700;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>Файл макета отчёта .rpt.</summary>
        public string ReportPath { get; private set; }

        public DataSet Data
        {
            get { return data; }
        }

        /// <summary>
        /// Задаёт заголовок окна, макет и данные отчёта; макет должен существовать.
        /// </summary>
        public void SetDataSource(string title, DataSet ds, string reportPath)
        {
            if (ds == null)
                throw new ArgumentNullException("ds");
            if (string.IsNullOrEmpty(reportPath) || !File.Exists(reportPath))
                throw new FileNotFoundException("Не найден файл отчёта", reportPath);
            Text = title;
            ReportPath = reportPath;
            data = ds;
            tabs.TabPages.Clear();
            foreach (DataTable table in ds.Tables)
            {
                TabPage page = new TabPage(table.TableName);
                page.Controls.Add(new DataGridView
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    DataSource = table
                });
                tabs.TabPages.Add(page);
            }
        }
    }
}
