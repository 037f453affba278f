/*
 * Metadata column whose cells show the column value followed by the value of a second property of
 * the bound row item. CreateColumn builds the grid column through the overridable CreateDualColumn
 * and passes SecondPropertyName to it through IDualColumn. Serialize and Deserialize store that
 * name. The built column subscribes to its grid's CellFormatting and calls the shared Format,
 * which changes only the shown text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>
    /// Колонка двух свойств строки: рядом со значением свойства колонки показывается значение
    /// свойства SecondPropertyName (например, код и наименование). Правится только значение
    /// свойства колонки.
    /// </summary>
    [Serializable]
    public class MetaGeColumnDual : MetaGeColumn
    {
        private string secondPropertyName;

        [Category("Колонка"), Description("Второе свойство строки, показываемое рядом со значением")]
        public string SecondPropertyName
        {
            get { return secondPropertyName; }
            set { secondPropertyName = value; }
        }

        protected override DataGridViewColumn CreateColumn()
        {
            // Subclasses must return a column that implements IDualColumn, or the cast below
            // throws InvalidCastException.
            DataGridViewColumn column = CreateDualColumn();
            ((IDualColumn)column).SecondPropertyName = secondPropertyName;
            return column;
        }

        protected virtual DataGridViewColumn CreateDualColumn()
        {
            return new DualTextColumn();
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            // Written under the node name SecondPropertyName, which Deserialize reads back.
            Utils.AddNode(node, "SecondPropertyName", secondPropertyName);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            secondPropertyName = Utils.GetString(node, "SecondPropertyName");
        }

        internal interface IDualColumn
        {
            string SecondPropertyName { get; set; }
        }

        /// <summary>Значение ячейки вместе со значением второго свойства строки.</summary>
        internal static void Format(DataGridViewColumn column, string secondPropertyName, DataGridViewCellFormattingEventArgs e)
        {
            // Only cells of this column in data rows are touched, and only when a second property
            // is named.
            if (e.ColumnIndex != column.Index || e.RowIndex < 0 || string.IsNullOrEmpty(secondPropertyName))
                return;
            object item = column.DataGridView.Rows[e.RowIndex].DataBoundItem;
            // The property is looked up on the row's bound item by name, ignoring case; an unbound
            // row or an unknown name leaves the value as it is.
            PropertyDescriptor property = item == null ? null : TypeDescriptor.GetProperties(item).Find(secondPropertyName, true);
            object second = property == null ? null : property.GetValue(item);
            if (second == null || second == DBNull.Value)
                return;
            // For example, value 001 with second value Milk shows as "001 Milk"; a null value
            // gives " Milk", which is trimmed to "Milk".
            e.Value = string.Format("{0} {1}", e.Value, second).Trim();
            e.FormattingApplied = true;
        }

        private class DualTextColumn : DataGridViewTextBoxColumn, IDualColumn
        {
            private DataGridView attachedGrid;

            public string SecondPropertyName { get; set; }

            protected override void OnDataGridViewChanged()
            {
                base.OnDataGridViewChanged();
                // The handler is moved from the old grid to the new one, so a column that is
                // removed or moved never formats cells of a grid it has left.
                if (attachedGrid != null)
                    attachedGrid.CellFormatting -= Grid_CellFormatting;
                attachedGrid = DataGridView;
                if (attachedGrid != null)
                    attachedGrid.CellFormatting += Grid_CellFormatting;
            }

            private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
            {
                Format(this, SecondPropertyName, e);
            }

            public override object Clone()
            {
                DualTextColumn clone = (DualTextColumn)base.Clone();
                // The clone is built by the base class, which has no SecondPropertyName, so the
                // name is set on it here.
                clone.SecondPropertyName = SecondPropertyName;
                return clone;
            }
        }
    }
}
