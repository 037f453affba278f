/*
 * Grid action that opens the formula dialog in Edit mode through the shared manager.
 */
using System.Windows.Forms;
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client {
	public class PriceCalcEntryFormulaEditForm : IPluginGridAction {
		public void Execute(IGridController gridController, DataRow row) {
            PriceCalcEntryFormulaEditFormManager.Edit(gridController, EEditMode.Edit);
		}
		
		public bool IsEnabled(IGridController gridController, DataRow row) {
            // Enabled only when a non-null row is passed in.
            return (row != null);
		}
	}
}
