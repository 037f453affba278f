// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit: the settings of a MemoEdit.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars scrollBars = ScrollBars.Vertical;

        public ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; OnPropertiesChanged(); } }
        /// <summary>
        /// Setting this alone does not reach an open MemoEdit in this stub.
        /// </summary>
        public bool AcceptsReturn { get; set; } = true;

        public override BaseEdit CreateEditor() { return new MemoEdit(); }
    }
}
