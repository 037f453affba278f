/*
 * Builds a new request from the demand rows selected in the current grid. It opens the REQUEST
 * child form, takes that form's first grid, loads a blank request in insert mode, fills its lines
 * from the selected rows and opens the request for editing.
 */
using System.Collections.Generic;

using ralraRex.MetaData.Core;

using ralraRex.Request.BusinessObjects;

namespace ralraRex.Request.Client
{
    public class MakeRequestByUnsatisfiedDemand : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            MetaData.Client.AppManager.Execute("REQUEST", MetaData.Core.Enums.EFormKind.Child);

            MetaData.Client.PluginFormView frmReqeust = MetaData.Client.AppManager.FindChildForm("REQUEST") as MetaData.Client.PluginFormView;

            // If the REQUEST form is not found or is not a PluginFormView, nothing is created.
            if (frmReqeust == null) return;

            IGridController requestGridController = frmReqeust.Grid(0);
            RequestObjectController requestController = new RequestObjectController(requestGridController);

            BusinessObjects.REQUEST newRequest = (BusinessObjects.REQUEST) requestController.Load(null, EEditMode.InsertNew);
            newRequest.COMMENT = "Заявка создана на основе неудовлетворенного спроса";
            // Lines are loaded only after the blank request exists, because the loading needs its
            // ID_STORE.
            newRequest.Items.AddRange(requestController.LoadItemsByUnsatisfiedDemand(gridController.SelectedRows(), newRequest.ID_STORE));

             requestController.ObjectEdit(newRequest, EEditMode.InsertNew);
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // Disabled until at least one demand row is selected, since the request lines come
            // from the selection.
            return gridController.SelectedRows().Count > 0;
        }
    }
}
