/*
 * Extends the WinForms combo box column so that its item list comes either from a fixed data
 * source given at construction or from a delegate. The delegate is asked again each time a cell's
 * content in this column is clicked. The column follows its hosting grid's CellContentClick event,
 * moves that subscription when the grid changes and drops it on dispose, and writes each answer
 * into DataSource, ValueMember and DisplayMember.
 */
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls
{
    public class DataGridViewComboBoxColumn : System.Windows.Forms.DataGridViewComboBoxColumn
    {
        private DataGridView _dataGridView;
        private QueryComboBoxDataSourceDelegate _queryDataSourceDelegate;
        public DataGridViewComboBoxColumn()
            : this((QueryComboBoxDataSourceDelegate)null)
        {
        }
        public DataGridViewComboBoxColumn(object dataSource, string valueMember, string displayMember)
        {
            SetupComboBox(dataSource, valueMember, displayMember);
        }
        public DataGridViewComboBoxColumn(QueryComboBoxDataSourceDelegate d)
        {
            _queryDataSourceDelegate = d;
        }
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            // Detach from the old grid before replacing the field, or that grid keeps calling this
            // column; when the column is removed, DataGridView is null and nothing is attached.
            this.DetachDataGridView();
            _dataGridView = this.DataGridView;
            this.AttachDataGridView();
        }
        /// <summary>
        /// With no delegate the args stay empty, so the column keeps the data source it already has.
        /// </summary>
        protected virtual void OnQueryComboBoxDataSource(QueryComboBoxDataSourceArgs args)
        {
            if (_queryDataSourceDelegate != null)
                _queryDataSourceDelegate(this, args);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DetachDataGridView();
            base.Dispose(disposing);
        }
        private void OnCellContentClicked(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks in other columns and on the header row (index -1) are ignored.
            if (DataGridView.Columns[e.ColumnIndex] == this &&
                e.RowIndex != -1)
            {
                QueryComboBoxDataSourceArgs args = new QueryComboBoxDataSourceArgs(e.RowIndex);
                OnQueryComboBoxDataSource(args);
                // With a delegate, its answer is applied even when DataSource stays null; without
                // one, only an override that fills DataSource changes the list.
                if (_queryDataSourceDelegate != null || args.DataSource != null)
                    SetupComboBox(args.DataSource, args.ValueMember, args.DisplayMember);
            }
        }
        private void SetupComboBox(object dataSource, string valueMember, string displayMember)
        {
            // These are column properties, so the list applies to every cell of the column, not
            // just the clicked row.
            this.DataSource = dataSource;
            this.ValueMember = valueMember;
            this.DisplayMember = displayMember;
        }
        private void DetachDataGridView()
        {
            if (_dataGridView != null)
                _dataGridView.CellContentClick -= OnCellContentClicked;
        }
        private void AttachDataGridView()
        {
            if (_dataGridView != null)
                _dataGridView.CellContentClick += OnCellContentClicked;
        }
    }
}
