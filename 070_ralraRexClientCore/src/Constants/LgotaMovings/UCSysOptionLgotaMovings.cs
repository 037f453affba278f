/*
 * Edits a system option that holds an ordered list of moving rules. Each rule pairs a sender
 * target and a receiver target, each made of an optional contractor, store type and store, with a
 * set of grants. Object2Control deserializes the option value into _rules, and Control2Object
 * serializes _rules back into it. In between, the toolbar handlers add, edit, remove and reorder
 * rules, using RuleEditor dialogs for add and edit. After each change the grid is rebound to new
 * RuleRecordWrapper objects, which turn ids into names through the three lookup dictionaries
 * filled on Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using ralraRex.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.Server.Core.LgotaMovings;

namespace ralraRex.Client.Core.Constants.LgotaMovings
{
    public partial class UCSysOptionLgotaMovings : UserControl, ISysOptionEditor
    {
        #region
        /// <summary>
        /// Keyed by global id and null until Load runs, so the name lookups only work once the
        /// control has loaded. ToDictionary throws if GetAll returns two items with the same id.
        /// </summary>
        private Dictionary<Guid, CONTRACTOR> _contractors;
        private Dictionary<Guid, STORE> _stores;
        private Dictionary<Guid, STORE_TYPE> _storeTypes;
        #endregion

        public UCSysOptionLgotaMovings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the control itself to whatever hosts this ISysOptionEditor.
        /// </summary>
        public UserControl Control { get { return this; } }

        #region 
        /// <summary>
        /// The single source of truth for rule order; grid row indices are used as indices into it
        /// when reordering.
        /// </summary>
        private readonly MovingRules _rules = new MovingRules();

        /// <summary> Получить наименование контрагента</summary>
        private string GetContractorName(Guid idContractor)
        {
            CONTRACTOR contractor;
            // A missing id throws instead of returning a placeholder, so a rule pointing at a
            // deleted contractor fails when the grid reads that cell.
            if (!_contractors.TryGetValue(idContractor, out contractor)) 
                throw new InvalidOperationException(string.Format("Контрагент с ключом '{0}' не найден", idContractor));

            return contractor.NAME;
        }

        /// <summary> Получить наименование склада</summary>
        private string GetStoreName(Guid idStore)
        {
            STORE store;
            if (!_stores.TryGetValue(idStore, out store))
                throw new InvalidOperationException(string.Format("Склад с ключом '{0}' не найден", idStore));

            return store.NAME;
        }

        /// <summary> Получить наименование типа склада</summary>
        private string GetTypeStoreName(Guid idTypeStore)
        {
            STORE_TYPE storeType;
            if (!_storeTypes.TryGetValue(idTypeStore, out storeType))
                throw new InvalidOperationException(string.Format("Тип склада с ключом '{0}' не найден", idTypeStore));

            return storeType.NAME;
        }

        /// <summary> Обернуть правило</summary>
        private RuleRecordWrapper WrapRuleRecord(RuleRecord record)
        {
            // The three lookups are passed in the constructor's parameter order: contractor, store
            // type, store.
            return new RuleRecordWrapper(record, GetContractorName, GetTypeStoreName, GetStoreName);
        }

        /// <summary> Обновить данные в таблице</summary>
        private void RefreshDataSource()
        {
            // New wrappers are built on each refresh, so the grid never keeps stale names or
            // removed rules.
            grid.DataSource = _rules.GetItems()
                .Select(WrapRuleRecord)
                .ToList();

            grid.RefreshDataSource();
        }


        private void btnAdd_Click(object sender, EventArgs e)
        {
            // btnAddCanExecute always returns true, so this check never blocks the dialog.
            btnAdd.Enabled = btnAddCanExecute();

            if (!btnAdd.Enabled)
            {
                return;
            }

            using (RuleEditor editor = new RuleEditor())
            {
                editor.ShowInTaskbar = false;

                if (editor.ShowDialog() == DialogResult.OK)
                {
                    // ApplyChanges runs only after OK; if AddRule throws on a duplicate, the grid
                    // is not refreshed.
                    AddRule(editor.ApplyChanges());
                    RefreshDataSource();
                }
            }
        }

        private void AddRule(RuleRecord rule)
        {
            // проверяем, что правил больше нет
            try
            {
                // Add signals a rule with the same sender/receiver pair by an ArgumentException.
                // The catch turns it into a message that uses the wrapper's display names, with
                // "*" for empty parts.
                _rules.Add(rule);
            }
            catch (ArgumentException e)
            {
                // возникла коллизия - формируем осмысленное сообщение об ошибке и выкидываем exception
                var wrapper = new RuleRecordWrapper(rule, GetContractorName, GetTypeStoreName, GetStoreName);
                throw new InvalidOperationException(
                    string.Format("Правило для '{0} / {1}' - '{2} / {3}' уже существует",
                        wrapper.ContractorFrom, wrapper.StoreFrom, wrapper.ContractorTo, wrapper.StoreTo), e);
            }
        }

        private bool btnAddCanExecute()
        {
            return true;
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!btnEditCanExecute())
            {
                return;
            }

            using (RuleEditor editor = new RuleEditor())
            {
                // btnEditCanExecute has ensured exactly one selected row, so index 0 is the only
                // one.
                int[] selectedRows = gridView.GetSelectedRows();
                var selectedRow = gridView.GetRow(selectedRows[0]);
                var selectedRule = ((RuleRecordWrapper)selectedRow).Record;
                editor.Initialize(((RuleRecordWrapper)selectedRow).Record);
                
                editor.ShowInTaskbar = false;

                if (editor.ShowDialog() == DialogResult.OK)
                {
                    // The edited rule is built first, so a rule the editor refuses (it throws)
                    // leaves the old rule in place.
                    var changedRule = editor.ApplyChanges();
                    // The old rule is removed by its sender/receiver pair before the new one is
                    // added. Otherwise, changing only the grants would collide with the rule
                    // itself and make Add throw.
                    _rules.Remove(selectedRule.TargetFrom, selectedRule.TargetTo);
                    AddRule(changedRule);
                    RefreshDataSource();
                }
            }
        }

        private bool btnEditCanExecute()
        {
            int[] selectedRows = gridView.GetSelectedRows();
            // A null or multi-row selection disables editing, because the editor works on one
            // rule.
            return selectedRows != null && selectedRows.Length == 1;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (!btnRemoveCanExecute())
            {
                return;
            }

            int[] selectedRows = gridView.GetSelectedRows();

            if (MessageBox.Show(string.Format("Вы действительно хотите удалить выделенные правила ({0} шт.)?", selectedRows.Length),
                    Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Rows are read by handle before any rebinding. The data source is only replaced after
            // the loop, so the handles still refer to the current list.
            foreach (var i in selectedRows)
            {
                RuleRecordWrapper selectedRow =
                    (RuleRecordWrapper)gridView.GetRow(i);
                _rules.Remove(selectedRow.Record.TargetFrom, selectedRow.Record.TargetTo);
            }

            RefreshDataSource();
        }

        private bool btnRemoveCanExecute()
        {
            int[] selectedRows = gridView.GetSelectedRows();
            // Same one-row rule as edit, so the multi-row loop above in practice handles a single
            // rule.
            return selectedRows != null && selectedRows.Length == 1;
        }


        private void UCSysOptionLgotaMovings_Load(object sender, EventArgs e)
        {
            // контрагент
            var contractorsBL = new Dictionary.Server.CONTRACTOR_BL();
            // Each dictionary is loaded once per Load event and is not refreshed afterwards.
            _contractors = contractorsBL
                .GetAll()
                .ToDictionary(c => c.ID_CONTRACTOR_GLOBAL, c => c);

            // склады
            var storeBL = new Dictionary.Server.STORE_BL();
            _stores = storeBL
                .GetAll()
                .ToDictionary(s => s.ID_STORE_GLOBAL, s => s);

            // типы складов
            var storeTypesBL = new Dictionary.Server.STORE_TYPE_BL();
            _storeTypes = storeTypesBL
                .GetAll()
                .ToDictionary(s => s.ID_STORE_TYPE_GLOBAL, s => s);
        }
        #endregion

        #region ISysOptionEditor Members

        private void btnUp_Click(object sender, EventArgs e)
        {
            int[] selectedRows = gridView.GetSelectedRows();
            // Row 0 already has the highest priority and is skipped. The grid index is passed
            // straight to MovingRules, which relies on sorting being disabled for all columns so
            // that grid order matches GetItems order.
            if (selectedRows != null && selectedRows.Length > 0 && selectedRows[0] != 0)
                _rules.RulesSwapPriority(selectedRows[0], true);
            // Rebinds even when nothing moved, which also makes the grid show the new order.
            RefreshDataSource();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            int[] selectedRows = gridView.GetSelectedRows();
            // With 5 rows, RowCount - 1 is 4, so selecting row 4 does nothing.
            if (selectedRows != null && selectedRows.Length > 0 && selectedRows[0] != gridView.RowCount - 1)
                _rules.RulesSwapPriority(selectedRows[0], false);
            RefreshDataSource();
        }

        public Exception ValidateValues()
        {
            // Always reports no validation errors.
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            // Rules are stored in their current list order, which keeps the priority order.
            var configuration = new MovingGrantsConfiguration(_rules.GetItems().ToList());

            item.VALUE = configuration.SerializeAsStoredProcParameter();
        }

        public void Object2Control(SYS_OPTION item)
        {
            try
            {
                // Any failure in deserializing or adding is swallowed, so a corrupt value leaves
                // whatever rules were loaded before the failure. The grid is still refreshed
                // below.
                var configuration = MovingGrantsConfiguration.Deserialize(item.VALUE);

                if (configuration != null && configuration.Rules != null)
                {
                    // Rules are merged with AddOrUpdate instead of AddRule's Add, and _rules is
                    // not cleared first.
                    foreach (var rule in configuration.Rules)
                        _rules.AddOrUpdate(rule);
                }
            }
            catch
            {
            }

            RefreshDataSource();
        }

        #endregion

        #region Nested classes

        /// <summary> Обертка для свойства RuleRecord</summary>
        private class RuleRecordWrapper
        {
            /// <summary>
            /// Name lookups are called on every property read rather than cached, so names follow
            /// the current dictionaries.
            /// </summary>
            private readonly Func<Guid, string> _getContractor;
            private readonly Func<Guid, string> _getStore;
            private readonly Func<Guid, string> _getTypeStore;

            public RuleRecordWrapper(RuleRecord record, Func<Guid, string> getContractor, Func<Guid, string> getTypeStore, Func<Guid, string> getStore)
            {
                this._getContractor = getContractor;
                this._getStore = getStore;
                this._getTypeStore = getTypeStore;

                Record = record;
            }

            public RuleRecord Record { get; private set; }

            public string ContractorFrom
            {
                // A null id means the part is unrestricted and is shown as "*". The property names
                // match the designer columns' FieldName values, which is how the grid binds to
                // them.
                get { return Record.TargetFrom.IdContractor.HasValue ? _getContractor(Record.TargetFrom.IdContractor.Value) : "*"; }
            }

            public string TypeStoreFrom
            {
                get { return Record.TargetFrom.IdTypeStore.HasValue ? _getTypeStore(Record.TargetFrom.IdTypeStore.Value) : "*"; }
            }            

            public string StoreFrom
            {
                get { return Record.TargetFrom.IdStore.HasValue ? _getStore(Record.TargetFrom.IdStore.Value) : "*"; }
            }

            public string ContractorTo
            {
                get { return Record.TargetTo.IdContractor.HasValue ? _getContractor(Record.TargetTo.IdContractor.Value) : "*"; }
            }

            public string TypeStoreTo
            {
                get { return Record.TargetTo.IdTypeStore.HasValue ? _getTypeStore(Record.TargetTo.IdTypeStore.Value) : "*"; }
            }

            public string StoreTo
            {
                get { return Record.TargetTo.IdStore.HasValue ? _getStore(Record.TargetTo.IdStore.Value) : "*"; }
            }

            public string Grants
            {
                // Grants text comes from GrantsToString on the record's grants, not from a lookup.
                get { return Record.Grants.GrantsToString(); }
            }
        }

        #endregion
    }
}
