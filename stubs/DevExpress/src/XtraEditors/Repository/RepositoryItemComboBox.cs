// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemComboBox: the settings of a ComboBoxEdit.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public int DropDownRows { get; set; } = 7;

        public override BaseEdit CreateEditor() { return new ComboBoxEdit(); }
    }
}
