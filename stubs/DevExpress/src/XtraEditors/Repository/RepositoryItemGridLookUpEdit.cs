// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit: the settings of a
// GridLookUpEdit: its data source and the grid view its drop-down shows.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
        private GridView view = new GridView();

        /// <summary>The view of the drop-down grid.</summary>
        public GridView View { get { return view; } set { view = value ?? new GridView(); } }

        public BaseView PopupView { get { return view; } set { view = value as GridView ?? new GridView(); } }


        public BestFitMode BestFitMode { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public bool ShowPopupShadow { get; set; } = true;
        public PopupWidthMode PopupWidthMode { get; set; }

        /// <summary>Makes the view's columns from the data source's fields.</summary>
        public void PopulateViewColumns()
        {
            view.BeginUpdate();
            try
            {
                view.Columns.Clear();
                var props = DevExpress.Data.ListAccess.GetProperties(GetRows(), DataSource, "");
                foreach (System.ComponentModel.PropertyDescriptor pd in props)
                {
                    var c = new GridColumn { FieldName = pd.Name, Caption = pd.DisplayName, Name = "col" + pd.Name };
                    view.Columns.Add(c);
                    c.Visible = pd.IsBrowsable;
                }
            }
            finally { view.EndUpdate(); }
        }

        public override BaseEdit CreateEditor() { return new GridLookUpEdit(); }
    }
}
