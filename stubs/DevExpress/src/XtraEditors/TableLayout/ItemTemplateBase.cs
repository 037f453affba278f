// Stand-in for DevExpress.XtraEditors.TableLayout.ItemTemplateBase: a table layout template for list
// items (kept; the stand-in list shows items as text).
using System.Collections.Generic;

namespace DevExpress.XtraEditors.TableLayout
{
    public class ItemTemplateBase
    {
        public string Name { get; set; }
        public List<TableColumnDefinition> Columns { get; } = new List<TableColumnDefinition>();
        public List<TableRowDefinition> Rows { get; } = new List<TableRowDefinition>();
        public List<TemplatedItemElement> Elements { get; } = new List<TemplatedItemElement>();
    }
}
