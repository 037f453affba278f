/*
 * Keeps the row and cell error texts of a DataGridView bound to import items in step with the
 * validation done by the form's ValidateItemBase. At construction, a background pass fills two
 * caches that share one lock: row errors keyed by item ID, and cell errors keyed by ID and field.
 * A continuation on the UI thread then paints those caches through ValidateWithAlreadyData and
 * ManualValidate. Grid edits and list additions revalidate single rows and cells, compare the new
 * text with the text already shown, and touch the cache and the grid only when the two differ.
 * ValidateOnButtons merges externally supplied AutoValidatedArgs against the caches, and Dispose
 * cancels the shared token, detaches every handler and waits for outstanding tasks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using ralraRex.MetaData.Extensions;
using ralraRex.ImportRemains.Server;
using ralraRex.CommonEx.Base.Validation;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace ralraRex.ImportRemains.Client.Client
{
    /// <summary>
    /// Holds subscriptions on the grid and on the item list from construction until Dispose, so an
    /// instance must be disposed to detach them.
    /// </summary>
    internal class HandMadeValidatorForItemsGrid : IDisposable
    {
        private IMPORT_REMAINS importRemains;
        private FrmImportRemains form;
        private DataGridView dgv;
        /// <summary>
        /// Taken from tokenSource before any task starts; every task, continuation and long loop
        /// here checks it, so Dispose's Cancel stops background work and drops pending UI
        /// continuations.
        /// </summary>
        private CancellationToken token;
        /// <summary>
        /// When true, the CellValidating and RowValidating handlers do nothing; Prepare and a left
        /// press on a column header set it, while UnPrepare, mouse up, a header click and
        /// ValidateWithAlreadyData reset it.
        /// </summary>
        private bool ignoreValidating;
        /// <summary>
        /// Chooses whether single row and cell checks run on a pool task with a UI-thread
        /// continuation, or inline on the caller's thread.
        /// </summary>
        private bool @async;
        private CancellationTokenSource tokenSource = new CancellationTokenSource();
        /// <summary>
        /// Row error text per item ID; only non-empty texts are added, and an entry is removed when
        /// its row validates clean.
        /// </summary>
        private Dictionary<Guid, string> invalidRows = new Dictionary<Guid, string>();
        /// <summary>
        /// Cell error text per item ID and field name; ValidateCellBackward updates or removes the
        /// first entry matching both.
        /// </summary>
        private List<CellValidationArgs> invalidCells = new List<CellValidationArgs>();
        /// <summary>
        /// Guards both caches, which background tasks and UI handlers read and write concurrently.
        /// </summary>
        private readonly object cacheLock = new object();
        /// <summary>
        /// Started tasks and their continuations; DisposeTasks prunes the completed ones and
        /// Dispose waits for the rest.
        /// </summary>
        private List<Task> tasks = new List<Task>();

        /// <summary>
        /// Filled by other code; ValidateOnButtons reads its Row-level and Cell-level entries and
        /// RemoveRow prunes them, casting each Item to IMPORT_REMAINS_ITEM.
        /// </summary>
        public List<ValidationArgs> AutoValidatedArgs = new List<ValidationArgs>();

        public HandMadeValidatorForItemsGrid(IMPORT_REMAINS importRemains, FrmImportRemains form, DataGridView dgv, bool async)
        {
            this.async = async;
            this.dgv = dgv;
            this.importRemains = importRemains;
            this.importRemains.Items.ListChanged += Items_ListChanged;
            this.form = form;
            // Must come before StartAsyncValidation, which passes this token to its tasks.
            token = tokenSource.Token;
            // The grid handlers below are attached while the initial pass may still be running, so
            // edits and the pass can both write the caches; cacheLock serialises those writes.
            StartAsyncValidation();
            this.dgv.CellValidating += DataGridView_CellValidating;
            this.dgv.RowValidating += DataGridView_RowValidating;
            this.dgv.ColumnHeaderMouseClick += dgv_ColumnHeaderMouseClick;
            this.dgv.MouseDown += dgv_MouseDown;
            this.dgv.MouseUp += dgv_MouseUp;
        }

        /// <summary>
        /// For a newly added item, checks the row and each column's field with an empty baseline
        /// and validateGUI false, so only the caches change; the grid is painted later from the
        /// caches.
        /// </summary>
        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Assumes the sender is the ValidatableList of items; any other sender type throws
                // on the cast.
                var listView = (ValidatableList<IMPORT_REMAINS_ITEM>)sender;
                var model = (IMPORT_REMAINS_ITEM)listView[e.NewIndex];
                // An empty baseline makes any error found count as a change and be cached, while a
                // clean item leaves the cache untouched.
                ValidateRowByIndex(e.NewIndex, model, string.Empty, false);
                for (int i = 0; i < dgv.ColumnCount; i++)
                {
                    var fieldName = dgv.Columns[i].DataPropertyName;
                    ValidateCellByIndex(e.NewIndex, fieldName, model, string.Empty, false);
                }
            }
        }

        /// <summary>
        /// Revalidates one item after a CompareNetObjects comparison reports differences, always
        /// synchronously, using the row's and cells' current ErrorText as baselines and refreshing
        /// the grid once, and only if some text changed.
        /// </summary>
        public void ValidateAfterChangeSomething(KellermanSoftware.CompareNetObjects.ComparisonResult result, int rowIndex, IMPORT_REMAINS_ITEM item)
        {
            if (!result.AreEqual)
            {
                var columnNames = GetColumnNames();
                var changedFields = result.Differences.Select(s => s.PropertyName).ToList();
                // Example: differences on QTY and PRICE, both column fields, give 2 == 2, so only
                // those two cells are rechecked; an extra difference on a non-column property
                // gives 2 vs 3, and every column is rechecked.
                var tableFieldsChanged = changedFields.Intersect(columnNames).ToList();

                DataGridViewRow row = dgv.Rows[rowIndex];

                // A null result means the row text is unchanged, so the row keeps its current
                // error.
                var rowItemValidated = ValidateRowBackward(item, row.ErrorText);
                bool anyChangedValidation = false;
                if (rowItemValidated != null)
                {
                    row.ErrorText = rowItemValidated.Item2;
                    anyChangedValidation = true;
                }

                if (tableFieldsChanged.Count == changedFields.Count)
                {
                    foreach (string fieldName in tableFieldsChanged)
                    {
                        var cell = row.Cells[fieldName];
                        var cellItemValidated = ValidateCellBackward(item, cell.ErrorText, fieldName);
                        if (cellItemValidated != null)
                        {
                            cell.ErrorText = cellItemValidated.Item2;
                            anyChangedValidation = true;
                        }
                    }
                }
                else
                {
                    foreach (string fieldName in columnNames)
                    {
                        var cell = row.Cells[fieldName];
                        var cellItemValidated = ValidateCellBackward(item, cell.ErrorText, fieldName);
                        if (cellItemValidated != null)
                        {
                            cell.ErrorText = cellItemValidated.Item2;
                            anyChangedValidation = true;
                        }
                    }
                }

                if (anyChangedValidation)
                    dgv.Refresh();
            }
        }

        /// <summary>
        /// Pair with UnPrepare around bulk changes: layout is suspended and the validation handlers
        /// are muted.
        /// </summary>
        public void Prepare()
        {
            dgv.SuspendLayout();
            ignoreValidating = true;
        }

        /// <summary>
        /// Resets ignoreValidating to false whatever it was before Prepare.
        /// </summary>
        public void UnPrepare()
        {
            dgv.ResumeLayout();
            ignoreValidating = false;
        }

        /// <summary>
        /// Attached only after the initial pass finishes; repaints every cached error once the
        /// grid's row count equals the item count, so with 10 items, nothing happens at 9 rows and
        /// a full repaint happens at 10.
        /// </summary>
        private void dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (importRemains.Items.Count == dgv.Rows.Count)
            {
                ValidateWithAlreadyData();
            }
        }

        /// <summary>
        /// A left press on a column header mutes validation so the header click does not raise row
        /// or cell validation; the hit test uses the cursor position converted to client
        /// coordinates.
        /// </summary>
        private void dgv_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point pt = dgv.PointToClient(Cursor.Position);
                DataGridView.HitTestInfo hit = dgv.HitTest(pt.X, pt.Y);
                if (hit.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    ignoreValidating = true;
                }
            }
        }

        private void dgv_MouseUp(object sender, MouseEventArgs e)
        {
            ignoreValidating = false;
        }

        /// <summary>
        /// A header click can reorder rows, and ErrorText belongs to a grid row rather than an
        /// item, so every error is repainted by item ID from the caches before validation is
        /// unmuted.
        /// </summary>
        private void dgv_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            ValidateWithAlreadyData();
            ignoreValidating = false;
        }

        /// <summary>
        /// Returns each column's DataPropertyName in collection order; unbound columns contribute
        /// an empty string.
        /// </summary>
        private List<string> GetColumnNames()
        {
            var columnNames = new List<string>();
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                columnNames.Add(col.DataPropertyName);
            }
            return columnNames;
        }

        /// <summary>
        /// Can be rerun: prunes finished tasks, empties both caches, then validates every item
        /// first at row level and then per column on a pool task, and finally paints the result on
        /// the calling thread's synchronization context.
        /// </summary>
        public void StartAsyncValidation()
        {
            DisposeTasks();
            lock (cacheLock)
            {
                invalidRows.Clear();
                invalidCells.Clear();
            }
            // Read on the calling thread before the task starts, so the task never touches the
            // grid's columns.
            var columnNames = GetColumnNames();
            try
            {
                var task = Task.Factory.StartNew<bool>(() =>
                {
                    foreach (var item in importRemains.Items)
                    {
                        if (token.IsCancellationRequested)
                        {
                            return false;
                        }
                        var args = new ValidationArgs(item);
                        // This row check passes null as the first argument, whereas
                        // ValidateRowBackward passes importRemains.
                        form.ValidateItemBase(null, args);
                        if (args.ErorrsList.Count > 0)
                        {
                            // The entry is set by key, so an ID already cached by an edit is
                            // overwritten rather than added twice.
                            lock (cacheLock)
                            {
                                // Assigning through the indexer lets an entry for the same ID be
                                // overwritten instead of raising a duplicate-key error.
                                invalidRows[item.ID_IMPORT_REMAINS_ITEM_GLOBAL] = string.Join(Environment.NewLine, args.ErorrsList.Select(s => s.Message));
                            }
                        }
                    }
                    // This local shadows the tasks field; it holds one list of cell errors per
                    // item, built sequentially by ToList, and starts no tasks.
                    var tasks = importRemains.Items.Select(item =>
                    {
                        var res = new List<CellValidationArgs>();
                        for (int j = 0; j < columnNames.Count; j++)
                        {
                            if (token.IsCancellationRequested)
                            {
                                // Leaves this item's list partial; the cancellation check after
                                // ToList then returns false, so no partial result is merged.
                                break;
                            }
                            var fieldName = columnNames[j];
                            var cellValidationArgs = new ValidationArgs(item, fieldName);
                            form.ValidateItemBase(null, cellValidationArgs);
                            if (cellValidationArgs.ErorrsList.Count > 0)
                            {
                                res.Add(new CellValidationArgs
                                    {
                                        Id = item.ID_IMPORT_REMAINS_ITEM_GLOBAL,
                                        FieldName = fieldName,
                                        Message = string.Join(Environment.NewLine, cellValidationArgs.ErorrsList.Select(s => s.Message))
                                    }
                                    );
                            }
                        }
                        return res;
                    }).ToList();
                    if (token.IsCancellationRequested)
                    {
                        return false;
                    }
                    // The whole pass is added in one AddRange under the lock, so readers see
                    // either none or all of this pass's cell errors.
                    lock (cacheLock)
                    {
                        invalidCells.AddRange(tasks.SelectMany(sm => sm));
                    }
                    return true;
                }, token);
                tasks.Add(task);
                // Scheduled on the synchronization context current at this call, so grid work runs
                // on the UI thread only when StartAsyncValidation itself is called there;
                // cancellation before it runs skips it.
                var task2 = task.ContinueWith((previous) =>
                {
                    if (!token.IsCancellationRequested)
                    {
                        var m = previous.Result;

                        DisposeTasks();
                        if (m)
                        {
                            // A false result means the pass was cancelled, so nothing is painted
                            // from the partial caches.
                            ValidateWithAlreadyData();
                        }

                        // RowsAdded is hooked only once the caches are complete, so row additions
                        // during the pass do not trigger repaints from half-filled caches.
                        dgv.RowsAdded += dgv_RowsAdded;
                    }
                }, token, TaskContinuationOptions.AttachedToParent, TaskScheduler.FromCurrentSynchronizationContext());
                tasks.Add(task2);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Revalidates the row being left, unless muted, using its current ErrorText as the
        /// baseline.
        /// </summary>
        void DataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!ignoreValidating)
            {
                bool rowOutBinding = false;
                var bs = dgv.DataSource as BindingSource;
                if (bs != null)
                {
                    var blw = bs.DataSource as IBindingListView;
                    if (blw != null)
                    {
                        var count = blw.Count;
                        // Rows past the bound list's count, such as row 5 when the list holds 5
                        // items, have no bound item and are skipped.
                        rowOutBinding = e.RowIndex >= count;
                    }
                }
                if (rowOutBinding)
                {
                    return;
                }
                var row = dgv.Rows[e.RowIndex];
                var errorTextBefore = row.ErrorText;
                var item = row.DataBoundItem as IMPORT_REMAINS_ITEM;
                if (item != null)
                {
                    ValidateRowByIndex(e.RowIndex, item, errorTextBefore, true);
                }
            }
        }

        /// <summary>
        /// Async path: the check runs on a pool task, and a continuation on the UI context paints
        /// only after success, only for a changed text and only when validateGUI is true. Sync
        /// path: the same steps run inline. With validateGUI false only the cache changes.
        /// </summary>
        private void ValidateRowByIndex(int rowIndex, IMPORT_REMAINS_ITEM item, string errorTextBefore, bool validateGUI)
        {
            try
            {
                if (@async)
                {
                    var task = Task.Factory.StartNew<Tuple<IMPORT_REMAINS_ITEM, string>>(() =>
                    {
                        return ValidateRowBackward(item, errorTextBefore);
                    }, token);
                    tasks.Add(task);
                    var task2 = task.ContinueWith((previous) =>
                    {
                        if (previous.Result != null)
                        {
                            if (validateGUI)
                                ValidateRowGUI(rowIndex, previous.Result.Item1, previous.Result.Item2);
                        }
                        // Prunes finished tasks; this continuation is still running, so it stays
                        // in the list until a later prune or Dispose.
                        DisposeTasks();
                    }, token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
                    tasks.Add(task2);
                }
                else
                {
                    var res = ValidateRowBackward(item, errorTextBefore);
                    if (res != null)
                    {
                        if (validateGUI)
                            ValidateRowGUI(rowIndex, res.Item1, res.Item2);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Validates the whole item, joins the messages with newlines, and returns (item, text)
        /// when the text differs from the baseline or null when it matches. Example: baseline "A",
        /// clean result: the cache entry is removed and (item, "") is returned so the row is
        /// cleared; baseline "" and clean result: null.
        /// </summary>
        private Tuple<IMPORT_REMAINS_ITEM, string> ValidateRowBackward(IMPORT_REMAINS_ITEM item, string errorTextBefore)
        {
            Tuple<IMPORT_REMAINS_ITEM, string> res;
            var args = new ValidationArgs(item);
            form.ValidateItemBase(importRemains, args);
            string errorTextAfter;
            lock (cacheLock)
            {
                var contains = invalidRows.ContainsKey(item.ID_IMPORT_REMAINS_ITEM_GLOBAL);
                if (args.ErorrsList.Count > 0)
                {
                    errorTextAfter = string.Join(Environment.NewLine, args.ErorrsList.Select(s => s.Message));
                }
                else
                {
                    errorTextAfter = string.Empty;
                    if (contains)
                    {
                        invalidRows.Remove(item.ID_IMPORT_REMAINS_ITEM_GLOBAL);
                    }
                    // A removed entry must not be rewritten through the indexer below, so it is
                    // treated as absent.
                    contains = false;
                }
                // When the new text equals the baseline, the cache is left as it is and the caller
                // paints nothing.
                if (string.Compare(errorTextBefore, errorTextAfter) != 0)
                {
                    if (contains)
                    {
                        invalidRows[item.ID_IMPORT_REMAINS_ITEM_GLOBAL] = errorTextAfter;
                    }
                    else if (!string.IsNullOrEmpty(errorTextAfter))
                    {
                        invalidRows.Add(item.ID_IMPORT_REMAINS_ITEM_GLOBAL, errorTextAfter);
                    }
                    res = new Tuple<IMPORT_REMAINS_ITEM, string>(item, errorTextAfter);
                }
                else
                {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// By the time an async continuation runs, rows may have moved, so the row at rowIndex is
        /// used only if it still holds the same item ID; otherwise every row is scanned for that
        /// ID, and nothing is painted when none matches.
        /// </summary>
        private void ValidateRowGUI(int rowIndex, IMPORT_REMAINS_ITEM item, string errorTextAfter)
        {
            if (rowIndex < dgv.Rows.Count)
            {
                var row = dgv.Rows[rowIndex];
                var dataBoundItem = (row.DataBoundItem as IMPORT_REMAINS_ITEM);
                if (dataBoundItem != null && dataBoundItem.ID_IMPORT_REMAINS_ITEM_GLOBAL == item.ID_IMPORT_REMAINS_ITEM_GLOBAL)
                {
                    row.ErrorText = errorTextAfter;
                    dgv.Refresh();
                }
                else
                {
                    for (int i = 0; i < dgv.Rows.Count; i++)
                    {
                        row = dgv.Rows[i];
                        dataBoundItem = (row.DataBoundItem as IMPORT_REMAINS_ITEM);
                        if (dataBoundItem != null && dataBoundItem.ID_IMPORT_REMAINS_ITEM_GLOBAL == item.ID_IMPORT_REMAINS_ITEM_GLOBAL)
                        {
                            row.ErrorText = errorTextAfter;
                            dgv.Refresh();
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    var row = dgv.Rows[i];
                    var dataBoundItem = (row.DataBoundItem as IMPORT_REMAINS_ITEM);
                    if (dataBoundItem != null && dataBoundItem.ID_IMPORT_REMAINS_ITEM_GLOBAL == item.ID_IMPORT_REMAINS_ITEM_GLOBAL)
                    {
                        row.ErrorText = errorTextAfter;
                        dgv.Refresh();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Unless muted, checks the edited cell and then its whole row against the bound item, each
        /// against the error text currently shown.
        /// </summary>
        void DataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!ignoreValidating)
            {
                var row = dgv.Rows[e.RowIndex];
                var item = row.DataBoundItem as IMPORT_REMAINS_ITEM;
                if (item != null)
                {
                    var cell = row.Cells[e.ColumnIndex];
                    var fieldName = dgv.Columns[e.ColumnIndex].DataPropertyName;
                    var errorTextBefore = cell.ErrorText;
                    ValidateCellByIndex(e.RowIndex, fieldName, item, errorTextBefore, true);

                    var errorTextRowBefore = row.ErrorText;
                    ValidateRowByIndex(e.RowIndex, item, errorTextRowBefore, true);
                }
            }
        }

        /// <summary>
        /// Cell counterpart of ValidateRowByIndex, with the same async, sync and validateGUI
        /// behaviour.
        /// </summary>
        private void ValidateCellByIndex(int rowIndex, string fieldName, IMPORT_REMAINS_ITEM item, string errorTextBefore, bool validateGUI)
        {
            try
            {
                if (@async)
                {
                    var task = Task.Factory.StartNew<Tuple<IMPORT_REMAINS_ITEM, string>>(() =>
                    {
                        return ValidateCellBackward(item, errorTextBefore, fieldName);
                    }, token);
                    tasks.Add(task);
                    var task2 = task.ContinueWith((previousTask) =>
                    {
                        if (previousTask.Result != null)
                        {
                            if (validateGUI)
                                ValidateCellGUI(rowIndex, previousTask.Result.Item1, previousTask.Result.Item2, fieldName);
                        }
                        DisposeTasks();
                    }, token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
                    tasks.Add(task2);
                }
                else
                {
                    var res = ValidateCellBackward(item, errorTextBefore, fieldName);
                    if (res != null)
                    {
                        if (validateGUI)
                            ValidateCellGUI(rowIndex, res.Item1, res.Item2, fieldName);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Validates one field of the item and updates the cell cache entry found by ID and field
        /// name. Example: baseline "", error "X" with no entry: a new entry is added and (item,
        /// "X") is returned; a clean result removes any entry, and it returns null if the baseline
        /// was also empty.
        /// </summary>
        private Tuple<IMPORT_REMAINS_ITEM, string> ValidateCellBackward(IMPORT_REMAINS_ITEM item, string errorTextBefore, string fieldName)
        {
            Tuple<IMPORT_REMAINS_ITEM, string> res;
            var args = new ValidationArgs(item, fieldName);
            form.ValidateItemBase(null, args);
            string errorTextAfter;
            lock (cacheLock)
            {
                var cell = invalidCells.FirstOrDefault(w => w.Id == item.ID_IMPORT_REMAINS_ITEM_GLOBAL && string.Compare(w.FieldName, fieldName) == 0);
                if (args.ErorrsList.Count > 0)
                {
                    errorTextAfter = string.Join(Environment.NewLine, args.ErorrsList.Select(s => s.Message));
                }
                else
                {
                    errorTextAfter = string.Empty;
                    if (cell != null)
                    {
                        invalidCells.Remove(cell);
                    }
                    cell = null;
                }
                if (string.Compare(errorTextBefore, errorTextAfter) != 0)
                {
                    if (cell != null)
                    {
                        cell.Message = errorTextAfter;
                    }
                    else if (!string.IsNullOrEmpty(errorTextAfter))
                    {
                        invalidCells.Add(new CellValidationArgs
                        {
                            Id = item.ID_IMPORT_REMAINS_ITEM_GLOBAL,
                            FieldName = fieldName,
                            Message = errorTextAfter
                        });
                    }
                    res = new Tuple<IMPORT_REMAINS_ITEM, string>(item, errorTextAfter);
                }
                else
                {
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// Same row-locating logic as ValidateRowGUI; the scans also stop on cancellation. Cells
        /// are looked up by column Name using the field's DataPropertyName, so each column's Name
        /// must equal its DataPropertyName.
        /// </summary>
        private void ValidateCellGUI(int rowIndex, IMPORT_REMAINS_ITEM item, string errorTextAfter, string fieldName)
        {
            if (rowIndex < dgv.Rows.Count)
            {
                var row = dgv.Rows[rowIndex];
                var dataBoundItem = (row.DataBoundItem as IMPORT_REMAINS_ITEM);
                if (dataBoundItem != null && dataBoundItem.ID_IMPORT_REMAINS_ITEM_GLOBAL == item.ID_IMPORT_REMAINS_ITEM_GLOBAL)
                {
                    row.Cells[fieldName].ErrorText = errorTextAfter;
                    dgv.Refresh();
                }
                else
                {
                    for (int i = 0; i < dgv.Rows.Count; i++)
                    {
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }
                        row = dgv.Rows[i];
                        dataBoundItem = (row.DataBoundItem as IMPORT_REMAINS_ITEM);
                        if (dataBoundItem != null && dataBoundItem.ID_IMPORT_REMAINS_ITEM_GLOBAL == item.ID_IMPORT_REMAINS_ITEM_GLOBAL)
                        {
                            row.Cells[fieldName].ErrorText = errorTextAfter;
                            dgv.Refresh();
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                    var row = dgv.Rows[i];
                    var dataBoundItem = (row.DataBoundItem as IMPORT_REMAINS_ITEM);
                    if (dataBoundItem != null && dataBoundItem.ID_IMPORT_REMAINS_ITEM_GLOBAL == item.ID_IMPORT_REMAINS_ITEM_GLOBAL)
                    {
                        row.Cells[fieldName].ErrorText = errorTextAfter;
                        dgv.Refresh();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Groups, for one item ID, its row error entry (null when only cells have errors) and its
        /// cell error entries.
        /// </summary>
        private class SomethingForValidationByButtons
        {
            public Guid Id { get; set; }
            public CellValidationArgs Row { get; set; }
            public List<CellValidationArgs> Cells { get; set; }
        }

        /// <summary>
        /// Converts the Row-level and Cell-level errors in AutoValidatedArgs, keeping only cells
        /// whose field is a grid column, and drops every entry identical to a cached one. The
        /// caches are only read here, never updated, before the remainder is painted through
        /// ManualValidate.
        /// </summary>
        public void ValidateOnButtons()
        {
            var columnNames = new List<string>();
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                columnNames.Add(col.DataPropertyName);
            }
            // Only args that carry errors are taken, so a clean AutoValidatedArgs entry never
            // clears an existing error here.
            var allRows = AutoValidatedArgs.Where(w => w.Level == ValidationLevel.Row && w.ErorrsList.Count > 0).ToList();
            var rows = allRows.Select(s => new CellValidationArgs { Id = ((IMPORT_REMAINS_ITEM)s.Item).ID_IMPORT_REMAINS_ITEM_GLOBAL, Message = string.Join(Environment.NewLine, s.ErorrsList.Select(ss => ss.Message)) }).ToList();
            var allCells = AutoValidatedArgs.Except(allRows).Where(w => w.Level == ValidationLevel.Cell && columnNames.Contains(w.FieldName) && w.ErorrsList.Count > 0).Select(s =>
                    new CellValidationArgs
                    {
                        Id = ((IMPORT_REMAINS_ITEM)s.Item).ID_IMPORT_REMAINS_ITEM_GLOBAL,
                        Message = string.Join(Environment.NewLine, s.ErorrsList.Select(ss => ss.Message)),
                        FieldName = s.FieldName
                    }
                ).ToList();

            lock (cacheLock)
            {
                foreach (var invalid in invalidRows)
                {
                    var row = rows.FirstOrDefault(f => f.Id == invalid.Key && string.Compare(f.Message, invalid.Value) == 0);
                    if (row != null)
                    {
                        rows.Remove(row);
                    }
                }
                foreach (var invalid in invalidCells)
                {
                    var cell = allCells.FirstOrDefault(f => f.Id == invalid.Id && string.Compare(f.Message, invalid.Message) == 0 && string.Compare(f.FieldName, invalid.FieldName) == 0);
                    if (cell != null)
                    {
                        allCells.Remove(cell);
                    }
                }
                var rowsIds = rows.Select(s => s.Id).ToList();
                // IDs still in rows after the removal loop carry a row message that differs from
                // the cached one, and a blank Empty entry is appended for each such cached ID.
                var invalidRowsIds = invalidRows.Keys.Where(w => rowsIds.Contains(w)).ToList();
                foreach (var id in invalidRowsIds) // we should clear previous error validation
                {
                    rows.Add(new CellValidationArgs
                    {
                        Id = id,
                        Message = string.Empty,
                        Empty = true
                    });
                }
                var colIds = allCells.Select(s => s.Id).ToList();
                // Takes every cached cell of an item that has any new cell message, whatever its
                // field. For example, a new QTY error on an item cached with QTY and PRICE errors
                // appends blanks for both fields.
                var invalidColIds = invalidCells.Where(w => colIds.Contains(w.Id)).ToList();
                foreach (var id in invalidColIds) // we should clear previous error validation
                {
                    allCells.Add(new CellValidationArgs
                    {
                        Id = id.Id,
                        Message = string.Empty,
                        FieldName = id.FieldName,
                        Empty = true
                    });
                }
            }
            var cellsToValidateGrouped = allCells.
                GroupBy(u => u.Id).
                ToDictionary(g => g.Key, g => g.ToList());
            ManualValidate(rows, cellsToValidateGrouped);
        }

        /// <summary>
        /// Left-joins row entries to cell groups by item ID, adds groups that have no row entry,
        /// then walks the grid and applies to each bound row the first source entry with its ID.
        /// Row and Cells are applied only when non-null, and the grid refreshes once at the end.
        /// </summary>
        private void ManualValidate(List<CellValidationArgs> rows, Dictionary<Guid, List<CellValidationArgs>> cellsToValidateGrouped)
        {
            var qq = rows.AsQueryable();
            var ww = cellsToValidateGrouped.AsQueryable();

            var source = qq.LeftOuterJoin(ww, x => x.Id, y => y.Key,
                (x, y) => new SomethingForValidationByButtons
                {
                    Id = x != null ? x.Id : y.Value.First().Id,
                    Row = x,
                    Cells = y.Value
                }
                ).ToList();
            // Cell groups whose ID has no row entry get a source entry with Row null, so their
            // rows keep their current row error.
            source.AddRange(cellsToValidateGrouped.Where(w => !rows.Any(r => r.Id == w.Key)).Select(w => new SomethingForValidationByButtons
            {
                Id = w.Key,
                Row = null,
                Cells = w.Value
            }));
            if (source.Count > 0)
            {
                var count = source.Count;
                var counter = 0;
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    // Stops the walk once as many rows have matched as there are entries; with 3
                    // distinct IDs, it stops at the third matching row.
                    if (counter == count) break;
                    var row = dgv.Rows[i];
                    var dataBoundItem = (row.DataBoundItem as IMPORT_REMAINS_ITEM);
                    if (dataBoundItem != null)
                    {
                        var s = source.FirstOrDefault(f => f.Id == dataBoundItem.ID_IMPORT_REMAINS_ITEM_GLOBAL);
                        if (s != null)
                        {
                            counter++;
                            if (s.Row != null)
                            {
                                row.ErrorText = s.Row.Message;
                            }
                            if (s.Cells != null)
                            {
                                foreach (var cell in s.Cells)
                                {
                                    var dgvCell = row.Cells[cell.FieldName];
                                    dgvCell.ErrorText = cell.Message;
                                }
                            }
                        }
                    }
                }
                dgv.Refresh();
            }
        }

        /// <summary>
        /// Repaints the whole grid from a snapshot of the caches: every item gets its cached row
        /// text or an empty one, and every item-and-column pair gets its cached cell text or an
        /// empty one, so stale errors are cleared. It then sets ignoreValidating to the argument,
        /// which unmutes validation by default.
        /// </summary>
        public void ValidateWithAlreadyData(bool ignoreValidating = false)
        {
            List<CellValidationArgs> alreadyValidated;
            List<CellValidationArgs> cachedCells;
            lock (cacheLock)
            {
                // Snapshotting under the lock lets background tasks keep writing while the repaint
                // below works on stable copies.
                alreadyValidated = invalidRows.Select(s => new CellValidationArgs { Id = s.Key, Message = s.Value }).ToList();
                cachedCells = invalidCells.ToList();
            }
            var ids = alreadyValidated.Select(s => s.Id).ToList();
            var notValidated = importRemains.Items.Where(w => !ids.Contains(w.ID_IMPORT_REMAINS_ITEM_GLOBAL));
            // PLINQ here does not keep item order, which is harmless because ManualValidate
            // matches entries by ID.
            var notValidatedAsParallel = notValidated.AsParallel().Select(s => new CellValidationArgs
            {
                Id = s.ID_IMPORT_REMAINS_ITEM_GLOBAL,
                Message = string.Empty
            }).ToList();
            alreadyValidated.AddRange(notValidatedAsParallel);
            var columnNames = GetColumnNames();
            // Example: items A and B with columns QTY and PRICE yield four blank entries; a cached
            // B/PRICE error then replaces its blank in the join below.
            var rows = importRemains.Items.
                Select(s => columnNames.Select(c => new CellValidationArgs { Id = s.ID_IMPORT_REMAINS_ITEM_GLOBAL, Message = string.Empty, FieldName = c })).
                SelectMany(s => s);
            var rowsAndCells = rows.AsQueryable();
            var alreadyValidatedAsyncCells = cachedCells.AsQueryable();
            var bothRowsAndCells = rowsAndCells.
                LeftOuterJoin(alreadyValidatedAsyncCells, x => new { x.Id, x.FieldName }, x => new { x.Id, x.FieldName }, (x, y) => new Tuple<CellValidationArgs, CellValidationArgs>(x, y)).
                Select(s => s.Item2 == null ? s.Item1 : s.Item2);
            var cellsToValidateGrouped = bothRowsAndCells.AsParallel().
                GroupBy(u => u.Id).
                ToDictionary(g => g.Key, g => g.ToList());
            ManualValidate(alreadyValidated, cellsToValidateGrouped);
            this.ignoreValidating = ignoreValidating;
        }

        /// <summary>
        /// Cancels first so running loops exit and pending continuations are skipped, then detaches
        /// every handler; removing RowsAdded is harmless even if it was never attached. It then
        /// waits for and disposes all tasks and finally the token source.
        /// </summary>
        public void Dispose()
        {
            try
            {
                tokenSource.Cancel();
            }
            catch (Exception)
            {
            }
            dgv.CellValidating -= DataGridView_CellValidating;
            dgv.RowValidating -= DataGridView_RowValidating;
            dgv.ColumnHeaderMouseClick -= dgv_ColumnHeaderMouseClick;
            dgv.MouseDown -= dgv_MouseDown;
            dgv.MouseUp -= dgv_MouseUp;
            dgv.RowsAdded -= dgv_RowsAdded;
            importRemains.Items.ListChanged -= Items_ListChanged;
            try
            {
                // WaitAll throws an AggregateException when any task was cancelled or faulted;
                // catching it lets disposal go on.
                Task.WaitAll(tasks.ToArray());
            }
            catch (Exception)
            {

            }
            foreach (var task in tasks)
            {
                task.Dispose();
            }
            tasks.Clear();
            tokenSource.Dispose();
        }

        /// <summary>
        /// Disposes and removes only tasks that have completed, so running tasks stay tracked for
        /// Dispose.
        /// </summary>
        private void DisposeTasks()
        {
            var tasksCompleted = new List<Task>(tasks.Where(w => w.IsCompleted));
            foreach (var task in tasksCompleted)
            {
                task.Dispose();
                tasks.Remove(task);
            }
            tasksCompleted.Clear();
        }

        /// <summary>
        /// Drops cached row and cell entries and AutoValidatedArgs entries for the given item IDs,
        /// so later repaints and ValidateOnButtons no longer refer to them; the grid's current
        /// error texts are not touched.
        /// </summary>
        public void RemoveRow(List<System.Guid> ids, bool ignoreValidating = false)
        {
            lock (cacheLock)
            {
                var invalidIds = invalidRows.Keys.Where(w => ids.Contains(w)).ToList();
                foreach (var id in invalidIds)
                {
                    invalidRows.Remove(id);
                }
                var invalidCellsIds = invalidCells.Where(w => ids.Contains(w.Id)).ToList();
                foreach (var id in invalidCellsIds)
                {
                    invalidCells.Remove(id);
                }
            }
            var autoValidatedIds = AutoValidatedArgs.Where(w => ids.Contains(((IMPORT_REMAINS_ITEM)w.Item).ID_IMPORT_REMAINS_ITEM_GLOBAL)).ToList();
            foreach (var id in autoValidatedIds)
            {
                AutoValidatedArgs.Remove(id);
            }
        }
    }
}
