/*
 * Declares a DataGridView subclass with an EnableQuickSearch flag, and a delegate type for
 * reporting progress as a percentage.
 */
using System.Windows.Forms;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    public class QFDataGridView : DataGridView
    {
        protected bool _enableQuickSearch;

        public bool EnableQuickSearch
        {
            get { return _enableQuickSearch; }
            set { _enableQuickSearch = value; }
        }

        public QFDataGridView()
        {

        }

        public void Find(string searchString)
        {

        }
    }

    public delegate void ShowExportProgress(int progressPercent);
}
