// Stand-in for DevExpress.XtraEditors.ButtonPanel.IBaseButton: a button of a control's button panel.
namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IBaseButton
    {
        string Caption { get; }
        bool Enabled { get; }
        bool Visible { get; }
    }
}
