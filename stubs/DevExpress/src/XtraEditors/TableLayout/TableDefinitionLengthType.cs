// Stand-in for the DevExpress enum DevExpress.XtraEditors.TableLayout.TableDefinitionLengthType: how a table row or column length is given.
namespace DevExpress.XtraEditors.TableLayout
{
    public enum TableDefinitionLengthType { Default, Absolute }
}
