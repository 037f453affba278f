// Stand-in for DevExpress.XtraPrinting.Preview.PrintPreviewRepositoryItemComboBox: the zoom combo box of a preview bar.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintPreviewRepositoryItemComboBox : RepositoryItemComboBox
    {
        public bool AutoComplete { get; set; } = true;
    }
}
