// Stand-in for the DevExpress enum DevExpress.XtraPrinting.CommandVisibility: whether a preview command shows.
namespace DevExpress.XtraPrinting
{
    public enum CommandVisibility { None, All }
}
