/*
 * Edits the parameters of the schema focused in the master grid. IsEnabled keeps the action usable
 * only when that schema's parameter object reports HasParameters. The answer is cached against the
 * last master row, so repeated enable checks skip rebuilding the parameter.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.Ui
{
    public class ParameterEditAction : BaseAction, MetaData.Core.IPluginGridAction
    {
        /// <summary>
        /// Cached answer that goes with _lastMasterRow.
        /// </summary>
        private bool _isEnabled;

        private DataRow _lastMasterRow;

        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // The "Params" button is on the detail grid, so the schema comes from the master grid.
            using (ParameterEditorForm form = new ParameterEditorForm())
            {

                GridController masterGrid = GetMasterGrid(gridController);
                // The detail row passed to Execute is not used. A DBNull code becomes null here.
                var schemaMnemo = masterGrid.FocusedRow()["MNEMOCODE"] as string;
                form.Initialize(schemaMnemo);

                form.ShowInTaskbar = false;
                
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Refresh master.
                    GetMasterGrid(gridController).RefreshData();
                }
            }
        }

        public override bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            DataRow masterRow = GetMasterGrid(gridController).FocusedRow();
            // Reference comparison: the parameter is rebuilt only when a different DataRow object
            // gets focus. Before any row is seen, null matches null and the default false is
            // returned.
            if (_lastMasterRow == masterRow)
            {
                return _isEnabled;
            }
            if (masterRow == null)
            {
                // _lastMasterRow is left unchanged, so the next focused row is still evaluated.
                _isEnabled = false;
                return _isEnabled;
            }
            var schemaMnemo = masterRow["MNEMOCODE"] as string;
            // The parameter is created only to read HasParameters, which decides whether this
            // action is enabled.
            ISupplierDataCheckParameter param = SupplierDataCheck.SUPPLIER_DATA_CHECK.CreateParameter(schemaMnemo, null);
            _isEnabled = param.HasParameters;
            _lastMasterRow = masterRow;

            return _isEnabled;
        }
    }
}
