/*
 * A dialog for picking a base table from the database. InitForm creates the data service and loads
 * all base table names. Typing in the filter box narrows the cached list without querying again,
 * and the "..." button reloads it. InitForm must run before RefreshForm or the reset button,
 * because those use the data service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Server;

namespace ReplicationLib {
    public partial class SelectTableForm : BaseDialogForm {
        private DataService_BL dataService = null;


        public SelectTableForm() {
            InitializeComponent();
        }

        #region Event

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        /// <summary>
        /// The data service works on the given connection string (the default one when it is
        /// null), and the list is loaded at once.
        /// </summary>
        public void InitForm(string connectionString) {
            dataService = new DataService_BL(connectionString);
            RefreshForm();
        }

        /// <summary>
        /// Null when the list is empty or nothing is selected.
        /// </summary>
        public string Table {
            get {
                return listTables.SelectedItem as string;
            }
        }

        public void RefreshForm() {
            buttonReset_Click(null, null);
        }


        /// <summary>
        /// The match is a case-insensitive substring test. A null filter keeps every name. For
        /// example, "doc" keeps "REPL_DOCUMENT". The first remaining item is selected so that Table
        /// has a value.
        /// </summary>
        private void SetFilter(string filter) {
            if (filter != null) {
                filter = filter.ToLower();
            }
            List<string> filteredTables = new List<string>();
            foreach (string key in tables) {

                if ((filter == null) || (key.ToLower().IndexOf(filter) >= 0)) {
                    filteredTables.Add(key);
                }
            }
            listTables.DataSource = filteredTables;

            if (listTables.Items.Count > 0) {
                listTables.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The last list loaded from the database; filtering reads only this.
        /// </summary>
        List<string> tables = new List<string>();
        
        private void buttonReset_Click(object sender, EventArgs e) {
            tables = GetTables();
            SetFilter(null);
        }

        private List<string> GetTables() {
            Cursor = Cursors.WaitCursor;
            List<string> setTables = new List<string>();
            try {
                DataSet ds = dataService.Execute("SELECT TABLE_NAME \r\n" +
"FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME");

                foreach (DataRow row in ds.Tables[0].Rows) {
                    setTables.Add(row[0].ToString());
                }
            } finally {
                // The cursor is restored even when the query throws.
                Cursor = Cursors.Default;
            }
            return setTables;
        }

        private void textBox1_TextChanged(object sender, EventArgs e) {
            SetFilter(textBox1.Text);
        }
    }
}
