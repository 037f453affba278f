/*
 * Grid action that opens the default check editor for the clicked row's schema and reloads the
 * grid only when the dialog is confirmed.
 */
namespace ralraRex.SupplierDataCheck.Ui
{
    public class DefaultCheckEditAction : BaseAction, MetaData.Core.IPluginGridAction
    {
        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            using (DefaultCheckEditorForm form = new DefaultCheckEditorForm())
            {
                // A DBNull or non-string value becomes null here before it is passed to
                // Initialize.
                var schemaMnemo = row["MNEMOCODE"] as string;
                form.Initialize(schemaMnemo);

                form.ShowInTaskbar = false;
                
                // Cancelling leaves the grid as it was; the form is disposed either way by the
                // using block.
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    gridController.RefreshData();
                }
            }
        }
    }
}
