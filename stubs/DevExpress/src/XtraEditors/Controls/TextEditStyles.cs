// Stand-in for the DevExpress enum DevExpress.XtraEditors.Controls.TextEditStyles: whether the text box of a button editor shows.
namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
}
