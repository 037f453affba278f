/*
 * Lets the user pick a stock item by browsing categorical groups. All stock details are loaded
 * once in the constructor into a cache keyed by group ID. The view's filter text either narrows
 * the visible group list by name or, when it is an internal barcode, narrows the items of the
 * current group. ShowCategoricalGroups rebuilds a map from each visible group to an empty
 * BindingSource slot, and LoadGroupDetails fills a slot when its group is shown. Pressing Return
 * goes through the StockDetail setter, which may refuse the item; otherwise it disposes the
 * presenter, closes the view and raises SelectedStockDetail with the item and its group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMUtils;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;

namespace ralraRex.ARMCasherNew.Presenter
{
    internal class CategoricalGroupsDictionaryPresenter : BaseCategoricalGroupPresenter<ICategoricalGroupsView>
    {
        #region Fields

        private readonly STOCK_DETAIL_BL _stockBl = new STOCK_DETAIL_BL();

        /// <summary>
        /// Stock details per group, keyed by ID_CATEGORICAL_GROUPS_GLOBAL and replaced by the
        /// constructor's query result. A group with no entry never gets a binding source and shows
        /// no details.
        /// </summary>
        private readonly Dictionary<Guid, List<STOCK_DETAIL>> _stockDetailsCache =
            new Dictionary<Guid, List<STOCK_DETAIL>>();

        private STOCK_DETAIL _selectedStockDetail;

        public event EventHandler<SelectedStockDetailArgs> SelectedStockDetail;

        private bool _showDescription;

        private List<CATEGORICAL_GROUP_LINK> CategoricalGroups { get; set; }

        private CATEGORICAL_GROUP_LINK _currentViewGroup;

        private string Filter { get; set; }
        
        /// <summary>
        /// Visible groups mapped to their BindingSource. A null value means the group's details
        /// have not been loaded since the last rebuild.
        /// </summary>
        private Dictionary<CATEGORICAL_GROUP_LINK, BindingSource> _groupsForView;

        #endregion Fields

        #region Constructors

        public CategoricalGroupsDictionaryPresenter(ICategoricalGroupsView view)
            : base(view)
        {
            Filter = string.Empty;
            View.FilterChanged += View_FilterChanged;
            View.SelectedGroupChanged += View_SelectedGroupChanged;
            View.ShowDescriptionChanged += View_ShowDescriptionChanged;
            View.SetHotKeyHandler(HotKeyHandler);
            List<CATEGORICAL_GROUP_LINK> categoricalGroups;
            // Loads every group's details in one call and returns the group list through the out
            // parameter, so all later filtering works on this in-memory data only.
            _stockDetailsCache = _stockBl.GetStockDetailByCategoricalGroups(out categoricalGroups);
            CategoricalGroups = categoricalGroups;
        }

        #endregion Constructors

        #region Event Handlers

        private void View_ShowDescriptionChanged(Boolean state)
        {
            _showDescription = state;
            View.SetDescriptionState(_showDescription);
        }

        private void View_SelectedGroupChanged(object sender, SelectedGroupArgs e)
        {
            LoadGroupDetails(e.Group);
        }

        private void View_FilterChanged(string filter)
        {
            // Identical text is ignored, so an unchanged notification does not rebuild the lists.
            if (filter.Equals(Filter)) { return; }
            Filter = filter;
            // An internal barcode narrows items inside the current group, and any other text
            // narrows the group list by name.
            if (StringTypeDetector.GetStringType(Filter) == StringType.InternalBarcode)
            {
                FilterByInternalBarcode();
            }
            else
            {
                FilterCategoricalGroups();
            }
        }

        private void OnSelectedStockDetail(SelectedStockDetailArgs e)
        {
            // The presenter unsubscribes from the view and closes it before raising the event, so
            // subscribers act after the window is gone. The handler is copied to a local first, so
            // an unsubscribe between the check and the call cannot null it.
            Dispose();
            View.Close();
            var handler = SelectedStockDetail;
            if (handler != null) { handler(this, e); }
        }

        private STOCK_DETAIL StockDetail
        {
            set
            {
                _selectedStockDetail = value;
                if (CategoricalGroups == null || CategoricalGroups.Count <= 0) { return; }
                if (LotSelector.CheckOnlyView(_selectedStockDetail)) { return; }
                // When the configuration allows selection only by internal barcode, an item
                // reached by browsing or by name search is refused with a warning, and the view
                // stays open.
                if (AppConfigurator.IsSearchByInternalBarcodeOnly &&
                    StringTypeDetector.GetStringType(Filter) != StringType.InternalBarcode)
                {
                    MessageBox.Show("Подбор товара в чек возможен только по внутреннему ШК", "Внимание",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                OnSelectedStockDetail(new SelectedStockDetailArgs(_selectedStockDetail, _currentViewGroup));
            }
        }

        #endregion Event Handlers

        #region Override Methods

        public override void ShowView()
        {
            // Applies the initial empty filter, so every group is listed and the first is loaded
            // before the view appears.
            FilterCategoricalGroups();
            base.ShowView();
        }

        #endregion Override Methods

        #region Help Methods

        private void Enter()
        {
            // Nothing happens when no group is current or its details were never loaded.
            if (_currentViewGroup == null || _groupsForView[_currentViewGroup] == null) { return; }
            var sd = (STOCK_DETAIL)_groupsForView[_currentViewGroup].Current;
            if (sd == null) { return; }
            StockDetail = sd;
        }

        private void HotKeyHandler(KeyEventArgs keys)
        {
            switch (keys.KeyData)
            {
                case Keys.Return:
                    Enter();
                    break;

                case Keys.Escape:
                    View.Close();
                    break;

                case Keys.F9:
                    View_ShowDescriptionChanged(!_showDescription);
                    break;

                case Keys.Tab:
                    View.GoToNextGroup();
                    break;
            }
        }

        private void LoadGroupDetails(CATEGORICAL_GROUP_LINK group)
        {
            // This is stored before the null and cache checks, so Enter and the filters see the
            // group the user is on even when it has no details.
            _currentViewGroup = group;
            if (group == null) { return; }
            var groupKey = group.ID_CATEGORICAL_GROUPS_GLOBAL;
            if (!_stockDetailsCache.ContainsKey(groupKey)) { return; }

            // The binding source is requested from the view only on the first visit after a
            // rebuild. Later visits reuse it and only swap its data source.
            if (_groupsForView[group] == null)
            {
                _groupsForView[group] = View.GetBindingSource(groupKey);
                _groupsForView[group].CurrentChanged += CategoricalGroupsPresenter_CurrentChanged;
            }
            _groupsForView[group].DataSource = ApplyFilter(_stockDetailsCache[groupKey]);
            View.BindDetails(groupKey, _groupsForView[group]);
        }

        private void CategoricalGroupsPresenter_CurrentChanged(object sender, EventArgs e)
        {
            // Descriptions are looked up only while the panel is on. Turning it on does not
            // refresh the description until the current item changes.
            if (!_showDescription) { return; }
            if (_currentViewGroup == null) { return; }
            var sd = _groupsForView[_currentViewGroup].Current as STOCK_DETAIL;
            if (sd == null) { return; }
            View.SetDescription(sd.ID_GOODS);
        }

        private IEnumerable<STOCK_DETAIL> ApplyFilter(IEnumerable<STOCK_DETAIL> bindingSource)
        {
            IEnumerable<STOCK_DETAIL> list;
            // Only an internal barcode narrows the items, by exact match on INTERNAL_BARCODE.
            // Blank text or name text returns the group's full list, because name text has already
            // acted on the group list.
            if (string.IsNullOrWhiteSpace(Filter) || StringTypeDetector.GetStringType(Filter) != StringType.InternalBarcode)
            {
                list = bindingSource;
            }
            else
            {
                list = bindingSource.Where(sd => sd.INTERNAL_BARCODE == Filter);
            }
            return list;
        }

        private void FilterByInternalBarcode()
        {
            // A binding source exists only for a group with a cache entry. A group skipped by
            // LoadGroupDetails's missing-cache check has nothing to filter.
            if (_currentViewGroup == null || _groupsForView[_currentViewGroup] == null) { return; }

            // Only the current group is narrowed here. Other groups get the barcode filter through
            // ApplyFilter when they are next loaded. ResetBindings(false) refreshes the bound
            // controls because the data changed but the schema did not.
            _groupsForView[_currentViewGroup].DataSource =
                _stockDetailsCache[_currentViewGroup.ID_CATEGORICAL_GROUPS_GLOBAL].Where(sd => sd.INTERNAL_BARCODE == Filter);

            _groupsForView[_currentViewGroup].ResetBindings(false);

            View.BindDetails(_currentViewGroup.ID_CATEGORICAL_GROUPS_GLOBAL, _groupsForView[_currentViewGroup]);
        }

        private void FilterCategoricalGroups()
        {
            // Case-insensitive substring match on group names. For example, 'Milk' becomes 'milk'
            // and keeps a group named 'Dairy MILK'. Blank text keeps every group.
            var filter = Filter.ToLower();
            var visibleCategoricalgroups = new List<CATEGORICAL_GROUP_LINK>(CategoricalGroups.Where(cg =>
                string.IsNullOrWhiteSpace(filter) || cg.NAME.ToLower().Contains(filter)));

            ShowCategoricalGroups(visibleCategoricalgroups);
        }

        private void ShowCategoricalGroups(List<CATEGORICAL_GROUP_LINK> categoricalGroups)
        {
            if (categoricalGroups == null)
            {
                return;
            }
            var count = categoricalGroups.Count();
            // Handlers on the old binding sources are removed before the map is replaced, so a
            // discarded source no longer triggers description updates.
            if (_groupsForView != null)
            {
                foreach (var item in _groupsForView)
                {
                    if (item.Value != null)
                    {
                        item.Value.CurrentChanged -= CategoricalGroupsPresenter_CurrentChanged;
                    }
                }
            }

            _groupsForView = new Dictionary<CATEGORICAL_GROUP_LINK, BindingSource>();
            for (var i = 0; i < count; i++)
            {
                _groupsForView.Add(categoricalGroups[i], null);
            }

            View.BindList(_groupsForView.Keys);
            // Loads the first visible group, or sets the current group to null when no group
            // matched.
            LoadGroupDetails(_groupsForView.Keys.FirstOrDefault());
        }

        #endregion Help Methods
        /// <summary>
        /// Detaches the view event handlers and the binding-source handlers before the base
        /// cleanup.
        /// </summary>
        public override void Dispose()
        {
            if (View != null)
            {
                View.FilterChanged -= View_FilterChanged;
                View.SelectedGroupChanged -= View_SelectedGroupChanged;
                View.ShowDescriptionChanged -= View_ShowDescriptionChanged;
            }
            if (_groupsForView != null)
            {
                foreach (var item in _groupsForView)
                {
                    if (item.Value != null)
                    {
                        item.Value.CurrentChanged -= CategoricalGroupsPresenter_CurrentChanged;
                    }
                }
            }
            base.Dispose();
        }
    }
}
