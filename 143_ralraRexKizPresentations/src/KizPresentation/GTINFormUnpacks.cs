/*
 * Runs a dialog in which the operator confirms expected boxes by scanning their codes. It works on
 * a list of KizBoxTableEditor wrappers built from the caller's list. A scan whose GTIN matches an
 * expected row fills that row's REAL fields. A scan that matches no row adds an extra row. Codes
 * arrive three ways: typed or scanned characters collected until Return, SerialPortManager events
 * marshalled to the UI thread, or the clipboard on F1 in debug mode. Delete and Clear blank
 * expected rows and remove extra rows. Only closing with F6 (OK) writes the working list back into
 * the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core.MetaGe;
using System.ComponentModel;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.MetaData.SerialPortStuff;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public partial class GTINFormUnpacks : Form
    {
        /// <summary>
        /// The caller's list; it is cleared and refilled only in OnClosed, and only when the dialog
        /// ends with OK.
        /// </summary>
        private readonly IList<KizBox> _inItems;
        /// <summary>
        /// Collects KeyPress characters between Return presses. It is reset after every submit, so
        /// each scan starts from an empty buffer.
        /// </summary>
        private readonly StringBuilder _sb;
        /// <summary>
        /// The grid's data source. It holds a wrapper per input item plus any extra rows added by
        /// scanning, and row indices in the grid are taken to match indices in this list.
        /// </summary>
        private readonly IList<KizBox> _items;

        /// <summary>
        /// Chaining to the parameterless constructor runs InitializeComponent and the event wiring
        /// before the list is built. Passing false disables Delete and Clear, and because
        /// KizConfirm checks toolDelete.Enabled, every scan is ignored too, so the dialog becomes
        /// read-only.
        /// </summary>
        public GTINFormUnpacks(IList<KizBox> items, bool enabled) : this()
        {
            if (!enabled)
            {
                toolDelete.Enabled = false;
                toolClear.Enabled = false;
            }

            gridItems.Mnemocode = "KIZ_UNPACK";

            _inItems = items;
            _items = new List<KizBox>();

            foreach (var item in items)
            {
                _items.Add(new KizBoxTableEditor(item));
            }

            RefreshItems();
        }

        public GTINFormUnpacks()
        {
            InitializeComponent();

            _sb = new StringBuilder();

            //remove context menu strip
            gridItems.ContextMenuGrid.Dispose();

            gridItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            gridItems.DataGridView.KeyPress -= OnKeyPress;
            gridItems.DataGridView.KeyPress += OnKeyPress;

            gridItems.DataGridView.KeyDown -= OnKeyDown;
            gridItems.DataGridView.KeyDown += OnKeyDown;

            toolDelete.Click -= ToolDeleteClick;
            toolDelete.Click += ToolDeleteClick;

            toolClear.Click -= ToolClearClick;
            toolClear.Click += ToolClearClick;

            gridItems.DataGridView.Focus();

            gridItems.SearchingEnabled = false;

            // Cancel is the default, so closing through the window frame or any path other than F6
            // leaves the caller's list untouched.
            DialogResult = DialogResult.Cancel;

            FormClosed -= OnClosed;
            FormClosed += OnClosed;

            // The manager is a singleton, so the matching unsubscribe in Dispose is what stops it
            // from keeping a reference to this form and calling into it after disposal.
            SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The event may arrive on a non-UI thread, so the handler re-posts itself with
        /// BeginInvoke. It then drops data unless this form is shown, focused, enabled and has a
        /// live handle, so only the active dialog takes scans. Raw bytes are passed along, and
        /// KizConfirm prefers them over the text.
        /// </summary>
        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, SerialPortListenerDataReceivedEventArgs>
                    (SerialPortListenerOnDataReceived), sender, e);
                return;
            }

            if (!Visible || IsDisposed || !IsHandleCreated || !ContainsFocus || !Created || Disposing || !Enabled ||
                RecreatingHandle)
            {
                return;
            }

            KizConfirm(e.Text, e.Bytes);
        }

        protected void SelectFirstRow()
        {
            SelectRow(0);
        }

        protected void SelectLastRow()
        {
            SelectRow(gridItems.DataGridView.Rows.Count - 1);
        }

        /// <summary>
        /// An out-of-range index is ignored, which covers the -1 from IndexOf and an empty grid for
        /// SelectFirstRow and SelectLastRow. Otherwise all other rows are deselected and the grid
        /// scrolls only if the chosen row is off screen.
        /// </summary>
        protected void SelectRow(int index)
        {
            if (index < 0 || index >= gridItems.DataGridView.Rows.Count)
            {
                return;
            }

            foreach (DataGridViewRow item in gridItems.DataGridView.SelectedRows)
            {
                item.Selected = false;
            }

            gridItems.DataGridView.Rows[index].Selected = true;

            var i = gridItems.DataGridView.SelectedRows[0].Index;

            if (!gridItems.DataGridView.Rows[i].Displayed)
            {
                gridItems.DataGridView.FirstDisplayedScrollingRowIndex = i;
            }
        }

        private void ToolClearClick(object sender, EventArgs e)
        {
            // ToArray takes a snapshot because DeleteItems removes from _items while it loops.
            var index = DeleteItems(_items.ToArray());

            RefreshItems(index);
        }

        private void ToolDeleteClick(object sender, EventArgs e)
        {
            // Selected rows are mapped to items before anything is deleted, because each removal
            // shifts the indices of the rows that follow.
            var deleted = gridItems.DataGridView.SelectedRows.Cast<DataGridViewRow>()
                .Select(row => _items[row.Index]).ToArray();

            var index = DeleteItems(deleted);

            RefreshItems(index);
        }

        /// <summary>
        /// Rows with an ID_KIZ_INFO are blanked; rows without one are removed. The result is the
        /// index of the last blanked row, or -1 when none was blanked. For example, clearing [A
        /// expected, B extra, C expected] blanks A, removes B, blanks C and returns 1, the new
        /// index of C.
        /// </summary>
        private int DeleteItems(KizBox[] deleted)
        {
            KizBox select = null;

            foreach (var kizBox in deleted)
            {
                if (Erasure(kizBox)) select = kizBox;
                else Remove(kizBox);
            }

            return IndexOf(select);
        }

        /// <summary>
        /// A row counts as expected when its ID_KIZ_INFO is set. Clearing its three REAL fields
        /// returns it to the unconfirmed state while its INFO fields stay in place.
        /// </summary>
        private bool Erasure(KizBox kizBox)
        {
            if (kizBox == null) return false;
            if (kizBox.ID_KIZ_INFO == Guid.Empty) return false;

            kizBox.GTIN_SGTIN_REAL = string.Empty;
            kizBox.BARCODE_REAL = string.Empty;
            kizBox.ID_KIZ_REAL = Guid.Empty;

            return true;
        }

        /// <summary>
        /// Only rows without ID_KIZ_INFO, the ones added by scanning, are removed. The position is
        /// found by reference identity, not by Equals.
        /// </summary>
        private bool Remove(KizBox kizBox)
        {
            if (kizBox.ID_KIZ_INFO != Guid.Empty) return false;
            _items.RemoveAt(IndexOf(kizBox));
            return true;
        }

        private int IndexOf(KizBox kizBox)
        {
            for (var i = 0; i < _items.Count; i++)
            {
                if (ReferenceEquals(kizBox, _items[i])) return i;
            }

            return -1;
        }

        /// <summary>
        /// Setting DataSource to null before assigning the same list again makes the grid rebind,
        /// so it shows added, removed or changed rows.
        /// </summary>
        private void RefreshItems()
        {
            gridItems.DataSource = null;
            gridItems.DataSource = _items;
            SelectFirstRow();
            gridItems.DataGridView.Invalidate();
        }

        /// <summary>
        /// This overload also calls RefreshData first, then selects the given row instead of the
        /// first one.
        /// </summary>
        private void RefreshItems(int index)
        {
            gridItems.RefreshData();
            gridItems.DataSource = null;
            gridItems.DataSource = _items;
            SelectRow(index);
            gridItems.DataGridView.Invalidate();
        }

        /// <summary>
        /// Every character goes into the buffer, including those a keyboard-emulating scanner
        /// types. The keys handled in OnKeyDown set SuppressKeyPress, so their characters, such as
        /// Return, never reach the buffer.
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            _sb.Append(e.KeyChar);
        }

        /// <summary>
        /// F1 only acts in debug mode; it submits clipboard text after ProcessKiz and discards any
        /// partial typing. Escape closes with Cancel, F6 closes with OK, and Return submits the
        /// buffer.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1 && GTINUtils.As<bool>(Kz<AppConfig.GTINDebugMode>.As))
            {
                var str = Clipboard.GetText();
                var ss = KizSpecialSymbolsVerifier.ProcessKiz(str);
                KizConfirm(ss, null);
                _sb.Length = 0;
                e.SuppressKeyPress = true;
            }
            else
            {
                if (e.KeyCode == Keys.Escape)
                {
                    e.SuppressKeyPress = true;
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
                else
                {
                    if (e.KeyCode == Keys.F6)
                    {
                        e.SuppressKeyPress = true;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        if (e.KeyCode == Keys.Return)
                        {
                            var kiz = _sb.ToString();
                            KizConfirm(kiz, null);
                            _sb.Length = 0;
                            e.SuppressKeyPress = true;
                        }
                    }
                }
            }
        }

        private void KizConfirm(string s, byte[] bytes)
        {
            // A disabled toolDelete marks the read-only mode set by the constructor.
            if (!toolDelete.Enabled) return;
            if (string.IsNullOrWhiteSpace(s)) return;

            s = s.Trim();

            // Trimmed input of three characters or fewer is dropped. The rest is normalised by
            // KizCorrect before KizItem parses it.
            if (s.Length <= 3) return;

            s = GTINUtilsEx.KizCorrect(Kz.UI, s);

            var kizItem = new KizItem();

            // When raw bytes came from the serial port they are used instead of the text.
            // GTIN_SGTIN_SSCC and KIZ are then read back from the KizItem either way.
            if (bytes != null && bytes.Length > 0)
            {
                kizItem.KIZ_BYTES = bytes;
            }
            else
            {
                kizItem.KIZ = s;
            }


            // The first row whose expected GTIN equals the scanned one is confirmed by copying its
            // INFO values into REAL and storing the barcode. The first match is used whether or
            // not it is already confirmed.
            for (var i = 0; i < _items.Count; i++)
            {
                var kizBox = _items[i];

                if (kizBox.GTIN_SGTIN_INFO != kizItem.GTIN_SGTIN_SSCC) continue;
                kizBox.GTIN_SGTIN_REAL = kizBox.GTIN_SGTIN_INFO;
                kizBox.ID_KIZ_REAL = kizBox.ID_KIZ_INFO;
                kizBox.BARCODE_REAL = kizItem.KIZ;
                RefreshItems(i);
                return;
            }

            // An unmatched code becomes an extra row. It inherits document ids from the first row,
            // or empty Guids when the list is empty. Its empty ID_KIZ_INFO is what later makes
            // Delete remove it rather than blank it.
            var kizBoxInfo = _items.Count > 0 ? _items[0] : null;

            var kizBoxNew = new KizBox
            {
                ID_DOCUMENT_ITEM = kizBoxInfo != null ? kizBoxInfo.ID_DOCUMENT_ITEM : Guid.Empty,
                ID_DOCUMENT_KIZ = kizBoxInfo != null ? kizBoxInfo.ID_DOCUMENT_KIZ : Guid.Empty,
                ID_KIZ_INFO = Guid.Empty,
                GTIN_SGTIN_INFO = string.Empty,
                GTIN_SGTIN_REAL = kizItem.GTIN_SGTIN_SSCC,
                ID_KIZ_REAL = Guid.NewGuid(),
                IS_SSCC_REAL = kizItem.IsSscc(),
                BARCODE_REAL = kizItem.KIZ
            };

            // The count taken before Add is the new row's index, so the added row is the one
            // selected.
            var index = _items.Count;

            _items.Add(kizBoxNew);

            RefreshItems(index);
        }

        /// <summary>
        /// On OK the caller's list is rebuilt from a new KizBox per working item, so extra rows are
        /// added to it and removed rows are dropped from it.
        /// </summary>
        private void OnClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK) return;

            _inItems.Clear();

            foreach (var item in _items) _inItems.Add(new KizBox(item));
        }
    }

    public partial class GTINFormUnpacks
    {
        private IContainer components;

        private ToolStrip toolBar;

        /// <summary>
        /// Besides the click handlers, toolDelete's Enabled state also decides whether KizConfirm
        /// accepts scans.
        /// </summary>
        protected ToolStripButton toolDelete;
        protected ToolStripButton toolClear;

        private StatusStrip statusBar;
        private ToolStripStatusLabel labelSave;
        private ToolStripStatusLabel labelCancel;
        private Label labelInfo;
        protected TableEditorControl gridItems;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (GTINFormUnpacks));
            toolBar = new ToolStrip();
            toolDelete = new ToolStripButton();
            toolClear = new ToolStripButton();
            statusBar = new StatusStrip();
            labelSave = new ToolStripStatusLabel();
            labelCancel = new ToolStripStatusLabel();
            labelInfo = new Label();
            gridItems = new TableEditorControl();
            toolBar.SuspendLayout();
            statusBar.SuspendLayout();
            SuspendLayout();

            toolBar.GripMargin = new Padding(0);
            toolBar.GripStyle = ToolStripGripStyle.Hidden;
            toolBar.Items.AddRange(new ToolStripItem[] {toolDelete, toolClear});
            toolBar.Location = new System.Drawing.Point(0, 0);
            toolBar.Name = "toolBar";
            toolBar.RenderMode = ToolStripRenderMode.System;
            toolBar.Size = new System.Drawing.Size(684, 25);
            toolBar.TabIndex = 1;
            toolBar.Text = "toolBar";

            toolDelete.Image = (System.Drawing.Image) resources.GetObject("toolDelete.Image");
            toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolDelete.Name = "toolDelete";
            toolDelete.Size = new System.Drawing.Size(71, 22);
            toolDelete.Text = "Удалить";
            toolDelete.Click += ToolDeleteClick;

            toolClear.Image = (System.Drawing.Image) resources.GetObject("toolClear.Image");
            toolClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolClear.Name = "toolClear";
            toolClear.Size = new System.Drawing.Size(79, 22);
            toolClear.Text = "Очистить";
            toolClear.Click += ToolClearClick;

            statusBar.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (33)))), ((int) (((byte) (115)))),
                ((int) (((byte) (70)))));
            statusBar.GripMargin = new Padding(0);
            statusBar.Items.AddRange(new ToolStripItem[] {labelSave, labelCancel});
            statusBar.Location = new System.Drawing.Point(0, 239);
            statusBar.Name = "statusBar";
            statusBar.Size = new System.Drawing.Size(684, 22);
            statusBar.SizingGrip = false;
            statusBar.TabIndex = 2;
            statusBar.Text = "statusBar";

            labelSave.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte) (204)));
            labelSave.ForeColor = System.Drawing.Color.White;
            labelSave.Name = "labelSave";
            labelSave.Size = new System.Drawing.Size(171, 17);
            labelSave.Text = "F6 - СОХРАНИТЬ И ЗАКРЫТЬ";

            labelCancel.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte) (204)));
            labelCancel.ForeColor = System.Drawing.Color.White;
            labelCancel.Name = "labelCancel";
            labelCancel.Size = new System.Drawing.Size(199, 17);
            labelCancel.Text = "ESC - ЗАКРЫТЬ БЕЗ СОХРАНЕНИЯ";

            labelInfo.Dock = DockStyle.Top;
            labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte) (204)));
            labelInfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            labelInfo.Location = new System.Drawing.Point(0, 25);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new System.Drawing.Size(684, 25);
            labelInfo.TabIndex = 5;
            labelInfo.Text = "СКАНИРУЙТЕ ДЛЯ ПОДТВЕРЖДЕНИЯ";
            labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            gridItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            gridItems.DataSource = null;
            gridItems.Dock = DockStyle.Fill;
            gridItems.Location = new System.Drawing.Point(0, 50);
            gridItems.Mnemocode = "KIZ_UNPACK";
            gridItems.Name = "gridItems";
            gridItems.ObjectList = null;
            gridItems.SearchingEnabled = true;
            gridItems.Size = new System.Drawing.Size(684, 189);
            gridItems.TabIndex = 6;

            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(684, 261);
            Controls.Add(gridItems);
            Controls.Add(labelInfo);
            Controls.Add(statusBar);
            Controls.Add(toolBar);
            Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            MinimizeBox = false;
            Name = "GTINFormUnpacks";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Контрольные (идентификационные) знаки";
            toolBar.ResumeLayout(false);
            toolBar.PerformLayout();
            statusBar.ResumeLayout(false);
            statusBar.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
