// Stand-in for DevExpress.XtraGrid.ViewRepositoryCollection: the views a GridControl owns.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : Collection<BaseView>
    {
        private readonly GridControl grid;

        internal ViewRepositoryCollection(GridControl grid) { this.grid = grid; }

        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }

        protected override void InsertItem(int index, BaseView item)
        {
            base.InsertItem(index, item);
            if (item.GridControl == null) item.GridControl = grid;
        }
    }
}
