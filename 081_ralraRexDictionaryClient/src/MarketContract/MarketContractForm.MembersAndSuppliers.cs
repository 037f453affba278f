/*
 * Runs the member and supplier tabs of the market contract editor. Load handlers set up the two
 * grids, and the context-menu items open a contractor or contractor-group picker whose Selected
 * callback copies the chosen rows into the edited MarketContract. Members and member groups share
 * one grid list, MembersForGrid, and are also kept in MembersValue and MembersGroupsValue. New
 * entries pass a business-layer intersection check before they are stored, after which the
 * ContractorsInGroups data is cleared and reloaded. Suppliers go straight into SuppliersValue
 * through an add-items helper, and InitOrganizer picks which plugin the organizer selector opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Client.Contractor;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.Client.MarketContract.Suppliers;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using ralraRex.Client.Core.Controls;

namespace ralraRex.Dictionary.Client.MarketContract
{
    public partial class MarketContractForm : BaseForm, IBaseFormMethods
    {
        #region Members editor

        /// <summary>
        /// The grid's context menu keeps only the add and remove items, replacing whatever it held
        /// before.
        /// </summary>
        private void OnMembersLoad(Object sender, EventArgs e)
        {
            // Настройка контекстного меню
            tecMembers.ContextMenuGrid.Items.Clear();
            tecMembers.ContextMenuGrid.Items.AddRange(new[] { _tsmiAddMember, _tsmiDelMember });

            // Выделять строку целиком и разрешить выделение нескольких строк
            tecMembers.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Multi-row selection matters because OnDelMember removes every row in SelectedRows at
            // once.
            tecMembers.DataGridView.MultiSelect = true;
            tecMembers.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        }

        private void OnMembersSelectionChanged(Object sender, EventArgs e)
        {
            SetContextMenuState();
        }

        private void OnMemberBeginEdit(Object sender, DataGridViewCellCancelEventArgs e)
        {
            // Cancelling the edit here keeps cells read-only whenever the form reports it cannot
            // modify the contract.
            if (!CanModify)
            {
                e.Cancel = true;
            }
        }

        private void OnMemberEndEdit(Object sender, DataGridViewCellEventArgs e)
        {
            // Repaints the members grid once a cell edit has been committed.
            tecMembers.Invalidate();
        }

        private void OnAddMember(Object sender, EventArgs e)
        {
            // Opens the picker with a null filter text.
            SelectMember(null);
        }

        private void SelectMember(String text)
        {
            // Opens the contractor plugin view; First throws if its component list holds no
            // ContactorFilterComponent, and the view is disposed when the using block ends.
            using (var selector = AppManager.GetPluginView("CONTRACTOR"))
            {
                var filterComponent = (ContactorFilterComponent)selector.ComponentList.First(x => x is ContactorFilterComponent);
                filterComponent.Filter = text;
                // Обработчик выбора записей в форме
                selector.Pinnable = true;
                // On each accepted selection the handler takes grid 0 of the plugin view that
                // raised the event and passes it to AddMember.
                selector.Selected += (plugin, selectedEventArgs) =>
                {
                    // Получим контроллер таблицы
                    var gridController = ((PluginFormView)plugin).Grid(0);
                    AddMember(gridController);
                    if (((PluginFormView)gridController.PluginForm).Pinned) return;
                };
                // Показ формы
                selector.Show(ESelectMode.Accept);
            }
        }

        private void toolStripButtonAddGroup_Click(object sender, EventArgs e)
        {
            SelectMemberGroup(null);
        }

        private void SelectMemberGroup(String text)
        {
            using (var selector = AppManager.GetPluginView("CONTRACTOR_GROUP"))
            {
                // The name filter is applied only when text is non-empty, and only to the grid
                // whose MetaGrid name matches the fixed title.
                if (!String.IsNullOrEmpty(text))
                {
                    //установить фильтр для таблицы
                    var toSelect = selector.GridControllers.Where(w => String.Compare(w.MetaGrid.Name, "Группы контрагентов") == 0).FirstOrDefault();
                    if (toSelect != null)
                    {
                        // Single quotes are doubled so the text stays inside the literal, e.g.
                        // O'Neil gives NAME like '%O''Neil%'.
                        toSelect.SetParameterValue("@ADV_FILTER", String.Format("NAME like '%{0}%'", text.Replace("'", "''")));
                    }
                }
                // Обработчик выбора записей в форме
                selector.Pinnable = true;
                selector.Selected += (plugin, selectedEventArgs) =>
                {
                    var gridController = ((PluginFormView)plugin).Grid(0);
                    AddMemberGroup(gridController);
                    if (((PluginFormView)gridController.PluginForm).Pinned) return;
                };
                // Показ формы
                selector.Show(ESelectMode.Accept);
            }
        }

        private void AddMember(IGridController gridController)
        {
            var mc = (MarketContract)EditObject;
            // Every selected row is wrapped, including ones already on the contract; the full list
            // later goes to the add helper.
            var selectedItems = gridController.SelectedRows().ConvertAll(r => new MarketContractMemberTableItemUniversal(r));
            // Keeps only contractors whose IdContractorGlobal is not yet in MembersValue;
            // selecting ids 5 and 7 when 5 is already a member yields one new
            // MarketContractMember, for 7.
            var earlyAddedItems = selectedItems.Where(w => !mc.MembersValue.Select(s => s.IdContractorGlobal).Contains(w.IdContractorGlobal))
                .Select(ss => new MarketContractMember() { IdContractorGlobal = ss.IdContractorGlobal, Name = ss.Name, Nn = ss.Nn, Address = ss.Address }).ToList();

            // The check runs only when something is new. When it returns true, the user has
            // already seen the duplicates and nothing is added. When it returns false, the new
            // members are already appended to MembersValue.
            if (earlyAddedItems.Count > 0 && checkMembersIntersection(mc, new List<MarketContractMembersGroup>(), earlyAddedItems))
                return;

            List<MarketContractMemberTableItemUniversal> addedItems;
            AddItemsHelper<MarketContractMemberTableItemUniversal> helper = new MarketContractMemberAddItemsHelper();
            // The helper merges selectedItems into the grid list and returns through addedItems
            // the rows it added, which are highlighted below.
            helper.AddItems(mc.MembersForGrid, selectedItems, out addedItems);

            // Passing false tells the BindingSource that only values changed, not the list schema.
            tecMembers.BindingSource.ResetBindings(false);

            SetControlsState();

            // Отображем добавленные записи
            ralraRexSearchPanel.SelectItems(tecMembers, addedItems);
        }

        private void AddMemberGroup(IGridController gridController)
        {
            var mc = (MarketContract)EditObject;
            var selectedItems = gridController.SelectedRows().ConvertAll(r => new MarketContractMemberTableItemUniversal(r));
            // Value throws if a picked row has no group id, so rows from the group picker must
            // carry one; the filter works like the one in AddMember, but on group ids.
            var earlyAddedItems = selectedItems.Where(w => !mc.MembersGroupsValue.Select(s => s.IdContractorGroupGlobal).Contains(w.IdContractorGroupGlobal.Value))
                .Select(ss => new MarketContractMembersGroup() { IdContractorGroupGlobal = ss.IdContractorGroupGlobal.Value, Name = ss.Name, Nn = ss.Nn }).ToList();

            #region проверки №1 

            StringBuilder sb = new StringBuilder();
            foreach (var item in earlyAddedItems)
            {
                // A new group with no entry under its id in ContractorsInGroups is reported by
                // name in the error message.
                if (mc.ContractorsInGroups.Get(item.IdContractorGroupGlobal.ToString()) == null)
                {
                    sb.AppendLine(item.Name);
                    var removeModel = selectedItems.Where(f => f.IdContractorGroupGlobal.Value == item.IdContractorGroupGlobal).FirstOrDefault();
                    selectedItems.Remove(removeModel);
                }
            }

            // If any group is reported, the whole addition is abandoned, including groups that
            // passed, after ContractorsInGroups is reloaded.
            if (sb.Length > 0)
            {
                string titleMessage = "В некоторых группах нет аптек";
                MessageBox.Show(titleMessage + Environment.NewLine + Environment.NewLine + sb.ToString(),
                    titleMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                mc.LoadContractorsFromContractorsGroup();
                return;
            }
            #endregion

            #region проверки №2

            // The new groups go in as g with an empty member list; on success they are already
            // appended to MembersGroupsValue.
            if (earlyAddedItems.Count > 0 && checkMembersIntersection(mc, earlyAddedItems, new List<MarketContractMember>()))
                return;

            #endregion

            // Reloads ContractorsInGroups once more before the grid rows are merged.
            mc.LoadContractorsFromContractorsGroup();


            List<MarketContractMemberTableItemUniversal> addedItems;
            AddItemsHelper<MarketContractMemberTableItemUniversal> helper = new MarketContractMemberGroupAddItemsHelper();
            helper.AddItems(mc.MembersForGrid, selectedItems, out addedItems);

            tecMembers.BindingSource.ResetBindings(false);

            SetControlsState();

            // Отображем добавленные записи
            ralraRexSearchPanel.SelectItems(tecMembers, addedItems);
        }

        /// <summary>
        /// Returns true after showing the business layer's message when it reports an intersection.
        /// Otherwise it commits g and m to the contract, rebuilds the group contractor data and
        /// returns false, so callers must not add these items a second time.
        /// </summary>
        private bool checkMembersIntersection(MarketContract mc, List<MarketContractMembersGroup> g, List<MarketContractMember> m)
        {
            MarketContractBl bobusiness = new MarketContractBl();
            string infromation = bobusiness.CheckMembersIntersection(mc, g, m);
            if (!String.IsNullOrEmpty(infromation))
            {
                MessageBox.Show(infromation,
                    "Обнаружены дубли участников маркетингового договора!",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            // Clearing before the lists grow lets the reload below rebuild from the updated group
            // and member lists.
            mc.ClearContractorsInGroups();            
            if (g.Count > 0)
                mc.MembersGroupsValue.AddRange(g);
            if (m.Count > 0)
                mc.MembersValue.AddRange(m);

            mc.LoadContractorsFromContractorsGroup();
            return false;
        }

        /// <summary>
        /// Removes the selected grid rows from MembersForGrid and from the member or group list
        /// behind them, then reloads ContractorsInGroups and cleans the parameter data.
        /// </summary>
        private void OnDelMember(Object sender, EventArgs e)
        {
            var mc = (MarketContract)EditObject;
            // Удалим выделенные строки из Grid из документа
            var deleteM = new List<MarketContractMemberTableItemUniversal>();
            var deleteG = new List<MarketContractMemberTableItemUniversal>();

            foreach (DataGridViewRow row in tecMembers.DataGridView.SelectedRows)
            {
                var model = (MarketContractMemberTableItemUniversal)row.DataBoundItem;
                // IsGroup decides whether a row is matched against MembersGroupsValue by group id
                // or against MembersValue by contractor id.
                if (model.IsGroup) deleteG.Add(model);
                else deleteM.Add(model);
            }

            {
                var members = mc.MembersValue.Where(w => deleteM.Select(s => s.IdContractorGlobal).Contains(w.IdContractorGlobal)).ToList();
                // ToList took a snapshot, so removing from MembersValue does not disturb the
                // enumeration.
                foreach (var item in members.AsParallel()) { mc.MembersValue.Remove(item); }

                // Value throws for any group row without a group id.
                var groups = mc.MembersGroupsValue.Where(w => deleteG.Select(s => s.IdContractorGroupGlobal.Value).Contains(w.IdContractorGroupGlobal)).ToList();
                foreach (var item in groups.AsParallel()) { mc.MembersGroupsValue.Remove(item); }

                // Group and member rows are removed from the shared grid list by the same
                // instances that were bound to the grid.
                foreach (var item in deleteG.Union(deleteM).AsParallel())
                {
                    mc.MembersForGrid.Remove(item);
                }
                // ContractorsInGroups is rebuilt first, then each Clean call runs and is followed
                // by a refresh of its DevExpress grid view, before the members grid is rebound.
                mc.ClearContractorsInGroups();
                mc.LoadContractorsFromContractorsGroup();
                mc.CleanParamsForContractor();
                gridView4PurchaseSumParam.RefreshData();
                mc.CleanSaleSumPlanParamsForContractor();
                gvPlanParameter.RefreshData();
                tecMembers.BindingSource.ResetBindings(false);

                SetControlsState();
            }
        }

        #endregion

        #region Suppliers editor

        private void OnSuppliersLoad(Object sender, EventArgs e)
        {
            // Настройка контекстного меню
            tecSuppliers.ContextMenuGrid.Items.Clear();
            tecSuppliers.ContextMenuGrid.Items.AddRange(new[] { _tsmiAddSupplier, _tsmiDelSupplier });

            // Выделять строку целиком и разрешить выделение нескольких строк
            tecSuppliers.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecSuppliers.DataGridView.MultiSelect = true;
            tecSuppliers.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        }

        private void OnSuppliersSelectionChanged(Object sender, EventArgs e)
        {
            SetContextMenuState();
        }

        private void OnSupplierBeginEdit(Object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!CanModify)
            {
                e.Cancel = true;
            }
        }

        private void OnSupplierEndEdit(Object sender, DataGridViewCellEventArgs e)
        {
            tecSuppliers.Invalidate();
        }

        private void OnSupplierCellFormatting(Object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        private void OnAddSupplier(Object sender, EventArgs e)
        {
            SelectSupplier(null);
        }

        private void SelectSupplier(String text)
        {
            // Works like SelectMember, but the Selected handler passes grid 0 to AddSupplier.
            using (var selector = AppManager.GetPluginView("CONTRACTOR"))
            {
                // Установим Default фильтр
                var filterComponent = (ContactorFilterComponent)selector.ComponentList.First(x => x is ContactorFilterComponent);
                filterComponent.Filter = text;

                // Обработчик выбора записей в форме
                selector.Pinnable = true;
                selector.Selected += (plugin, selectedEventArgs) =>
                {
                    // Получим контроллер таблицы
                    var gridController = ((PluginFormView)plugin).Grid(0);
                    AddSupplier(gridController);
                    if (((PluginFormView)gridController.PluginForm).Pinned) return;
                };
                // Показ формы
                selector.Show(ESelectMode.Accept);
            }
        }

        private void AddSupplier(IGridController gridController)
        {
            var mc = (MarketContract)EditObject;
            // Unlike members, suppliers get no intersection check; the helper merges them into
            // SuppliersValue and reports the rows it added.
            var srcItems = gridController.SelectedRows().ConvertAll(r => new MarketContractSupplier(r));

            List<MarketContractSupplier> addedItems;
            AddItemsHelper<MarketContractSupplier> helper = new MarketContractSupplierAddItemsHelper();
            helper.AddItems(mc.SuppliersValue, srcItems, out addedItems);

            tecSuppliers.BindingSource.ResetBindings(false);

            SetControlsState();

            // Отображем добавленные записи
            ralraRexSearchPanel.SelectItems(tecSuppliers, addedItems);
        }

        private void OnDelSupplier(Object sender, EventArgs e)
        {
            var mc = (MarketContract)EditObject;
            // Удалим выделенные строки из Grid из документа
            var toDelete = new List<MarketContractSupplier>();
            // All selected rows are collected before any removal, so the loop does not walk
            // SelectedRows while the bound list changes.
            foreach (DataGridViewRow row in tecSuppliers.DataGridView.SelectedRows)
            {
                toDelete.Add((MarketContractSupplier)row.DataBoundItem);
            }
            foreach (var item in toDelete)
            {
                // Each bound supplier object is removed from SuppliersValue itself, and the grid
                // is then rebound.
                mc.SuppliersValue.Remove(item);
            }
            tecSuppliers.BindingSource.ResetBindings(false);

            SetControlsState();
        }
        #endregion

        private void InitOrganizer()
        {
            var mContract = (MarketContract)EditObject;
            // A producer organizer makes the selector open the PRODUCER plugin, and a supplier
            // organizer the CONTRACTOR plugin.
            switch (mContract.OrganizerTypeValue)
            {
                case OrganizerType.Producer:
                    mpsOrganizer.PluginMnemocode = "PRODUCER";
                    break;
                case OrganizerType.Supplier:
                    mpsOrganizer.PluginMnemocode = "CONTRACTOR";
                    break;
                // Any other OrganizerType value throws, so the organizer selector is never left
                // without a plugin.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
