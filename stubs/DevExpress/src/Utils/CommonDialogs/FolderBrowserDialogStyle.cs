// Stand-in for the DevExpress enum DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle: the look of a folder dialog.
namespace DevExpress.Utils.CommonDialogs
{
    public enum FolderBrowserDialogStyle { Default, Compact }
}
