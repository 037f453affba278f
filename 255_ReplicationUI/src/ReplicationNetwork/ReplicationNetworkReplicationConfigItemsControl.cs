/*
 * Binds a replication network's document and dictionary configuration lists to two grids and adds
 * a Space-key shortcut for flipping their checkboxes. ObjectToControl re-reads the node's
 * settings, rebuilds each grid's columns and then binds the lists. Each grid shows a read-only
 * name column and one checkbox column, Export on the center node and Import on any other node. The
 * shared IsReplConfigSelfIsCenter flag decides that column choice, so it must be set before the
 * columns are built.
 */
using System;
using System.Windows.Forms;

namespace ReplicationUI.ReplicationNetwork
{
    public partial class ReplicationNetworkReplicationConfigItemsControl : UserControl
    {
        bool IsUseReplicationNetwork;
        /// <summary>
        /// Stays false until the first ObjectToControl call refreshes it, so columns built earlier
        /// would show Import rather than Export.
        /// </summary>
        bool IsReplConfigSelfIsCenter;

        /// <summary>Binding source for document</summary>
        readonly BindingSource m_BindingSourceModelDocument = new BindingSource();
        /// <summary>Binding source for dictionary</summary>
        readonly BindingSource m_BindingSourceModelDictionary = new BindingSource();

        /// <summary>
        /// Only the designer layout is built here; the grids get their columns and data on the
        /// first ObjectToControl call.
        /// </summary>
        public ReplicationNetworkReplicationConfigItemsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-queried on every ObjectToControl call, so a settings change shows up the next time
        /// the control is filled.
        /// </summary>
        private void SetVisibleEnabled()
        {
            IsUseReplicationNetwork = ralraRex.Replication.Replication_BL.IsUseReplicationNetwork();
            IsReplConfigSelfIsCenter = ralraRex.Replication.Replication_BL.ReplConfigSelfIsCenter();
        }

        public void ObjectToControl(ReplicationLib.ReplicationNetwork.REPLICATION_NETWORK aReplicationNetwork)
        {
            // Must run before InitializeDataGridView, because each column's visibility is fixed
            // from the flag when the column is created.
            SetVisibleEnabled();

            InitializeDataGridView();

            // The grids are bound after their columns exist with AutoGenerateColumns off, so each
            // bound item maps only onto the DOC_NAME, EXPORT and IMPORT columns.
            m_BindingSourceModelDocument.DataSource = aReplicationNetwork.ReplicationConfig.Documents;
            m_BindingSourceModelDictionary.DataSource = aReplicationNetwork.ReplicationConfig.Dictionaries;

            dgvModelDocument.DataSource = m_BindingSourceModelDocument;
            dgvModelDictionary.DataSource = m_BindingSourceModelDictionary;
        }

        public void ControlToObject(ReplicationLib.ReplicationNetwork.REPLICATION_NETWORK aReplicationNetwork)
        {

        }

        /// <summary>Настроить элементы в таблице</summary>
        private void InitializeDataGridView()
        {
            // Each template cell is passed to several columns, and every column builds its own
            // cells from its template.
            var CellTextType = new DataGridViewTextBoxCell()
            {
                ValueType = typeof(string)
            };

            var CellCheckAccessType = new DataGridViewCheckBoxCell()
            {
                ValueType = typeof(bool)
            };

            // Clearing first keeps repeated ObjectToControl calls from stacking duplicate columns.
            dgvModelDictionary.Columns.Clear();
            dgvModelDictionary.AutoGenerateColumns = false;
            dgvModelDictionary.AllowUserToAddRows = false;
            dgvModelDictionary.AllowUserToResizeRows = false;
            dgvModelDictionary.RowHeadersWidth = 24;
            dgvModelDictionary.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

            var ColNAME_dictionary = new DataGridViewColumn(CellTextType)
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                ReadOnly = true,
                HeaderText = "Справочник",
                DataPropertyName = "DOC_NAME"
            };
            dgvModelDictionary.Columns.Add(ColNAME_dictionary);

