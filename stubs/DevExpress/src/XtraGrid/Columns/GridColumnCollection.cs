// Stand-in for DevExpress.XtraGrid.Columns.GridColumnCollection: the columns of a view, found by index
// or by field name.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView view;

        public GridColumnCollection(ColumnView view) { this.view = view; }

        /// <summary>The column with the field name, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (GridColumn c in this) if (c.FieldName == fieldName) return c;
                return null;
            }
        }

        public GridColumn ColumnByFieldName(string fieldName) { return this[fieldName]; }

        internal GridColumn ColumnByName(string name)
        {
            foreach (GridColumn c in this) if (c.Name == name) return c;
            return null;
        }

        public void AddRange(GridColumn[] columns) { view.BeginUpdate(); try { foreach (var c in columns) Add(c); } finally { view.EndUpdate(); } }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = view;
            view.OnColumnAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            GridColumn c = this[index];
            base.RemoveItem(index);
            view.OnColumnRemoved(c);
        }

        protected override void ClearItems()
        {
            var old = new GridColumn[Count];
            CopyTo(old, 0);
            base.ClearItems();
            foreach (var c in old) view.OnColumnRemoved(c);
        }
    }
}
