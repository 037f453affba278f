/*
 * Builds a tab page whose grid lets the user tick rows. CustomLoad turns on multi-row selection,
 * listens for key presses and shows the SELECTED column first. Pressing Space flips the SELECTED
 * flag on every highlighted row and refreshes those rows. The key press is then marked as handled.
 */
using System;
using System.Windows.Forms;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ReplicationShared.Exchangers.DbRevision;

namespace ralraRex.DbRevision.Client
{
    class GridTabPageSelect : GridTabPage
    {
        #region Constructors

        public GridTabPageSelect(string doc_type) : base(doc_type) { }

        public GridTabPageSelect() : base() { }

        #endregion

        #region Methods

        /// <summary>
        /// Делает колонку с выбором 
        /// </summary>
        protected override void CustomLoad()
        {
            // MultiSelect is needed so that one Space press can toggle many rows.
            grid.DataGridView.MultiSelect = true;
            grid.DataGridView.KeyDown += new KeyEventHandler(OnKeyDown);

            DataGridViewColumn selected = grid.GetColumn("SELECTED");
            if (selected != null)
            {
                selected.DisplayIndex = 0;
                selected.Visible = true;
            }
        }

        /// <summary>
        /// При нажатии кнопки "пробел" изменяет состояние галочки выбранных строк на обратное.
        /// </summary>
        void OnKeyDown(Object sender, KeyEventArgs e)
        {
            // Only a bare Space matches, because KeyData includes modifier keys, so Shift+Space is
            // ignored.
            if (e.KeyData == Keys.Space)
            {
                (sender as DataGridView).BeginEdit(false);
                
                for (Int32 i=0; i<(sender as DataGridView).SelectedRows.Count; i++)
                {
                    DataGridViewRow row = (sender as DataGridView).SelectedRows[i];
                    // This treats the grid row index as the BindingSource index, so it relies on
                    // the grid rows staying in the same order as the bound list.
                    DOC_CHECKSUM_DOC item = (DOC_CHECKSUM_DOC)(Grid.BindingSource[(sender as DataGridView).Rows.IndexOf(row)]);
                    item.SELECTED = !item.SELECTED;

                    // ResetItem redraws the row so the checkbox shows the new value.
                    Grid.BindingSource.ResetItem((sender as DataGridView).Rows.IndexOf(row));
                }
                (sender as DataGridView).EndEdit();
                // Suppressing the key press keeps the grid from also toggling the current cell.
                // Without it, that cell would flip twice.
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        #endregion
    }
}
