// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase: the data source of a
// lookup editor, the field that gives its value and the field it displays.
using System.Collections;
using DevExpress.Data;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object dataSource;
        private string valueMember = "", displayMember = "";

        public object DataSource { get { return dataSource; } set { dataSource = value; OnPropertiesChanged(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? ""; OnPropertiesChanged(); } }
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; OnPropertiesChanged(); } }

        /// <summary>The field that identifies a row (the value field when it is not set).</summary>
        public string KeyMember { get; set; } = "";

        internal IList GetRows() { return ListAccess.GetList(dataSource, "") ?? new ArrayList(); }

        /// <summary>The value that a row of the data source stands for.</summary>
        internal object GetRowValue(object row) { return valueMember.Length == 0 ? row : ListAccess.GetValue(row, valueMember); }

        internal string GetRowText(object row)
        {
            object v = displayMember.Length == 0 ? row : ListAccess.GetValue(row, displayMember);
            return v == null ? "" : v.ToString();
        }

        internal object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (object row in GetRows())
                if (ListAccess.ValuesEqual(GetRowValue(row), keyValue)) return row;
            return null;
        }

        /// <summary>The value of the data source row at the index, or null.</summary>
        public object GetKeyValue(int index)
        {
            IList rows = GetRows();
            return index >= 0 && index < rows.Count ? GetRowValue(rows[index]) : null;
        }

        internal object GetKeyValueByDisplayText(string displayText)
        {
            foreach (object row in GetRows())
                if (GetRowText(row) == displayText) return GetRowValue(row);
            return null;
        }

        public override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is System.DBNull) return NullText;
            object row = GetDataSourceRowByKeyValue(editValue);
            return row == null ? NullText : GetRowText(row);
        }
    }
}
