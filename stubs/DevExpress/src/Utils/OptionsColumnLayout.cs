// Stand-in for DevExpress.Utils.OptionsColumnLayout: whether restoring a layout adds or drops columns.
namespace DevExpress.Utils
{
    public class OptionsColumnLayout
    {
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
    }
}
