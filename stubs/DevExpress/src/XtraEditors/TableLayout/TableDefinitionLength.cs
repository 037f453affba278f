// Stand-in for DevExpress.XtraEditors.TableLayout.TableDefinitionLength: the length of a template row or column.
namespace DevExpress.XtraEditors.TableLayout
{
    public class TableDefinitionLength
    {
        public TableDefinitionLengthType Type { get; set; }
        public double Value { get; set; }
    }
}
