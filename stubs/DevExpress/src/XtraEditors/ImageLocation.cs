// Stand-in for the DevExpress enum DevExpress.XtraEditors.ImageLocation: where a button's image sits.
namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleLeft }
}
