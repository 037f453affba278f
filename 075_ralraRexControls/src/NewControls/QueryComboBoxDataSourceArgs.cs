/*
 * Carries the clicked row index to a combo box data source query and carries the answer back. The
 * handler sets DataSource, ValueMember and DisplayMember, and DataGridViewComboBoxColumn applies
 * them to the whole column. Members left unset stay null.
 */
namespace ralraRex.Controls.NewControls
{
    public class QueryComboBoxDataSourceArgs
    {
        private int _rowIndex;
        private object _dataSource;
        private string _valueMember;
        private string _displayMember;
        public QueryComboBoxDataSourceArgs(int rowIndex)
        {
            RowIndex = rowIndex;
        }
        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }
        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }
        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value; }
        }
        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value; }
        }
    }
}
