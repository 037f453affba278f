/*
 * Base for grid actions: finds the grid named "Master" through the controller's plugin form,
 * caches it, and enables the action for any non-null row.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;


namespace ralraRex.SupplierDataCheck.Ui
{
    public abstract class BaseAction
    {
        private GridController _masterGridController;

        protected GridController GetMasterGrid(IGridController gridController)
        {
            if (gridController == null)
                throw new ArgumentNullException("gridController");

            // Looked up once per instance; later calls return the cached grid even if another
            // controller is passed. The cast throws if that grid is not a GridController.
            if (_masterGridController == null)
            {
                _masterGridController = (GridController)gridController.PluginForm.Grid("Master");
                if (_masterGridController == null)
                    throw new InvalidOperationException("Master grid not found");
            }

            return _masterGridController;
        }

        public virtual bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
