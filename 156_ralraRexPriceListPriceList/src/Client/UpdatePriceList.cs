/*
 * Lets the user tick price lists and then either updates or exports them one at a time, each under
 * a lock. The public constructor loads the candidate list for the chosen action, and the internal
 * one takes a ready-made list. Both fill the CheckedListBox in the same order as _lists, and
 * Selected relies on that order to map check marks back by index. Pressing the action button runs
 * Run under a wait cursor and closes the dialog with OK only when Run finishes without an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Что делает окно UpdatePriceList с отмеченными прайс-листами.
    /// </summary>
    public enum EAction
    {
        /// <summary>Обновить из остатков склада и подтвердить.</summary>
        UpdatePL,
        /// <summary>Выгрузить.</summary>
        ExportPL
    }

    /// <summary>
    /// Выбор прайс-листов для обновления или выгрузки. Каждый отмеченный прайс блокируется на
    /// время своей обработки и разблокируется после неё.
    /// </summary>
    public class UpdatePriceList : Form
    {
        private readonly PriceListController _controller;
        private readonly EAction _action;
        private readonly List<TABLE_PRICE_LIST> _lists;
        private readonly CheckedListBox clbLists;

        public UpdatePriceList(PriceListController controller, EAction action)
            : this(controller, action, action == EAction.UpdatePL ? TABLE_PRICE_LIST.GetListUpdate() : TABLE_PRICE_LIST.GetListExport())
        {
        }

        internal UpdatePriceList(PriceListController controller, EAction action, List<TABLE_PRICE_LIST> lists)
        {
            _controller = controller;
            _action = action;
            // A null list is treated as empty, so the dialog opens with no entries instead of
            // failing.
            _lists = lists ?? new List<TABLE_PRICE_LIST>();

            Text = action == EAction.UpdatePL ? "Обновление прайс-листов" : "Выгрузка прайс-листов";
            ClientSize = new Size(420, 360);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;

            clbLists = new CheckedListBox
            {
                Location = new Point(10, 10),
                Size = new Size(400, 305),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                CheckOnClick = true
            };
            // Items are added in _lists order with the stored IS_SELECT as the initial check
            // state, which keeps index i of the box paired with _lists[i].
            foreach (TABLE_PRICE_LIST list in _lists)
                clbLists.Items.Add(list.NAME, list.IS_SELECT);

            var bOk = new Button { Text = action == EAction.UpdatePL ? "Обновить" : "Выгрузить", Location = new Point(254, 325), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var bCancel = new Button { Text = "Закрыть", DialogResult = DialogResult.Cancel, Location = new Point(335, 325), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            bOk.Click += (s, e) =>
            {
                Cursor = Cursors.WaitCursor;
                // The finally restores the cursor even if Run throws. In that case the line below
                // is skipped and the dialog stays open.
                try { Run(); }
                finally { Cursor = Cursors.Default; }
                DialogResult = DialogResult.OK;
            };
            Controls.Add(clbLists);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            CancelButton = bCancel;
        }

        /// <summary>
        /// Прайс-листы, отмеченные пользователем.
        /// </summary>
        internal List<TABLE_PRICE_LIST> Selected()
        {
            List<TABLE_PRICE_LIST> selected = new List<TABLE_PRICE_LIST>();
            for (int i = 0; i < _lists.Count; i++)
            {
                // The check state is written back into IS_SELECT, so the source objects keep the
                // selection after the dialog closes.
                _lists[i].IS_SELECT = clbLists.GetItemChecked(i);
                if (_lists[i].IS_SELECT)
                    selected.Add(_lists[i]);
            }
            return selected;
        }

        /// <summary>
        /// Прайс-листы обрабатываются по одному: каждый блокируется, обновляется или выгружается и
        /// разблокируется (контроллер держит одну блокировку за раз). Прайс, встреченный в списке
        /// повторно, выгружается один раз.
        /// </summary>
        private void Run()
        {
            List<TABLE_PRICE_LIST> selected = Selected();
            // One updater is reused for every list, and a null updater is what marks the export
            // path inside the loop.
            PriceListUpdater updater = _action == EAction.UpdatePL ? new PriceListUpdater() : null;
            HashSet<Guid> exported = new HashSet<Guid>();
            foreach (TABLE_PRICE_LIST list in selected)
            {
                // Exports skip any ID_PRICE_LIST seen before: HashSet.Add returns false for a
                // repeat, so a list that appears twice is exported once. Updates are not
                // deduplicated.
                if (updater == null && !exported.Add(list.ID_PRICE_LIST))
                    continue;
                // Lock is taken before the try, so the Unlock in finally runs only for a list that
                // was actually locked.
                _controller.Lock(list.ToDataRowItem());
                try
                {
                    if (updater != null)
                    {
                        updater.Update(list);
                        // continue still passes through the finally, so the updated list is
                        // unlocked before the next one is processed.
                        continue;
                    }
                    // The flag starts as false and is read back after UnloadAll. Unload runs for
                    // this list only when UnloadAll has set the flag to true.
                    Dictionary<Guid, bool> result = new Dictionary<Guid, bool> { { list.ID_PRICE_LIST, false } };
                    _controller.UnloadAll(result);
                    if (result[list.ID_PRICE_LIST])
                        _controller.Unload(list.ID_PRICE_LIST);
                }
                finally
                {
                    _controller.Unlock(list.ToDataRowItem());
                }
            }
        }
    }
}
