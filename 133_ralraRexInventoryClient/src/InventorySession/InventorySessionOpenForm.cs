/*
 * Collects the parameters of a new inventory session and opens it. The user picks full or partial
 * mode; in partial mode, lots are chosen from a stock selection dialog and kept in a dictionary
 * keyed by lot id, which the list box mirrors. Opening first runs ValidateLots, then a checker
 * matching the mode that reports into a progress window. Only if the check passes does it ask the
 * business layer to open the session with the mode and the lot ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Client.Core.Store;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Открытие инвентаризационной сессии: полная или частичная (по выбранным в остатках партиям).
    /// «Открыть» проверяет базу проверками вида инвентаризации (окно хода проверок); без
    /// блокирующих ошибок сессия открывается, при частичной партии перемещаются на склад
    /// инвентаризации.
    /// </summary>
    public class InventorySessionOpenForm : Form
    {
        private readonly INVENTORY_SESSION_BL _bl = new INVENTORY_SESSION_BL();
        /// <summary>
        /// The key is the lot id and the value is the display text. This dictionary is the source
        /// for LotGuids; the list box only mirrors it for display and removal.
        /// </summary>
        private readonly Dictionary<Guid, string> _lots = new Dictionary<Guid, string>();
        private readonly RadioButton rbFull = new RadioButton();
        private readonly RadioButton rbPart = new RadioButton();
        private readonly ListBox lbLots = new ListBox();
        private readonly Button bSelectLots = new Button();
        private readonly Button bRemoveLot = new Button();
        private readonly Button bOpen = new Button();
        private readonly Button bCancel = new Button();

        public InventorySessionOpenForm()
        {
            Text = "Открытие инвентаризационной сессии";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 320);
            rbFull.Text = "Полная инвентаризация";
            rbFull.Location = new Point(12, 12);
            rbFull.Width = 300;
            rbFull.Checked = true;
            rbPart.Text = "Частичная инвентаризация (выбранные партии)";
            rbPart.Location = new Point(12, 36);
            rbPart.Width = 300;
            // Only rbPart's change is handled. Toggling the radio pair always changes both
            // buttons, so one handler keeps the lot controls in step.
            rbPart.CheckedChanged += delegate { SetControlsState(); };
            lbLots.Location = new Point(12, 62);
            lbLots.Size = new Size(340, 210);
            bSelectLots.Text = "Выбрать...";
            bSelectLots.Location = new Point(360, 62);
            bSelectLots.Width = 110;
            bSelectLots.Click += delegate { SelectLots(); };
            bRemoveLot.Text = "Убрать";
            bRemoveLot.Location = new Point(360, 92);
            bRemoveLot.Width = 110;
            bRemoveLot.Click += delegate { RemoveLot(); };
            bOpen.Text = "Открыть";
            bOpen.Location = new Point(300, 285);
            bOpen.Click += delegate { OpenSession(); };
            bCancel.Text = "Отмена";
            bCancel.Location = new Point(390, 285);
            bCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { rbFull, rbPart, lbLots, bSelectLots, bRemoveLot, bOpen, bCancel });
            // Enter runs the same path as the Open button, including validation and checks.
            AcceptButton = bOpen;
            CancelButton = bCancel;
            // Full mode is checked initially, so the form starts with the lot controls disabled.
            SetControlsState();
        }

        /// <summary>
        /// Частичная инвентаризация (по выбранным партиям).
        /// </summary>
        public bool IsPart
        {
            get { return rbPart.Checked; }
            // Sets both buttons explicitly; rbPart's CheckedChanged then refreshes the lot
            // controls.
            set { rbPart.Checked = value; rbFull.Checked = !value; }
        }

        public Guid[] LotGuids
        {
            // The order follows the dictionary's enumeration. The same array goes to the partial
            // checker and to Open.
            get { return _lots.Keys.ToArray(); }
        }

        /// <summary>
        /// Добавляет пересчитываемую партию (повторная не добавляется).
        /// </summary>
        public void AddLot(Guid idLotGlobal, string text)
        {
            if (idLotGlobal == Guid.Empty || _lots.ContainsKey(idLotGlobal))
                return;
            _lots.Add(idLotGlobal, text);
            // The list item pairs id and text so RemoveLot can recover the dictionary key, and
            // DisplayMember "Value" makes the box show the text. Empty ids and repeats return
            // early above, so the dictionary and the list always hold the same lots.
            lbLots.Items.Add(new KeyValuePair<Guid, string>(idLotGlobal, text));
            lbLots.DisplayMember = "Value";
        }

        /// <summary>
        /// Текст, почему сессию открыть нельзя; null - можно проверять и открывать.
        /// </summary>
        public string ValidateLots()
        {
            if (IsPart && _lots.Count == 0)
                return "Для частичной инвентаризации выберите партии";
            return null;
        }

        private void SetControlsState()
        {
            lbLots.Enabled = bSelectLots.Enabled = bRemoveLot.Enabled = IsPart;
        }

        private void SelectLots()
        {
            using (var stock = new StockSelectWrapper())
            {
                // Any result but OK from the selection dialog adds nothing.
                if (stock.Show(MetaData.Core.ESelectMode.Multi) != DialogResult.OK)
                    return;
                foreach (DataRow row in stock.GridController.SelectedRows())
                {
                    StockRecord record = StockSelectWrapper.GetStockRecord(row);
                    // Each lot is shown as "goods (lot name)". A lot already in the list is
                    // skipped by AddLot.
                    AddLot(record.IdLotGlobal, string.Format("{0} ({1})", record.Goods, record.LotName));
                }
            }
        }

        private void RemoveLot()
        {
            if (lbLots.SelectedItem == null)
                return;
            var item = (KeyValuePair<Guid, string>)lbLots.SelectedItem;
            _lots.Remove(item.Key);
            // KeyValuePair compares by key and value, so removing the selected pair finds the same
            // entry in the list box.
            lbLots.Items.Remove(item);
        }

        private void OpenSession()
        {
            // Partial mode with no lots stops here with a warning, before any check runs.
            string error = ValidateLots();
            if (error != null)
            {
                MessageBox.Show(error, "Инвентаризация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool passed;
            // The trace window and the checker are both disposed right after Check, before the
            // session is opened.
            using (var trace = new TraceInventorySessionCheckForm())
            using (InventorySessionChecker checker = IsPart
                       ? (InventorySessionChecker)new PartInventorySessionChecker(trace, LotGuids)
                       : new FullInventorySessionChecker(trace))
            {
                passed = checker.Check();
            }
            // When the check fails, the form stays open and no session is opened.
            if (!passed)
                return;

            // Full mode passes an empty array rather than the collected lots, so lots left from an
            // earlier switch to partial mode are ignored.
            _bl.Open(IsPart ? InventoryMode.Part : InventoryMode.Full, IsPart ? LotGuids : new Guid[0]);
            DialogResult = DialogResult.OK;
        }
    }
}
