/*
 * Starts a new return-to-circulation document by opening the controller's editor in New mode with
 * no source item, reporting two known editor failures as error messages.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.ActDeduction.Client.NEW.Client {
    public class ActReturnToCirculationAdd : InventorySessionLock {
        protected override void InnerExecute(IGridController gridController, DataRow row) {
            try {
                var controller = new ActReturnToCirculationController(gridController);
                controller.Edit(null, EEditMode.New);
            } catch(EditObjectLoadNullException e) {
                ValidationUtils.ShowError(e.Message);
            } catch (EditObjectdisassemblingKizException e) {
                ValidationUtils.ShowError(e.Message);
            }
        }

        /// <summary>
        /// Enabled even with no row selected.
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row) {
            return true;
        }
    }
}
