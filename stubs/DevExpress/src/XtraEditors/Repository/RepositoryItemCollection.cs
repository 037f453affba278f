// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCollection: the repository editors a
// control holds for its columns.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }

        /// <summary>Adds a new repository item for the editor named ("TextEdit", "CheckEdit" ...).</summary>
        public RepositoryItem Add(string editorName)
        {
            RepositoryItem item;
            switch (editorName)
            {
                case "CheckEdit": item = new RepositoryItemCheckEdit(); break;
                case "ButtonEdit": item = new RepositoryItemButtonEdit(); break;
                case "LookUpEdit": item = new RepositoryItemLookUpEdit(); break;
                case "ComboBoxEdit": item = new RepositoryItemComboBox(); break;
                case "DateEdit": item = new RepositoryItemDateEdit(); break;
                case "MemoEdit": item = new RepositoryItemMemoEdit(); break;
                case "SpinEdit": item = new RepositoryItemSpinEdit(); break;
                // Other names, such as "PictureEdit", get a text-edit item here; DevExpress gives
                // that editor's own item.
                default: item = new RepositoryItemTextEdit(); break;
            }
            Add(item);
            return item;
        }
    }
}
