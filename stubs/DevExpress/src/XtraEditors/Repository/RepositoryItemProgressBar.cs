// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemProgressBar: the settings of a ProgressBarControl.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemProgressBar : RepositoryItem
    {
        public override BaseEdit CreateEditor() { return new ProgressBarControl(); }
    }
}
