/*
 * Grid action that opens the edit dialog for a new metro entry, pre-filling its name with the text
 * from the grid's filter component. The object comes from the controller in Insert mode, so it is
 * loaded for an empty Guid rather than for the clicked row.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.InternetOrder.InternetOrderMetro.BusinessObjects;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    public class InternetOrderMetroAdd : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            InternetOrderMetroController controller = new InternetOrderMetroController(gridController);
			// Insert mode ignores the row item, so null is passed.
			InternetOrderMetro.BusinessObjects.InternetOrderMetro iobj = (InternetOrderMetro.BusinessObjects.InternetOrderMetro)controller.Load(null, ralraRex.MetaData.Core.EEditMode.Insert);
            // The casts require the plugin form to be a PluginFormView and the found control to be
            // an InternetOrderMetroFilterComponent.
            iobj.NAME = ((InternetOrderMetroFilterComponent)((PluginFormView)gridController.PluginForm).FindControl(typeof(InternetOrderMetroFilterComponent))).FilterName;

			DataRowItem createdRow;
            controller.ObjectEditDialog(iobj, ralraRex.MetaData.Core.EEditMode.Insert, out createdRow);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled at all times, even with no row selected.
            return true;
        }

        #endregion
    }
}
