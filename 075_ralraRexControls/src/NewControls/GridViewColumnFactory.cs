/*
 * Builds preconfigured DataGridView columns through one shared instance: text, read-only text,
 * check box, combo box and numeric columns. Each builder creates a fresh column and passes it to
 * SetupColumn. SetupColumn sets the header, binds the column to the named data property and sizes
 * it to all cells, so the caller gets a column ready to add to a grid.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.Controls.NewControls
{
    public class GridViewColumnFactory
    {
        /// <summary>
        /// Created eagerly; together with the private constructor, this is the only instance.
        /// </summary>
        static private GridViewColumnFactory _instance = new GridViewColumnFactory();
        static public GridViewColumnFactory Instance
        {
            get { return _instance; }
        }
        public DataGridViewColumn GetReadOnlyColumn(string headerText, string propName)
        {
            DataGridViewColumn result = GetTextColumn(headerText, propName);
            // Applied after the shared settings; this is the only builder that changes ReadOnly.
            result.ReadOnly = true;
            return result;
        }
        public DataGridViewColumn GetTextColumn(string headerText, string propName)
        {
            DataGridViewTextBoxColumn result = new DataGridViewTextBoxColumn();
            SetupColumn(result, headerText, propName);
            return result;            
        }
        public DataGridViewColumn GetBooleanColumn(string headerText, string propName)
        {
            DataGridViewCheckBoxColumn result = new DataGridViewCheckBoxColumn();
            SetupColumn(result, headerText, propName);
            return result;
        }        
        public DataGridViewColumn GetComboBoxColumn(string headerText, string propName,
            object dataSource, string valueMember, string displayMember)
        {
            // Resolves to this namespace's DataGridViewComboBoxColumn, so the list is fixed here;
            // the delegate overload below asks for it again on each cell click instead.
            DataGridViewComboBoxColumn result = new DataGridViewComboBoxColumn(dataSource, valueMember, displayMember);
            SetupColumn(result, headerText, propName);
            return result;
        }
        public DataGridViewColumn GetComboBoxColumn(string headerText, string propName, QueryComboBoxDataSourceDelegate dataSourceDelegate)
        {
            DataGridViewComboBoxColumn result = new DataGridViewComboBoxColumn(dataSourceDelegate);
            SetupColumn(result, headerText, propName);
            return result;
        }
        public DataGridViewColumn GetNumericColumn(string headerText, string propName, EFormatString format)
        {
            // Uses decimal over its whole range, so the editor adds no practical bound.
            return GetNumericColumn<Decimal>(headerText, propName, format, Decimal.MinValue, Decimal.MaxValue);
        }
        public DataGridViewColumn GetNumericColumn<T>(string headerText, string propName, EFormatString format,
            T minValue, T maxValue) where T : struct
        {
            DataGridViewNumericColumn<T> result = new DataGridViewNumericColumn<T>(format, minValue, maxValue);
            SetupColumn(result, headerText, propName);
            return result;
        }
        private GridViewColumnFactory()
        {
        }
        private void SetupColumn(DataGridViewColumn column, string headerText, string propName)
        {
            column.HeaderText = headerText;
            column.DataPropertyName = propName;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        }
    }
}
