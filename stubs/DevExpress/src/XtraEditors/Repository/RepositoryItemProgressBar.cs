// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemProgressBar: the range and step of a ProgressBarControl.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int minimum, maximum = 100;

        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get; set; } = 10;

        public override BaseEdit CreateEditor() { return new ProgressBarControl(); }
    }
}
