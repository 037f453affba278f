// Stand-in for the DevExpress enum DevExpress.Export.PasteMode: how pasted rows go into a grid.
namespace DevExpress.Export
{
    public enum PasteMode { Default, Update }
}
