// Stand-in for DevExpress.XtraEditors.TableLayout.TemplatedItemElementImageOptions: the image placement of a template element.
namespace DevExpress.XtraEditors.TableLayout
{
    public class TemplatedItemElementImageOptions
    {
        public TileItemContentAlignment ImageAlignment { get; set; }
        public TileItemImageScaleMode ImageScaleMode { get; set; }
    }
}
