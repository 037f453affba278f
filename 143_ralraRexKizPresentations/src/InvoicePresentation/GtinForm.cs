/*
 * Collects marking codes for one document line from a keyboard-wedge scanner, the serial-port
 * scanner, or the clipboard in debug mode, and edits them in two grids: item codes on gtinPage and
 * box codes on ssccPage. Every scan goes through KizProccessing, which parses it only for the
 * selected tab, checks it against the expected or first-scanned GTIN, rejects duplicates through
 * the _allSgtins index, and appends it to _gtinItems or _ssccItems. The lists are editable copies,
 * and the caller's list is overwritten only in GTINFormClosed when the dialog ends with OK.
 * RefreshData must run after any list change so the duplicate dictionaries match the lists again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.SerialPortStuff;

namespace ralraRex.Kiz.Presentations.InvoicePresentation
{
    public partial class GTINForm : Form
    {
        /// <summary>
        /// Quantity suffix for labelInfo; RefreshKizMeter fills it with the scanned GTIN count and
        /// _totalQuantity, e.g. 3 and 10 give "(3 из 10)".
        /// </summary>
        private const string quantityPattern = "({0} из {1})";
        private const string infoPattern = "СКАНИРУЙТЕ СЮДА";
        /// <summary>
        /// Validation chain shared by all GTIN items; the constructor appends a
        /// StructureKizItemValidation to it, so a caller-supplied order object is changed too.
        /// </summary>
        private readonly KizItemValidationOrder _validationOrder;
        /// <summary>
        /// The caller's list, cleared and refilled only on an OK close.
        /// </summary>
        private readonly IList<KizItem> _entityItems;
        private readonly List<KizItem> _gtinItems;
        private readonly List<KizItem> _ssccItems;
        /// <summary>
        /// Codes of other document lines; RefreshData indexes them with -1 so they count as
        /// duplicates but are never selected.
        /// </summary>
        private readonly IList<KizItem> _allItems;
        private readonly int _totalQuantity;
        /// <summary>
        /// GTIN that every scanned item code must match; ToolClearClick sets it to null after
        /// running actionClear.
        /// </summary>
        private string _needFullGTIN;
        private readonly string _goodsName;
        private readonly bool _disabled;
        /// <summary>
        /// GTIN of the first item code on this line; later scans must match it when _needFullGTIN
        /// is blank.
        /// </summary>
        private string _newGTIN;
        private bool _needCheckGTIN;
        /// <summary>
        /// Raised while closing with OK when validations report messages; returning false keeps the
        /// form open.
        /// </summary>
        public event Func<KizItemValidation, bool> KizItemValidationFailed;
        private Action actionClear;
        private Action actionBeforeChangeEntity;

        /// <summary>
        /// Taken from the first validation that is an ISimpleKizEntity, and stamped on every item
        /// built from a scan.
        /// </summary>
        private Guid _documentItemId;

        /// <summary>
        /// Set while MessageBoxShow is open, so OnKeyDown ignores keys meant for the message box.
        /// </summary>
        private bool _isMessageBoxShown;

        /// <summary>
        /// Main entry point; chains to the parameterless constructor so controls and handlers exist
        /// before the data is loaded.
        /// </summary>
        public GTINForm(IList<KizItem> items, IList<KizItem> allItems, bool enabled, int totalQuantity,
            string needFullGTIN, string goodsName, KizItemValidationOrder validationOrder, Action actionClear,
            Action actionBeforeChangeEntity, bool needCheckGTIN)
            : this()
        {
            _totalQuantity = totalQuantity;
            _needCheckGTIN = needCheckGTIN;
            _needFullGTIN = needFullGTIN;

            _goodsName = goodsName;
            _disabled = !enabled;

            this.actionClear = actionClear;
            this.actionBeforeChangeEntity = actionBeforeChangeEntity;

            // A blank goods name hides the goods label, and it also turns off the
            // incomplete-quantity warning on F6.
            if (!string.IsNullOrWhiteSpace(_goodsName))
            {
                labelGoods.Text = _goodsName;
                Text = $"{Text} - {_goodsName}";
            }
            else
            {
                labelGoods.Visible = false;
            }

            // Falls back to an empty order so the Add and the loop below never see null.
            _validationOrder = validationOrder ?? new KizItemValidationOrder();

            foreach (var validation in _validationOrder.Validations)
            {
                var simpleEntity = validation as ISimpleKizEntity;

                if (simpleEntity != null)
                {
                    _documentItemId = simpleEntity.ID_DOCUMENT_ITEM;

                    break;
                }
            }

            _validationOrder.Add(new StructureKizItemValidation());

            _gtinItems = new List<KizItem>();

            // Each list gets KizItemTableEditor wrappers, so grid edits change copies and not the
            // caller's items until the OK close.
            foreach (KizItem item in items)
            {
                if (!item.IsSscc())
                {
                    _gtinItems.Add(new KizItemTableEditor(item));
                }
            }

            _gtinItems.Foreach(x => x.AddValidations(_validationOrder));
          
            // An existing line fixes its GTIN from the first stored item code; with no item codes
            // the first scan sets it.
            _newGTIN = _gtinItems.Count > 0 ? _gtinItems[0].GTIN : null;

            _ssccItems = new List<KizItem>();

            foreach (KizItem item in items)
            {
                if (item.IsSscc())
                {
                    _ssccItems.Add(new KizItemTableEditor(item));
                }
            }

            _entityItems = items;
            _allItems = allItems;

            if (_disabled)
            {
                toolDelete.Enabled = false;
                toolClear.Enabled = false;
            }

            // Builds the duplicate dictionaries, binds both grids and sets the quantity label; the
            // Selected handler is attached last so the meter follows tab changes.
            RefreshItems(items);

            tabKiz.Selected += tabKiz_Selected;
        }

        /// <summary>
        /// Box codes already present, keyed by GTIN_SGTIN_SSCC; a code can already be in _allSgtins
        /// and still be added as a box while it is missing here.
        /// </summary>
        private readonly Dictionary<string, int> _currentSscc = new Dictionary<string, int>();
        /// <summary>
        /// Every known code keyed by GTIN_SGTIN_SSCC with a row index, or -1 for other document
        /// lines; KizProccessing uses it to reject repeats.
        /// </summary>
        private readonly Dictionary<string, int> _allSgtins = new Dictionary<string, int>();

        /// <summary>
        /// Collects characters from OnKeyPress until Enter hands them to KizProccessing as one
        /// scan.
        /// </summary>
        private readonly StringBuilder _sb = new StringBuilder();

        public GTINForm()
        {
            InitializeComponent();
            // Cancel by default, so closing by any route other than F6 counts as closing without
            // saving.
            DialogResult = DialogResult.Cancel;
            pictureError.Image = SystemIcons.Error.ToBitmap();
            panelBoxBorder.Visible = false;

            Shown += FormShown;
            Resize += FormResize;
            KeyDown += OnKeyDown;
            KeyPress += OnKeyPress;

            InitializeSscc();
            InitializeGtin();

            toolDelete.Click += ToolDeleteClick;
            toolClear.Click += ToolClearClick;
            FormClosing += GTINFormClosing;
            FormClosed += GTINFormClosed;

            gtinGrid.Load += GtinGridLoad;
            ssccGrid.Load += SsccGridLoad;
            DialogResult = DialogResult.Cancel;

            // Subscribes to the shared serial-port manager; Dispose removes the handler.
            InitializeSerialPort();
        }

        /// <summary>
        /// In a disabled form every column turns read-only when the grid loads, which together with
        /// the disabled buttons and the early return in KizProccessing makes the form view-only.
        /// </summary>
        private void GtinGridLoad(object sender, EventArgs e)
        {
            if (_disabled)
            {
                foreach (DataGridViewColumn c in gtinGrid.DataGridView.Columns)
                {
                    c.ReadOnly = true;
                }
            }
        }

        private void SsccGridLoad(object sender, EventArgs e)
        {
            if (_disabled)
            {
                foreach (DataGridViewColumn c in ssccGrid.DataGridView.Columns)
                {
                    c.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Full-row selection lets ToolDeleteClick map whole SelectedRows back to list items.
        /// </summary>
        private void InitializeSscc()
        {
            ssccGrid.ContextMenuGrid.Dispose();
            ssccGrid.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ssccGrid.SearchingEnabled = false;
        }

        private void InitializeGtin()
        {
            gtinGrid.ContextMenuGrid.Dispose();
            gtinGrid.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gtinGrid.DataGridView.Focus();
            gtinGrid.SearchingEnabled = false;
        }

        private void InitializeSerialPort()
        {
            SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
        }

        /// <summary>
        /// Detaching from the singleton SerialPortManager matters, because its delegate would
        /// otherwise keep this form reachable and keep calling it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            // Serial data arrives off the UI thread, so the call is queued to the form's thread
            // and the handler runs again there.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, SerialPortListenerDataReceivedEventArgs>(
                    SerialPortListenerOnDataReceived), sender, e);
                return;
            }

            // Serial scans are dropped unless this form is shown, enabled, has a live handle and
            // holds focus, so scans while another window is active are not captured here.
            if (!Visible || IsDisposed || !IsHandleCreated || !ContainsFocus || !Created || Disposing || !Enabled ||
                RecreatingHandle)
            {
                return;
            }

            KizProccessing(e.Text, e.Bytes);
        }

        /// <summary>
        /// Clears only the list of the selected tab, then rebinds both grids.
        /// </summary>
        private void ToolClearClick(object sender, EventArgs e)
        {
            CurrentItems.Clear();
            gtinGrid.DataSource = null;
            gtinGrid.DataSource = _gtinItems;
            ssccGrid.DataSource = null;
            ssccGrid.DataSource = _ssccItems;

            if (_gtinItems.Count == 0)
            {
                _newGTIN = null;
            }

            // RefreshData rebuilds the duplicate index so the cleared codes can be scanned again.
            RefreshItems();
            RefreshData();


            // The caller's clear action runs and the required GTIN is dropped, so later item codes
            // are checked only against _newGTIN.
            if (actionClear != null)
            {
                actionClear();
                _needFullGTIN = null;
            }
        }

        private void ToolDeleteClick(object sender, EventArgs e)
        {
            // Selected rows map to items by row index, which holds because the grid is bound
            // straight to this list.
            List<KizItem> items = CurrentItems;

            List<KizItem> selectedItems = CurrentGrid.DataGridView.SelectedRows.Cast<DataGridViewRow>()
                .Select(row => items[row.Index]).ToList();

            // Grids are unbound while items are removed, so they never draw from a list that is
            // changing.
            gtinGrid.DataSource = null;
            ssccGrid.DataSource = null;
            int index = 0;

            // Each selected item is removed by reference; index ends at the list position of the
            // last removed item, which becomes the row selected afterwards.
            while (true)
            {
                KizItem gtinItem = selectedItems.Count > 0 ? selectedItems[0] : null;

                if (gtinItem == null)
                {
                    break;
                }

                selectedItems.RemoveAt(0);
                int currentIndex = 0;

                foreach (KizItem currentGtinItem in items)
                {
                    if (ReferenceEquals(gtinItem, currentGtinItem))
                    {
                        items.RemoveAt(currentIndex);

                        break;
                    }

                    currentIndex++;
                }

                index = currentIndex;
            }

            // Clamps the selection after removal, e.g. removing the last of 5 rows leaves index 4
            // with 4 items, so row 3 is selected.
            if (index >= CurrentItems.Count)
            {
                index = CurrentItems.Count > 0 ? CurrentItems.Count - 1 : 0;
            }

            gtinGrid.DataSource = _gtinItems;
            ssccGrid.DataSource = _ssccItems;

            if (_gtinItems.Count == 0)
            {
                _newGTIN = null;
            }

            RefreshData();

            RefreshItems(index);
        }

        /// <summary>
        /// Rebuilds the duplicate index, rebinds both grids and selects their first rows; rebinding
        /// by setting null first makes the grids reread plain List&lt;T&gt; data, which raises no
        /// change events.
        /// </summary>
        private void RefreshItems(IList<KizItem> items)
        {
            RefreshData();

            gtinGrid.DataSource = null;
            gtinGrid.DataSource = _gtinItems;
            ssccGrid.DataSource = null;
            ssccGrid.DataSource = _ssccItems;

            SelectFirstRow(gtinGrid);
            SelectFirstRow(ssccGrid);

            gtinGrid.DataGridView.Invalidate();
            ssccGrid.DataGridView.Invalidate();
            RefreshKizMeter();
        }

        /// <summary>
        /// Same rebinding as the overload above, but selects the given row only in the grid of the
        /// selected tab.
        /// </summary>
        private void RefreshItems(int index = 0)
        {
            CurrentGrid.RefreshData();

            gtinGrid.DataSource = null;
            gtinGrid.DataSource = _gtinItems;
            ssccGrid.DataSource = null;
            ssccGrid.DataSource = _ssccItems;

            SelectRow(index);

            CurrentGrid.DataGridView.Invalidate();

            RefreshKizMeter();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (_isMessageBoxShown)
            {
                return;
            }

            // KeyPreview is set in the designer, so these keys reach the form before the focused
            // grid.
            switch (e.KeyCode)
            {
                case Keys.F1:
                    // Debug mode only: each non-blank clipboard line is cleaned by ProcessKiz and
                    // handled as a separate scan.
                    if (GTINUtils.As<bool>(Kz<GTINDebugMode>.As))
                    {
                        var text = Clipboard.GetText();

                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            List<string> items = text.Trim().Split(Environment.NewLine.ToCharArray()).Where(w => !string.IsNullOrWhiteSpace(w)).Select(ss => ss.Trim()).ToList();

                            foreach (var item in items)
                            {
                                var it = KizSpecialSymbolsVerifier.ProcessKiz(item);

                                KizProccessing(it);

                                _sb.Length = 0;
                            }
                        }

                        e.SuppressKeyPress = true;
                    }

                    break;

                // Setting SuppressKeyPress stops the Enter KeyPress, so no newline enters the
                // buffer; the buffer is handed over and cleared for the next scan.
                case Keys.Enter:
                    string s = _sb.ToString();

                    KizProccessing(s);

                    _sb.Length = 0;

                    e.SuppressKeyPress = true;

                    break;

                case Keys.Escape:
                    e.SuppressKeyPress = true;
                    DialogResult = DialogResult.Cancel;
                    Close();

                    break;

                // F6 saves: if a goods name was given and fewer codes than _totalQuantity are on
                // the selected tab, the user must confirm with OK.
                case Keys.F6:
                    e.SuppressKeyPress = true;

                    if (!string.IsNullOrWhiteSpace(_goodsName) && CurrentItems.Count < _totalQuantity)
                    {
                        string message = $"Для товара {_goodsName} введены не все коды";

                        if (MessageBoxShow(message, "Предупреждения", MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    DialogResult = DialogResult.OK;
                    Close();

                    break;
            }
        }

        /// <summary>
        /// Keyboard-wedge scanners type the code, so every character is buffered until Enter.
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            _sb.Append(e.KeyChar);
        }

        /// <summary>
        /// Parsers run in order GTIN bytes, GTIN string, SSCC bytes, SSCC string; each returns null
        /// unless its grid is the selected one, so only the selected tab's kind of code can be
        /// produced.
        /// </summary>
        private void KizProccessing(string s, byte[] bytes = null)
        {
            if (_disabled)
            {
                return;
            }

            KizItem item = GetItemGtinBytes(bytes) ?? GetItemGtinString(s) ?? GetItemSsccBytes(bytes) ?? GetItemSsccString(s);

            if (item == null)
            {
                return;
            }

            // For item codes: with a required GTIN the tab must not be full and the code must
            // match it; otherwise the code must match the first-scanned GTIN, or it becomes that
            // GTIN.
            if (_needCheckGTIN && !item.IsSscc())
            {
                if (!string.IsNullOrWhiteSpace(_needFullGTIN))
                {
                    // A _totalQuantity of 0 turns off the full-tab check.
                    if (_totalQuantity != 0 && _totalQuantity == CurrentItems.Count)
                    {
                        ValidationUtils.ShowError(
                            $"Требуемое количество товара ({_totalQuantity}) уже отсканировано");

                        return;
                    }

                    if (string.Compare(_needFullGTIN, item.GTIN, StringComparison.CurrentCulture) != 0)
                    {
                        ValidationUtils.ShowError("Введенный код маркировки не соответствует товару из накладной");

                        return;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(_newGTIN))
                {
                    if (string.Compare(_newGTIN, item.GTIN, StringComparison.CurrentCulture) != 0)
                    {
                        ValidationUtils.ShowError("Введенный код маркировки не соответствует ранее отсканированным товарам");

                        return;
                    }
                }
                else
                {
                    _newGTIN = item.GTIN;
                }
            }

            item.AddValidations(_validationOrder);

            string gtinSgtinSscc = item.GTIN_SGTIN_SSCC;
            List<KizItem> items = CurrentItems;

            // A new code is recorded with the value items.Count - 1, read before AddKizItem
            // appends, and box codes are also entered in _currentSscc.
            if (!_allSgtins.ContainsKey(gtinSgtinSscc))
            {
                _allSgtins.Add(gtinSgtinSscc, items.Count - 1);

                if (item.IsSscc())
                {
                    _currentSscc[gtinSgtinSscc] = items.Count - 1;
                }

                AddKizItem(items, item);
            }
            else
            {
                // A known code is still added as a box if it is an SSCC not yet on the box list.
                if (item.IsSscc() && !_currentSscc.ContainsKey(gtinSgtinSscc))
                {
                    _currentSscc.Add(gtinSgtinSscc, items.Count - 1);

                    AddKizItem(items, item);
                }
                else
                {
                    // For a repeat, the row is looked up by the raw scanned text; a miss gives 0
                    // and -1 is ignored by SelectRow.
                    SelectRow(GetIndex(s));

                    // With the option off a modal message is shown; with it on the inline error
                    // panel is shown instead.
                    if (!Kz.Config.BlockRepeatedKizSysOption)
                    {
                        MessageBoxShow("Повторное сканирование КИЗ", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);

                        return;
                    }

                    ShowError();
                }
            }
        }

        /// <summary>
        /// Appends the item, selects and scrolls to the new last row, and hides any inline error.
        /// </summary>
        private void AddKizItem(List<KizItem> items, KizItem item)
        {
            items.Add(item);

            // Tag receives a deferred LINQ query: each time it is enumerated it pairs list items
            // with their _allSgtins values and sorts by those values, so it reflects the list and
            // dictionary as they are then.
            item.Tag = items.Join(_allSgtins, sortedAsVisibleInGrid => sortedAsVisibleInGrid.GTIN_SGTIN_SSCC, sortedAsScanned => sortedAsScanned.Key, (sortedAsVisibleInGrid, sortedAsScanned) => new { sortedAsVisibleInGrid, sortedAsScanned }).OrderBy(e => e.sortedAsScanned.Value).Select(e => new Tuple<int, KizItem>(e.sortedAsScanned.Value, e.sortedAsVisibleInGrid));

            RefreshItems(items.Count - 1);

            CurrentGrid.DataGridView.FirstDisplayedScrollingRowIndex = CurrentGrid.DataGridView.RowCount - 1;

            CloseError();
        }

        /// <summary>
        /// Builds a box item from typed text; text of three characters or fewer after trimming is
        /// rejected.
        /// </summary>
        private KizItem GetItemSsccString(string s)
        {
            if (CurrentGrid != ssccGrid)
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }

            s = s.Trim();

            if (s.Length <= 3)
            {
                return null;
            }

            s = GTINUtilsEx.KizCorrect(Kz.UI, s);

            // GTIN_SGTIN keeps the corrected full text while SSCC is replaced by the parsed box
            // barcode; QUANTITY starts at 1, which CheckSSCC asks about on save.
            var result = new KizItem
            {
                SSCC = s,
                GTIN_SGTIN = s,
                ID_DOCUMENT_ITEM = _documentItemId,
                QUANTITY = 1
            };

            result.SSCC = KizParser.ParseBoxBarcode(result.SSCC);

            return result;
        }

        /// <summary>
        /// Raw serial bytes become a box item without parsing here, as long as the box tab is
        /// selected.
        /// </summary>
        private KizItem GetItemSsccBytes(byte[] bytes)
        {
            if (CurrentGrid != ssccGrid)
            {
                return null;
            }

            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            var result = new KizItem
            {
                KIZ_BYTES = bytes,
                ID_DOCUMENT_ITEM = _documentItemId,
                QUANTITY = 1
            };

            return result;
        }

        /// <summary>
        /// Parsing is done by KizController; this wrapper only limits it to the GTIN tab and adds
        /// the document line id.
        /// </summary>
        private KizItem GetItemGtinString(string s)
        {
            if (CurrentGrid != gtinGrid)
            {
                return null;
            }

            KizItem result = KizController.GetItemGtinString(s);

            if (result != null)
            {
                result.ID_DOCUMENT_ITEM = _documentItemId;
            }

            return result;
        }

        private KizItem GetItemGtinBytes(byte[] bytes)
        {
            if (CurrentGrid != gtinGrid)
            {
                return null;
            }

            KizItem result = KizController.GetItemGtinBytes(bytes);

            if (result != null)
            {
                result.ID_DOCUMENT_ITEM = _documentItemId;
            }

            return result;
        }

        /// <summary>
        /// Rebuilds both dictionaries from the lists: item codes and box codes store their own list
        /// positions, only the first occurrence of a key is kept, and codes from other lines get
        /// -1.
        /// </summary>
        private void RefreshData()
        {
            _currentSscc.Clear();
            _allSgtins.Clear();

            for (int i = 0; i < _gtinItems.Count; i++)
            {
                string gtinSgtinSscc = _gtinItems[i].GTIN_SGTIN_SSCC;

                if (!_allSgtins.ContainsKey(gtinSgtinSscc))
                {
                    _allSgtins.Add(gtinSgtinSscc, i);
                }
            }

            for (int i = 0; i < _ssccItems.Count; i++)
            {
                string gtinSgtinSscc = _ssccItems[i].GTIN_SGTIN_SSCC;

                if (!_allSgtins.ContainsKey(gtinSgtinSscc))
                {
                    _allSgtins.Add(gtinSgtinSscc, i);
                }

                if (!_currentSscc.ContainsKey(gtinSgtinSscc))
                {
                    _currentSscc.Add(gtinSgtinSscc, i);
                }
            }

            foreach (KizItem item in _allItems)
            {
                string gtinSgtinSscc = item.GTIN_SGTIN_SSCC;

                if (!_allSgtins.ContainsKey(gtinSgtinSscc))
                {
                    _allSgtins.Add(gtinSgtinSscc, -1);
                }
            }
        }

        /// <summary>
        /// Validation runs only for an OK close with a subscriber and at least one code; order is
        /// GTIN consistency, then box quantities, then the validation chain.
        /// </summary>
        private void GTINFormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;

            if (DialogResult != DialogResult.OK || KizItemValidationFailed == null)
            {
                return;
            }

            if (_gtinItems.Count == 0 && _ssccItems.Count == 0)
            {
                return;
            }

            e.Cancel = !CheckGTIN();

            if (e.Cancel)
            {
                return;
            }

            e.Cancel = !CheckSSCC();

            if (e.Cancel)
            {
                return;
            }

            // Only results with a message are kept; any Error makes the combined result an error,
            // otherwise it is a warning, and the subscriber decides whether closing continues.
            var validations = _gtinItems.Select(x => _validationOrder.Validate(x)).Where(y => !string.IsNullOrWhiteSpace(y.Message)).ToList();
            validations.AddRange(_ssccItems.Select(x => _validationOrder.Validate(x)).Where(y => !string.IsNullOrWhiteSpace(y.Message)));

            string message = string.Join(Environment.NewLine, validations.Select(x => x.Message));

            if (!string.IsNullOrWhiteSpace(message))
            {
                bool isError = validations.Select(x => x.ValidationType).Any(y => y == EKizItemValidationType.Error);

                e.Cancel = !KizItemValidationFailed(isError ? KizItemValidation.Error(message) : KizItemValidation.Warning(message));
            }
        }

        /// <summary>
        /// On OK the caller's list is rebuilt from fresh KizItem copies, with validations removed
        /// from item codes first; on cancel only the validations are removed, leaving the caller's
        /// list untouched.
        /// </summary>
        private void GTINFormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (actionBeforeChangeEntity != null)
                {
                    // Cleared after it runs so the action is used only once.
                    actionBeforeChangeEntity();
                    actionBeforeChangeEntity = null;
                }

                _entityItems.Clear();

                foreach (var gtinItem in _gtinItems)
                {
                    gtinItem.RemoveValidations();
                    _entityItems.Add(new KizItem(gtinItem));
                }

                foreach (var ssccItem in _ssccItems)
                {
                    _entityItems.Add(new KizItem(ssccItem));
                }
            }
            else
            {
                _gtinItems.Foreach(x => x.RemoveValidations());
            }

            // Handlers are detached here, while the serial-port handler stays attached until
            // Dispose.
            KeyDown -= OnKeyDown;
            KeyPress -= OnKeyPress;
            toolDelete.Click -= ToolDeleteClick;
            toolClear.Click -= ToolClearClick;
            FormClosing -= GTINFormClosing;
            FormClosed -= GTINFormClosed;
            tabKiz.Selected -= tabKiz_Selected;

            if (actionClear != null)
            {
                actionClear = null;
            }
        }

        /// <summary>
        /// The box list when the box tab is selected, the item list in every other case, including
        /// when no tab is selected.
        /// </summary>
        private List<KizItem> CurrentItems
        {
            get { return tabKiz.SelectedTab != ssccPage ? _gtinItems : _ssccItems; }
        }

        /// <summary>
        /// Returns 0 for null or unknown text; the stored value may be -1 for codes of other lines.
        /// </summary>
        private int GetIndex(string s)
        {
            if (s == null)
            {
                return 0;
            }

            return !_allSgtins.ContainsKey(s) ? 0 : _allSgtins[s];
        }

        private void RefreshKizMeter()
        {
            // The box tab and a _totalQuantity of int.MaxValue show the plain prompt with no
            // count.
            if (tabKiz.SelectedTab == ssccPage || _totalQuantity == int.MaxValue)
            {
                labelInfo.Text = infoPattern;
            }
            else
            {
                var qnt = string.Format(quantityPattern, _gtinItems.Count, _totalQuantity);
                labelInfo.Text = string.Concat(infoPattern, " ", qnt);
            }
        }

        private void tabKiz_Selected(object sender, TabControlEventArgs e)
        {
            RefreshKizMeter();
        }

        /// <summary>
        /// Sizes the inline error panel to its text: e.g. a 150 px text width plus 73 for the icon
        /// and 2 for the border gives 225, then it is clamped to at least 200 and at most the form
        /// width.
        /// </summary>
        private void FormShown(object sender, EventArgs e)
        {
            labelCaption.Text = "Ошибка";
            labelMessage.Text = "Повторное сканирование КИЗ";

            var widthText = TextWidth(labelMessage.Font, labelMessage.Text) + labelMessage.Padding.Left + labelMessage.Padding.Right;
            panelBoxBorder.Width = widthText + pictureError.Width + panelBoxBorder.Padding.Left + panelBoxBorder.Padding.Right;

            panelBoxBorder.Width = panelBoxBorder.Width > 200 ? panelBoxBorder.Width : 200;
            panelBoxBorder.Width = panelBoxBorder.Width < Width ? panelBoxBorder.Width : Width;

            FormResize(sender, e);
        }

        /// <summary>
        /// Keeps the error panel centred over the form.
        /// </summary>
        private void FormResize(object sender, EventArgs e)
        {
            panelBoxBorder.Left = (Width - panelBoxBorder.Width) / 2;
            panelBoxBorder.Top = (Height - panelBoxBorder.Height) / 2;
        }

        protected TableEditorControl CurrentGrid => tabKiz.SelectedTab == ssccPage ? ssccGrid : gtinGrid;

        protected void SelectFirstRow(TableEditorControl grid = null)
        {
            SelectRow(0, grid);
        }

        protected void SelectLastRow(TableEditorControl grid = null)
        {
            SelectRow(CurrentGrid.DataGridView.Rows.Count - 1, grid);
        }

        /// <summary>
        /// Out-of-range indexes, including -1 and any index on an empty grid, are ignored;
        /// otherwise the selection is replaced by that single row.
        /// </summary>
        protected void SelectRow(int index, TableEditorControl grid = null)
        {
            if (grid == null)
            {
                grid = CurrentGrid;
            }

            if (index < 0 || index >= grid.DataGridView.Rows.Count)
            {
                return;
            }

            foreach (DataGridViewRow row in grid.DataGridView.SelectedRows)
            {
                row.Selected = false;
            }

            grid.DataGridView.Rows[index].Selected = true;
        }

        private void PictureCloseClick(object sender, EventArgs e)
        {
            panelBoxBorder.Visible = false;
        }

        /// <summary>
        /// Measures on a scratch 10x10 bitmap, truncates the width to whole pixels and adds 10 px.
        /// </summary>
        private static int TextWidth(Font font, string text)
        {
            var bm = new Bitmap(10, 10);
            float resultWidth;
            int width;

            using (Graphics graphics = Graphics.FromImage(bm))
            {
                resultWidth = graphics.MeasureString(text, font).Width;
                width = (int)resultWidth + 10;
            }

            return width;
        }

        public void ShowError()
        {
            panelBoxBorder.Visible = true;
        }

        public void CloseError()
        {
            panelBoxBorder.Visible = false;
        }

        /// <summary>
        /// Flags show which tab pages are present; the setter adds or removes gtinPage at position
        /// 0 and ssccPage at position 1 to match the flags.
        /// </summary>
        public GTINFormMode Mode
        {
            get
            {
                var mode = GTINFormMode.None;

                if (PageIndexOf(gtinPage) > -1)
                {
                    mode |= GTINFormMode.Gtin;
                }

                if (PageIndexOf(ssccPage) > -1)
                {
                    mode |= GTINFormMode.Sscc;
                }

                return mode;
            }

            set
            {
                SetTabPage(gtinPage, 0, GTINFormMode.Gtin, value);
                SetTabPage(ssccPage, 1, GTINFormMode.Sscc, value);
            }
        }

        /// <summary>
        /// A page whose flag is set is inserted only if missing; a page whose flag is clear is
        /// removed only if present.
        /// </summary>
        private void SetTabPage(TabPage page, int indexPage, GTINFormMode modePage, GTINFormMode mode)
        {
            int index = PageIndexOf(page);

            if ((mode & modePage) == modePage)
            {
                if (index == -1)
                {
                    tabKiz.TabPages.Insert(indexPage, page);
                }
            }
            else
            {
                if (index > -1)
                {
                    tabKiz.TabPages.RemoveAt(index);
                }
            }
        }

        private int PageIndexOf(TabPage page)
        {
            for (int i = 0; i < tabKiz.TabCount; i++)
            {
                if (tabKiz.TabPages[i] == page)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// With _needCheckGTIN set, all non-blank item GTINs must be equal by ordinal comparison;
        /// the first mismatch shows an error and blocks the close.
        /// </summary>
        private bool CheckGTIN()
        {
            string gtin = null;

            foreach (var item in _gtinItems)
            {
                if (_needCheckGTIN)
                {
                    if (!string.IsNullOrWhiteSpace(item.GTIN))
                    {
                        if (string.IsNullOrWhiteSpace(gtin))
                        {
                            gtin = item.GTIN;
                        }
                        else
                        {
                            if (string.CompareOrdinal(gtin, item.GTIN) != 0)
                            {
                                ValidationUtils.ShowError("КИЗ-ы с разными кодами маркировки товара");

                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Gathers every box whose quantity is 1 into one warning; the answer to the Yes/No prompt
        /// decides whether closing goes on.
        /// </summary>
        private bool CheckSSCC()
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in _ssccItems)
            {
                if (item.QUANTITY == 1)
                {
                    sb.AppendFormat(
                        "На короб \"{0}\"{1}установлено кол-во вторичных упаковок в коробе равное 1.{1}Вы уверены, что в коробе содержится 1 уп. ?{1}{1}",
                        item.GTIN_SGTIN_SSCC, Environment.NewLine);
                }
            }

            if (sb.Length > 0)
            {
                return ValidationUtils.ShowWarnYesNo(sb.ToString(), false);
            }

            return true;
        }

        /// <summary>
        /// The flag stays raised while the modal box is open, and the finally block clears it even
        /// if Show throws.
        /// </summary>
        private DialogResult MessageBoxShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            try
            {
                _isMessageBoxShown = true;

                return MessageBox.Show(text, caption, buttons, icon);
            }
            finally
            {
                _isMessageBoxShown = false;
            }
        }
    }
}
