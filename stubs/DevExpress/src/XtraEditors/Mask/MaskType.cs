// Stand-in for the DevExpress enum DevExpress.XtraEditors.Mask.MaskType: the kind of input mask.
namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, DateTime, RegEx }
}
