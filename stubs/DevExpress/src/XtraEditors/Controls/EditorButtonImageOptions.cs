// Stand-in for DevExpress.XtraEditors.Controls.EditorButtonImageOptions: the image of an editor button.
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
    }
}
