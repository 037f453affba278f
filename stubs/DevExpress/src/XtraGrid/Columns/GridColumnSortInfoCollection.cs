// Stand-in for DevExpress.XtraGrid.Columns.GridColumnSortInfoCollection: the sorted columns of a view,
// in sort order. Changing it sorts the view's rows.
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfoCollection : IEnumerable<GridColumnSortInfo>
    {
        private readonly ColumnView view;

        internal GridColumnSortInfoCollection(ColumnView view) { this.view = view; }

        private List<GridColumnSortInfo> Items
        {
            get
            {
                var sorted = new List<GridColumn>();
                foreach (GridColumn c in view.Columns) if (c.SortOrder != ColumnSortOrder.None) sorted.Add(c);
                sorted.Sort((a, b) => a.SortIndex.CompareTo(b.SortIndex));
                return sorted.ConvertAll(c => new GridColumnSortInfo(c, c.SortOrder));
            }
        }

        public int Count { get { return Items.Count; } }

        public GridColumnSortInfo this[int index] { get { return Items[index]; } }

        public void Clear()
        {
            view.BeginUpdate();
            try { foreach (GridColumn c in view.Columns) c.SortOrder = ColumnSortOrder.None; }
            finally { view.EndUpdate(); }
        }

        public void Add(GridColumnSortInfo info) { Add(info.Column, info.SortOrder); }

        public void Add(GridColumn column, ColumnSortOrder order)
        {
            column.SortIndex = Count;
            column.SortOrder = order;
        }

        public void AddRange(GridColumnSortInfo[] infos) { foreach (var i in infos) Add(i); }

        /// <summary>Replaces the sorting and grouping: the first groupCount columns group the rows.</summary>
        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount = 0)
        {
            view.BeginUpdate();
            try
            {
                Clear();
                foreach (GridColumn c in view.Columns) c.GroupIndex = -1;
                for (int i = 0; i < infos.Length; i++)
                {
                    Add(infos[i]);
                    if (i < groupCount) infos[i].Column.GroupIndex = i;
                }
            }
            finally { view.EndUpdate(); }
        }

        public IEnumerator<GridColumnSortInfo> GetEnumerator() { return Items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
