// Stand-in for DevExpress.XtraEditors.LookUpEdit: picks a value from a data source in a drop-down
// list (a WinForms DataGridView with the lookup's columns).
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }

        protected override Control CreatePopupContent()
        {
            IList rows = Properties.GetRows();
            // The list is sized for at most seven rows of 22 pixels plus a header row; DevExpress
            // sizes it from the DropDownRows setting instead.
            var grid = new DataGridView
            {
                ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false,
                ColumnHeadersVisible = Properties.ShowHeader, Height = 22 * (System.Math.Min(rows.Count, 7) + 1) + 4,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            var columns = new LookUpColumnInfoCollection();
            foreach (LookUpColumnInfo c in Properties.Columns) if (c.Visible) columns.Add(c);
            if (columns.Count == 0) columns.Add(new LookUpColumnInfo(Properties.DisplayMember));
            foreach (LookUpColumnInfo c in columns) grid.Columns.Add(c.FieldName, c.Caption);
            object current = GetSelectedDataRow();
            foreach (object row in rows)
            {
                var values = new object[columns.Count];
                for (int i = 0; i < columns.Count; i++)
                    values[i] = columns[i].FieldName.Length == 0 ? row : ListAccess.GetValue(row, columns[i].FieldName);
                int index = grid.Rows.Add(values);
                grid.Rows[index].Tag = row;
                if (row == current) grid.Rows[index].Selected = true;
            }
            grid.CellClick += (s, e) => { if (e.RowIndex >= 0) ClosePopup(); };
            grid.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; ClosePopup(); } else if (e.KeyCode == Keys.Escape) CancelPopup(); };
            return grid;
        }

        protected override void OnPopupClosed(Control content, bool accept)
        {
            var grid = (DataGridView)content;
            if (accept && grid.CurrentRow != null) PickRow(grid.CurrentRow.Tag);
        }
    }
}
