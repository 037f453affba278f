/*
 * Assigns one storage place, picked in a single-select dialog, to every row currently selected in
 * the calling grid, then reloads that grid. The picker opens with the clicked row's current place
 * focused once its data has loaded. Both Execute and IsEnabled bail out when the license check for
 * the module returns true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.Dictionary.Client.StorePlace.New;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.StorePlaceActions
{
    public class StorePlaceAssignAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            if (LicenseChecker.TryModuleLicensed(LicensedModules.EPLUSK))
            {
                return;
            }
            // Guids are collected before the dialog opens, so the assignment uses the selection as
            // it stood when the action started.
            var list = new List<Guid>();
            foreach (DataRow currentRow in gridController.SelectedRows())
            {
                var di = new DataRowItem(gridController, currentRow);
                list.Add(di.Guid);
            }
            
           
            var idStorePlace = Utils.GetGuid(row, "ID_STORE_PLACE");
            using (var form = AppManager.GetPluginView("STORE_PLACE_NEW"))
            {
                form.SelectMode = ESelectMode.modeSingleSelect;
                var storePlaceComponent = (New.StorePlaceFilterComponent)form.FindControl(typeof(New.StorePlaceFilterComponent));
                storePlaceComponent.ShowEmpty = true;
                
                FocusRow(form, idStorePlace);
               
                form.ShowDialog();
                // Cancelling the dialog leaves the lots unchanged and skips the refresh.
                if (!form.SelectResult) return;
                var bl = new StorePlaceBl();
                bl.AssingnStorePlaceToLots(list, form.Grid(0).RowGuid());
                ((GridController)gridController).RefreshData();
            }
        }

        private void FocusRow(PluginFormView pluginForm, Guid idStorePlace)
        {
            if (pluginForm == null)
            {
                return;
            }
            if (pluginForm.GridControllers.Count == 0)
            {
                return;
            }
            GridController grid = pluginForm.Grid(0) as GridController;
            if (GridController.IsNullOrPluginFormDisposed(grid))
            {
                return;
            }
            // Selection is deferred to dataLoaded so it runs once rows are present; selecting
            // immediately could find no matching row.
            grid.dataLoaded += delegate { grid.SelectRowByGuid(idStorePlace); };
            
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return !LicenseChecker.TryModuleLicensed(LicensedModules.EPLUSK); // Не надо привязывать места хранения, пока не будет запущен функционал ralraRex.K
        }
    }
}
