/*
 * Prints the selected documents with several print forms at once. LoadReports collects the
 * distinct forms from the plugin's print packets and gets their display names from
 * MetaExternReport_BL. ShowForm shows that list in a grid, where the user ticks forms and sets
 * copy counts; after OK it passes the same list objects to Print. Print loads each ticked form,
 * parses its packet's XML parameters and prints every document with it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.ExternReport.Printing
{
    /// <summary>
    /// Пакетная печать: выбранные документы печатаются отмеченными печатными формами в заданном
    /// числе экземпляров.
    /// </summary>
    public class BatchPrintingController
    {
        /// <summary>
        /// Null when the connection-string constructor is used; PluginName then shows the plugin
        /// code instead.
        /// </summary>
        private readonly IGridController grid;
        private readonly string pluginCode;
        private readonly MetaExternReport_BL reportBl;

        public BatchPrintingController(IGridController grid)
        {
            this.grid = grid;
            pluginCode = grid.PluginForm.MetaPlugin.Mnemocode;
            reportBl = new MetaExternReport_BL();
        }

        public BatchPrintingController(string connectionString, string pluginCode)
        {
            this.pluginCode = pluginCode;
            reportBl = new MetaExternReport_BL(connectionString);
            // Only this constructor sets PacketBl, so packets are read from the same connection as
            // the reports.
            PacketBl = new BatchPrintingPacketBl(new DataService_BL(connectionString));
        }

        private BatchPrintingPacketBl PacketBl { get; set; }

        /// <summary>Плагин, чьи печатные формы предлагаются.</summary>
        public virtual string ReportsPluginMnemocode
        {
            get { return pluginCode; }
        }

        /// <summary>Что печатается (для заголовка окна).</summary>
        public virtual string PluginName
        {
            get { return grid == null ? pluginCode : grid.PluginForm.MetaPlugin.Name; }
        }

        /// <summary>Документы для печати: по умолчанию - выбранные строки таблицы.</summary>
        protected virtual List<DataRowItem> GetExportingItem(IGridController grid)
        {
            List<DataRowItem> items = new List<DataRowItem>();
            foreach (DataRow row in grid.SelectedRows())
                items.Add(new DataRowItem(grid, row));
            return items;
        }

        /// <summary>
        /// Печатные формы плагина (формы его пакетов печати, каждая один раз - с параметрами первого
        /// пакета); filter - часть названия или null.
        /// </summary>
        public List<BatchPrintingItem> LoadReports(string filter)
        {
            List<BatchPrintingItem> items = new List<BatchPrintingItem>();
            List<string> typeNames = new List<string>();
            // Without PacketBl, every call creates a new BatchPrintingPacketBl on the default data
            // service.
            foreach (BatchPrintingPacketItem packetItem in (PacketBl ?? new BatchPrintingPacketBl()).LoadPluginItems(ReportsPluginMnemocode))
            {
                string typeName = packetItem.TypeName;
                // A form that appears in several packets is kept once, with the DefaultParams of
                // the first row returned. The query has no ORDER BY, so which row comes first
                // depends on the server's order.
                if (typeNames.Contains(typeName))
                    continue;
                typeNames.Add(typeName);
                BatchPrintingItem item = new BatchPrintingItem { TypeName = typeName, Name = typeName, DefaultParams = packetItem.DefaultParams };
                try
                {
                    // Creates the report only to read its display name. If that fails, the error
                    // is logged and the type name stays as the name, so the form is still offered.
                    item.Name = reportBl.Load(typeName).ReportName;
                }
                catch (Exception ex)
                {
                    Logger.ErrorException(ex);
                }
                // Case-insensitive substring match on the display name: filter "inv" keeps
                // "Invoice". A null or empty filter keeps every form.
                if (string.IsNullOrEmpty(filter) || item.Name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    items.Add(item);
            }
            return items;
        }

        /// <summary>Печатает документы отмеченными формами с параметрами их пакета.</summary>
        public void Print(IEnumerable<DataRowItem> documents, IEnumerable<BatchPrintingItem> reports)
        {
            foreach (BatchPrintingItem item in reports)
            {
                // Only ticked forms print. Forms are the outer loop, so all documents come out for
                // one form before the next form starts.
                if (!item.Print)
                    continue;
                IDocumentPrintForm printForm = reportBl.Load(item.TypeName) as IDocumentPrintForm;
                // Thrown before any document prints with this form, but forms earlier in the list
                // have already printed.
                if (printForm == null)
                    throw new InvalidOperationException(string.Format("Отчёт {0} не является печатной формой документа", item));
                ReportDefaultParams defaultParams = ReportDefaultParams.FromXml(item.DefaultParams);
                // The copy count comes from the item's Qty, not from the parsed parameters, and is
                // at least one: Qty 0 prints 1 copy, Qty 3 prints 3.
                foreach (DataRowItem document in documents)
                    printForm.GetReportForm(document).Print(defaultParams, (short)Math.Max(1, item.Qty));
            }
        }

        /// <summary>Окно пакетной печати выбранных документов.</summary>
        public void ShowForm()
        {
            List<DataRowItem> documents = GetExportingItem(grid);
            List<BatchPrintingItem> reports = LoadReports(null);
            using (Form form = new Form())
            {
                form.Text = "Пакетная печать: " + PluginName;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(420, 320);
                DataGridView view = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, RowHeadersVisible = false };
                view.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Print", HeaderText = "", Width = 30 });
                view.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Печатная форма", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
                view.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Qty", HeaderText = "Копий", Width = 60 });
                // The grid edits the same BatchPrintingItem objects that Print reads after OK, so
                // the ticks and copy counts set here are what gets printed.
                view.DataSource = new BindingSource { DataSource = reports };
                Button print = new Button { Text = string.Format("Печать ({0} док.)", documents.Count), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                // The filling grid is added before the bottom-docked button, so the button keeps
                // its strip and the grid takes the rest.
                form.Controls.Add(view);
                form.Controls.Add(print);
                if (form.ShowDialog() == DialogResult.OK)
                    Print(documents, reports);
            }
        }
    }
}
