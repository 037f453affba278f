// Stand-in for the DevExpress enum DevExpress.XtraEditors.Controls.BorderStyles: an editor's border.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, UltraFlat }
}
