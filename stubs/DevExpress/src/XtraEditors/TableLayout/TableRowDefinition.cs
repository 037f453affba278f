// Stand-in for DevExpress.XtraEditors.TableLayout.TableRowDefinition: a row of an item template.
namespace DevExpress.XtraEditors.TableLayout
{
    public class TableRowDefinition
    {
        public TableDefinitionLength Length { get; } = new TableDefinitionLength();
    }
}
