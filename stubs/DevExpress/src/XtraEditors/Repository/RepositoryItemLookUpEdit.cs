// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit: the settings of a
// LookUpEdit: its data source and the columns of its drop-down list.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;

        public override BaseEdit CreateEditor() { return new LookUpEdit(); }
    }
}
