// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsEditForm: options of the row edit form.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsEditForm
    {
        public DefaultBoolean ShowUpdateCancelPanel { get; set; }
        public DefaultBoolean ShowOnF2Key { get; set; }
    }
}
