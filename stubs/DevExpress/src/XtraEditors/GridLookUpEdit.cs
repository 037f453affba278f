// Stand-in for DevExpress.XtraEditors.GridLookUpEdit: picks a value from a data source shown in a grid
// in its drop-down (a GridControl with the Properties' view); a click or Enter on a row picks it.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors
{
    public class GridLookUpEdit : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemGridLookUpEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEdit Properties { get { return (RepositoryItemGridLookUpEdit)base.Properties; } }

        protected override Control CreatePopupContent()
        {
            GridView view = Properties.View;
            var grid = new GridControl { Height = 250 };
            grid.DataSource = Properties.DataSource;
            grid.MainView = view;
            object current = GetSelectedDataRow();
            for (int h = 0; h < view.RowCount; h++) if (view.GetRow(h) == current) { view.FocusedRowHandle = h; break; }
            view.RowClick += View_RowClick;
            view.KeyDown += View_KeyDown;
            return grid;
        }

        private void View_RowClick(object sender, RowClickEventArgs e) { if (e.RowHandle >= 0) ClosePopup(); }

        private void View_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { e.Handled = true; ClosePopup(); }
            else if (e.KeyCode == Keys.Escape) CancelPopup();
        }

        protected override void OnPopupClosed(Control content, bool accept)
        {
            GridView view = Properties.View;
            view.RowClick -= View_RowClick;
            view.KeyDown -= View_KeyDown;
            if (accept) PickRow(view.GetFocusedRow());
            var grid = (GridControl)content;
            grid.MainView = null;
            view.GridControl = null;
        }
    }
}
