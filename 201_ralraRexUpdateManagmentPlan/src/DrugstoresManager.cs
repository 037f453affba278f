/*
 * Asks for a version and ordering in a dialog, then loads drugstores and networks with that stored
 * procedure call. It builds a tree from the flat rows, with earlier choices already checked, and
 * shows it in a tree form. The GUIDs the form reports are raised again through DrugstoresSelected
 * as loaded items with OBJ_TYPE 1. The selection handler reads the rows kept by the last ShowForm
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateManagmentPlan
{
    internal class DrugstoresManager
    {
        private readonly DrugstoreTreeForm _form;
        /// <summary>
        /// Flat rows from the latest ShowForm; selected GUIDs are looked up here after the form
        /// closes.
        /// </summary>
        private readonly List<DrugstoreTreeItem> _currentDrugstores;
        private readonly DataService_BL _dataService;

        public event EventHandler<DrugstoresSelectedEventArgs> DrugstoresSelected;

        public DrugstoresManager()
        {
            _form = new DrugstoreTreeForm();
            _form.DrugstoresSelected += FormOnDrugstoresSelected;
            _dataService = new DataService_BL();
            _currentDrugstores = new List<DrugstoreTreeItem>();
        }

        public void ShowForm(List<Guid> prevSelections)
        {
            // Cleared first so a new load does not mix with rows from the previous one.
            _currentDrugstores.Clear();
            var versionQueryForm = new VersionQueryForm();
            versionQueryForm.ShowDialog();
            var resultDataSet = _dataService.Execute("exec PL_DRUGSTORES_AND_NETWORKS " + versionQueryForm.Version + ", " + versionQueryForm.OrderBy);
            var loader = new SqlLoaderEx<DrugstoreTreeItem>();
            if (resultDataSet.Tables.Count > 0)
            {
                _currentDrugstores.AddRange(loader.GetList(resultDataSet.Tables[0]));
                var drugstoreHierarchy = BuildHierarchy(_currentDrugstores, prevSelections);
                _form.ShowDialog(drugstoreHierarchy);
            }
            else
            {
                ralraRex.MetaData.Core.Logger.ShowError("Не удалось получить данные о поддерживающих Планы Обновлени аптеках и аптечных сетях");
            }
        }

        /// <summary>
        /// Each item gets as children the items whose ID_PARENT equals its ID_GLOBAL; only items
        /// with an empty ID_PARENT are returned as roots. For example, A with no parent and B with
        /// parent A give [A], with A.Children = [B]. An item whose parent is not in the list
        /// appears nowhere. An item is checked when its GUID is in selectedItemsGuids.
        /// </summary>
        private List<DrugstoreTreeItem> BuildHierarchy(List<DrugstoreTreeItem> items, List<Guid> selectedItemsGuids)
        {
            var result = new List<DrugstoreTreeItem>();
            foreach (var item in items)
            {
                item.IsChecked = selectedItemsGuids.Exists(guid => item.ID_GLOBAL == guid);
                item.Children.AddRange(items.Where(i => i.ID_PARENT == item.ID_GLOBAL));
                if (item.ID_PARENT == Guid.Empty)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        private void FormOnDrugstoresSelected(object sender, DrugstoreGuidsSelectedEventArgs args)
        {
            if (DrugstoresSelected != null)
            {
                var eventArgs = new DrugstoresSelectedEventArgs();
                // A GUID with no loaded item gives null and is dropped, as is any item whose
                // OBJ_TYPE is not 1.
                foreach (var drugstore in args.DrugstoreGuids.Select(id => _currentDrugstores.FirstOrDefault(i => i.ID_GLOBAL == id)).Where(item => item != null && item.OBJ_TYPE == 1))
                {
                    eventArgs.SelectedDrugstores.Add(drugstore);
                }
                DrugstoresSelected(this, eventArgs);
            }
        }
    }
}
