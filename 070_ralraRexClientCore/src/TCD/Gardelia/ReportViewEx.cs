/*
 * Renders the rows of a DataGridView as an HTML table, writes it to temp.htm in the application's
 * startup folder and shows that file in an embedded WebBrowser. The constructor builds the field
 * list from the grid's columns in display order, copies each column's header text and visibility,
 * then calls RefreshReport. RefreshReport regenerates the HTML through GenerateReport, saves it
 * and navigates the browser to it. Loading a template from an XML-filtered file dialog replaces
 * curModel, matching fields to grid columns by name, and the report is rebuilt. The Excel and Word
 * buttons copy the same HTML file under another extension and open it, and Print opens the
 * browser's print dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ralraRex.MetaData.Client.Report;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.TCD.Gardelia
{
    public class ReportViewEx : System.Windows.Forms.Form
    {
        private DataGridView dataGridView;
        /// <summary>
        /// One fixed path shared by RefreshReport and the Excel and Word exports; every refresh
        /// overwrites it, and the export files are derived from it by changing the extension.
        /// </summary>
        private string htm = System.IO.Path.Combine(Application.StartupPath, "temp.htm");
        /// <summary>
        /// Holds the field list and the page, table, heading and total styles that GenerateReport
        /// reads. LoadSettings replaces the whole object, so a reference taken earlier keeps
        /// pointing at the old settings.
        /// </summary>
        public ReportTemplate curModel = new ReportTemplate();
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Used both as the window title and as the HTML heading.
        /// </summary>
        private string caption;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ReportViewEx()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// dataGridView must be assigned before GridViewColumns runs, because that method reads the
        /// grid's columns.
        /// </summary>
        public ReportViewEx(DataGridView dataGridView, string caption)
        {
            InitializeComponent();
            this.caption = caption;
            this.dataGridView = dataGridView;
            this.Text = caption;
            curModel.Fields = GridViewColumns();

            //  copy captions and visible
            System.Collections.Hashtable h = new System.Collections.Hashtable();
            // Maps DataPropertyName to column; when two columns share a property name, the last
            // one wins.
            foreach (System.Windows.Forms.DataGridViewColumn column in dataGridView.Columns)
            {
                h[column.DataPropertyName] = column;
            }
            foreach (FieldView ff in curModel.Fields)
            {
                DataGridViewColumn column = h[ff.FieldName] as DataGridViewColumn;
                if (column != null)
                {
                    ff.Caption = column.HeaderText;
                    ff.Visible = column.Visible;
                }
                else
                {
                    // Fields with no matching grid column are hidden, so they never reach the
                    // report.
                    ff.Visible = false;
                }
            }
            // Renders at once so the window opens with content; this also writes temp.htm.
            RefreshReport();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportViewEx));
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnSettings = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiLoadSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiChangeSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnExcel = new System.Windows.Forms.ToolStripButton();
            this.tsbtnWord = new System.Windows.Forms.ToolStripButton();
            this.tsbtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(0, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 373);
            this.splitter2.TabIndex = 7;
            this.splitter2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.webBrowser1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 31);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(708, 342);
            this.panel2.TabIndex = 8;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(708, 342);
            this.webBrowser1.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnSettings,
            this.toolStripSeparator1,
            this.tsbtnExcel,
            this.tsbtnWord,
            this.tsbtnPrint,
            this.toolStripSeparator2});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(708, 31);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbtnSettings
            // 
            this.tsbtnSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLoadSettings,
            this.tsmiChangeSettings});
            this.tsbtnSettings.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnSettings.Image")));
            this.tsbtnSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSettings.Name = "tsbtnSettings";
            this.tsbtnSettings.Size = new System.Drawing.Size(98, 28);
            this.tsbtnSettings.Text = "Настройки";
            this.tsbtnSettings.Visible = false;
            // 
            // tsmiLoadSettings
            // 
            this.tsmiLoadSettings.Image = ((System.Drawing.Image)(resources.GetObject("tsmiLoadSettings.Image")));
            this.tsmiLoadSettings.Name = "tsmiLoadSettings";
            this.tsmiLoadSettings.Size = new System.Drawing.Size(139, 22);
            this.tsmiLoadSettings.Text = "Загрузить";
            this.tsmiLoadSettings.Click += new System.EventHandler(this.tsmiLoadSettings_Click);
            // 
            // tsmiChangeSettings
            // 
            this.tsmiChangeSettings.Name = "tsmiChangeSettings";
            this.tsmiChangeSettings.Size = new System.Drawing.Size(139, 22);
            this.tsmiChangeSettings.Text = "Настроить";
            this.tsmiChangeSettings.Click += new System.EventHandler(this.tsmiChangeSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbtnExcel
            // 
            this.tsbtnExcel.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnExcel.Image")));
            this.tsbtnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnExcel.Name = "tsbtnExcel";
            this.tsbtnExcel.Size = new System.Drawing.Size(60, 28);
            this.tsbtnExcel.Text = "Excel";
            this.tsbtnExcel.Click += new System.EventHandler(this.tsbtnExcel_Click);
            // 
            // tsbtnWord
            // 
            this.tsbtnWord.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnWord.Image")));
            this.tsbtnWord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnWord.Name = "tsbtnWord";
            this.tsbtnWord.Size = new System.Drawing.Size(61, 28);
            this.tsbtnWord.Text = "Word";
            this.tsbtnWord.Click += new System.EventHandler(this.tsbtnWord_Click);
            // 
            // tsbtnPrint
            // 
            this.tsbtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnPrint.Image")));
            this.tsbtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPrint.Name = "tsbtnPrint";
            this.tsbtnPrint.Size = new System.Drawing.Size(72, 28);
            this.tsbtnPrint.Text = "Печать";
            this.tsbtnPrint.Click += new System.EventHandler(this.tsbtnPrint_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // ReportViewEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(711, 373);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.splitter2);
            this.Name = "ReportViewEx";
            this.Text = "Просмотр";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panel2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Copies the grid's cell values into a DataTable and keeps only the visible model fields
        /// that exist there as columns. These are ordered with FieldViewCompareIndexes and then
        /// written as header cells, one table row per grid row, and a final totals row. Caption,
        /// header and cell text are HTML-encoded, but the stylesheet name and the GetStyle output
        /// are inserted as they are.
        /// </summary>
        public string GenerateReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<html>");
            sb.AppendLine("<HEAD>");
            sb.Append("<meta http-equiv='Content-Type' content='text/html; charset=UTF-8'>");
            sb.AppendFormat("<LINK REL=stylesheet href='{0}' type='text/css'>\r\n", curModel.Page.StyleFileName);
            sb.AppendLine("</HEAD><body>");

            sb.AppendFormat("<H4>{0}</H4>", System.Net.WebUtility.HtmlEncode(caption));

            // The border colour is omitted when ToArgb is 0. Otherwise Substring(2) drops the
            // alpha byte from the hex string: opaque red 0xFFFF0000 gives "ffff0000", which
            // becomes "ff0000".
            sb.AppendFormat("<Table cellspacing=1 cellpadding=1 {0} {1} class=Table>\r\n",
                curModel.Table.BorderWidth ? "border=1" : "",
                curModel.Table.BorderColor.ToArgb().ToString() != "0" ? "bordercolor=#" + curModel.Table.BorderColor.ToArgb().ToString("x").Substring(2) : "");
            System.Collections.Generic.List<FieldView> fields = new System.Collections.Generic.List<FieldView>();
            System.Data.DataTable d = new System.Data.DataTable();
            // DataTable columns take the grid's DataPropertyName and ValueType. Two grid columns
            // with the same property name make Add throw DuplicateNameException.
            foreach (System.Windows.Forms.DataGridViewColumn column in dataGridView.Columns)
            {
                d.Columns.Add(column.DataPropertyName, column.ValueType);
            }
            // Cells are copied by position, so cell i goes to DataTable column i in collection
            // order, not display order. When the grid allows adding rows, its new-row placeholder
            // is copied too.
            foreach (System.Windows.Forms.DataGridViewRow row in dataGridView.Rows)
            {
                object[] values = new object[dataGridView.Columns.Count];
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    values[i] = row.Cells[i].Value;
                }
                d.Rows.Add(values);
            }

            foreach (FieldView fr in curModel.Fields)
            {
                 System.Data.DataColumn column = d.Columns[fr.FieldName];
                if (fr.Visible && column != null)
                {
                    fields.Add(fr);
                }
            }
            //  Sort
            fields.Sort(new FieldViewCompareIndexes());
            foreach (FieldView fr in fields)
            {
                string agg = null;
                FieldViewDecimal f = fr as FieldViewDecimal;
                if (f != null && f.Aggregate != FieldViewDecimal.AggTypeEnum.None)
                {
                    // The enum name is shown in the header, for example "Amount (Sum)".
                    agg = string.Format(" ({0})", f.Aggregate);
                }

                sb.AppendFormat("<th class=Heading {0} >{1} {2}&nbsp;</th>\r\n", curModel.Heading.GetStyle(), System.Net.WebUtility.HtmlEncode(fr.Caption), agg);
            }
            //  Create a string for the dataset
            int rowIndex = 0;
            foreach (DataRow row in d.Rows)
            {
                // rowIndex 0 gives class row2, 1 gives row1, 2 gives row2, so the first data row
                // always uses row2.
                sb.AppendFormat("<tr class='row{0}'>\r\n", rowIndex % 2 == 1 ? 1 : 2);
                foreach (FieldView fr in fields)
                {
                    string styleFr = "class=column";
                    FieldViewDecimal f = fr as FieldViewDecimal;
                    if (f != null && f.Aggregate != FieldViewDecimal.AggTypeEnum.None)
                    {
                        // Fields that carry an aggregate get a separate cell class so the
                        // stylesheet can mark them.
                        styleFr = "class=column-with-Total";
                    }
                    String val = fr.FormatValue(row[fr.FieldName]);
                    // An empty formatted value becomes &nbsp; so that the cell is not rendered
                    // empty.
                    sb.AppendFormat("<td {0} {1}>{2}</td>\r\n", styleFr, fr.GetStyle(), string.IsNullOrEmpty(val) ? "&nbsp;" : System.Net.WebUtility.HtmlEncode(val));
                }
                sb.Append("</tr>\r\n");
                rowIndex++;
            }

            //  Agg data
            sb.AppendFormat("<tr class=Total-row {0}>\r\n", curModel.Total.GetStyle());
            // Emits exactly one cell per visible field so the totals row lines up with the header;
            // fields without an aggregate get a blank cell.
            foreach (FieldView f in fields)
            {
                FieldViewDecimal fDecimal = f as FieldViewDecimal;
                if (fDecimal == null || fDecimal.Aggregate == FieldViewDecimal.AggTypeEnum.None)
                {
                    sb.Append("<td>&nbsp;</td>");
                    continue;
                }

                decimal a = ComputeAgg(d, f.FieldName, fDecimal.Aggregate);
                // The space is a literal character in the custom format, not a group separator.
                // For example, 1234567.891 formats as "1234 567.89", rounded to two decimals.
                string aS = string.Format("{0:###### ##0.00}", a);
                sb.AppendFormat("<td>{0}</td>", aS);
            }
            sb.Append("</tr>\r\n");

            sb.Append("</Table>\r\n");
            sb.Append("</body>\r\n</html>");
            return sb.ToString();
        }

        /// <summary>
        /// Always regenerates and rewrites the file before navigating, so the browser shows the
        /// current curModel. Navigate returns before the page has finished loading.
        /// </summary>
        public void RefreshReport()
        {
            SaveReport(htm);
            string url = string.Format("file://{0}", htm);
            webBrowser1.Navigate(url);
        }

        /// <summary>
        /// Builds a new FieldView list in grid display order and picks the subclass by column
        /// ValueType. int, long, double and decimal give FieldViewDecimal, the only type whose
        /// aggregates GenerateReport uses. DateTime gives FieldViewDate, and every other type,
        /// float included, gives a plain FieldView.
        /// </summary>
        public List<FieldView> GridViewColumns()
        {
            List<ViewColumn> viewColumns = new List<ViewColumn>();
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                ViewColumn viewColumn = new ViewColumn();
                viewColumn.GridColumn = column;
                viewColumn.VisibleIndex = column.DisplayIndex;
                viewColumns.Add(viewColumn);
            }
            // Sorts ascending by DisplayIndex through ViewColumn.CompareTo.
            viewColumns.Sort();

            List<FieldView> fields = new List<FieldView>();
            foreach (ViewColumn viewColumn in viewColumns)
            {
                string fieldName = viewColumn.GridColumn.DataPropertyName;
                Type type = viewColumn.GridColumn.ValueType;
                FieldView fieldView;
                if (type == typeof(int) ||
                    type == typeof(long) ||
                    type == typeof(double) ||
                    type == typeof(decimal))
                {
                    fieldView = new FieldViewDecimal(fieldName);
                }
                else if (type == typeof(DateTime))
                {
                    fieldView = new FieldViewDate(fieldName);
                }
                else
                {
                    fieldView = new FieldView(fieldName);
                }
                // FieldIndex takes the column's display position, which GenerateReport's sort can
                // later use.
                fieldView.FieldIndex = viewColumn.VisibleIndex;
                fields.Add(fieldView);
            }
            return fields;
        }

        public ReportTemplate CurModel
        {
            get { return curModel; }
        }

        /// <summary>
        /// Builds the field list from the current grid columns, not from the file. A grid field
        /// with a same-named template field is replaced by that template object, keeping all its
        /// settings including FieldIndex. A grid field missing from the template is hidden, and
        /// template fields without a grid column are dropped. The method does not refresh the view;
        /// the caller must call RefreshReport.
        /// </summary>
        public void LoadSettings(string fileName)
        {
            ReportTemplate newModel = new ReportTemplate();
            newModel.Deserialize(fileName);
            Hashtable h = new Hashtable();
            foreach (FieldView f in newModel.Fields)
            {
                h[f.FieldName] = f;
            }

            List<FieldView> fields = GridViewColumns();
            for (int i = 0; i < fields.Count; i++)
            {
                FieldView f = fields[i];
                FieldView newF = h[f.FieldName] as FieldView;
                if (newF != null)
                {
                    fields[i] = newF;
                }
                else
                {
                    f.Visible = false;
                }
            }
            newModel.Fields = fields;
            curModel = newModel;
        }

        private void tsmiLoadSettings_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Xml files (*.xml)|*.xml";
            // Cancelling the dialog leaves curModel and the displayed report unchanged.
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadSettings(fileDialog.FileName);
                RefreshReport();
            }
        }

        private void tsmiChangeSettings_Click(object sender, EventArgs e)
        {
        }

        private void tsbtnExcel_Click(object sender, EventArgs e)
        {
            // The copy holds HTML content under an .xls name and overwrites any earlier copy;
            // Process.Start then asks the system to open it.
            string xlsFileName = Path.ChangeExtension(htm, "xls");
            File.Copy(htm, xlsFileName, true);
            System.Diagnostics.Process.Start(xlsFileName);
        }

        private void tsbtnWord_Click(object sender, EventArgs e)
        {
            // Same as the Excel export, but with a .doc extension.
            string xlsFileName = Path.ChangeExtension(htm, "doc");
            File.Copy(htm, xlsFileName, true);
            System.Diagnostics.Process.Start(xlsFileName);
        }

        private void tsbtnPrint_Click(object sender, EventArgs e)
        {
            // Prints whatever page the browser currently shows, which is the last refreshed
            // report.
            webBrowser1.ShowPrintDialog();
        }

        /// <summary>
        /// Scans every row once, converting each value with Utils.GetDecimal. Min and Max take the
        /// first row's value as their starting point instead of zero. Count counts rows whatever
        /// their value, and Avg divides the sum by the row count. For values 4, 10 and 7 the
        /// results are Min 4, Max 10, Sum 21, Count 3 and Avg 7.
        /// </summary>
        private decimal ComputeAgg(DataTable table, string fieldName, FieldViewDecimal.AggTypeEnum aggType)
        {
            DataColumn column = table.Columns[fieldName];
            if (column == null)
            {
                // A field with no matching column totals to 0 rather than failing.
                return 0;
            }
            decimal result = 0;
            int rowIndex = 0;
            int columnIndex = column.Ordinal;
            foreach (DataRow row in table.Rows)
            {
                object o = row[columnIndex];
                decimal v = Utils.GetDecimal(o);
                switch (aggType)
                {
                    case FieldViewDecimal.AggTypeEnum.Min:
                        result = rowIndex == 0 ? v : Math.Min(v, result);
                        break;
                    case FieldViewDecimal.AggTypeEnum.Max:
                        result = rowIndex == 0 ? v : Math.Max(v, result);
                        break;
                    case FieldViewDecimal.AggTypeEnum.Sum:
                        result += v;
                        break;
                    case FieldViewDecimal.AggTypeEnum.Count:
                        result++;
                        break;
                    case FieldViewDecimal.AggTypeEnum.Avg:
                        result += v;
                        break;
                    default:
                        break;

                }
                rowIndex++;
            }
            // With no rows, every aggregate stays 0, and this guard avoids dividing by zero.
            if (aggType == FieldViewDecimal.AggTypeEnum.Avg && rowIndex > 0)
            {
                result = result / rowIndex;
            }
            return result;
        }

        /// <summary>
        /// Overwrites fileName. StreamWriter(string) writes UTF-8, which matches the charset
        /// declared in the generated meta tag.
        /// </summary>
        public void SaveReport(string fileName)
        {
            string html = GenerateReport();
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                sw.Write(html);
            }
        }

        /// <summary>
        /// Pairs a grid column with its display index so that GridViewColumns can sort columns into
        /// display order.
        /// </summary>
        private class ViewColumn : IComparable
        {
            public int VisibleIndex;
            public DataGridViewColumn GridColumn;

            public int CompareTo(object obj)
            {
                ViewColumn x = obj as ViewColumn;
                // Orders ascending by VisibleIndex and returns only 1 or -1.
                return VisibleIndex > x.VisibleIndex ? 1 : -1;
            }
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton tsbtnSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiLoadSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiChangeSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbtnExcel;
        private System.Windows.Forms.ToolStripButton tsbtnWord;
        private System.Windows.Forms.ToolStripButton tsbtnPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.WebBrowser webBrowser1;
    }
}
