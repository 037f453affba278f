// Stand-in for the DevExpress enum DevExpress.Utils.Trimming: text trimming.
namespace DevExpress.Utils
{
    public enum Trimming { Default, None, EllipsisCharacter }
}
