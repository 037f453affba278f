/*
 * Presents the stock items of one goods' categorical groups so a casher can pick an item or a
 * replacement for a cheque line. A constructor loads the group list and a cache of stock details
 * keyed by group global ID; for a cheque item it also loads replacements on a background task.
 * ShowView fills each shown group's BindingSource on more background tasks, waits for all of them,
 * selects the first group and starts the cooldown watcher. Filter text is matched against goods
 * names or internal barcodes, and each choice raises SelectedStockDetail or ReplacementSelected.
 * The lock state decides whether a choice closes the view or moves on to the next group.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMSearch;
using ralraRex.ARMSearch.Interfaces;
using ralraRex.ARMSearch.Model;
using ralraRex.ARMUtils;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Presenter
{
    internal class CategoricalGroupContextPresenter
        : BaseCategoricalGroupPresenter<ICategoricalGroupsView>
    {
        /// <summary>
        /// Last item chosen through the StockDetail setter.
        /// </summary>
        STOCK_DETAIL _selectedStockDetail;
        /// <summary>
        /// When true, a choice keeps the view open and moves to the next group; when false, a
        /// choice closes the view.
        /// </summary>
        bool _lock;

        public event EventHandler<SelectedStockDetailArgs> SelectedStockDetail;
        public event Action<STOCK_DETAIL> ReplacementSelected;

        #region Private Fields

        readonly STOCK_DETAIL_BL _stockBl = new STOCK_DETAIL_BL();
        /// <summary>
        /// Stock details per categorical group, keyed by ID_CATEGORICAL_GROUPS_GLOBAL; filtering
        /// always starts from these full lists.
        /// </summary>
        Dictionary<Guid, List<STOCK_DETAIL>> _stockDetailsCache = new Dictionary<Guid, List<STOCK_DETAIL>>();

        /// <summary>
        /// Background loads (replacements and group details) that ShowView waits on before it
        /// selects a group.
        /// </summary>
        readonly List<Task> _tasks = new List<Task>();
        readonly IStringSimilarity _stringSimilarity = new LevenshteinStringSimilarity();

        bool _showDescription;

        CATEGORICAL_GROUP_LINK _currentViewGroup;
        /// <summary>
        /// Shown groups in the order they were added, each mapped to its BindingSource; a value
        /// stays null until LoadGroupDetails creates the source for a group that has cache entries.
        /// </summary>
        Dictionary<CATEGORICAL_GROUP_LINK, BindingSource> _groupsForView;

        #endregion Private Fields

        /// <summary>
        /// Shared setup for both public constructors; its watcher has no cooldown, so close
        /// requests close the view at once.
        /// </summary>
        CategoricalGroupContextPresenter(ICategoricalGroupsView view)
            : base(view)
        {
            Filter = string.Empty;
            View.FilterChanged += View_FilterChanged;
            View.SelectedGroupChanged += View_SelectedGroupChanged;
            View.LockChanged += View_LockChanged;
            View.ShowDescriptionChanged += View_ShowDescriptionChanged;
            View.SetHotKeyHandler(HotKeyHandler);
            _viewCooldownWatcher = new ViewCooldownWatcher(view, 0);
        }

        public CategoricalGroupContextPresenter(ICategoricalGroupsView view, CHEQUE_ITEM chequeItem)
            : this(view)
        {
            // The lock starts as the opposite of the close-on-selection setting, so when that
            // setting is on, the first choice closes the view.
            _lock = !AppConfigurator.CloseCategoricalGroupsSelection;
            View.ReplacementSelected += View_ReplacementSelected;
            View.SetLockState(_lock);

            View.SetGoodsName(chequeItem.GOODS_NAME);

            _stockDetailsCache = _stockBl.GetStockDetailByCategoricalGroups(out var categoricalGroups,
                chequeItem.ID_GOODS,
                null);
            CategoricalGroups = categoricalGroups;

            // Replacements are fetched off the UI thread; ShowView blocks on this task through
            // _tasks before showing the view.
            _tasks.Add(Task.Factory.StartNew(() =>
               RefreshReplacements(chequeItem.ID_GOODS, chequeItem.MARGIN_BONUS, chequeItem.GOODS_NAME)
            ));
            // Replaces the zero-cooldown watcher from the chained constructor, so closing from a
            // cheque line waits for the configured number of seconds.
            _viewCooldownWatcher = new ViewCooldownWatcher(view, AppConfigurator.CategoricalGroupViewCooldown);
        }

        public CategoricalGroupContextPresenter(ICategoricalGroupsView view, string groupNameFilter)
            : this(view)
        {
            // This path has no goods, so no replacement task is started and _replacements stays
            // null until a choice refreshes it.
            _stockDetailsCache = _stockBl.GetStockDetailByCategoricalGroups(out var categoricalGroups,
                null,
                groupNameFilter);
            CategoricalGroups = categoricalGroups;
        }

        /// <summary>
        /// A replacement goes through the same checks as a grid choice: non-stock objects are
        /// ignored, LotSelector.CheckOnlyView can stop it, and in barcode-only mode the current
        /// filter must be a barcode.
        /// </summary>
        private void View_ReplacementSelected(object selected)
        {
            if (!(selected is STOCK_DETAIL replacement))
            {
                return;
            }

            if (LotSelector.CheckOnlyView(replacement)) return;

            if (AppConfigurator.IsSearchByInternalBarcodeOnly && Filter.GetStringType() != StringType.Barcode)
            {
                View.ShowMessage("Подбор товара в чек возможен только по внутреннему ШК");
                return;
            }

            OnReplacementSelected(replacement);
        }

        private void View_SelectedGroupChanged(object sender, SelectedGroupArgs e)
        {
            _currentViewGroup = e.Group;
        }

        private void View_ShowDescriptionChanged(bool state)
        {
            _showDescription = state;
            View.SetDescriptionState(_showDescription);
        }

        private void View_LockChanged(object sender, EventArgs e)
        {
            // Each LockChanged event flips the lock, so the view only reports the toggle, not the
            // new value.
            _lock = !_lock;
            View.SetLockState(_lock);
        }

        private void View_FilterChanged(string filter)
        {
            // Repeated identical filter text would otherwise rebuild every group's search.
            if (Filter == filter) return;

            Filter = filter;

            if (Filter.GetStringType() == StringType.Barcode)
            {
                FilterByInternalBarcode();
            }
            else
            {
                FilterByGoodsName();
            }
        }

        /// <summary>
        /// Runs on a background task from the constructor and on the UI thread after a choice; the
        /// list is filtered by ApplyFilter, so only a barcode filter narrows it.
        /// </summary>
        private void RefreshReplacements(long idGoods, decimal marginBonus, string goodsName)
        {
            _replacements = _stockBl.CategoricalGroupReplacements(idGoods, marginBonus);
            var replacements = _replacements;

            View.SetReplacements(new BindingSource { DataSource = ApplyFilter(replacements) }, false);
            View.SetGoodsName(goodsName);
        }

        private List<CATEGORICAL_GROUP_LINK> CategoricalGroups { get; set; }

        /// <summary>
        /// Stopping the watcher first ends any cooldown, so the close that follows is a real close
        /// and not a warning message.
        /// </summary>
        private void OnSelectedStockDetail(SelectedStockDetailArgs e)
        {
            _viewCooldownWatcher.Stop();
            if (!_lock)
            {
                View.Close();
            }
            SelectedStockDetail?.Invoke(this, e);
        }

        /// <summary>
        /// The event is raised before the replacement list is rebuilt around the chosen goods.
        /// </summary>
        public void OnReplacementSelected(STOCK_DETAIL obj)
        {
            ReplacementSelected?.Invoke(obj);
            RefreshReplacements(obj.ID_GOODS, obj.MARGIN_BONUS, obj.GOODS_NAME);
        }

        protected CATEGORICAL_GROUP_LINK SelectedCategoricalGroup { get; set; }

        /// <summary>
        /// Handles a choice in the current group: after the same checks as replacements, it raises
        /// SelectedStockDetail, advances or closes, then reloads replacements for the chosen goods.
        /// </summary>
        STOCK_DETAIL StockDetail
        {
            set
            {
                _selectedStockDetail = value;

                // With no groups loaded the choice is only stored and no event is raised.
                if (CategoricalGroups == null || CategoricalGroups.Count <= 0) return;

                if (LotSelector.CheckOnlyView(_selectedStockDetail)) return;

                if (AppConfigurator.IsSearchByInternalBarcodeOnly && Filter.GetStringType() != StringType.Barcode)
                {
                    View.ShowMessage("Подбор товара в чек возможен только по внутреннему ШК");
                    return;
                }

                OnSelectedStockDetail(new SelectedStockDetailArgs(_selectedStockDetail, _currentViewGroup));

                GotoNextGroup();

                RefreshReplacements(_selectedStockDetail.ID_GOODS, _selectedStockDetail.MARGIN_BONUS, _selectedStockDetail.GOODS_NAME);
            }
        }

        /// <summary>
        /// When unlocked, or when the current group is the last shown one, the view is closed
        /// through the watcher; otherwise the filter is cleared and reapplied to all groups without
        /// jumping back to the first match, and the view moves on.
        /// </summary>
        private void GotoNextGroup()
        {
            if (!_lock)
            {
                _viewCooldownWatcher.CloseView();
                return;
            }

            var groupsList = _groupsForView.Keys.ToList();
            var currentGroupIndex = groupsList.IndexOf(_currentViewGroup);
            // Example: with 3 groups and the current one at index 2 the view closes; at index 0 or
            // 1 it advances.
            if (currentGroupIndex == groupsList.Count - 1)
            {
                _viewCooldownWatcher.CloseView();
                return;
            }

            Filter = string.Empty;
            FilterByGoodsName(false);
            View.GoToNextGroup();
        }

        public override void ShowView()
        {
            // With no groups the view is never shown.
            if (CategoricalGroups.Count == 0)
            {
                return;
            }

            ShowCategoricalGroups();

            // Waits for the replacement task from the constructor and for the group loads started
            // just above, so every BindingSource exists before the first group is selected.
            Task.WaitAll(_tasks.ToArray());
            // ShowCategoricalGroups adds at least one group whenever CategoricalGroups is
            // non-empty, so the first key is present here.
            var firstNotNullGroup = _groupsForView.FirstOrDefault();
            GotoGroup(firstNotNullGroup.Key);
            _viewCooldownWatcher.Start();
            base.ShowView();
        }

        /// <summary>
        /// Enter picks the row under the cursor in the current group; it does nothing when there is
        /// no group, the group's source was never created, or no row is current.
        /// </summary>
        private void Enter()
        {
            if (_currentViewGroup == null)
            {
                return;
            }

            var source = _groupsForView[_currentViewGroup];
            if (source == null)
            {
                return;
            }

            var selectedStockDetail = (STOCK_DETAIL)source.Current;
            if (selectedStockDetail == null)
            {
                return;
            }

            StockDetail = selectedStockDetail;
        }

        private void HotKeyHandler(KeyEventArgs keys)
        {
            switch (keys.KeyData)
            {
                case Keys.Return:
                    Enter();
                    break;
                case Keys.Escape:
                    // Escape goes through the watcher, so during the cooldown it only shows the
                    // remaining-time message.
                    _viewCooldownWatcher.CloseView();
                    break;
                case Keys.F9:
                    View_ShowDescriptionChanged(!_showDescription);
                    break;
                case Keys.Tab:
                    View.GoToNextGroup();
                    break;
            }
        }

        /// <summary>
        /// Runs on a background task per group; groups absent from the cache keep a null source and
        /// are skipped by the Enter and name-filter paths.
        /// </summary>
        private void LoadGroupDetails(CATEGORICAL_GROUP_LINK group)
        {
            if (group == null)
            {
                return;
            }

            var key = group.ID_CATEGORICAL_GROUPS_GLOBAL;
            if (!_stockDetailsCache.ContainsKey(key))
            {
                return;
            }

            // The source is created once per group and subscribed once, so later reloads only
            // replace its DataSource.
            if (_groupsForView[group] == null)
            {
                _groupsForView[group] = View.GetBindingSource(key);
                _groupsForView[group].CurrentChanged += CategoricalGroupsPresenter_CurrentChanged;
            }

            _groupsForView[group].DataSource = ApplyFilter(_stockDetailsCache[key]);

            View.BindDetails(key, _groupsForView[group]);
            // Each load sets the current group, which ShowView overrides by selecting the first
            // group after all loads finish.
            _currentViewGroup = group;
        }

        private void CategoricalGroupsPresenter_CurrentChanged(object sender, EventArgs e)
        {
            // Descriptions are fetched only while the F9 description panel is enabled.
            if (!_showDescription || _currentViewGroup == null)
            {
                return;
            }

            var current = _groupsForView[_currentViewGroup].Current as STOCK_DETAIL;
            if (current == null)
            {
                return;
            }

            View.SetDescription(current.ID_GOODS);
        }

        /// <summary>
        /// Only a barcode filter narrows the list, to exact INTERNAL_BARCODE matches; blank or name
        /// text passes the list through unchanged, and null becomes an empty list.
        /// </summary>
        private IEnumerable<STOCK_DETAIL> ApplyFilter(IEnumerable<STOCK_DETAIL> bindingSource)
        {
            if (bindingSource == null)
            {
                return new List<STOCK_DETAIL>();
            }

            if (string.IsNullOrWhiteSpace(Filter))
            {
                return bindingSource;
            }

            if (Filter.GetStringType() != StringType.Barcode)
            {
                return bindingSource;
            }

            return bindingSource.Where(sd => sd.INTERNAL_BARCODE == Filter);
        }

        /// <summary>
        /// Runs a name search over every shown group's full cached list and rebinds each group;
        /// setFirstGroup false keeps the current position when called from GotoNextGroup.
        /// </summary>
        private void FilterByGoodsName(bool setFirstGroup = true)
        {
            if (_groupsForView == null) return;

            CATEGORICAL_GROUP_LINK firstGroup = null;

            foreach (var categoricalGroupLink in _groupsForView.Keys.ToList())
            {
                var stockDetails = _stockDetailsCache[categoricalGroupLink.ID_CATEGORICAL_GROUPS_GLOBAL];
                if (stockDetails == null) continue;

                var corrected = Filter;
                var searchProperties = new List<ISearchProperty>();
                // Similarity search is used only when both stock caching and similar-word search
                // are enabled; otherwise a readable search is used.
                var searchType = AppConfigurator.EnableStockCaching && AppConfigurator.EnableSearchForSimilarWords ?
                    SearchType.Similarity :
                    SearchType.Readable;
                searchProperties.Add(new SearchProperty<STOCK_DETAIL, string>(s => s.GOODS_NAME, searchType));
                var searcher = new ArmSearcher<STOCK_DETAIL>(stockDetails, _stringSimilarity, AppConfigurator.StringSimilarityMinValue);
                var searchResult = searcher.Filter(corrected, searchProperties);
                // With no hits the search is retried once on the corrected form of the text.
                if (!searchResult.Any())
                {
                    searchResult = searcher.Filter(corrected.Correct(), searchProperties);
                }

                var source = _groupsForView[categoricalGroupLink];
                if (source == null) continue;
                source.DataSource = searchResult;
                source.ResetBindings(false);

                View.BindDetails(categoricalGroupLink.ID_CATEGORICAL_GROUPS_GLOBAL, source);

                // Remembers the first group in display order that has any hit, so focus lands on a
                // group with results.
                if (firstGroup == null && searchResult.Any())
                {
                    firstGroup = categoricalGroupLink;
                }
            }

            if (setFirstGroup)
            {
                GotoGroup(firstGroup);
            }

            // The replacement list's flag is true only when no shown group matched the filter.
            View.SetReplacements(new BindingSource { DataSource = ApplyFilter(_replacements) }, firstGroup == null);
        }

        private void GotoGroup(CATEGORICAL_GROUP_LINK firstGroup)
        {
            View.GotoGroup(firstGroup);
            _currentViewGroup = firstGroup;
        }

        /// <summary>
        /// Same loop as the name search, but a token search on INTERNAL_BARCODE; it always moves to
        /// the first matching group, which is null when nothing matched.
        /// </summary>
        private void FilterByInternalBarcode()
        {
            if (_groupsForView == null) return;

            CATEGORICAL_GROUP_LINK firstGroup = null;

            foreach (var categoricalGroupLink in _groupsForView.Keys.ToList())
            {
                var stockDetails = _stockDetailsCache[categoricalGroupLink.ID_CATEGORICAL_GROUPS_GLOBAL];
                if (stockDetails == null) continue;

                var corrected = Filter;
                var searchProperties = new List<ISearchProperty>();
                searchProperties.Add(new SearchProperty<STOCK_DETAIL, string>(s => s.INTERNAL_BARCODE, SearchType.Token));
                var searcher = new ArmSearcher<STOCK_DETAIL>(stockDetails, _stringSimilarity, AppConfigurator.StringSimilarityMinValue);
                var searchResult = searcher.Filter(corrected, searchProperties);
                if (!searchResult.Any())
                {
                    searchResult = searcher.Filter(corrected.Correct(), searchProperties);
                }

                _groupsForView[categoricalGroupLink].DataSource = searchResult;
                _groupsForView[categoricalGroupLink].ResetBindings(false);
                View.BindDetails(categoricalGroupLink.ID_CATEGORICAL_GROUPS_GLOBAL, _groupsForView[categoricalGroupLink]);

                if (firstGroup == null && searchResult.Any())
                {
                    firstGroup = categoricalGroupLink;
                }
            }

            GotoGroup(firstGroup);

            View.SetReplacements(new BindingSource { DataSource = ApplyFilter(_replacements) }, firstGroup == null);
        }

        private void ShowCategoricalGroups()
        {
            // Example: a page limit of 5 with 3 groups shows 3; a limit of 0 or less with 7 groups
            // shows all 7; a limit of 4 with 10 groups shows the first 4.
            int categoricalGroupsCount = AppConfigurator.MaxCategoricalGroupsOnPageCount;
            int totalGroupsCount = CategoricalGroups.Count();

            categoricalGroupsCount = categoricalGroupsCount > 0
                ? categoricalGroupsCount
                : totalGroupsCount;
            categoricalGroupsCount = categoricalGroupsCount > totalGroupsCount
                ? totalGroupsCount
                : categoricalGroupsCount;

            #region Dispose Group Context

            if (_groupsForView != null)
                foreach (var row in _groupsForView)
                {
                    // Handlers on the previous sources are removed before the dictionary is
                    // replaced so the old sources no longer fire description updates.
                    row.Value.CurrentChanged -= CategoricalGroupsPresenter_CurrentChanged;
                }

            #endregion

            _groupsForView = new Dictionary<CATEGORICAL_GROUP_LINK, BindingSource>();
            if (categoricalGroupsCount != 0)
            {
                for (var i = 0; i < categoricalGroupsCount; i++)
                {
                    // Each group starts with a null source that LoadGroupDetails fills in.
                    _groupsForView.Add(CategoricalGroups[i], null);
                }
            }
            View.BindList(_groupsForView.Keys);
            foreach (var group in _groupsForView.Keys.ToList())
            {
                var cGroup = group;
                // The loop variable is copied so each task loads its own group.
                var task = Task.Factory.StartNew(() => LoadGroupDetails(cGroup));
                _tasks.Add(task);
            }

            GotoGroup(_groupsForView.FirstOrDefault().Key);
        }

        string Filter { get; set; }

        /// <summary>
        /// Detaches the filter, lock and description handlers, the per-group CurrentChanged
        /// handlers, and stops the cooldown timer.
        /// </summary>
        public override void Dispose()
        {
            if (View != null)
            {
                View.FilterChanged -= View_FilterChanged;
                View.LockChanged -= View_LockChanged;
                View.ShowDescriptionChanged -= View_ShowDescriptionChanged;
            }

            if (_groupsForView != null)
                foreach (var row in _groupsForView)
                {
                    if (row.Value != null)
                        row.Value.CurrentChanged -= CategoricalGroupsPresenter_CurrentChanged;
                }

            if (_viewCooldownWatcher != null)
                _viewCooldownWatcher.Stop();
        }

        #region ViewCooldownWatcher
        private readonly ViewCooldownWatcher _viewCooldownWatcher;
        /// <summary>
        /// Holds back closing of the view for a number of seconds after it is shown, unless an item
        /// is chosen. With a positive cooldown a one-second timer counts up, and until it stops
        /// every close request only shows the remaining time; when the count reaches the cooldown,
        /// or Stop is called, the timer stops and close requests close the view. With zero or less,
        /// Start and Stop do nothing and CloseView closes at once.
        /// </summary>
        internal class ViewCooldownWatcher
        {
            private readonly ICategoricalGroupsView _view;
            private readonly int _cooldownSeconds;
            private readonly Timer _timer;
            private readonly Action _startWatch;
            private readonly Action _stopWatch;
            private Action _closeView;
            private int _passSeconds;

            public ViewCooldownWatcher(ICategoricalGroupsView view, int cooldownSeconds)
            {
                _view = view;
                _cooldownSeconds = cooldownSeconds;
                _timer = new Timer();

                _view.ViewClosing += View_ViewClosing;

                if (_cooldownSeconds > 0)
                {
                    _timer = new Timer();
                    _timer.Interval = 1000;
                    _timer.Tick += Timer_Tick;
                    _closeView = () =>
                             _view.ShowMessage(
                                 $"Закрыть окно будет возможно через {_cooldownSeconds - _passSeconds} сек или выбрать товар");
                    _startWatch = () => _timer.Start();
                    _stopWatch = () =>
                    {
                        _timer.Stop();
                        // Once the watch stops, close requests switch to a real close.
                        _closeView = () => _view.Close();
                    };
                }
                else
                {
                    _closeView = () => _view.Close();
                    _startWatch = () => { };
                    _stopWatch = () => { };
                }
            }

            private void Timer_Tick(object sender, EventArgs e)
            {
                // The watch ends on the tick where the counted seconds equal the cooldown.
                if (++_passSeconds != _cooldownSeconds)
                {
                    return;
                }
                _stopWatch();
            }

            private void View_ViewClosing(CancelEventArgs obj)
            {
                // A close is cancelled only while the timer runs; a timer that was never started
                // leaves closing allowed.
                obj.Cancel = _timer != null && _timer.Enabled;
                if (obj.Cancel)
                {
                    _closeView();
                }
            }

            public void CloseView()
            {
                _closeView();
            }

            public void Start()
            {
                _startWatch();
            }

            public void Stop()
            {
                _stopWatch();
            }
        }
        #endregion ViewCooldownWatcher

        /// <summary>
        /// Latest replacement list used by both filter methods; null until the first refresh, which
        /// ApplyFilter turns into an empty list.
        /// </summary>
        private IEnumerable<STOCK_DETAIL> _replacements;
    }
}
