// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit: the settings of a number editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemSpinEdit() { Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric; Buttons.Clear(); }

        public override BaseEdit CreateEditor() { return new SpinEdit(); }
    }
}
