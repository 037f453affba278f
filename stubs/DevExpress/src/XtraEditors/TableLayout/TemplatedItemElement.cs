// Stand-in for DevExpress.XtraEditors.TableLayout.TemplatedItemElement: a field shown in an item template cell.
namespace DevExpress.XtraEditors.TableLayout
{
    public class TemplatedItemElement
    {
        public string FieldName { get; set; }
        public string Text { get; set; }
        public int ColumnIndex { get; set; }
        public TileItemContentAlignment TextAlignment { get; set; }
        public TemplatedItemElementImageOptions ImageOptions { get; } = new TemplatedItemElementImageOptions();
    }
}
