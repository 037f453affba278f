/*
 * Edits an ImportDigitalInvoiceSettings object through a WinForms control. LoadSettings takes the
 * settings, fills the contractor list from the database and calls Object2Control, which copies the
 * settings into the controls and only then attaches the change handlers. SaveSettings calls
 * Control2Object, which writes the controls back into the same _settings instance. Edits raise
 * ControlDataChanged for the host. The store grid and _settings.ContractorsStores are also changed
 * directly by the delete handler and by the add-store dialog, which is given this control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    public partial class ImportDigitalInvoiceSettingsEditor : UserControl, ITaskSettingsEditor
    {
        public ImportDigitalInvoiceSettingsEditor()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Used only by LoadSettings to open the connection for the contractor list, so it must be
        /// set before LoadSettings is called.
        /// </summary>
        public string ConnectionString { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Set by LoadSettings; the as-cast gives null for any other settings type, and every later
        /// read of _settings relies on it being set.
        /// </summary>
        internal ImportDigitalInvoiceSettings _settings;

        #endregion

        #region Helpers

        private long GetIdContractor(long idStore)
        {
            string sql;
            // A positive store id looks up that store's owner; zero or a negative id asks the
            // scalar function instead, and @ID_STORE is still passed but not used by that query.
            if (idStore > 0)
                sql = "select ID_CONTRACTOR from dbo.STORE where ID_STORE=@ID_STORE";
            else
                sql = "SELECT DBO.FN_CONST_CONTRACTOR_SELF()";
            using (SqlDbCommand cmd = CustomDataService.ExecText(sql,
                CustomDataService.CreateSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore)))
            {
                return Utils.GetLong(cmd.AsScalar());
            }
        }

        #endregion

        #region [+] Event Handler Initializing...

        private void FolderTextBox_TextChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(e);
        }

        #endregion

        #region [+] Interface implementation...

        public void LoadSettings(ITaskSettings settings)
        {
            _settings = settings as ImportDigitalInvoiceSettings;

            // DisplayMember and ValueMember are set before DataSource, so the bound items show
            // Name and SelectedValue compares against Id.
            ContragentComboBox.DisplayMember = "Name";
            ContragentComboBox.ValueMember = "Id";

            // Name falls back to FULL_NAME when NAME is blank or only spaces, and "order by 3"
            // sorts by that computed name; the column aliases are what Dapper maps onto Contragent
            // properties.
            const string sql = @"select Id = ID_CONTRACTOR,
                            IdGlobal = ID_CONTRACTOR_GLOBAL,
                            Name = case when LEN(RTRIM(LTRIM(NAME))) > 0 then NAME else FULL_NAME end,
                            ImportProvider = IMPORT_PROVIDER
                        from dbo.CONTRACTOR where DATE_DELETED IS NULL order by 3";

            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                var list = conn.Query<Contragent>(sql).ToList();
                // Object2Control and the contractor handlers later cast this list and its items
                // back to List<Contragent> and Contragent.
                ContragentComboBox.DataSource = list;
            }

            Object2Control();
        }
       
        private void Object2Control()
        {
            FormatTextBox.Text = _settings.PathToFormatXml;
            FolderTextBox.Text = _settings.Catalog;

            // A saved id that matches no loaded contractor, for example 0, leaves the combo with
            // no selection.
            var contractor = ((List<Contragent>)ContragentComboBox.DataSource).FirstOrDefault(f => f.Id == _settings.ContragentId);
            if (contractor != null)
            {
                ContragentComboBox.SelectedValue = contractor.Id;
            }
            else
            {
                ContragentComboBox.SelectedIndex = -1;
            }

           
                // Each row holds the Contragent and Storage objects themselves, not text, because
                // Control2Object and tsbDelStore cast the cells back to those types.
                dataGridViewContractorStore.Rows.Clear();
                foreach (KeyValuePair<Contragent, Storage> item in _settings.ContractorsStores)
                {
                    dataGridViewContractorStore.Rows.Add(new Object[] {item.Key, item.Value});
                }
          

            // The reader list must be bound before any SelectedValue is set on the reader combo
            // below.
            acLoadDigitalInvoiceReaders();

            // A saved provider wins: the checkbox is unchecked and the format path is enabled only
            // if that provider needs a settings file. If there is no saved provider, the
            // contractor's own provider is shown read-only. Otherwise the reader combo and format
            // path are disabled and the path is cleared.
            if (!string.IsNullOrWhiteSpace(_settings.ImportProvider))
            {
                checkBoxCustomFormat.Checked = false;

                cbeDigitalInvoiceReaderName.SelectedValue = _settings.ImportProvider;

                var flag = InvoiceLoaderSettingsEditor.IsSettingsFileRequired(_settings.ImportProvider);

                FormatTextBox.Enabled = flag;
                FormatButton.Enabled = flag;
            }
            else if (contractor != null && !string.IsNullOrEmpty(contractor.ImportProvider))
            {
                cbeDigitalInvoiceReaderName.Enabled = false;
                cbeDigitalInvoiceReaderName.SelectedValue = contractor.ImportProvider;

                var flag = InvoiceLoaderSettingsEditor.IsSettingsFileRequired(contractor.ImportProvider);

                FormatTextBox.Enabled = flag;
                FormatButton.Enabled = flag;
            }

            else
            {
                cbeDigitalInvoiceReaderName.Enabled = false;

                if (!string.IsNullOrWhiteSpace(FormatTextBox.Text))
                {
                    FormatTextBox.Text = string.Empty;
                }

                FormatTextBox.Enabled = false;
                FormatButton.Enabled = false;
            }

            // The handlers are attached only after the controls are filled, so the setup above
            // does not run them. Otherwise they would overwrite the format path, reselect
            // providers and raise ControlDataChanged during loading.
            checkBoxCustomFormat.CheckedChanged += checkBoxCustomFormat_CheckedChanged;
            cbeDigitalInvoiceReaderName.SelectedIndexChanged += cbeDigitalInvoiceReaderName_SelectedIndexChanged;
            ContragentComboBox.SelectedIndexChanged += ContragentComboBox_SelectedIndexChanged;
            FormatTextBox.TextChanged += FormatTextBox_TextChanged;
            FolderTextBox.TextChanged += FolderTextBox_TextChanged;
        }

        public void SaveSettings()
        {
            Control2Object();
        }

        private void Control2Object()
        {
            Contragent ctr = ContragentComboBox.SelectedItem as Contragent;
            // No selected contractor is stored as id 0.
            _settings.ContragentId = ctr == null ? 0 : ctr.Id;
            _settings.PathToFormatXml = FormatTextBox.Text;
            _settings.Catalog = FolderTextBox.Text;

            // The collection is rebuilt from the grid rows, so the grid is the source of truth at
            // save time.
            _settings.ContractorsStores.Clear();
            foreach (DataGridViewRow row in dataGridViewContractorStore.Rows)
                _settings.ContractorsStores.Add((Contragent)row.Cells[0].Value, (Storage)row.Cells[1].Value);

            // A provider is saved only when the custom-format box is unchecked. Choosing the blank
            // first entry saves an empty string, while a checked box or no selection saves null.
            if (!checkBoxCustomFormat.Checked)
            {
                if (cbeDigitalInvoiceReaderName.SelectedItem != null)
                {
                    _settings.ImportProvider = ((KeyValuePair<string, string>)cbeDigitalInvoiceReaderName.SelectedItem).Key;
                }
                else
                {
                    _settings.ImportProvider = null;
                }
            }
            else
            {
                _settings.ImportProvider = null;
            }
        }

        #endregion

        #region [+] Event handlers...

        public event EventHandler ControlDataChanged;

        protected void OnControlDataChanged(EventArgs e)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            var handler = this.ControlDataChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Reloads the chosen contractor's record and copies its settings-file name and provider
        /// into the controls. Setting the reader combo here runs
        /// cbeDigitalInvoiceReaderName_SelectedIndexChanged, which clears the path again if that
        /// provider needs no settings file.
        /// </summary>
        private void ContragentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Contragent cur = (Contragent)ContragentComboBox.SelectedItem;

            if (cur != null)
            {
                using (var cmd = CustomDataService.ExecStoredProc("USP_CONTRACTOR_LOAD",
                    CustomDataService.CreateSqlParameter("@ITEMID", SqlDbType.BigInt, cur.Id)))
                using (var ds = cmd.AsDataSet())
                {
                    DataTable tbl = null;
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        tbl = ds.Tables[0];
                    }

                    // A missing result, no rows or no settings-file column clears both the path
                    // and the provider.
                    if (tbl == null || tbl.Rows.Count < 1 || !tbl.Columns.Contains("INVOICE_LOADER_SETTINGS_FILE_NAME"))
                    {
                        FormatTextBox.Text = string.Empty;
                        cbeDigitalInvoiceReaderName.SelectedIndex = -1;
                    }
                    else
                    {
                        DataRow row = tbl.Rows[0];

                        // Field<string> returns null for a database NULL, which leaves the text
                        // box empty.
                        FormatTextBox.Text = row.Field<string>("INVOICE_LOADER_SETTINGS_FILE_NAME");

                        string providerName = row.Field<string>("IMPORT_PROVIDER");

                        if (string.IsNullOrWhiteSpace(providerName))
                        {
                            cbeDigitalInvoiceReaderName.SelectedIndex = -1;
                        }
                        else
                        {
                            cbeDigitalInvoiceReaderName.SelectedValue = providerName;
                        }
                    }
                }
            }
            OnControlDataChanged(e);
        }

        private void FormatButton_Click(object sender, EventArgs e)
        {
            using (var openFileDlg = new OpenFileDialog())
            {
                // The current text, possibly a file path rather than a folder, is used as the
                // starting directory.
                openFileDlg.InitialDirectory = FormatTextBox.Text;
                openFileDlg.Filter = @"Xml файлы|*.xml";
                if (openFileDlg.ShowDialog() == DialogResult.OK)
                {
                    FormatTextBox.Text = openFileDlg.FileName;
                }
            }
        }

        private void FormatTextBox_TextChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(e);
        }

        #endregion

        private void tsbAddStore_Click(object sender, EventArgs e)
        {
            // The dialog is a child control laid over this editor, not a modal window, and it gets
            // this so it can reach the grid and _settings.
            var dlg = new ImportDigitalInvoiceSettingsAddContectorStore(this);
            Controls.Add(dlg);
            dlg.BringToFront();
        }

        private void tsbDelStore_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedCellCollection selectedCells = this.dataGridViewContractorStore.SelectedCells;
            if (selectedCells.Count > 0)
            {
                foreach (DataGridViewCell dataGridViewCell in selectedCells)
                {
                    int selRowIndex = dataGridViewCell.RowIndex;
                    // Cells outside the data rows report index -1 and are skipped.
                    if (selRowIndex != -1)
                    {
                        DataGridViewRow row = this.dataGridViewContractorStore.Rows[selRowIndex];
                        // The entry is removed from both _settings and the grid, and the
                        // SaveSettings call below then rebuilds the whole settings object from all
                        // controls, not only the store list.
                        _settings.ContractorsStores.Remove((Contragent) row.Cells[0].Value);
                        dataGridViewContractorStore.Rows.RemoveAt(row.Index);
                    }
                }
                SaveSettings();
            }
        }

        #region [+] private void acLoadDigitalInvoiceReaders(); ...

        /// <summary>
        /// Builds (Name, DisplayName) pairs from the reader attributes, drops null attributes and
        /// duplicates, and sorts them by display name. A blank pair is put first so that "no
        /// reader" can be chosen. If LoadTypeMap returns null, the combo is left without a data
        /// source.
        /// </summary>
        private void acLoadDigitalInvoiceReaders()
        {
            var types = DigitalInvoiceReaderProvider.LoadTypeMap();

            if (types != null)
            {
                var readers = types.Values.Select(s => DigitalInvoiceReaderProvider.GetDigitalInvoiceReaderNameAttribute(s))
                    .Where(w => w != null).Distinct()
                    .OrderBy(o => o.DisplayName)
                    .Select(s => new KeyValuePair<string, string>(s.Name, s.DisplayName)).ToList();

                readers.Insert(0, new KeyValuePair<string, string>(string.Empty, string.Empty));

                cbeDigitalInvoiceReaderName.DataSource = readers;
            }
        }

        private void cbeDigitalInvoiceReaderName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, an empty type name is passed to IsSettingsFileRequired.
            string typeName = cbeDigitalInvoiceReaderName.SelectedValue == null ? string.Empty : cbeDigitalInvoiceReaderName.SelectedValue.ToString();

            var flag = InvoiceLoaderSettingsEditor.IsSettingsFileRequired(typeName);

            FormatTextBox.Enabled = flag;
            FormatButton.Enabled = flag;

            // When no settings file is needed, clearing the text still notifies the host through
            // FormatTextBox_TextChanged, but only if the text actually changes.
            if (FormatTextBox.Enabled)
            {
                OnControlDataChanged(e);
            }
            else
            {
                FormatTextBox.Text = string.Empty;
            }
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            // Removes the handlers that Object2Control attached before the designer components are
            // disposed.
            if (disposing && (components != null))
            {
                ContragentComboBox.SelectedIndexChanged -= ContragentComboBox_SelectedIndexChanged;
                FormatTextBox.TextChanged -= FormatTextBox_TextChanged;
                FolderTextBox.TextChanged -= FolderTextBox_TextChanged;
                cbeDigitalInvoiceReaderName.SelectedIndexChanged -= cbeDigitalInvoiceReaderName_SelectedIndexChanged;
                checkBoxCustomFormat.CheckedChanged -= checkBoxCustomFormat_CheckedChanged;
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Checking the box disables the reader combo, and unchecking enables it. In both cases the
        /// combo is reset to the selected contractor's provider, or cleared when there is none, so
        /// a manual choice is discarded on every toggle.
        /// </summary>
        private void checkBoxCustomFormat_CheckedChanged(object sender, EventArgs e)
        {
            var chbCustom = (CheckBox)sender;

            cbeDigitalInvoiceReaderName.Enabled = !chbCustom.Checked;

            if (ContragentComboBox.SelectedItem != null)
            {
                var ctgr = (Contragent)ContragentComboBox.SelectedItem;

                if (ctgr != null && !string.IsNullOrWhiteSpace(ctgr.ImportProvider))
                {
                    cbeDigitalInvoiceReaderName.SelectedValue = ctgr.ImportProvider;
                }
                else
                {
                    cbeDigitalInvoiceReaderName.SelectedIndex = -1;
                }
            }
            else
            {
                cbeDigitalInvoiceReaderName.SelectedIndex = -1;
            }
        }
    }
}
