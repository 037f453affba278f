/*
 * Runs receipt control for one invoice: lines are marked controlled either by matching a product
 * barcode or by collecting marking codes (KIZ) whose quantities add up to the line's QUANTITY.
 * Input comes from the serial-port scanner, the barcode box, or the manual KIZ dialog. Lookups run
 * on a worker task, and the result is applied back through ControlAndUiUpdate, which flags lines
 * as controlled and removes them from _notControlledItems. Codes that match no open line are
 * stored as scanned SGTINs and shown grouped by GTIN in the lower grids, from where they can be
 * bound automatically or by hand, or filled in from the info service. The scanner subscription
 * made in the constructor is removed again in OnClosed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ralraRex.Controls;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.BusinessObjects.PlanFactKiz;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.SerialPortStuff;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Invoice.Client.Views.InvoiceControl;

namespace ralraRex.Invoice.Client.Views
{
    public sealed partial class InvoiceControlByBarcodeForm : Form
    {
        private readonly INVOICE_ITEM_BL _invoiceItemBl = new INVOICE_ITEM_BL();
        private readonly SGTIN_BL _sgtinBl = new SGTIN_BL();
        /// <summary>
        /// Lock object for the check-then-add of a KIZ onto a line in HandleKizString, which runs
        /// inside worker tasks.
        /// </summary>
        private readonly object _kizSync = new object();

        private INVOICE _invoice;
        /// <summary>
        /// Backs the upper-left grid; tecItems_SelectionChanged and tsmiManualBindingKiz_Click
        /// index this list directly with tecItems.CurrentRowIndex.
        /// </summary>
        private IList<INVOICE_ITEM> _notControlledItems;
        
        /// <summary>
        /// Scanned SGTINs of this invoice that are not yet bound to any line, grouped by GTIN;
        /// ReLoadScannedGtinGroups rebuilds it and rebinds the lower-left grid.
        /// </summary>
        private IList<SCANNED_GTIN_GROUP> _scannedGtinGroups;

        /// <summary>
        /// Planned SGTINs of the invoice, loaded once and compared per line against the scanned
        /// ones in the plan/fact grid.
        /// </summary>
        private List<PLAN_SGTIN> _planSgtinList;

        public InvoiceControlByBarcodeForm(INVOICE invoice)
        {
            InitializeComponent();

            // The scanner subscription starts here, before the invoice data is loaded, and lasts
            // until OnClosed.
            InitializeSerialPortListener();

            InitializeBusinessLogic(invoice);
        }

        private void InitializeSerialPortListener()
        {
            SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
        }

        private void InitializeBusinessLogic(INVOICE invoice)
        {
            Text = $"Контроль ПН №{invoice.MNEMOCODE}";
            _invoice = invoice;

            // A line stays open if it is not flagged controlled or its KIZ do not cover its
            // quantity; for example, QUANTITY 5 with KIZ quantities 1+1+1=3 stays open even when
            // IS_CONTROLLED is true.
            _notControlledItems =
                _invoice.Items.Where(x => (
                    !x.IS_CONTROLLED || x.QUANTITY > x.Kiz.Sum(k => k.QUANTITY)))
                    .ToList();

            bsTecItems.DataSource = _notControlledItems;
            tecItems.DataSource = bsTecItems;
            tecItems.DataGridView.SelectionChanged += tecItems_SelectionChanged;

            // Loaded before the next subscription, because tecKizNoItemsEx_SelectionChanged
            // dereferences _scannedGtinGroups as soon as it fires.
            ReLoadScannedGtinGroups();

            tecNoItems.DataGridView.SelectionChanged += tecKizNoItemsEx_SelectionChanged;

            _planSgtinList = _sgtinBl.LoadPlanSgtinList(_invoice.ID_INVOICE_GLOBAL);

            // Lines whose KIZ already sum exactly to QUANTITY are closed at once; this also
            // catches a line with QUANTITY 0 and no KIZ, since an empty sum is 0.
            _invoice.Items.Where(i => i.QUANTITY == i.Kiz.Sum(a => a.QUANTITY)).Foreach(item =>
            {
                ControlAndUiUpdate(new List<INVOICE_ITEM> { item });
            });
        }

        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            // Raw scanner bytes are passed along so HandleKizString can use them instead of
            // parsing the text.
            CheckBarcode(e.Text, e.Bytes);
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bCheckBarcode_Click(object sender, EventArgs e)
        {
            // Typed input carries no bytes, so the KIZ path works from the corrected text.
            CheckBarcode(txtBarcode.Text, null);
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                CheckBarcode(txtBarcode.Text, null);
            }
        }

        /// <summary>
        /// Empty input is ignored. Otherwise the lookup runs on a worker, and the continuation runs
        /// on the synchronization context captured here, so the grid updates happen back on the
        /// calling thread.
        /// </summary>
        private void CheckBarcode(string barcode, byte[] bytes)
        {
            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }

            var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            HandleBarcodeAsync(barcode, bytes).ContinueWith(ControlAndUiUpdate, taskScheduler);
        }

        private Task<List<INVOICE_ITEM>> HandleBarcodeAsync(string barcode, byte[] bytes)
        {
            return Task.Factory.StartNew(() =>
            {
                var items = HandleBarcodeString(barcode);

                // A product barcode is tried first; the text is treated as a KIZ only if no
                // non-KIZ line matched it.
                if (items == null || items.Count <= 0)
                {
                    items = HandleKizString(barcode, bytes);
                }

                return items;
            });
        }

        private void ControlAndUiUpdate(Task<List<INVOICE_ITEM>> task)
        {
            // A worker fault is reported here; Result would rethrow it as AggregateException.
            if (task.IsFaulted)
            {
                Logger.ErrorException(task.Exception);
                MessageBox.Show(this, task.Exception.GetBaseException().Message, "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ControlAndUiUpdate((List<INVOICE_ITEM>)null);
                return;
            }
            ControlAndUiUpdate(task.Result);
        }

        /// <summary>
        /// Null means no line was closed; the grids are still refreshed and the barcode box is
        /// cleared, so each scan ends with an empty input box.
        /// </summary>
        private void ControlAndUiUpdate(List<INVOICE_ITEM> items)
        {
            if (items != null)
            {
                foreach (INVOICE_ITEM item in items)
                {
                    item.IS_CONTROLLED = true;
                    // Removal is by reference, so the same objects that sit in _invoice.Items
                    // leave the open list; ResetBindings then makes both grids re-read their
                    // lists.
                    _notControlledItems.Remove(item);
                }

                bsTecItems.ResetBindings(false);
                bsTecNoItems.ResetBindings(false);
            }
            tecItems.RefreshData();
            tecNoItems.RefreshData();
            txtBarcode.Text = string.Empty;
        }

        private List<INVOICE_ITEM> HandleBarcodeString(string code)
        {
            // Only lines without KIZ tracking can be closed by a plain product barcode.
            var notKizItems = _invoice.Items.Where(i => !i.IS_KIZ).ToList();

            if (notKizItems.Count <= 0)
            {
                return null;
            }

            var sb = new StringBuilder("(");

            // The 1=0 seed lets every term start with OR; for goods 7 and 9 the filter becomes
            // "(1=0 OR ID_GOODS = 7 OR ID_GOODS = 9) AND DATE_DELETED IS NULL".
            sb.Append(notKizItems.Aggregate("1=0", (a, i) => a + $" OR ID_GOODS = {i.ID_GOODS}"));

            sb.Append(") AND DATE_DELETED IS NULL");

            var filter = sb.ToString();

            var bcList = new Dictionary.Server.BAR_CODE_BL().List(filter, true) as List<Dictionary.BusinessObjects.BAR_CODE>;

            if (bcList == null)
            {
                return null;
            }

            var barcode = bcList.Find(bc => bc.CODE == code);

            if (barcode == null)
            {
                return null;
            }

            // Returns every non-KIZ line of the scanned goods whose own BAR_CODE is among the
            // loaded codes, so one scan can close several lines at once.
            return notKizItems.Where(i => i.ID_GOODS == barcode.ID_GOODS && bcList.Any(bc => bc.CODE == i.BAR_CODE)).ToList();
        }

        /// <summary>
        /// Builds a one-unit KizItem from the raw scanner bytes or from the corrected text, then
        /// tries to attach it to the single open KIZ line whose SGTIN list contains it. It returns
        /// that line only when this KIZ completes its quantity; otherwise it returns null.
        /// </summary>
        private List<INVOICE_ITEM> HandleKizString(string code, byte[] bytes)
        {
            var kizItem = new KizItem();
            string str;

            if (bytes != null && bytes.Length > 0)
            {
                kizItem.KIZ_BYTES = bytes;
                kizItem.QUANTITY = 1;
            }
            else
            {
                str = code.Trim();

                str = GTINUtilsEx.KizCorrect(Kz.UI, str);

                kizItem.KIZ = str;

                kizItem.QUANTITY = 1;
            }

            // A code with no readable GTIN is not treated as a KIZ at all, and nothing is stored.
            if (kizItem.GTIN is null)
                return null;

            INVOICE_ITEM item = null;

            var l = _invoice.Items.Where(itm => itm.IS_KIZ && !itm.IS_CONTROLLED);
            var ll = l.Where(itm => itm.SGTINs.Any(sgtin => sgtin.SGTIN_IDENTIFIER == kizItem.GTIN_SGTIN));
            
            // With zero or several candidate lines the code is not attached; it is stored as an
            // unbound scanned SGTIN, and item stays null, so the locked block returns null.
            if (ll.Count() == 1)
            {
                item = ll.First();
            }
            else
            {
                AddNewScannedSgtin(kizItem);
            }

            lock (_kizSync)
            {
                // Skips a line that is already full or that already holds the same KIZ text, so
                // scanning the same code again adds nothing.
                if (item is null || item.Kiz.Sum(a => a.QUANTITY) >= item.QUANTITY || item.Kiz.Any(x => x.KIZ == kizItem.KIZ))
                {
                    return null;
                }

                kizItem.ID_DOCUMENT = _invoice.ID_INVOICE_GLOBAL;
                kizItem.ID_DOCUMENT_ITEM = item.ID_INVOICE_ITEM_GLOBAL;

                item.Kiz.Add(kizItem);
            }

            // This runs on the worker task, so the binding reset is marshalled to the grid's
            // thread with Invoke.
            tecItems.Invoke(new Action(() => bsTecItems.ResetBindings(false)));

            if (item.QUANTITY == item.Kiz.Sum(a => a.QUANTITY))
                return new List<INVOICE_ITEM> { item };

            return null;
        }

        /// <summary>
        /// Used by the binding menus on the UI thread: turns a stored scanned SGTIN into a one-unit
        /// KizItem on the given line, skipping duplicates and codes without a GTIN, and closes the
        /// line once its quantity is reached.
        /// </summary>
        private void HandleKizString(INVOICE_ITEM item, SGTIN sgtin)
        {
            var kizItem = new KizItem();

            var str = sgtin.SGTIN_IDENTIFIER.Trim();

            str = GTINUtilsEx.KizCorrect(Kz.UI, str);

            kizItem.KIZ = str;

            kizItem.QUANTITY = 1;

            if (item.Kiz.Any(x => x.KIZ == kizItem.KIZ) || kizItem.GTIN is null)
            {
                return;
            }

            kizItem.ID_DOCUMENT = _invoice.ID_INVOICE_GLOBAL;
            kizItem.ID_DOCUMENT_ITEM = item.ID_INVOICE_ITEM_GLOBAL;

            item.Kiz.Add(kizItem);

            if (item.QUANTITY == item.Kiz.Sum(a => a.QUANTITY))
                ControlAndUiUpdate(new List<INVOICE_ITEM> { item });

            bsTecItems.ResetBindings(false);
        }

        private void AddNewScannedSgtin(KizItem kizItem)
        {
            // Inserts only if no shown group already holds this SGTIN, so repeated scans of an
            // unmatched code do not create duplicate rows.
            var notBindedGroupByGtin = _scannedGtinGroups.All(a => a.Items.All(k => k.SGTIN_IDENTIFIER != kizItem.GTIN_SGTIN));

            if (notBindedGroupByGtin)
            {
                _sgtinBl.Insert(new SGTIN
                {
                    ID_INVOICE_GLOBAL = _invoice.ID_INVOICE_GLOBAL,
                    NUMBER = 1,
                    SGTIN_IDENTIFIER = kizItem.GTIN_SGTIN,
                    SCANNED = true,
                });

                // Called from the worker path, so the reload that rebinds grids goes through
                // Invoke.
                tecNoItems.Invoke(new Action(ReLoadScannedGtinGroups));
            }
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            // Leaving with open lines needs confirmation, and No is the default button.
            if (_notControlledItems.Count > 0 && MessageBox.Show(this,
                    "Не все товары проконтролированы. Закончить?", "Внимание", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Detaches from the singleton manager so later scans no longer reach this closed form.
            SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
            base.OnClosed(e);
        }

        private void buttonKiz_Click(object sender, EventArgs e)
        {
            // Ввод КИЗ текущей непроконтролированной позиции вручную (как в форме накладной).
            var item = bsTecItems.Current as INVOICE_ITEM;
            // Only KIZ-tracked lines open the manual dialog.
            if (item == null || !item.IS_KIZ)
            {
                return;
            }

            // КИЗ остальных позиций накладной - для контроля повторов.
            var kizList = _invoice.Items.Where(other => !ReferenceEquals(other, item)).SelectMany(other => other.Kiz).ToList();

            // A false result leaves the line untouched and skips the refresh.
            if (!Kz.UI.LoadKiz(item.Kiz, kizList, true, false, Convert.ToInt32(item.QUANTITY)))
            {
                return;
            }

            item.KizSumRenew();
            // IDs are stamped on every KIZ of the line, including those the dialog just added.
            foreach (var kizItem in item.Kiz)
            {
                kizItem.ID_DOCUMENT = _invoice.ID_INVOICE_GLOBAL;
                kizItem.ID_DOCUMENT_ITEM = item.ID_INVOICE_ITEM_GLOBAL;
            }

            // Позиция закрывается, когда КИЗ покрывают её количество.
            ControlAndUiUpdate(item.QUANTITY == item.Kiz.Sum(a => a.QUANTITY) ? new List<INVOICE_ITEM> { item } : null);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Handled at form level so F6 works wherever focus is, but only while the upper grid
            // has rows.
            if (keyData == Keys.F6 && tecItems.BindingSource.Count > 0)
            {
                buttonKiz_Click(buttonKiz, EventArgs.Empty);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool KizItemValidationFailed(ralraRex.Kiz.Extensions.Markings.KizItemValidation validation)
        {
            if (string.IsNullOrWhiteSpace(validation.Message))
            {
                return true;
            }

            var errorArgs = new ValidationArgs(_invoice);
            errorArgs.AddError(new Validation.InvalidKizGTINImportValidationWarning(validation.Message));

            return
                ValidationUtils.ContinueWithWarningsAndBreakOnErrors("Сохранить и закрыть?", errorArgs);
        }

        private void tecItems_SelectionChanged(object sender, EventArgs e)
        {
            if (!_notControlledItems.Any()) return;

            // The grid row index maps straight into _notControlledItems.
            var invoiceItem = tecItems.CurrentRowIndex >= 0 ? _notControlledItems[tecItems.CurrentRowIndex] : null;

            if (invoiceItem is null || !invoiceItem.IS_KIZ)
            {
                // A non-KIZ line, or no selection, shows an empty plan/fact list.
                tecKizItemsEx.DataSource = new List<PLAN_FACT_SGTIN>();

                tecKizItemsEx.RefreshData();

                return;
            }

            var planSgtinList = _planSgtinList
            .Where(a => a.ID_DOCUMENT_ITEM == invoiceItem.ID_INVOICE_ITEM_GLOBAL)
            .Select(a => a.SGTIN)
            .ToList();

            // KIZ flagged IS_SSCC are left out of the fact side.
            var factSgtinList = invoiceItem.Kiz
                .Where(a => !a.IS_SSCC)
                .Select(a => a.GTIN_SGTIN)
                .ToList();

            // Plan-side left join: each planned SGTIN paired with its matching scanned one, or
            // with a null FACT_SGTIN.
            var firstLeftJoin = (from first in planSgtinList
                                 join second in factSgtinList
                                               on first equals second
                                               into JoinedList
                                 from a in JoinedList.DefaultIfEmpty()
                                 select new PLAN_FACT_SGTIN
                                 {
                                     PLAN_SGTIN = first,
                                     FACT_SGTIN = a
                                 });

            // Fact-side anti-join: scanned SGTINs with no planned match, with PLAN_SGTIN null. For
            // plan {A,B} and fact {B,C}, the two joins give (A,null), (B,B) and (null,C).
            var secondLeftJoin = (from second in factSgtinList
                                  join first in planSgtinList
                                                on second equals first
                                                into JoinedList
                                  from a in JoinedList.DefaultIfEmpty()
                                  where a == null
                                  select new PLAN_FACT_SGTIN
                                  {
                                      PLAN_SGTIN = a,
                                      FACT_SGTIN = second,
                                  });

            // PLAN_FACT_SGTIN has no equality override, so Union compares rows by reference and
            // merges none of the newly built rows.
            var g = firstLeftJoin.Union(secondLeftJoin).ToList();

            tecKizItemsEx.DataSource = g;
            tecKizItemsEx.RefreshData();
        }

        private void tecKizNoItemsEx_SelectionChanged(object sender, EventArgs e)
        {
            if (!_scannedGtinGroups.Any())
            {
                tecKizNoItemsEx.DataSource = new List<SGTIN>();
            }
            else
            {
                // Row index maps straight into _scannedGtinGroups; the detail grid shows that
                // group's SGTIN list.
                var group = tecNoItems.CurrentRowIndex >= 0 ? _scannedGtinGroups[tecNoItems.CurrentRowIndex] : null;

                if (group is null)
                {
                    return;
                }

                tecKizNoItemsEx.DataSource = group.Items;
            }

            tecKizNoItemsEx.RefreshData();
        }

        /// <summary>
        /// Fills GTIN, series and raw expiry from the info service into the passed SGTIN. Each
        /// failure is thrown rather than reported as false, so true is the only value it returns.
        /// </summary>
        public bool TryLoadSgtinInfo(string code, ref SGTIN sgtin)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                throw new ArgumentNullException(nameof(code));
            }

            var service = new KizItemInfoService();
            var response = service.GetSgtinInfo(code);
            if (response == null)
            {
                throw new ArgumentNullException(nameof(response));
            }

            if (!string.IsNullOrWhiteSpace(response.error_desc))
            {
                throw new Exception(response.error_desc);
            }

            if (response.sgtin_info == null)
            {
                throw new NullReferenceException("response.sgtin_info");
            }

            sgtin.GTIN = response.sgtin_info.gtin;
            sgtin.SERIES_NUMBER = response.sgtin_info.batch;
            sgtin.EXPIRATION_DATE_RAW = response.sgtin_info.expiration_date;

            return true;
        }

        private void DetailKiz(SGTIN item)
        {
            Logger.Info($"private void DetailKiz(SGTIN item = '{item.SGTIN_IDENTIFIER}')");
            try
            {
                // The new SGTIN carries only the id, so the update writes the service data onto
                // the existing row.
                var newSgtin = new SGTIN
                {
                    ID_SGTIN_GLOBAL = item.ID_SGTIN_GLOBAL,
                };

                if (TryLoadSgtinInfo(item.SGTIN_IDENTIFIER, ref newSgtin))
                {
                    _sgtinBl.Update(newSgtin);
                    // Runs on the DetailKizAsync worker, so the reload is marshalled with Invoke.
                    tecNoItems.Invoke(new Action(ReLoadScannedGtinGroups));
                }
            }
            catch (Exception exc)
            {
                // Errors are logged per code, so one failed lookup does not stop the rest of the
                // list.
                Logger.ErrorException(exc);
            }
        }

        /// <summary>
        /// Runs DetailKiz for each code on a worker while a busy form is shown; cancelling from the
        /// busy form stops the loop after the current code finishes.
        /// </summary>
        private void DetailKizAsync(params SGTIN[] sgtinList)
        {
            var cancellationTokenSource = new System.Threading.CancellationTokenSource();
            var cancellationToken = cancellationTokenSource.Token;

            using (var busyForm = BusyForm.BeginBusy(false, false))
            {
                busyForm.Canceling += form => { cancellationTokenSource.Cancel(); };

                busyForm.Caption = "Запрос информации о КИЗ";

                var task = Task.Factory.StartNew(() =>
                {
                    foreach (var item in sgtinList)
                    {
                        DetailKiz(item);

                        cancellationToken.ThrowIfCancellationRequested();
                    }
                }, cancellationToken);

                try
                {
                    busyForm.Wait(task, this);
                    // A faulted task's exception is rethrown here so that it is logged and shown
                    // by the catch below.
                    if (task.IsFaulted && task.Exception != null)
                    {
                        throw task.Exception;
                    }
                }
                catch (Exception exception)
                {
                    Common.Logger.Error(exception);
                    MessageBox.Show(exception.Message, "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void ReLoadScannedGtinGroups()
        {
            // Deferred query, re-evaluated on each Contains call; a group is dropped entirely if
            // any of its SGTINs is already bound to any invoice line.
            var bindedKiz = _invoice.Items
                .SelectMany(a => a.Kiz
                .Select(b => b.GTIN_SGTIN));

            _scannedGtinGroups = _sgtinBl.LoadScannedGtinByGroups(_invoice.ID_INVOICE_GLOBAL)
                .Where(i => i.Items.All(k => !bindedKiz.Contains(k.SGTIN_IDENTIFIER))).ToList();

            bsTecNoItems.DataSource = _scannedGtinGroups;
            tecNoItems.DataSource = bsTecNoItems;
        }

        private void tsmiDetailSelectedKiz_Click(object sender, EventArgs e)
        {
            if (tecKizNoItemsEx.CurrentRowIndex < 0) return;

            // Acts only while the detail grid holds a List<SGTIN>, that is, a selected group's
            // items.
            if (tecKizNoItemsEx.DataSource is List<SGTIN>)
            {
                var sgtinList = tecKizNoItemsEx.DataSource as List<SGTIN>;
                var item = sgtinList[tecKizNoItemsEx.CurrentRowIndex];

                DetailKizAsync(item);
            }
        }

        private void tsmiDetailAllKiz_Click(object sender, EventArgs e)
        {
            // Sends every code of every shown group.
            DetailKizAsync(_scannedGtinGroups.SelectMany(a => a.Items).ToArray());
        }

        private void tsmiAutoBindingKiz_Click(object sender, EventArgs e)
        {
            // Deferred: KIZ lines still short of their quantity.
            var unbindedItems = _invoice.Items.Where
            (
                item => item.
                IS_KIZ && item.QUANTITY > item.Kiz.Sum(kiz => kiz.QUANTITY)
            );

            // Also deferred, so each FirstOrDefault below re-checks the bindings and a code
            // attached to an earlier line in this loop is not offered again.
            var allBindedKiz = _scannedGtinGroups.SelectMany(gtin => gtin.Items)
                .Where(sg => !_invoice.Items.Any(i => i.Kiz.Any(k => k.GTIN_SGTIN == sg.SGTIN_IDENTIFIER)));

            foreach (var item in unbindedItems)
            {
                // Three passes of decreasing strictness: GTIN, series and expiry first, then GTIN
                // alone, then series and expiry. Each line gets at most one code per run.
                var currentBindedKiz = allBindedKiz.FirstOrDefault
                (
                    sg => sg.GTIN == item.GTIN &&
                    sg.SERIES_NUMBER == item.SERIES_NUMBER &&
                    sg.GetExpirationDate() == item.BEST_BEFORE
                );

                if (currentBindedKiz != null)
                {
                    HandleKizString(item, currentBindedKiz);
                    continue;
                }

                currentBindedKiz = allBindedKiz.FirstOrDefault(sg => sg.GTIN == item.GTIN);

                if (currentBindedKiz != null)
                {
                    HandleKizString(item, currentBindedKiz);
                    continue;
                }

                currentBindedKiz = allBindedKiz.FirstOrDefault
                (
                    sg => sg.SERIES_NUMBER == item.SERIES_NUMBER &&
                    sg.GetExpirationDate() == item.BEST_BEFORE
                );

                if (currentBindedKiz != null)
                {
                    HandleKizString(item, currentBindedKiz);
                }
            }

            // Reloading removes the newly bound codes from the lower grids.
            ReLoadScannedGtinGroups();
        }

        private void tsmiManualBindingKiz_Click(object sender, EventArgs e)
        {
            if (tecItems.CurrentRowIndex < 0)
            {
                throw new Exception("Не выбрана строка приходной накладной");
            }

            if (tecNoItems.CurrentRowIndex < 0)
            {
                throw new Exception("Не выбрана GTIN группа непривязанных КИЗов");
            }

            var invItem = _notControlledItems[tecItems.CurrentRowIndex];

            // Binds codes of the selected group one at a time until the line's KIZ quantity
            // reaches QUANTITY; for example, QUANTITY 3 with one KIZ and a group of five codes
            // binds at most two.
            if (invItem.QUANTITY > invItem.Kiz.Sum(a => a.QUANTITY))
            {
                var sgtinList = _scannedGtinGroups[tecNoItems.CurrentRowIndex].Items;

                foreach (var sgtin in sgtinList)
                {
                    HandleKizString(invItem, sgtin);

                    if (invItem.QUANTITY <= invItem.Kiz.Sum(a => a.QUANTITY))
                        break;
                }
            }

            ReLoadScannedGtinGroups();
        }

        /// <summary>
        /// Row of the plan/fact grid; either side is null when that SGTIN has no counterpart.
        /// </summary>
        internal class PLAN_FACT_SGTIN
        {
            public string PLAN_SGTIN { get; set; }

            public string FACT_SGTIN { get; set; }
        }
    }
}
