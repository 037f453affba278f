// Stand-in for DevExpress.XtraEditors.Controls.LookUpColumnInfoCollection: the drop-down columns of a LookUpEdit.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
    }
}
