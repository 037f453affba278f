// Stand-in for DevExpress.XtraEditors.TableLayout.TableColumnDefinition: a column of an item template.
namespace DevExpress.XtraEditors.TableLayout
{
    public class TableColumnDefinition
    {
        public TableDefinitionLength Length { get; } = new TableDefinitionLength();
    }
}
