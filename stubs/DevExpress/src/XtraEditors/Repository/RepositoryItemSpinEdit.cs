// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit: the range and step of a number editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemSpinEdit() { Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric; Buttons.Clear(); }

        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;

        public override BaseEdit CreateEditor() { return new SpinEdit(); }
    }
}
