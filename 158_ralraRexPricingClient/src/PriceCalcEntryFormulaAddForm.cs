/*
 * Grid action that passes Add mode to the shared formula edit manager.
 */
using System.Windows.Forms;
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client {
	public class PriceCalcEntryFormulaAddForm : IPluginGridAction {
		public void Execute(IGridController gridController, DataRow row) {
            PriceCalcEntryFormulaEditFormManager.Edit(gridController, EEditMode.Add);
		}
		
		public bool IsEnabled(IGridController gridController, DataRow row) {
			// Reported as disabled for every grid and row, null or not.
			return false;
		}
	}
}
