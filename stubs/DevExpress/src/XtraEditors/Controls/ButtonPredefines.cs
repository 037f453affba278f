// Stand-in for the DevExpress enum DevExpress.XtraEditors.Controls.ButtonPredefines: the glyph of an editor button.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Combo, Delete, Ellipsis, OpenHyperlink, Plus, Right, Separator }
}