            // Export and Import use opposite visibility, so exactly one checkbox column shows: on
            // the center node Export is shown and Import hidden, and on any other node the
            // reverse.
            var ColEXPORT_dictionary = new DataGridViewColumn(CellCheckAccessType)
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                Width = 60,
                HeaderText = "Экспорт",
                DataPropertyName = "EXPORT",
                Visible = IsReplConfigSelfIsCenter
            };
            dgvModelDictionary.Columns.Add(ColEXPORT_dictionary);

            var ColIMPORT_dictionary = new DataGridViewColumn(CellCheckAccessType)
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                Width = 60,
                HeaderText = "Импорт",
                DataPropertyName = "IMPORT",
                Visible = !IsReplConfigSelfIsCenter
            };
            dgvModelDictionary.Columns.Add(ColIMPORT_dictionary);


            //MODEL_DOCUMENT
            dgvModelDocument.Columns.Clear();
            dgvModelDocument.AutoGenerateColumns = false;
            dgvModelDocument.AllowUserToAddRows = false;
            dgvModelDocument.AllowUserToResizeRows = false;
            dgvModelDocument.RowHeadersWidth = 24;
            dgvModelDocument.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

            var ColNAME_document = new DataGridViewColumn(CellTextType)
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                ReadOnly = true,
                HeaderText = "Документ",
                DataPropertyName = "DOC_NAME"
            };
            dgvModelDocument.Columns.Add(ColNAME_document);

            var ColEXPORT_document = new DataGridViewColumn(CellCheckAccessType)
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                Width = 60,
                HeaderText = "Экспорт",
                DataPropertyName = "EXPORT",
                Visible = IsReplConfigSelfIsCenter
            };
            dgvModelDocument.Columns.Add(ColEXPORT_document);

            var ColIMPORT_document = new DataGridViewColumn(CellCheckAccessType)
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                Width = 60,
                HeaderText = "Импорт",
                DataPropertyName = "IMPORT",
                Visible = !IsReplConfigSelfIsCenter
            };
            dgvModelDocument.Columns.Add(ColIMPORT_document);
        }

        /// <summary>
        /// Инвертировать Checked активного элемента
        /// </summary>
        /// <param name="aDataGridView">Объект ввода данных</param>
        private static void InvertValues(object aDataGridView)
        {
            // Takes object so ProcessCmdKey can pass ActiveControl directly; anything that is not
            // a grid is ignored.
            var grid = aDataGridView as DataGridView;
            if (grid == null) return;
            int i = 0;
            bool first = true;
            try
            {
                foreach (DataGridViewCell cell in grid.SelectedCells)
                {
                    // Only cells holding a bool change; name cells and checkbox cells whose value
                    // is null are skipped.
                    if (cell.Value is bool)
                    {
                        // The first bool cell sets the target for all of them: for selected values
                        // true, false, true, the first inverts to false and all three become
                        // false.
                        if (i++ == 0)
                        {
                            first = !(bool)cell.Value;
                        }
                        cell.Value = first;
                    }
                }
            }
            catch (Exception err)
            {
                // An exception while setting a value stops the loop, so later cells keep their old
                // values, and the message is shown instead of being thrown.
                MessageBox.Show(err.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Предварительная обработка команд клавиатуры
        /// </summary>
        /// <param name="msg">Параметры клавиатуры в системных единицах измерения</param>
        /// <param name="keyData">Один из значений перечисления System.Windows.Forms.Keys, который представляет код клавиши</param>
        /// <returns>Возвращает true в случае, если обработано данное событие</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Space is taken over only while one of the two grids has focus; every other key, and
            // Space elsewhere, goes through normal processing.
            if (keyData == Keys.Space)
            {
                if (ActiveControl == dgvModelDictionary || ActiveControl == dgvModelDocument)
                {
                    InvertValues(ActiveControl);
                    // Returning true marks the key as handled, so the grid does not toggle the
                    // current checkbox again after the inversion.
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
