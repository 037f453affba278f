/*
 * Lets the user match each line of a digital invoice to a goods record, automatically and by hand,
 * before the import goes on. Init builds one DigitalInvoiceItemGoodsLink per invoice item in
 * _links, runs the automatic matchers through ReInit, and shows a filtered copy of the list in
 * gridGoods through ApplyFilter. Moving the current goods row starts a candidate lookup on a
 * worker thread. OnConcurCompleted posts the result back through _ao into _concurrence, which
 * backs gridVariants. Toolbar buttons and keys change matches or supplier codes, and each handler
 * then recomputes button states. OK closes only when every link is matched and validation passes,
 * and the caller reads the result from Links.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.GoodsConcurrence;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur.Validation;
using ralraRex.Invoice.Import;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.PluginFilter;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using Action = System.Action;
using GoodsCodeLinkStatus = ralraRex.Invoice.Import.DigitalInvoicesImport.Import.GoodsCodeLinkStatus;

#endregion

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    using CustomGoodsConcur = ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur.CustomGoodsConcur;

    public partial class CustomConcurForm : Form
    {
        /// <summary>
        /// Evaluated once, on first use of the type, and held for the life of the process.
        /// </summary>
        private static readonly bool IsGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia);
        /// <summary>
        /// Backing list of gridVariants, bound once in the constructor. SetVariansDataSource
        /// empties it and OnConcurCompleted refills it on the UI thread. Each change is followed by
        /// ResetBindings, because a plain List raises no change events.
        /// </summary>
        private readonly List<ConcurGoods> _concurrence = new List<ConcurGoods>();
        /// <summary>
        /// Created in the constructor, so it captures the UI thread's synchronization context.
        /// OnConcurCompleted uses Post to run its grid updates back on that thread.
        /// </summary>
        private readonly AsyncOperation _ao;
        /// <summary>
        /// Every link of the invoice, one per item, in invoice order. gridGoods only ever shows a
        /// FindAll copy of it, so saving codes, deleting codes and validation walk this list to
        /// reach rows that the filter hides.
        /// </summary>
        private readonly ValidatableList<DigitalInvoiceItemGoodsLink> _links;
        /// <summary>
        /// Register prices by goods and date. It is read during validation and when a match
        /// changes, and ConcurVariant reloads it for a goods after binding that goods.
        /// </summary>
        private readonly RegisterPriceCache _registerPriceCache;
        /// <summary>
        /// Change marker shared by all candidate lookups. SetVariansDataSource calls Set before
        /// each lookup. ConcurByKeywords and OnConcurCompleted create or receive AsyncState objects
        /// built from it and stop once IsModified reports true.
        /// </summary>
        private readonly AsyncShared _shared = new AsyncShared();
        private readonly ISupplierDataValidator _supplierDataValidator;
        /// <summary>
        /// Maps a displayed name to its keyword split. OnVariantsPainting fills it lazily so
        /// repainting does not split the same text again. Entries are never removed.
        /// </summary>
        private readonly Dictionary<string, string[]> _valueKeywords = new Dictionary<string, string[]>();
        /// <summary>
        /// Set in FormClosed. A lookup result posted after that point is dropped instead of
        /// updating the grids.
        /// </summary>
        private bool _closed;
        private Dictionary.BusinessObjects.CONTRACTOR _contractor;
        /// <summary>
        /// Last window state seen by OnClientSizeChanged, used to notice when the form is minimized
        /// or restored.
        /// </summary>
        private FormWindowState _formWindowState;
        private CustomConcurFormGridGoodsColumnSettingsManager _gridGoodsSettingsManager;
        private ContextMenuStrip _headStrip;
        private long _idStore;
        private IDigitalInvoice _invoice;
        private DateTime _invoiceDate;
        /// <summary>
        /// Window state of the main application form. It is saved when this form is minimized and
        /// put back when this form leaves the minimized state.
        /// </summary>
        private FormWindowState _mainWindowState;
        private PushButton _pbCompactView;
        /// <summary>
        /// True from the start of a candidate lookup until its result is applied on the UI thread.
        /// While true, goods cannot be created for the selected rows and the search label turns
        /// green.
        /// </summary>
        private bool _searching;
        private IDigitalInvoiceImportSecurity _security;
        /// <summary>
        /// Re-matching choice made in the dialog that appears when the synonym or exclusion editor
        /// closes. tsbSynonims_Click and tsbExclusions_Click read it and then reset it to None.
        /// </summary>
        private ConcurGoodsAction _selectedAction;

        public CustomConcurForm()
        {
            // The controls must exist before the subscriptions below are made.
            InitializeComponent();

            // The supplier-data validator is built once per form instance, from pricing parameter
            // types and supplier checks loaded here. OnValidateLink uses it for every matched
            // link.
            var param = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();

            var settingsExpressionFactory =
                new SettingsExpressionFactory(param, new CachedHierarchicalTableProvider());

            var supplierDataChecks = new ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataChecks_BL().LoadSupplierChecks();

            _supplierDataValidator = SupplierDataCheckController.CreateValidator(settingsExpressionFactory, supplierDataChecks, new EntityCache());
            _registerPriceCache = new RegisterPriceCache();

            // Validation of each link goes to OnValidateLink. ListChanged lets OnLinksChanged
            // react when the matched goods of a link changes.
            _links = new ValidatableList<DigitalInvoiceItemGoodsLink>(OnValidateLink);
            _links.ListChanged += OnLinksChanged;

            // Created here on the UI thread, which fixes the thread where OnConcurCompleted's
            // posted work runs.
            _ao = AsyncOperationManager.CreateOperation(null);

            gridGoods.DataGridView.StandardTab = true;
            // Moving the current row starts a new candidate lookup for it. Selection changes only
            // refresh the button states.
            gridGoods.BindingSource.CurrentChanged += OnGridGoodsCurrentChanged;
            gridGoods.DataGridView.CellFormatting += OnCellFormatting;
            gridGoods.GridCellBeginEdit += OnGrdiCellBeginEdit;
            gridGoods.DataGridView.DataBindingComplete += OnGoodsBindingComplete;
            gridGoods.DataGridView.SelectionChanged += OnGridGoodsSelectionChanged;
            gridGoods.DataGridView.KeyDown += OnGridGoodsKeyDown;

            gridVariants.DataGridView.StandardTab = true;
            gridVariants.DataGridView.CellFormatting += OnVariantsCellFormatting;
            gridVariants.DataGridView.CellDoubleClick += OnVariantsCellDoubleClick;
            gridVariants.DataGridView.KeyDown += OnGridVariantsKeysDown;
            gridVariants.DataGridView.SelectionChanged += OnGridVariantsSelectionChanged;
            gridVariants.DataGridView.CellPainting += OnVariantsPainting;

            // Switching the goods source reuses the current-row handler. Its check of the sender
            // against rbEs forces a new search even when the search text is unchanged.
            rbEs.CheckedChanged += OnGridGoodsCurrentChanged;

            tbSearch.KeywordsNeeded += OnKeywordsNeeded;
            tbSearch.TextChanged += OnSearchTextChanged;
            pGoods.Enter += OnPanelEnter;
            pGoods.Leave += OnPanelLeave;
            pVars.Enter += OnPanelEnter;
            pVars.Leave += OnPanelLeave;
            pVariantsTop.BackColor = SystemColors.Control;
            pSearch.BackColor = SystemColors.Control;
            rbGoods.TabStop = false;
            rbEs.TabStop = false;

            // The variants grid stays bound to this same list instance for the life of the form.
            // Code refreshes it by editing _concurrence and resetting bindings, never by replacing
            // the data source.
            gridVariants.DataSource = _concurrence;

            // Both states are captured here so the first size change has something to compare
            // against.
            _formWindowState = WindowState;
            _mainWindowState = AppManager.ClientMainForm.WindowState;
        }

        /// <summary>
        /// The trust flag can be toggled when at least one goods row is selected, the global
        /// setting does not disable supplier goods info, and the security object, if any, does not
        /// force that info on.
        /// </summary>
        private bool TrustSupplierGoodsInfoEnabled
        {
            get
            {
                return gridGoods.DataGridView.SelectedRows.Count > 0 && !InvoiceSecurity.DisableUseSupplierGoodsInfo && (_security == null || !_security.ForceUseSupplierGoodsInfo);
            }
        }

        /// <summary>
        /// Manual matching needs exactly one selected row, because ConcurManual binds only
        /// SelectedRows[0]. Here and in the properties below, a null _security means no
        /// restriction.
        /// </summary>
        private bool ConcurManualEnabled
        {
            get { return gridGoods.DataGridView.SelectedRows.Count == 1 && (_security == null || _security.CanConcurManual); }
        }

        /// <summary>
        /// These five properties run a per-link test over the selected rows and are true when any
        /// selected row passes. A mixed selection therefore enables the button, and the click
        /// handlers test each row again.
        /// </summary>
        private bool ClearConcurEnabled
        {
            get { return IsActionEnabled(LinkClearConcurEnabled); }
        }

        private bool AutoCreateEnabled
        {
            get { return IsActionEnabled(LinkAutoCreateEnabled); }
        }

        private bool AutoConcurEnabled
        {
            get { return IsActionEnabled(LinkAutoConcurEnabled); }
        }

        private bool SaveCodeEnabled
        {
            get { return IsActionEnabled(LinkSaveCodeEnabled); }
        }

        private bool DelCodeEnabled
        {
            get { return IsActionEnabled(LinkDelCodeEnabled); }
        }

        /// <summary>
        /// Binding a variant needs exactly one selected goods row, a current variant row, and the
        /// manual-matching permission.
        /// </summary>
        private bool ConcurVariantEnabled
        {
            get
            {
                return gridGoods.DataGridView.SelectedRows.Count == 1 && gridVariants.BindingSource.Current != null && (_security == null || _security.CanConcurManual);
            }
        }

        /// <summary>
        /// When the source radio buttons are hidden, the regular goods source is used, whatever
        /// rbEs.Checked holds.
        /// </summary>
        private bool UseEs
        {
            get { return rbEs.Visible && rbEs.Checked; }
        }

        /// <summary>
        /// Read by the caller after the dialog closes. It is the same instance as _links, so it
        /// carries every match made here.
        /// </summary>
        public List<DigitalInvoiceItemGoodsLink> Links
        {
            get { return _links; }
        }

        /// <summary>
        /// Form offers no window-state event, so a change is detected here by comparing against the
        /// last seen state before the base class runs.
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            if (WindowState != _formWindowState)
            {
                _formWindowState = WindowState;
                OnWindowStateChanged(e);
            }

            base.OnClientSizeChanged(e);
        }

        /// <summary>
        /// Keeps the main application window in step with this form. Minimizing this form first
        /// remembers the main form's state, for example Maximized, and then minimizes it. Any later
        /// change to a state other than Minimized, including Normal to Maximized, puts the
        /// remembered state back.
        /// </summary>
        protected void OnWindowStateChanged(EventArgs e)
        {
            if (_formWindowState == FormWindowState.Minimized)
            {
                _mainWindowState = AppManager.ClientMainForm.WindowState;
                AppManager.ClientMainForm.WindowState = FormWindowState.Minimized;
            }
            else
                AppManager.ClientMainForm.WindowState = _mainWindowState;
        }

        /// <summary>
        /// Reacts only to the PropertyDescriptorChanged notification for ConcuredGoods. e.NewIndex
        /// points at the changed link in _links.
        /// </summary>
        private void OnLinksChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorChanged
                && e.PropertyDescriptor.Name == "ConcuredGoods")
            {
                var link = _links[e.NewIndex];
                var goods = link.ConcuredGoods;
                var registerPrice = link.InvoiceItemGoodsRegisterPrice;

                // If the invoice states a register price and the cache holds that exact price for
                // the new goods at the invoice date, the goods takes the invoice value. For
                // example, an invoice price of 120.50 that the cache knows for that goods is
                // copied onto REGISTER_PRICE.
                if (goods != null && registerPrice.HasValue &&
                    _registerPriceCache.ExistsPrice(_invoiceDate, goods.ID_GOODS, registerPrice.Value))
                {
                    goods.REGISTER_PRICE = registerPrice.Value;
                }
            }
        }

        /// <summary>
        /// Receives validation requests from _links, each with a level and a field name. At error
        /// level, the register-price and invoice-item fields add their findings through AddError.
        /// Supplier-data checks then run for every matched link, whatever the level.
        /// </summary>
        private void OnValidateLink(object sender, ValidationArgs args)
        {
            var link = ((DigitalInvoiceItemGoodsLink) args.Item);
            var goods = link.ConcuredGoods;

            switch (args.Level)
            {
                case ValidationLevel.Error:
                    if (args.FieldName == "InvoiceItemGoodsRegisterPrice")
                    {
                        var registerPrice = link.InvoiceItemGoodsRegisterPrice;

                        // With no matched goods there is nothing to compare. Returning here also
                        // skips the supplier-data checks, which need goods as well.
                        if (goods == null)
                            return;

                        // Both price checks need a stated invoice price. The second check compares
                        // that price with the matched goods' current REGISTER_PRICE.
                        if (registerPrice.HasValue)
                        {
                            RegisterPriceCheck.AddWarning(args, _registerPriceCache, _invoiceDate, goods.ID_GOODS, registerPrice.Value);
                            args.AddError(new GoodsRegisterPriceDiffersFromSupplierRegisterPriceValidationWarning(_registerPriceCache, _invoiceDate, goods.ID_GOODS, registerPrice.Value, goods.REGISTER_PRICE));
                        }

                        // Under the Gardelia licence the empty-register-price warning is not added.
                        if (!IsGardelia)
                            args.AddError(new EmptyRegisterPriceForImportantGoodsValidationWarning(link));
                    }

                    if (args.FieldName == "InvoiceItem")
                    {
                        args.AddError(new EmptyGosContractGoodsValidationWarning(link.InvoiceItem));
                    }

                    break;

                case ValidationLevel.Warning:
                    break;
            }

            // Uses the invoice, store and contractor stored by Init, so Init must have run before
            // any validation.
            if (goods != null)
            {
                _supplierDataValidator.Validate(new SupplierDataCheckEnvironmentDigitalInvoice(_invoice,
                        _idStore, _contractor.ID_CONTRACTOR),
                    new SupplierDataCheckItemGoodsLink(link), args, SupplierDataCheckValidationState.FullValidation);
            }
        }

        /// <summary>
        /// Every edit of the search text starts a fresh lookup for the current row, using keyword
        /// search.
        /// </summary>
        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            DigitalInvoiceItemGoodsLink currentLink = (DigitalInvoiceItemGoodsLink) gridGoods.BindingSource.Current;
            SetVariansDataSource(currentLink, ConcurByKeywords);
        }

        /// <summary>
        /// Runs on a worker thread, started by SetVariansDataSource. Without a GoodsConcursion
        /// security object it falls back to the candidates already stored on the link. With one, it
        /// returns null when there are no keywords or the lookup is superseded, which leaves the
        /// variants grid empty. Otherwise it queries goods by keywords, contractor, invoice date
        /// and the chosen source.
        /// </summary>
        private List<ConcurGoods> ConcurByKeywords(DigitalInvoiceItemGoodsLink link)
        {
            var state = new AsyncState(_shared);

            if (link == null)
            {
                return null;
            }

            if (_security == null || !(_security is GoodsConcursion))
            {
                return CurrentConcursion(link);
            }

            var gConcursion = ((GoodsConcursion) _security);
            var keyWords = tbSearch.Keywords;

            if (keyWords == null || keyWords.Length == 0 || state.IsModified())
            {
                return null;
            }

            if (state.IsModified())
            {
                return null;
            }

            return gConcursion.GetGoods(keyWords, _contractor.ID_CONTRACTOR, _invoiceDate,
                UseEs ? GoodsConcursion.GoodsSource.Es : GoodsConcursion.GoodsSource.Goods, state);
        }

        /// <summary>
        /// Supplies the keyword split of the box's text only when _security is a GoodsConcursion;
        /// in any other case e.Keywords is left unset.
        /// </summary>
        private void OnKeywordsNeeded(object sender, KeywordsNeededArgs e)
        {
            if (_security == null || !(_security is GoodsConcursion))
                return;

            e.Keywords = Concurence.SplitIntoKeywords(((TextBox) sender).Text);
        }

        /// <summary>
        /// Gives the variant that is the current goods row's matched goods the colors of its match
        /// type. Other variant rows keep the grid's default style.
        /// </summary>
        private void OnVariantsCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Keeps the index lookup below within the grid's current rows.
            if (e.RowIndex >= gridVariants.DataGridView.Rows.Count)
                return;

            var value = (ConcurGoods) gridVariants.BindingSource[e.RowIndex];

            var link = (DigitalInvoiceItemGoodsLink) gridGoods.BindingSource.Current;

            if (link != null && !ConcurGoods.IsNullOrEmpty(link.ConcuredGoods) && link.ConcuredGoods.Equals(value))
            {
                SetLinkConcuredByCellStyle(link, e);
            }
        }

        /// <summary>
        /// Keyboard flow inside the variants grid. Enter binds the current variant and, only if
        /// that worked, jumps to the next unmatched goods row. Ctrl+Up and Ctrl+Down move the goods
        /// row without leaving the variants grid, and each move starts a new lookup.
        /// </summary>
        private void OnGridVariantsKeysDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                e.SuppressKeyPress = true;

                if (ConcurVariant())
                {
                    SelectNextUnbindGoods();
                }
            }
            else if (e.KeyCode == Keys.Up && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                SelectPrevGoods();
            }
            else if (e.KeyCode == Keys.Down && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                SelectNextGoods();
            }
        }

        /// <summary>
        /// gridGoods allows several selected rows, so moving the position alone would leave old
        /// rows selected. All rows are deselected, the position advances unless it is already on
        /// the last item, and the row bound to the new current item is selected so the button
        /// states follow it.
        /// </summary>
        private void SelectNextGoods()
        {
            foreach (DataGridViewRow row in gridGoods.DataGridView.Rows)
            {
                row.Selected = false;
            }

            if (gridGoods.BindingSource.Position < gridGoods.BindingSource.Count - 1)
                gridGoods.BindingSource.Position++;

            foreach (DataGridViewRow row in gridGoods.DataGridView.Rows)
            {
                if (row.DataBoundItem == gridGoods.BindingSource.Current)
                    row.Selected = true;
            }
        }

        /// <summary>
        /// Mirror of SelectNextGoods, stopping at the first item instead of the last.
        /// </summary>
        private void SelectPrevGoods()
        {
            foreach (DataGridViewRow row in gridGoods.DataGridView.Rows)
            {
                row.Selected = false;
            }

            if (gridGoods.BindingSource.Position
                > 0)
                gridGoods.BindingSource.Position--;

            foreach (DataGridViewRow row in gridGoods.DataGridView.Rows)
            {
                if (row.DataBoundItem == gridGoods.BindingSource.Current)
                    row.Selected = true;
            }
        }

        /// <summary>
        /// Finds the next unmatched link at or after the current position, then wraps around to the
        /// start. For example, with five rows, current index 3 and only index 1 unmatched, the
        /// first loop checks 3 and 4 and the second checks 0 to 2 and stops at 1. If no link is
        /// unmatched, the selection is left as it is.
        /// </summary>
        private void SelectNextUnbindGoods()
        {
            DigitalInvoiceItemGoodsLink unbinded = null;

            for (int i = gridGoods.BindingSource.IndexOf(gridGoods.BindingSource.Current); i < gridGoods.BindingSource.Count; i++)
            {
                var link = (DigitalInvoiceItemGoodsLink)gridGoods.BindingSource[i];
                if (ConcurGoods.IsNullOrEmpty(link.ConcuredGoods))
                {
                    unbinded = link;
                    break;
                }
            }

            if (unbinded == null)
            {
                for (int i = 0; i < gridGoods.BindingSource.IndexOf(gridGoods.BindingSource.Current); i++)
                {
                    var link = (DigitalInvoiceItemGoodsLink)gridGoods.BindingSource[i];
                    if (ConcurGoods.IsNullOrEmpty(link.ConcuredGoods))
                    {
                        unbinded = link;
                        break;
                    }
                }
            }

            if (unbinded == null)
                return;

            foreach (DataGridViewRow row in gridGoods.DataGridView.Rows)
            {
                row.Selected = false;
            }

            // Moving the position raises CurrentChanged, which loads candidates for the chosen
            // link.
            gridGoods.BindingSource.Position = gridGoods.BindingSource.IndexOf(unbinded);

            foreach (DataGridViewRow row in gridGoods.DataGridView.Rows)
            {
                if (row.DataBoundItem == gridGoods.BindingSource.Current)
                    row.Selected = true;
            }
        }

        /// <summary>
        /// Tints whichever of the two grid panels holds focus. Leaving a panel gives it the form's
        /// own color back.
        /// </summary>
        private void OnPanelLeave(object sender, EventArgs e)
        {
            ((Control) sender).BackColor = BackColor;
        }

        private void OnPanelEnter(object sender, EventArgs e)
        {
            ((Control) sender).BackColor = SystemColors.ActiveCaption;
        }

        /// <summary>
        /// Shortcuts on the goods grid. Each handled key is suppressed so the grid's own key
        /// handling does not also run.
        /// </summary>
        private void OnGridGoodsKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                // Отмена клавиши пробел
                e.SuppressKeyPress = true;

                if (!TrustSupplierGoodsInfoEnabled)
                    return;
                
                // Flips the trust flag on every selected row, not only the current one. The change
                // is bracketed by BeginEdit and EndEdit, and each row is reset so its checkbox
                // repaints.
                gridGoods.DataGridView.BeginEdit(true);
                foreach (DataGridViewRow row in gridGoods.DataGridView.SelectedRows)
                {
                    DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink)row.DataBoundItem;
                    link.TrustSupplierGoodsInfo = !link.TrustSupplierGoodsInfo;
                    gridGoods.BindingSource.ResetItem(gridGoods.BindingSource.IndexOf(link));
                }

                gridGoods.DataGridView.EndEdit();
            }
            else if (e.KeyData == Keys.Delete)
            {
                // KeyData equals Delete only when no modifier is held. Ctrl+Delete therefore falls
                // through to the next branch, which deletes the saved supplier codes instead of
                // only clearing the match.
                e.SuppressKeyPress = true;

                ClearConcur(true);
            }
            else if (e.KeyCode == Keys.Delete && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                tsbDelLink_Click(tsbDelLink, EventArgs.Empty);
            }
            else if (e.KeyData == Keys.F5)
            {
                e.SuppressKeyPress = true;

                bRefresh_Click(bRefresh, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.D1 && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                // Ctrl+1 to Ctrl+6 toggle the filter boxes in their left-to-right order on screen.
                // Each CheckedChanged runs bRefresh_Click, which reapplies the filter.
                chkEmpty.Checked = !chkEmpty.Checked;
            }
            else if (e.KeyCode == Keys.D2 && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                chkBC.Checked = !chkBC.Checked;
            }
            else if (e.KeyCode == Keys.D3 && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                chkCode.Checked = !chkCode.Checked;
            }
            else if (e.KeyCode == Keys.D4 && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                chkName.Checked = !chkName.Checked;
            }
            else if (e.KeyCode == Keys.D5 && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                chkPercent.Checked = !chkPercent.Checked;
            }
            else if (e.KeyCode == Keys.D6 && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                e.SuppressKeyPress = true;

                chkManual.Checked = !chkManual.Checked;
            }
        }

        private void OnGridVariantsSelectionChanged(object sender, EventArgs e)
        {
            SetGridGoodsState();
        }

        private void OnGridGoodsSelectionChanged(object sender, EventArgs e)
        {
            SetGridGoodsState();
        }

        /// <summary>
        /// Applies the per-link test to the selected rows until one passes. The check of enabled at
        /// the top of the loop stops it after the first success. An empty selection gives false.
        /// </summary>
        private bool IsActionEnabled(ActionEnabledOnSelectedRows action)
        {
            bool enabled = false;
            foreach (DataGridViewRow row in gridGoods.DataGridView.SelectedRows)
            {
                if (enabled)
                    break;

                var link = (DigitalInvoiceItemGoodsLink) row.DataBoundItem;
                enabled = action(link);
            }

            return enabled;
        }

        private bool LinkClearConcurEnabled(DigitalInvoiceItemGoodsLink link)
        {
            return LinkClearConcurEnabled(link, true);
        }

        /// <summary>
        /// With checkSecurity false, the CanConcurManual permission is not consulted;
        /// tsbDelLink_Click relies on this after making its own code-modification check. A null
        /// link is never clearable.
        /// </summary>
        private bool LinkClearConcurEnabled(DigitalInvoiceItemGoodsLink link, bool checkSecurity)
        {
            return link != null
                   && !ConcurGoods.IsNullOrEmpty(link.ConcuredGoods)
                   && (!checkSecurity
                       || (checkSecurity && (_security == null || _security.CanConcurManual))
                   );
        }

        /// <summary>
        /// Goods can be created only for an unmatched link, when auto-creation is enabled globally
        /// and the security object allows it.
        /// </summary>
        private bool LinkAutoCreateEnabled(DigitalInvoiceItemGoodsLink link)
        {
            return ConcurGoods.IsNullOrEmpty(link.ConcuredGoods)
                   && CustomGoodsConcur.AutoCreateGoodsEnabled
                   && (_security == null || _security.CanCreateGoods);
        }

        /// <summary>
        /// Auto-matching applies only to unmatched links and needs the manual-matching permission.
        /// </summary>
        private bool LinkAutoConcurEnabled(DigitalInvoiceItemGoodsLink link)
        {
            return ConcurGoods.IsNullOrEmpty(link.ConcuredGoods) && (_security == null || _security.CanConcurManual);
        }

        /// <summary>
        /// Saving and deleting a supplier code share the same rule. The link must be matched, and
        /// code changes must be allowed both globally and by the security object.
        /// </summary>
        private bool LinkSaveCodeEnabled(DigitalInvoiceItemGoodsLink link)
        {
            return !ConcurGoods.IsNullOrEmpty(link.ConcuredGoods)
                   && CustomGoodsConcur.CanModifySupplierCode
                   && (_security == null || _security.CanModifySupplierCode);
        }

        private bool LinkDelCodeEnabled(DigitalInvoiceItemGoodsLink link)
        {
            return !ConcurGoods.IsNullOrEmpty(link.ConcuredGoods)
                   && CustomGoodsConcur.CanModifySupplierCode
                   && (_security == null || _security.CanModifySupplierCode);
        }

        /// <summary>
        /// Recomputes the buttons that depend on the selected goods rows and the variant row, then
        /// the form-wide state through SetControlsState. It is called after every change of
        /// selection, match or search state.
        /// </summary>
        private void SetGridGoodsState()
        {
            tsbConcurManual.Enabled = ConcurManualEnabled;
            tsbClearConcur.Enabled = ClearConcurEnabled;
            tsbAutoCreateCurrent.Enabled = AutoCreateEnabled && !_searching;
            tsbAutoConcurCurrent.Enabled = AutoConcurEnabled;
            tsbSaveLink.Enabled = SaveCodeEnabled;
            tsbDelLink.Enabled = DelCodeEnabled;
            tsbConcurVariant.Enabled = ConcurVariantEnabled;
            lSearch.ForeColor = _searching ? Color.Green : Color.Black;

            SetControlsState();
        }

        /// <summary>
        /// ApplyFilter replaces the data source, so row heights are fitted again after each rebind.
        /// </summary>
        private void OnGoodsBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            ResizeRows();
        }

        /// <summary>
        /// Only the TrustSupplierGoodsInfo column can enter edit mode, and only while
        /// TrustSupplierGoodsInfoEnabled holds. Every other cell edit is cancelled.
        /// </summary>
        private void OnGrdiCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var isTrust =
                ((DataGridView) sender).Columns[e.ColumnIndex].DataPropertyName == "TrustSupplierGoodsInfo";

            var allow = isTrust && TrustSupplierGoodsInfoEnabled;

            e.Cancel = !allow;
        }

        /// <summary>
        /// Maps a link's match type to cell colors. The colors match the filter legend: chkCode
        /// light green, chkBC yellow, chkName orange, the percent panel light gray, chkManual light
        /// blue and chkEmpty white. Change both together. A match type not listed leaves the style
        /// as the grid set it.
        /// </summary>
        public static void SetLinkConcuredByCellStyle(DigitalInvoiceItemGoodsLink link, DataGridViewCellFormattingEventArgs e)
        {
            switch (link.ConcuredBy)
            {
                case ConcuredType.None:
                // A code taken from the contract is styled the same as no match, and ApplyFilter
                // also counts it under the unmatched filter.
                case ConcuredType.CodeFromConract:
                    e.CellStyle.BackColor = SystemColors.Window;
                    e.CellStyle.ForeColor = SystemColors.WindowText;
                    e.CellStyle.SelectionBackColor = SystemColors.Highlight;
                    e.CellStyle.SelectionForeColor = SystemColors.HighlightText;
                    break;

                case ConcuredType.ByCode:
                    e.CellStyle.BackColor = Color.FromArgb(0xC0, 0xFF, 0xC0);
                    e.CellStyle.ForeColor = Color.Black;
                    e.CellStyle.SelectionBackColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.White;
                    break;

                case ConcuredType.ByBarcode:
                    e.CellStyle.BackColor = Color.Yellow;
                    e.CellStyle.ForeColor = Color.Black;
                    e.CellStyle.SelectionBackColor = Color.FromArgb(192, 192, 0);
                    e.CellStyle.SelectionForeColor = Color.White;
                    break;

                case ConcuredType.ByName:
                    e.CellStyle.BackColor = Color.Orange;
                    e.CellStyle.ForeColor = Color.Black;
                    e.CellStyle.SelectionBackColor = Color.DarkOrange;
                    e.CellStyle.SelectionForeColor = Color.White;
                    break;

                case ConcuredType.BySimilarPercent:
                    e.CellStyle.BackColor = Color.LightGray;
                    e.CellStyle.ForeColor = Color.Black;
                    e.CellStyle.SelectionBackColor = Color.DarkGray;
                    e.CellStyle.SelectionForeColor = Color.White;
                    break;

                case ConcuredType.Manual:
                    e.CellStyle.BackColor = Color.LightBlue;
                    e.CellStyle.ForeColor = Color.Black;
                    e.CellStyle.SelectionBackColor = Color.DarkBlue;
                    e.CellStyle.SelectionForeColor = Color.White;
                    break;
            }
        }

        /// <summary>
        /// Colors every cell of a goods row by that row's link. The row index is used directly as
        /// the position in the BindingSource.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            var link = (DigitalInvoiceItemGoodsLink) gridGoods.BindingSource[e.RowIndex];
            SetLinkConcuredByCellStyle(link, e);
        }

        /// <summary>
        /// Must run before the form is shown. It stores the invoice, contractor, store and security
        /// object that nearly every handler reads, and it rebuilds _links with one unmatched link
        /// per invoice item. concureByType limits which matchers run on this first pass. Because it
        /// is a params array, leaving it out gives an empty array and no automatic matching, while
        /// passing null runs every matcher.
        /// </summary>
        public void Init(IDigitalInvoice digitalInvoice, Dictionary.BusinessObjects.CONTRACTOR c, long idStore,
                         bool trustSupplierInfo, IDigitalInvoiceImportSecurity sec,
                         params ConcuredType[] concureByType)
        {
            _security = sec;
            _invoice = digitalInvoice;
            _idStore = idStore;

            var invoice = ((IInvoiceMethods) _invoice).GetInvoice();
            // Passes the bill, incoming and document dates, in that order, to
            // RegisterPriceCache.Coalesce. The result is the date used for every price check and
            // goods lookup.
            _invoiceDate = RegisterPriceCache.Coalesce(invoice.INCOMING_BILL_DATE, invoice.INCOMING_DATE, invoice.DOCUMENT_DATE);
            _contractor = c;
            _links.Clear();

            foreach (IDigitalInvoiceItem invoiceItem in _invoice.Items)
            {
                DigitalInvoiceItemGoodsLink link = new DigitalInvoiceItemGoodsLink();
                link.InvoiceItem = invoiceItem;
                link.ConcuredGoods = null;
                link.TrustSupplierGoodsInfo = trustSupplierInfo;
                _links.Add(link);
            }
            // The saved similarity percent must be loaded before ReInit, because the similarity
            // matcher reads nbPercent.Value.
            LoadSettings();
            ReInit(false, ConcurGoodsAction.None, concureByType);
            Object2Control();
            SetControlsState();
        }

        /// <summary>
        /// Linear membership test in which null counts as no type. ReInit handles null as every
        /// type itself before calling this.
        /// </summary>
        private bool HasConcuredType(ConcuredType ct, ConcuredType[] concureByType)
        {
            if (concureByType == null)
                return false;

            foreach (var concuredType in concureByType)
            {
                if (concuredType == ct)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the automatic matchers. With refreshAll false, as in the first pass from Init, all
        /// requested matchers run on every link. With refreshAll true, every invoice item is
        /// re-parsed first and then the action decides. All reruns the full pass over every link.
        /// ConcurEmpty reruns every matcher one link at a time, for unmatched links only, ignoring
        /// concureByType. Any other action only re-parses and repaints.
        /// </summary>
        private void ReInit(bool refreshAll, ConcurGoodsAction action, params ConcuredType[] concureByType)
        {
            CustomGoodsConcur.Reset();
            // The system option decides whether barcode or code matching runs first. Any value
            // other than the one compared here gives code first.
            bool isBCPriority = SysOption.GetValue("INVOICE_IMPORT_CONCUR_PRIORITY") == "ШК"; // или "Код".

            if (_security != null && _security is GoodsConcursion)
                ((GoodsConcursion) _security).ResetSynonims();

            if (refreshAll)
            {
                foreach (DigitalInvoiceItemGoodsLink link in _links)
                    link.ParseInvoiceItem();
            }

            if (!refreshAll || action == ConcurGoodsAction.All)
            {
                // Stored candidates are cleared before the matchers run again.
                foreach (DigitalInvoiceItemGoodsLink link in _links)
                    link.Concursion.Clear();

                if (isBCPriority)
                {
                    if (concureByType == null || HasConcuredType(ConcuredType.ByBarcode, concureByType))
                        CustomGoodsConcur.ConcurGoodsByBarcode(_links, _contractor.ID_CONTRACTOR, _invoiceDate, _security);

                    if (concureByType == null || HasConcuredType(ConcuredType.ByCode, concureByType))
                        CustomGoodsConcur.ConcurGoodsByCode(_links, _contractor.ID_CONTRACTOR, _invoiceDate, _security);
                }
                else
                {
                    if (concureByType == null || HasConcuredType(ConcuredType.ByCode, concureByType))
                        CustomGoodsConcur.ConcurGoodsByCode(_links, _contractor.ID_CONTRACTOR, _invoiceDate, _security);

                    if (concureByType == null || HasConcuredType(ConcuredType.ByBarcode, concureByType))
                        CustomGoodsConcur.ConcurGoodsByBarcode(_links, _contractor.ID_CONTRACTOR, _invoiceDate, _security);
                }

                // RefreshVariants runs before the exact-name and similarity matchers, and only
                // when at least one of them is requested.
                if (concureByType == null ||
                    HasConcuredType(ConcuredType.ByName, concureByType) ||
                    HasConcuredType(ConcuredType.BySimilarPercent, concureByType))
                {
                    CustomGoodsConcur.RefreshVariants(_links, _contractor.ID_CONTRACTOR, _invoiceDate, _security);

                    if (concureByType == null || HasConcuredType(ConcuredType.ByName, concureByType))
                        CustomGoodsConcur.ConcurGoodsByExactEquality(_links, _security);

                    if (concureByType == null || HasConcuredType(ConcuredType.BySimilarPercent, concureByType))
                        CustomGoodsConcur.ConcurGoodsBySimPercent(_links, nbPercent.Value, _security);
                }
            }

            // Used after goods are auto-created. Each link that is still unmatched goes through
            // the whole chain alone, wrapped in a one-element list, with the same barcode-or-code
            // priority.
            if (refreshAll && action == ConcurGoodsAction.ConcurEmpty)
            {
                foreach (DigitalInvoiceItemGoodsLink link in _links)
                {
                    if (ConcurGoods.IsNullOrEmpty(link.ConcuredGoods))
                    {
                        link.Concursion.Clear();

                        if (isBCPriority)
                        {
                            CustomGoodsConcur.ConcurGoodsByBarcode(new List<DigitalInvoiceItemGoodsLink> {link},
                                _contractor.ID_CONTRACTOR, _invoiceDate, _security);

                            CustomGoodsConcur.ConcurGoodsByCode(new List<DigitalInvoiceItemGoodsLink> {link},
                                _contractor.ID_CONTRACTOR, _invoiceDate, _security);
                        }
                        else
                        {
                            CustomGoodsConcur.ConcurGoodsByCode(new List<DigitalInvoiceItemGoodsLink> {link},
                                _contractor.ID_CONTRACTOR, _invoiceDate, _security);

                            CustomGoodsConcur.ConcurGoodsByBarcode(new List<DigitalInvoiceItemGoodsLink> {link},
                                _contractor.ID_CONTRACTOR, _invoiceDate, _security);
                        }

                        CustomGoodsConcur.RefreshVariants(new List<DigitalInvoiceItemGoodsLink> {link},
                            _contractor.ID_CONTRACTOR, _invoiceDate, _security);

                        CustomGoodsConcur.ConcurGoodsByExactEquality(new List<DigitalInvoiceItemGoodsLink> {link},
                            _security);

                        CustomGoodsConcur.ConcurGoodsBySimPercent(new List<DigitalInvoiceItemGoodsLink> {link},
                            nbPercent.Value, _security);
                    }
                }
            }

            // Rows are repainted one by one, but the filtered view is not rebuilt. Rows whose
            // match type changed stay visible until the filter is applied again.
            if (refreshAll)
            {
                for (int i = 0; i < gridGoods.BindingSource.Count; i++)
                {
                    gridGoods.BindingSource.ResetItem(i);
                }
            }
        }

        /// <summary>
        /// Builds the filtered grid and fills the header boxes with the invoice number, its date as
        /// day.month.year, and the supplier name.
        /// </summary>
        private void Object2Control()
        {
            ApplyFilter();

            lInvoice.Text = String.Format("Номер {0} от {1:dd.MM.yyyy}", _invoice.DocumentNumber, _invoice.Date);
            lSupplier.Text = _contractor.NAME;
        }

        /// <summary>
        /// Rebuilds gridGoods from _links according to the filter boxes. When all six match-type
        /// boxes are on, or all are off, every type passes. chkDifference is separate: off, it
        /// shows everything that passed; on, it keeps only matched links whose important flag,
        /// register price or VAT rate differs from the invoice. For example, with only chkCode and
        /// chkDifference on, a ByCode link with invoice VAT 10 and goods VAT 20 is shown, and a
        /// ByCode link with all three equal is hidden.
        /// </summary>
        private void ApplyFilter()
        {
            bool all = false;
            bool code = chkCode.Checked;
            bool barcode = chkBC.Checked;
            bool empty = chkEmpty.Checked;
            bool manual = chkManual.Checked;
            bool name = chkName.Checked;
            bool isPercent = chkPercent.Checked;
            bool diff = chkDifference.Checked;

            all = (code && barcode && empty && manual && name && isPercent) ||
                  (!code && !barcode && !empty && !manual && !name && !isPercent);

            // The selection is cleared before rebinding so no old rows stay selected in the new
            // list.
            foreach (DataGridViewRow row in gridGoods.DataGridView.SelectedRows)
            {
                row.Selected = false;
            }

            gridGoods.BindingSource.SuspendBinding();
            // FindAll returns a new list, so gridGoods works on a snapshot whose items are the
            // same link objects as those in _links.
            gridGoods.DataSource = _links.FindAll(delegate(DigitalInvoiceItemGoodsLink link)
            {
                // When chkDifference is off, diffSign is false, so the final test diff == diffSign
                // passes for every link.
                var diffSign = diff
                    ? !(link.ConcuredGoodsImportant == link.InvoiceItemGoodsImportant
                        && link.ConcuredGoodsRegisterPrice == link.InvoiceItemGoodsRegisterPrice
                        && link.ConcuredGoodsVatRate == link.InvoiceItemVatRate)
                      && link.ConcuredBy != ConcuredType.None
                    : false;

                bool validateConcuded = (code && link.ConcuredBy == ConcuredType.ByCode)
                                        || (barcode && link.ConcuredBy == ConcuredType.ByBarcode)
                                        || (empty && (link.ConcuredBy == ConcuredType.None || link.ConcuredBy == ConcuredType.CodeFromConract))
                                        || (manual && link.ConcuredBy == ConcuredType.Manual)
                                        || (name && link.ConcuredBy == ConcuredType.ByName)
                                        || (isPercent && link.ConcuredBy == ConcuredType.BySimilarPercent);

                return (all || validateConcuded) && diff == diffSign;
            });

            gridGoods.BindingSource.ResumeBinding();
            gridGoods.BindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Sets the form-wide controls. The loop stops at the first unmatched link. Finding one
        /// disables OK and enables auto-create and auto-match for the whole invoice; finding none
        /// does the reverse. With no links at all, OK is enabled.
        /// </summary>
        private void SetControlsState()
        {
            bool isConEmpty = true;
            bool isBinder = false;
            bool hasSelection = false;
            foreach (DigitalInvoiceItemGoodsLink link in _links)
            {
                if (ConcurGoods.IsNullOrEmpty(link.ConcuredGoods))
                {
                    isConEmpty = false;
                    isBinder = true;
                    hasSelection = true;
                    break;
                }
            }

            tsbAutoCreateGoods.Enabled = isBinder && CustomGoodsConcur.AutoCreateGoodsEnabled && (_security == null || _security.CanCreateGoods) && !_searching;
            tsbSynonims.Enabled = (_security == null || _security.CanConcurByName);
            tsbExclusions.Enabled = (_security == null || _security.CanConcurByName);
            // When _security is a GoodsConcursion, the exclusion button is hidden and the search
            // panel is shown instead.
            tsbExclusions.Visible = (_security == null || !(_security is GoodsConcursion));
            tsbAutoConcurGoods.Enabled = hasSelection;
            tsbSaveLinks.Enabled = CustomGoodsConcur.CanModifySupplierCode && (_security == null || _security.CanModifySupplierCode);

            bOK.Enabled = isConEmpty;

            chkCode.Visible = (_security == null || _security.CanConcurByCode);
            chkBC.Visible = (_security == null || _security.CanConcurByBarcode);
            chkName.Visible = (_security == null || _security.CanConcurByName);
            panel5.Visible = (_security == null || _security.CanConcurByPercent);
            chkManual.Visible = (_security == null || _security.CanConcurManual);
            // While this panel is hidden, UseEs is false, so every lookup and manual pick uses the
            // regular goods source.
            pGoodsSource.Visible = LicenseChecker.TryModuleLicensed(LicensedModules.ralraRex5MDM) && CustomGoodsConcur.WithEs();
            pSearch.Visible = _security != null && _security is GoodsConcursion;
        }

        /// <summary>
        /// Both grids lose their default context menu items. The goods grid allows several selected
        /// rows, which the per-row handlers loop over, while the variants grid allows one.
        /// </summary>
        private void CustomConcurForm_Load(object sender, EventArgs e)
        {
            gridGoods.DataGridView.ContextMenuStrip.Items.Clear();
            gridGoods.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            gridGoods.DataGridView.MultiSelect = true;
            gridGoods.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ApplyGoodsSettings();

            gridVariants.DataGridView.ContextMenuStrip.Items.Clear();
            gridVariants.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            gridVariants.DataGridView.MultiSelect = false;
            gridVariants.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            SetControlsState();
            ResizeRows();
        }

        /// <summary>
        /// The first call builds the column settings manager, a right-aligned compact-view toggle
        /// on the top toolbar, the column header menu, and a FormClosed hook that saves the layout.
        /// Every call then applies the manager's settings. The toggle's handler saves the current
        /// layout while the old mode is still set, then switches CompactView and calls back in
        /// here, where only the apply step runs.
        /// </summary>
        private void ApplyGoodsSettings()
        {
            if (_gridGoodsSettingsManager == null)
            {
                _gridGoodsSettingsManager = new CustomConcurFormGridGoodsColumnSettingsManager();

                toolStrip1.Items.Add(
                    new ToolStripSeparator() {Alignment = ToolStripItemAlignment.Right}
                );

                FormClosed += (param0, param1) =>
                {
                    _gridGoodsSettingsManager.SaveSettings(gridGoods.DataGridView);
                };

                _pbCompactView = new PushButton();
                _pbCompactView.Text = "Компактный вид";
                _pbCompactView.Pushed = _gridGoodsSettingsManager.CompactView;
                _pbCompactView.PushedChanged += (param0, param1) =>
                {
                    _gridGoodsSettingsManager.SaveSettings(gridGoods.DataGridView);
                    _gridGoodsSettingsManager.CompactView = _pbCompactView.Pushed;
                    ApplyGoodsSettings();
                };

                _headStrip = new ContextMenuStrip();
                _headStrip.Items.Add("Настройка видимых столбцов...", null, OnGridCustomize);
                _headStrip.Items.Add("Настройки по умолчанию", null, OnGridDefault);

                toolStrip1.Items.Add(new ToolStripControlHost(_pbCompactView) {Alignment = ToolStripItemAlignment.Right});
            }

            _gridGoodsSettingsManager.Apply(gridGoods.DataGridView, _headStrip);
        }

        /// <summary>
        /// Resets the manager to its defaults and applies them with the same header menu.
        /// </summary>
        private void OnGridDefault(object sender, EventArgs e)
        {
            _gridGoodsSettingsManager.Default();
            _gridGoodsSettingsManager.Apply(gridGoods.DataGridView, _headStrip);
        }

        /// <summary>
        /// Opens the column editor. On OK, columns left out are hidden, and chosen columns are
        /// shown with DisplayIndex 0, 1, 2 and so on in the editor's order. Columns are matched by
        /// name, and names missing from the grid are skipped.
        /// </summary>
        private void OnGridCustomize(object sender, EventArgs e)
        {
            var grid = gridGoods.DataGridView;
            using (var frm = new ralraRex.MetaData.Client.GridViewSettings.GridsSettingsEditorForm(grid))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                    return;

                foreach (DataGridViewColumn column in frm.GetNotAddedColumns())
                {
                    var dgvColumn = grid.Columns[column.Name];
                    if (dgvColumn != null)
                        dgvColumn.Visible = false;
                }

                {
                    var pos = 0;
                    foreach (DataGridViewColumn column in frm.GetAddedColumns())
                    {
                        var dgvColumn = grid.Columns[column.Name];
                        if (dgvColumn != null)
                        {
                            dgvColumn.Visible = true;
                            dgvColumn.DisplayIndex = pos++;
                        }
                    }
                }
            }
        }

        private void ResizeRows()
        {
            gridGoods.DataGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
        }

        /// <summary>
        /// Per-link test used by IsActionEnabled.
        /// </summary>
        private delegate bool ActionEnabledOnSelectedRows(DigitalInvoiceItemGoodsLink link);

        /// <summary>
        /// Candidate lookup run asynchronously through BeginInvoke in SetVariansDataSource.
        /// OnConcurCompleted gets it back from the AsyncResult to call EndInvoke.
        /// </summary>
        private delegate List<ConcurGoods> ConcurGoodsDelegate(DigitalInvoiceItemGoodsLink link);

        /// <summary>
        /// Wraps a dialog call so it can run through Invoke when a method is reached off the UI
        /// thread.
        /// </summary>
        private delegate bool ShowFormDelegate();

        /// <summary>
        /// Lets the user pick the goods for one link and returns false on cancel. Off the UI thread
        /// it re-enters itself through Invoke and copies the out value back through a local. With
        /// the regular source it opens the goods picker filtered by the link's first word. With the
        /// Es source it opens the Es view, maps the chosen record to its linked goods, offers to
        /// create goods when there are none, and asks again when there are several.
        /// </summary>
        private bool ShowGoodsPlugin(DigitalInvoiceItemGoodsLink link, out ConcurGoods goods)
        {
            if (InvokeRequired)
            {
                ConcurGoods goodsA = null;
                var res = (bool) Invoke(new ShowFormDelegate(() => ShowGoodsPlugin(link, out goodsA)));
                goods = goodsA;
                return res;
            }
            
            if (!UseEs)
            {
                using (GoodsSelectWrapper plugin = new GoodsSelectWrapper())
                {
                    goods = null;
                    plugin.PluginCaption += string.Format(" - [{0}]   Производитель - {1}",
                        link.InvoiceItemGoodsName, link.InvoiceItemGoodsProducer);
                    plugin.Filter.FilterValues.Name = link.FirstWord;
                    plugin.Filter.FilterValues.ShowDelete = false;
                    plugin.Filter.ShowDeletedEnabled = false;
                    if (plugin.Show() != EChooseResult.OK)
                        return false;

                    // The picked id is turned into a ConcurGoods for this contractor and invoice
                    // date.
                    goods = CustomGoodsConcur.GetConcurGoodsFromGoods(plugin.IdGoods, _contractor.ID_CONTRACTOR,
                        _invoiceDate);
                }
            }
            else
            {
                EventHandler formShown = null;
                using (PluginFormView pluginEs = AppManager.GetPluginView("ES_EF2"))
                {
                    goods = null;
                    // The name filter is filled once the view has been shown, and the view is then
                    // refreshed so the filter takes effect.
                    pluginEs.Shown += formShown = (param0, param1) =>
                    {
                        var tb = FindEsFilterGoods(pluginEs);
                        if (tb != null)
                            tb.Text = link.FirstWord;
                        pluginEs.RefreshForm();
                    };
                    pluginEs.SelectMode = ESelectMode.SingleRow;
                    pluginEs.Text += string.Format(" - [{0}]   Производитель - {1}",
                        link.InvoiceItemGoodsName, link.InvoiceItemGoodsProducer);
                    pluginEs.ShowDialog();
                    if (!pluginEs.SelectResult)
                        return false;
                    ConcurGoods[] values =
                        CustomGoodsConcur.GetGoodsByEsGuid(pluginEs.Grid(0).RowGuid(), _contractor.ID_CONTRACTOR,
                            _invoiceDate);
                    if (values == null || values.Length == 0)
                    {
                        if (!CreateGoodsByEs(pluginEs.Grid(0).RowGuid(), out values))
                            return false;
                    }

                    if (values.Length == 1)
                        goods = values[0];
                    // Several goods are linked to one Es record. A second picker is limited to
                    // them by a filter clause such as TAB.ID_GOODS IN (12,57) for ids 12 and 57;
                    // the "0" format writes ids without decimals.
                    if (values.Length > 1)
                    {
                        string q =
                            string.Format(
                                "TAB.ID_GOODS IN ({0})",
                                string.Join(",", values.Select(i => i.ID_GOODS.ToString("0")).ToArray()));
                        using (PluginFormView pluginGoods = AppManager.GetPluginView("GOODS2"))
                        {
                            pluginGoods.SelectMode = ESelectMode.SingleRow;
                            
                            pluginGoods.Grid(0).SetParameterValue("@ADV_FILTER", q);
                            pluginGoods.ShowDialog();
                            
                            if (!pluginGoods.SelectResult)
                                return false;

                            goods = CustomGoodsConcur.GetConcurGoodsFromGoods(pluginGoods.Grid(0).RowId(),
                                _contractor.ID_CONTRACTOR, _invoiceDate);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Depth-first search through the control tree for a SimpleFilter text item whose Text
        /// equals the fixed caption. Returns that item's TextBox, or null when no such item exists.
        /// </summary>
        TextBox FindEsFilterGoods(Control parent)
        {
            foreach (Control ctl in parent.Controls)
            {
                var sf = ctl as SimpleFilter;
                if (sf != null)
                {
                    foreach (IFilterItem item in sf.ItemList)
                    {
                        var fit = item as FilterItemText;
                        if (fit != null && fit.Text == "Наименование")
                            return fit.TextBox;
                    }
                }

                var tb = FindEsFilterGoods(ctl);
                if (tb != null)
                    return tb;
            }

            return null;
        }

        private void tsbConcurManual_Click(object sender, EventArgs e)
        {
            ConcurManual();
        }

        /// <summary>
        /// Binds the single selected row to the picked goods and marks it Manual. ResetItem
        /// repaints that row in the manual color.
        /// </summary>
        private void ConcurManual()
        {
            if (!ConcurManualEnabled)
                return;

            DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink) gridGoods.DataGridView.SelectedRows[0].DataBoundItem;

            ConcurGoods goods;
            if (!ShowGoodsPlugin(link, out goods))
                return;

            link.ConcuredGoods = goods;
            link.ConcuredBy = ConcuredType.Manual;
            gridGoods.BindingSource.ResetItem(gridGoods.BindingSource.IndexOf(link));

            SetGridGoodsState();
            SetControlsState();
        }

        private void tsbClearConcur_Click(object sender, EventArgs e)
        {
            ClearConcur(true);
        }

        /// <summary>
        /// The button-level check covers the selection as a whole. Each row is then checked again,
        /// so matched and unmatched rows can be selected together and only the matched ones change.
        /// </summary>
        private void ClearConcur(bool checkSecurity)
        {
            if (!ClearConcurEnabled)
                return;

            foreach (DataGridViewRow row in gridGoods.DataGridView.SelectedRows)
            {
                DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink) row.DataBoundItem;
                LinkClearConcur(link, checkSecurity);
            }

            SetGridGoodsState();
            SetControlsState();
        }

        /// <summary>
        /// Clears the match of one link and repaints its row when the per-link check allows it.
        /// </summary>
        private void LinkClearConcur(DigitalInvoiceItemGoodsLink link, bool checkSecurity)
        {
            if (!LinkClearConcurEnabled(link, checkSecurity))
                return;

            link.ConcuredGoods = null;
            int pos = gridGoods.BindingSource.IndexOf(link);
            gridGoods.BindingSource.ResetItem(pos);
        }

        /// <summary>
        /// Reruns the name-based matchers for selected rows that are still unmatched. Candidates
        /// are reloaded first only when _security is a GoodsConcursion; otherwise the candidates
        /// stored by ReInit are used.
        /// </summary>
        private void tsbAutoConcurCurrent_Click(object sender, EventArgs e)
        {
            if (!AutoConcurEnabled)
                return;

            List<DigitalInvoiceItemGoodsLink> list = new List<DigitalInvoiceItemGoodsLink>();
            foreach (DataGridViewRow row in gridGoods.DataGridView.SelectedRows)
            {
                DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink) row.DataBoundItem;
                if (LinkAutoConcurEnabled(link))
                    list.Add(link);
            }

            if (_security != null && _security is GoodsConcursion)
            {
                CustomGoodsConcur.RefreshVariants(list, _contractor.ID_CONTRACTOR, _invoiceDate, _security);
            }
            CustomGoodsConcur.ConcurGoodsByExactEquality(list, _security);
            // Uses the similarity threshold currently shown in nbPercent.
            CustomGoodsConcur.ConcurGoodsBySimPercent(list, nbPercent.Value, _security);

            foreach (DigitalInvoiceItemGoodsLink link in list)
            {
                int pos = gridGoods.BindingSource.IndexOf(link);
                gridGoods.BindingSource.ResetItem(pos);
            }

            SetGridGoodsState();
            SetControlsState();
        }

        /// <summary>
        /// Creates goods for the selected unmatched rows, asking for VAT through _AssignVat.
        /// Afterwards exactly the processed rows are selected again and repainted.
        /// </summary>
        private void tsbAutoCreateCurrent_Click(object sender, EventArgs e)
        {
            if (!AutoCreateEnabled)
                return;

            List<DigitalInvoiceItemGoodsLink> list = new List<DigitalInvoiceItemGoodsLink>();
            foreach (DataGridViewRow row in gridGoods.DataGridView.SelectedRows)
            {
                DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink) row.DataBoundItem;
                if (LinkAutoCreateEnabled(link))
                    list.Add(link);
            }

            CustomGoodsConcur.AutoCreateGoods(list, _contractor, _invoiceDate, _security, _AssignVat);

            foreach (DataGridViewRow row in gridGoods.DataGridView.Rows)
            {
                row.Selected = false;
                DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink) row.DataBoundItem;
                if (list.Contains(link))
                {
                    row.Selected = true;
                    int pos = gridGoods.BindingSource.IndexOf(link);
                    gridGoods.BindingSource.ResetItem(pos);
                }
            }

            SetGridGoodsState();
            SetControlsState();
        }

        /// <summary>
        /// Saves the supplier code of each selected matched row through SaveCode, which may also
        /// match other lines that carry the same code.
        /// </summary>
        private void tsbSaveLink_Click(object sender, EventArgs e)
        {
            if (!SaveCodeEnabled)
                return;

            foreach (DataGridViewRow row in gridGoods.DataGridView.SelectedRows)
            {
                DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink) row.DataBoundItem;
                if (LinkSaveCodeEnabled(link))
                {
                    SaveCode(link);
                    gridGoods.BindingSource.ResetItem(gridGoods.BindingSource.IndexOf(link));
                }
            }
        }

        /// <summary>
        /// Deletes the saved supplier code of each selected matched row. The code and goods id are
        /// read first, because the clearing below changes them. Every matched link and every stored
        /// candidate with that code and goods then loses its CODE. The row's own match is cleared
        /// with the permission check bypassed, since the code-modification right was already
        /// checked.
        /// </summary>
        private void tsbDelLink_Click(object sender, EventArgs e)
        {
            if (!DelCodeEnabled)
                return;

            foreach (DataGridViewRow row in gridGoods.DataGridView.SelectedRows)
            {
                DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink) row.DataBoundItem;
                if (LinkDelCodeEnabled(link))
                {
                    var code = link.ConcuredGoodsCode;
                    var goods = link.ConcuredGoods.ID_GOODS;

                    CustomGoodsConcur.DeleteGoodsCode(link, _contractor.ID_CONTRACTOR, _security);

                    foreach (DigitalInvoiceItemGoodsLink item in _links)
                    {
                        if (ConcurGoods.IsNullOrEmpty(item.ConcuredGoods))
                            continue;
                        var needUpdate = false;
                        if (item.ConcuredGoodsCode == code && item.ConcuredGoods.ID_GOODS == goods)
                        {
                            item.ConcuredGoods.CODE = string.Empty;
                            needUpdate = true;
                        }

                        foreach (ConcurGoods concurGoods in item.Concursion)
                        {
                            if (concurGoods.CODE == code && concurGoods.ID_GOODS == goods)
                            {
                                concurGoods.CODE = string.Empty;
                            }
                        }

                        if (needUpdate)
                            gridGoods.BindingSource.ResetItem(gridGoods.BindingSource.IndexOf(item));
                    }

                    LinkClearConcur(link, false);
                }
            }

            // Candidate rows may now show a blanked code, so the variants grid is rebound.
            gridVariants.BindingSource.ResetBindings(false);
            SetGridGoodsState();
            SetControlsState();
        }

        /// <summary>
        /// Loads candidates for the new current row. When _security is a GoodsConcursion, the
        /// search box is set to "name (producer)", for example "Tea 100g (Maker)", with TextChanged
        /// detached so only one lookup starts; that lookup runs when the text changed or when the
        /// sender is rbEs. Otherwise the link's stored candidates for the chosen source are shown.
        /// </summary>
        private void OnGridGoodsCurrentChanged(object sender, EventArgs e)
        {
            DigitalInvoiceItemGoodsLink currentLink = (DigitalInvoiceItemGoodsLink) gridGoods.BindingSource.Current;

            if (_security != null && _security is GoodsConcursion && currentLink != null)
            {
                tbSearch.TextChanged -= OnSearchTextChanged;
                var keywords =
                    string.Format("{0} ({1})", currentLink.InvoiceItemGoodsName, currentLink.InvoiceItemGoodsProducer);
                if (keywords != tbSearch.Text || sender == rbEs)
                {
                    tbSearch.Text = keywords;
                    OnSearchTextChanged(tbSearch, EventArgs.Empty);
                }

                // Reattached before returning in every case, so later typing in the box searches
                // again.
                tbSearch.TextChanged += OnSearchTextChanged;
                return;
            }

            SetVariansDataSource(currentLink, CurrentConcursion);
        }

        /// <summary>
        /// Returns the link's stored candidates for the current source only; a null link gives an
        /// empty list. This runs on a worker thread.
        /// </summary>
        private List<ConcurGoods> CurrentConcursion(DigitalInvoiceItemGoodsLink link)
        {
            if (link == null)
            {
                return new List<ConcurGoods>();
            }

            return link.Concursion.FindAll(delegate(ConcurGoods a) { return a.IsEs == UseEs; });
        }

        /// <summary>
        /// Starts a lookup. The variants grid is emptied and unsorted, _searching is set and the
        /// buttons update. Then _shared.Set is called before this lookup's AsyncState is created,
        /// and op runs on a thread-pool thread with OnConcurCompleted as its callback.
        /// </summary>
        private void SetVariansDataSource(DigitalInvoiceItemGoodsLink link, ConcurGoodsDelegate op)
        {
            _concurrence.Clear();
            gridVariants.BindingSource.Sort = null;
            gridVariants.BindingSource.ResetBindings(false);
            _searching = true;
            SetGridGoodsState();
            _shared.Set();
            var state = new AsyncState(_shared);

            AsyncCallback callback = OnConcurCompleted;

            op.BeginInvoke(link, callback, state);
        }

        /// <summary>
        /// Completion callback, run on the worker thread. EndInvoke gives back the list or the
        /// exception. A superseded result is dropped at once. Otherwise the work is posted to the
        /// UI thread, where staleness and _closed are checked again. There the list is sorted by
        /// SimPercent, highest first, and the first row is selected. _searching is reset in
        /// finally, and any exception from the worker is rethrown on the UI thread.
        /// </summary>
        private void OnConcurCompleted(IAsyncResult ar)
        {
            ConcurGoodsDelegate action = (ConcurGoodsDelegate) ((AsyncResult) ar).AsyncDelegate;

            var state = (AsyncState) ar.AsyncState;

            List<ConcurGoods> goods = null;
            Exception finishEx = null;

            try
            {
                goods = action.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                finishEx = ex;
            }

            // A dropped result leaves _searching set; the newer lookup resets it when it
            // completes.
            if (state.IsModified())
            {
                return;
            }

            _ao.Post(delegate(object param0)
            {
                if (state.IsModified())
                {
                    return;
                }

                if (_closed)
                {
                    return;
                }

                try
                {
                    if (finishEx != null)
                        throw finishEx;

                    // A null or empty result leaves the grid empty, and finally still ends the
                    // searching state.
                    if (goods == null || goods.Count == 0)
                        return;

                    _concurrence.AddRange(goods);
                    gridVariants.BindingSource.ResetBindings(false);
                    gridVariants.Sort("SimPercent", ListSortDirection.Descending);

                    if (_concurrence.Count > 0)
                    {
                        gridVariants.BindingSource.Position = 0;
                        gridVariants.DataGridView.Rows[0].Selected = true;
                    }
                }
                finally
                {
                    _searching = false;
                    SetGridGoodsState();
                }

                if (finishEx != null)
                    throw finishEx;
            }, null);
        }

        /// <summary>
        /// After the editor closes, the matchers run again with the action chosen at closing, and
        /// the choice is then reset. When _security is a GoodsConcursion no closing hook is
        /// attached, so _selectedAction stays None and ReInit only re-parses and repaints. A null
        /// type array means every matcher runs when the action is All.
        /// </summary>
        private void tsbSynonims_Click(object sender, EventArgs e)
        {
            if (_security != null && !_security.CanConcurByName)
                return;

            ShowPluginSysnonims();
            ReInit(true, _selectedAction, null);
            _selectedAction = ConcurGoodsAction.None;
        }

        private bool ShowPluginSysnonims()
        {
            if (InvokeRequired)
            {
                return (bool) Invoke(new ShowFormDelegate(() => ShowPluginSysnonims()));
            }

            // When _security is a GoodsConcursion, synonyms are edited in their own form.
            // Otherwise the synonyms plugin view opens with @IS_EXCLUSION 0, and closing it asks
            // for the re-matching action.
            if (_security != null && _security is GoodsConcursion)
            {
                using (var frm = new KeywordsSynonimsForm())
                {
                    frm.ShowDialog();
                }

                return true;
            }

            var pluginFormView = AppManager.GetPluginView("INVOICE_IMPORT_SYNONIMS");
            pluginFormView.Grid(0).SetParameterValue("@IS_EXCLUSION", 0);
            pluginFormView.SelectMode = ESelectMode.NoSelect;
            pluginFormView.FormClosing += OnPluginClosing;
            pluginFormView.ShowDialog();
            return pluginFormView.SelectResult;
        }

        /// <summary>
        /// The action is stored whether or not the dialog was confirmed, since only SelectedAction
        /// is read.
        /// </summary>
        private void OnPluginClosing(object sender, FormClosingEventArgs e)
        {
            ConcurGoodsAction concurGoodsAction;

            ShowConcurGoodsActionDialog(out concurGoodsAction);

            _selectedAction = concurGoodsAction;
        }

        /// <summary>
        /// Off the UI thread the dialog is reopened through Invoke and the out value is copied
        /// back. The return value is true only on OK.
        /// </summary>
        private bool ShowConcurGoodsActionDialog(out ConcurGoodsAction action)
        {
            if (InvokeRequired)
            {
                var act = ConcurGoodsAction.None;
                var res = (bool) Invoke(new ShowFormDelegate(() => ShowConcurGoodsActionDialog(out act)));
                action = act;
                return res;
            }

            DialogResult dr;
            using (ConcurGoodsActionForm form = new ConcurGoodsActionForm())
            {
                dr = form.ShowDialog();
                action = form.SelectedAction;
            }

            return dr == DialogResult.OK;
        }

        private void tsbExclusions_Click(object sender, EventArgs e)
        {
            if (_security != null && !_security.CanConcurByName)
                return;

            ShowPluginExclusions();
            ReInit(true, _selectedAction, null);
            _selectedAction = ConcurGoodsAction.None;
        }

        private bool ShowPluginExclusions()
        {
            if (InvokeRequired)
            {
                return (bool) Invoke(new ShowFormDelegate(() => ShowPluginExclusions()));
            }

            var pluginFormView = AppManager.GetPluginView("INVOICE_IMPORT_EXCLUSIONS");
            pluginFormView.Grid(0).SetParameterValue("@IS_EXCLUSION", 1);
            pluginFormView.SelectMode = ESelectMode.NoSelect;
            pluginFormView.FormClosing += OnPluginClosing;
            pluginFormView.ShowDialog();
            return pluginFormView.SelectResult;
        }

        /// <summary>
        /// Runs exact-name and similarity matching over every link, not only the selected or
        /// visible ones. When _security is a GoodsConcursion, candidates for unmatched links are
        /// reloaded first. Both matchers return the links they changed, and only those rows are
        /// repainted.
        /// </summary>
        private void tsbAutoConcurGoods_Click(object sender, EventArgs e)
        {
            List<DigitalInvoiceItemGoodsLink> list = new List<DigitalInvoiceItemGoodsLink>();

            if (_security != null && _security is GoodsConcursion)
            {
                CustomGoodsConcur.RefreshVariants(_links.FindAll(delegate(DigitalInvoiceItemGoodsLink l) { return ConcurGoods.IsNullOrEmpty(l.ConcuredGoods); }),
                                                  _contractor.ID_CONTRACTOR, _invoiceDate, _security);
            }

            list.AddRange(CustomGoodsConcur.ConcurGoodsByExactEquality(_links, _security));
            list.AddRange(CustomGoodsConcur.ConcurGoodsBySimPercent(_links, nbPercent.Value, _security));

            foreach (DigitalInvoiceItemGoodsLink link in list)
            {
                gridGoods.BindingSource.ResetItem(gridGoods.BindingSource.IndexOf(link));
            }

            SetGridGoodsState();
            SetControlsState();
        }

        private void tsbConcurVariant_Click(object sender, EventArgs e)
        {
            ConcurVariant();
        }

        private void OnVariantsCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ConcurVariant();
        }

        /// <summary>
        /// Binds the current variant to the current goods row as a Manual match and returns true on
        /// success, which lets Enter move on to the next row. For an Es variant, the linked goods
        /// are looked up by its GUID. If there are none, the create prompt appears. If there are
        /// several, the first is taken without asking.
        /// </summary>
        private bool ConcurVariant()
        {
            if (!ConcurVariantEnabled)
                return false;

            ConcurGoods goods = (ConcurGoods) gridVariants.BindingSource.Current;

            if (UseEs)
            {
                ConcurGoods[] values = CustomGoodsConcur.GetGoodsByEsGuid(goods.GUID_ES, _contractor.ID_CONTRACTOR,
                    _invoiceDate);

                if (values == null || values.Length == 0)
                {
                    if (!CreateGoodsByEs(goods.GUID_ES, out values))
                        return false;
                }

                if (values.Length > 0)
                {
                    goods = values[0];
                }
            }

            if (goods == null)
                return false;

            DigitalInvoiceItemGoodsLink link = (DigitalInvoiceItemGoodsLink) gridGoods.BindingSource.Current;
            link.ConcuredGoods = goods;
            link.ConcuredBy = ConcuredType.Manual;
            link.ConcuredGoods.REGISTER_PRICE = goods.REGISTER_PRICE;
            // The register price cache is reloaded for this goods so that later price checks see
            // current data.
            _registerPriceCache.ReloadPrices(goods.ID_GOODS);
            gridGoods.BindingSource.ResetCurrentItem();

            SetGridGoodsState();
            SetControlsState();

            return true;
        }

        /// <summary>
        /// Asks before creating anything; answering No returns false with an empty array. After
        /// creation, any non-blank returned message is shown and the goods are read again by GUID.
        /// When _security is a GoodsConcursion, each new goods is also passed to UpdateKeys.
        /// Returns true only when at least one goods now exists.
        /// </summary>
        private bool CreateGoodsByEs(Guid guidEs, out ConcurGoods[] values)
        {
            values = new ConcurGoods[0];
            if (MessageBox.Show(
                "К выбранному товару не привязано ни одного товара.\r\nДобавить новый товар на основании товара ЕС ?",
                "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) !=
                DialogResult.Yes)
                return false;

            string result = CustomGoodsConcur.CreateGoodsByEs(new Guid[] {guidEs});

            if (result != null && result.Trim() != "")
                MessageBox.Show(result, "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);

            values = CustomGoodsConcur.GetGoodsByEsGuid(guidEs, _contractor.ID_CONTRACTOR, _invoiceDate);

            if (values != null && values.Length > 0 && _security != null && _security is GoodsConcursion)
            {
                foreach (var goods in values)
                {
                    ((GoodsConcursion) _security).UpdateKeys(goods.ID_GOODS);
                }
            }

            return values != null && values.Length > 0;
        }

        /// <summary>
        /// Saves codes for every matched link, regardless of filter and selection. The permission
        /// checks mirror LinkSaveCodeEnabled.
        /// </summary>
        private void tsbSaveLinks_Click(object sender, EventArgs e)
        {
            if (_security != null && !_security.CanModifySupplierCode)
                return;

            if (!CustomGoodsConcur.CanModifySupplierCode)
                return;

            foreach (DigitalInvoiceItemGoodsLink link in _links)
            {
                if (!ConcurGoods.IsNullOrEmpty(link.ConcuredGoods))
                {
                    SaveCode(link);
                }
            }

            SetGridGoodsState();
            SetControlsState();
        }

        // log
        private void SaveOneImportCodeLog(List<DigitalInvoiceItemGoodsLink> savelinks)
        {
            // Records the links with status AddedBySupplierInvoice without saving any codes.
            // bOK_Click uses it when the user declines to save.
            CustomGoodsConcur.SaveLinksLog(savelinks, _contractor.ID_CONTRACTOR, GoodsCodeLinkStatus.AddedBySupplierInvoice);
        }

        private void SaveCode(DigitalInvoiceItemGoodsLink savelink)
        {
            List<ConcurGoods> saved = CustomGoodsConcur.SaveLinks(new List<DigitalInvoiceItemGoodsLink> {savelink},
                _contractor.ID_CONTRACTOR,
                _invoiceDate, _security);

            List<DigitalInvoiceItemGoodsLink> updated = new List<DigitalInvoiceItemGoodsLink>();
            savelink.ConcuredGoods.CODE = savelink.InvoiceItemGoodsCode;
            updated.Add(savelink);

            foreach (DigitalInvoiceItemGoodsLink link in _links)
            {
                if (ConcurGoods.IsNullOrEmpty(link.ConcuredGoods) && saved.Count == 1 &&
                    saved[0].CODE == link.InvoiceItemGoodsCode)
                {
                    link.ConcuredBy = ConcuredType.ByCode;
                    link.ConcuredGoods = saved[0];
                    updated.Add(link);
                }

                foreach (ConcurGoods savedConcurGoods in saved)
                {
                    foreach (ConcurGoods concurGoods in link.Concursion)
                    {
                        if (concurGoods.ID_GOODS == savedConcurGoods.ID_GOODS && string.IsNullOrEmpty(concurGoods.CODE))
                        {
                            concurGoods.CODE = savedConcurGoods.CODE;
                        }
                    }
                }
            }

            foreach (DigitalInvoiceItemGoodsLink link in updated)
            {
                gridGoods.BindingSource.ResetItem(gridGoods.BindingSource.IndexOf(link));
            }
        }

        /// <summary>
        /// Creates goods for the whole invoice, then re-parses and runs every matcher for the links
        /// that are still unmatched. The empty type array has no effect, because the ConcurEmpty
        /// branch ignores it.
        /// </summary>
        private void tsbAutoCreateGoods_Click(object sender, EventArgs e)
        {
            if (_security != null && !_security.CanCreateGoods)
                return;

            CustomGoodsConcur.AutoCreateGoods(_links, _contractor, _invoiceDate, _security, _AssignVat);

            ReInit(true, ConcurGoodsAction.ConcurEmpty, new ConcuredType[0]);
            SetGridGoodsState();
            SetControlsState();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// A modal form closed through the title bar also ends with DialogResult Cancel, so it asks
        /// here too. The default button is No, and any answer other than Yes keeps the form open.
        /// </summary>
        private void CustomConcurForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel
                && MessageBox.Show("Вы действительно хотите отменить импорт Приходной накладной?",
                                   "F3 TAIL: Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                   MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Closes with OK only after ValidateLinks passes. Links whose matched code is empty or
        /// differs from the invoice code are collected. If codes may be changed, the user chooses:
        /// Cancel keeps the form open, Yes saves each code, No only logs them. Without that
        /// permission nothing is saved or logged.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (!ValidateLinks())
                return;

            var goodsWithUnmatchedCodes = new List<DigitalInvoiceItemGoodsLink>();

            foreach (var link in _links)
            {
                if (link.ConcuredGoodsCode == string.Empty || link.ConcuredGoodsCode != link.InvoiceItemGoodsCode)
                    goodsWithUnmatchedCodes.Add(link);
            }
            
            if (goodsWithUnmatchedCodes.Count > 0)
            {
                if ((_security == null || _security.CanModifySupplierCode)
                    && CustomGoodsConcur.CanModifySupplierCode)
                {
                    var dr = Logger.Ask("Сохранить коды товаров поставщика?");

                    if (dr == DialogResult.Cancel)
                        return;

                    if (dr == DialogResult.Yes)
                    {
                        foreach (var link in goodsWithUnmatchedCodes)
                        {
                            SaveCode(link);
                        }
                    }
                    else
                    {
                        SaveOneImportCodeLog(goodsWithUnmatchedCodes);
                    }
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Any unmatched link fails silently; the OK button is normally disabled in that case
        /// anyway. Otherwise warnings are gathered through OnValidateLink, and
        /// ContinueWithWarningsAndBreakOnErrors decides the result.
        /// </summary>
        private bool ValidateLinks()
        {
            foreach (DigitalInvoiceItemGoodsLink link in _links)
            {
                if (ConcurGoods.IsNullOrEmpty(link.ConcuredGoods))
                    return false;
            }

            ValidationArgs args = new ValidationArgs(_links);
            ValidationUtils.GetValidationItemSummaryWarnings(args, _links);
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
        }

        /// <summary>
        /// Shared by the Refresh button, F5, and the CheckedChanged event of every filter box.
        /// </summary>
        private void bRefresh_Click(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void label2_Click(object sender, EventArgs e)
        {
            chkPercent.Checked = !chkPercent.Checked;
        }

        /// <summary>
        /// Setting _closed stops late lookup results from touching the grids. The grid layout is
        /// saved by a separate FormClosed hook added in ApplyGoodsSettings.
        /// </summary>
        private void CustomConcurForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSettings();
            _closed = true;
        }

        /// <summary>
        /// A missing, unparsable or zero value gives 75. For example, with no stored value perc
        /// stays 0 and 75 is set, while a stored "60" sets 60.
        /// </summary>
        private void LoadSettings()
        {
            string val = Utils.RegistryLoad("DigitalInvoiceImport$CustomGoodsConcur$SimPercent", null);
            int perc;
            Int32.TryParse(val, out perc);
            nbPercent.Value = perc == 0 ? 75 : perc;
        }

        private void SaveSettings()
        {
            Utils.RegistrySave("DigitalInvoiceImport$CustomGoodsConcur$SimPercent", nbPercent.Value.ToString());
        }

        /// <summary>
        /// Leaving the percent box applies the new threshold. Every similarity match is cleared,
        /// candidates for unmatched links are reloaded when _security is a GoodsConcursion, and
        /// similarity matching runs again over all links with the new value. The filter is
        /// reapplied even without the percent permission.
        /// </summary>
        private void nbPercent_Leave(object sender, EventArgs e)
        {
            if (_security == null || _security.CanConcurByPercent)
            {
                foreach (DigitalInvoiceItemGoodsLink link in _links)
                {
                    if (link.ConcuredBy == ConcuredType.BySimilarPercent)
                    {
                        link.ConcuredGoods = null;
                    }
                }

                if (_security != null && _security is GoodsConcursion)
                {
                    CustomGoodsConcur.RefreshVariants(_links.FindAll(delegate(DigitalInvoiceItemGoodsLink l) { return ConcurGoods.IsNullOrEmpty(l.ConcuredGoods); }),
                                                      _contractor.ID_CONTRACTOR, _invoiceDate, _security);
                }

                CustomGoodsConcur.ConcurGoodsBySimPercent(_links, nbPercent.Value, _security);
            }

            ApplyFilter();
        }

        /// <summary>
        /// VAT callback for AutoCreateGoods. It returns null when the dialog is cancelled, and
        /// otherwise a map from each link to its chosen VAT. A later entry for the same link
        /// overwrites an earlier one.
        /// </summary>
        private Dictionary<DigitalInvoiceItemGoodsLink, decimal?> _AssignVat(List<DigitalInvoiceItemGoodsLink> vatLinks)
        {
            Dictionary<DigitalInvoiceItemGoodsLink, decimal?> res = new Dictionary<DigitalInvoiceItemGoodsLink, decimal?>();
            using (CustomConcurAutoCreateAssignVat form = new CustomConcurAutoCreateAssignVat())
            {
                form.Init(vatLinks);

                if (form.ShowDialog() != DialogResult.OK)
                    return null;

                foreach (DigitalInvoiceItemGoodsVat vat in form.Vats)
                {
                    if (!res.ContainsKey(vat.Link))
                        res.Add(vat.Link, null);
                    res[vat.Link] = vat.Vat;
                }
            }

            return res;
        }

        /// <summary>
        /// Works only when _security is a GoodsConcursion, and only on name columns. The cell is
        /// painted normally and marked handled, then matches are drawn over it in yellow. The first
        /// pass marks each search keyword wherever it starts a word in the value. The second pass
        /// marks each word of the value that also starts a word in the search text.
        /// </summary>
        private void OnVariantsPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (_security == null || !(_security is GoodsConcursion))
                return;

            var dataGridView = (DataGridView)sender;
            if (dataGridView == null)
                return;

            if (e.ColumnIndex < 0 || e.ColumnIndex >= dataGridView.Columns.Count)
                return;

            var dataPropertyName = dataGridView.Columns[e.ColumnIndex].DataPropertyName ?? string.Empty;
            
            if (!dataPropertyName.StartsWith("NAME"))
                return;

            if (e.RowIndex < 0 || e.RowIndex >= dataGridView.Rows.Count)
                return;

            var value = e.FormattedValue as string;
            if (string.IsNullOrEmpty(value))
                return;

            var keywords = tbSearch.Keywords;
            var tbSearchText = tbSearch.Text;
            if (keywords == null || keywords.Length == 0 || string.IsNullOrEmpty(tbSearchText))
                return;
            
            e.Paint(e.ClipBounds, e.PaintParts);
            e.Handled = true;

            foreach (var keyword in keywords)
            {
                var ki = 0;
                int ski;
                while ((ski = GetKeywordIndex(value, keyword, ki)) != -1)
                {
                    ki = ski + 1;
                    HighlightValue(value, keyword, ski, e);
                }
            }

            // The split of each distinct value is cached in _valueKeywords, since this runs for
            // every visible name cell on every repaint.
            if (!_valueKeywords.ContainsKey(value))
                _valueKeywords.Add(value, Concurence.SplitIntoKeywords(value));

            foreach (string keyword in _valueKeywords[value])
            {
                var ti = 0;
                int skt;
                while ((skt = GetKeywordIndex(tbSearchText, keyword, ti)) != -1)
                {
                    ti = skt + 1;
                    var vi = 0;
                    int svk;
                    while ((svk = GetKeywordIndex(value, keyword, vi)) != -1)
                    {
                        vi = svk + 1;
                        HighlightValue(value, keyword, svk, e);
                    }
                }
            }


        }

        /// <summary>
        /// Draws one keyword occurrence highlighted in place. The x offset is the measured width of
        /// the text before it, taken without padding, and the text is centered vertically in the
        /// cell.
        /// </summary>
        void HighlightValue(string value, string keyword, int keyIdx, DataGridViewCellPaintingEventArgs e)
        {
            var valueKeyword = value.Substring(keyIdx, keyword.Length);
            var keySize = TextRenderer.MeasureText(e.Graphics, valueKeyword, e.CellStyle.Font);
            var valueBeforeKeyword = value.Substring(0, keyIdx);
            // TextRenderer treats '&' as a mnemonic prefix and would not measure it as a visible
            // character, so it is swapped for an ordinary character before measuring.
            valueBeforeKeyword = valueBeforeKeyword.Replace('&', '7');
            var valueBeforeKeySize = TextRenderer.MeasureText(e.Graphics, valueBeforeKeyword, e.CellStyle.Font,
                e.CellBounds.Size, TextFormatFlags.NoPadding);
            TextRenderer.DrawText(e.Graphics, valueKeyword, e.CellStyle.Font,
                new Rectangle(e.CellBounds.X + valueBeforeKeySize.Width,
                    e.CellBounds.Y + (e.CellBounds.Height/2) - (keySize.Height/2), keySize.Width, keySize.Height),
                Color.Black, Color.Yellow);
        }

        /// <summary>
        /// Returns the first index at or after startIdx where keyword occurs, ignoring case, at the
        /// start of a word: index 0, or a position right after a boundary from GetWhiteSpace.
        /// Otherwise it returns -1, and a hit inside a word retries from startIdx + 1. Example:
        /// "bag" in "big bag" is found at 4, since 3 is a space. "ag" is found at 5 every time, but
        /// 4 is a letter, so the retries reach startIdx 7, past the end, and return -1.
        /// </summary>
        int GetKeywordIndex(string value, string keyword, int startIdx)
        {
            if (string.IsNullOrEmpty(value))
                return -1;

            if (string.IsNullOrEmpty(keyword))
                return -1;

            if (startIdx < 0 || startIdx >= value.Length)
                return -1;

            var ws = GetWhiteSpace(value);
            var ki = value.IndexOf(keyword, startIdx, StringComparison.InvariantCultureIgnoreCase);

            if (ki == 0 || ws.ContainsKey(ki - 1))
                return ki;

            return GetKeywordIndex(value, keyword, startIdx + 1);
        }

        /// <summary>
        /// Collects word-boundary positions into a dictionary used as a set: every character that
        /// is not a letter or digit, plus the position before a run of digits and the last digit of
        /// that run. Digits and letters that touch therefore count as separate words. Example: in
        /// "abc500mg", positions 2 and 5 are added, so "500" counts as starting at 3 and "mg" at 6.
        /// </summary>
        Dictionary<int, bool> GetWhiteSpace(string value)
        {
            var res = new Dictionary<int, bool>();
            int digitpos = 0;
            for (var i = 0; i < value.Length; i++)
            {
                var c = value[i];
                if (char.IsDigit(c) && digitpos == 0)
                {
                    digitpos = 1;
                    var prevPos = i - 1;
                    // The position before a digit run may already be marked as a separator, as
                    // with the space in "tea 500", hence the check.
                    if (prevPos >= 0 && !res.ContainsKey(prevPos))
                        res.Add(prevPos, true);
                }
                else if (!char.IsDigit(c) && digitpos > 0)
                {
                    digitpos = 0;
                    var prevPos = i - 1;
                    res.Add(prevPos, true);
                }

                if (!char.IsLetterOrDigit(c))
                {
                    res.Add(i, true);
                }
            }

            return res;
        }
    }
}
