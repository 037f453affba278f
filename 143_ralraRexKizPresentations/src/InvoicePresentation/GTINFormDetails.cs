/*
 * Shows a working list of KizItem codes in a grid and lets the user remove codes, then hands the
 * result back to the caller's list only when the form closes with OK. Codes can be removed by
 * selecting rows and pressing Delete, by Clear, or by scanning. A scan arrives as keystrokes
 * buffered in _sb until Return, as a SerialPortManager event, or, in debug mode, as clipboard text
 * on F1. Each scanned code is matched by GTIN_SGTIN_SSCC against the working list, and the first
 * match is removed. When editing is allowed, the QUANTITY column can be changed, and values above
 * DENOMINATOR are rolled back. F6 commits the changes and Escape discards them.
 */
namespace ralraRex.Kiz.Presentations.InvoicePresentation
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using ralraRex.Kiz.AppConfig;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Presentations.BasePresentations;
    using ralraRex.MetaData.Core.MetaGe;
    using ralraRex.MetaData.SerialPortStuff;


    /// <summary>
    /// Форма кодов группы товаров
    /// </summary>
    public class GTINFormDetails : Form
    {
        /// <summary>
        /// Item`ы
        /// </summary>
        private readonly IList<KizItem> _inItems;

        /// <summary>
        /// Признак возможно изменять QUANTITY
        /// </summary>
        private readonly bool _canEditQuantity;

        /// <summary>
        /// Item`ы
        /// </summary>
        private readonly IList<KizItem> _items;

        /// <summary>
        /// Строитель для сканированых кодов
        /// </summary>
        private readonly StringBuilder _sb;

        /// <summary>
        /// Значение QUANTITY до редактирования  
        /// </summary>
        /// <remarks>
        /// Новое значение проверяется на допустимость, если недопустимо установить, то установиться старое
        /// </remarks>
        private decimal? _quantityOld;

        /// <summary>
        /// Контейнер компонентов
        /// </summary>
        private IContainer components;

        private ToolStrip toolBar;

        protected ToolStripButton toolDelete;

        protected ToolStripButton toolClear;

        private StatusStrip statusBar;

        private ToolStripStatusLabel labelSave;

        private ToolStripStatusLabel labelCancel;

        private Label labelInfo;

        protected TableEditorControl gridItems;



        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="items">Записи вхдные выходные</param>
        /// <param name="enabled">Доступны</param>
        /// <param name="canEditQuantity">Признак возможно изменять QUANTITY</param>
        public GTINFormDetails(IList<KizItem> items, bool enabled, bool canEditQuantity = false) : this()
        {
            // Selects which branch GridItemsCellBeginEdit uses to decide whether a cell may be
            // edited.
            this._canEditQuantity = canEditQuantity;

            // KizDelete also checks toolDelete.Enabled, so a disabled form ignores scans as well
            // as toolbar clicks.
            if (!enabled)
            {
                this.toolDelete.Enabled = false;
                this.toolClear.Enabled = false;
            }

            // Replaces the "KIZ_ADD" mnemocode assigned in InitializeComponent.
            this.gridItems.Mnemocode = "KIZ_VIEW";

            // The caller's list is kept untouched until OnClosed runs with DialogResult.OK.
            this._inItems = items;

            this._items = new List<KizItem>();

            // The grid works on _items, a separate list of KizItemTableEditor wrappers, so Delete
            // and Clear never touch the caller's list directly.
            foreach (var kizItem in items)
            {
                this._items.Add(new KizItemTableEditor(kizItem));
            }

            this.RefreshItems();
        }


        
        /// <summary>
        /// Конструктор
        /// </summary>
        public GTINFormDetails()
        {
            // Must run first, because every following line uses controls that are created here.
            this.InitializeComponent();

            this._sb = new StringBuilder();


            this.gridItems.ContextMenuGrid.Dispose();
            
            this.gridItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // Each handler is removed before it is added, so it is attached exactly once. For
            // example, InitializeComponent already added ToolDeleteClick, and the -= here removes
            // that copy before re-adding it.
            this.gridItems.DataGridView.KeyPress -= this.OnKeyPress;
            this.gridItems.DataGridView.KeyPress += this.OnKeyPress;

            this.gridItems.DataGridView.KeyDown -= this.OnKeyDown;
            this.gridItems.DataGridView.KeyDown += this.OnKeyDown;

            this.toolDelete.Click -= this.ToolDeleteClick;
            this.toolDelete.Click += this.ToolDeleteClick;

            this.toolClear.Click -= this.ToolClearClick;
            this.toolClear.Click += this.ToolClearClick;


            this.gridItems.DataGridView.Focus();

            this.gridItems.SearchingEnabled = false;


            // Starts as Cancel, so closing the window by any means other than F6 leaves the
            // caller's list unchanged in OnClosed.
            this.DialogResult = DialogResult.Cancel;

            this.FormClosed -= this.OnClosed;
            this.FormClosed += this.OnClosed;

            this.Shown -= this.OnShown;
            this.Shown += this.OnShown;

            // SerialPortManager is a shared instance, so this subscription is removed again in
            // Dispose. Otherwise the manager would keep calling into a closed form.
            SerialPortManager.Instance.DataReceived += this.SerialPortListenerOnDataReceived;
        }

        /// <summary>
        /// Конец показа окна
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            // Editing is switched on after the form is shown. The loop then makes the code column
            // read-only and first in display order, and the QUANTITY column editable.
            this.gridItems.DataGridView.ReadOnly = false;

            this.gridItems.DataGridView.CellBeginEdit += this.GridItemsCellBeginEdit;
            this.gridItems.DataGridView.CellEndEdit += this.GridItemsCellEndEdit;

            foreach (DataGridViewColumn column in this.gridItems.DataGridView.Columns)
            {
                if (column.DataPropertyName == "GTIN_SGTIN_SSCC")
                {
                    column.ReadOnly = true;

                    column.DisplayIndex = 0;

                    column.Visible = true;
                }

                if (column.DataPropertyName == "QUANTITY")
                {
                    column.ReadOnly = false;

                    column.Visible = true;
                }
            }
        }

        /// <summary>
        /// Начало редактирования значений
        /// </summary>
        private void GridItemsCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Reset on every edit, so GridItemsCellEndEdit only rolls back a value that this edit
            // captured.
            this._quantityOld = null;

            if (this._canEditQuantity)
            {
                // The row index is looked up in the bound list. An index outside the list gives
                // null, and the edit is cancelled.
                IList list = this.gridItems.DataGridView.DataSource as IList;

                KizItem item = list != null && e.RowIndex >= 0 && e.RowIndex < list.Count ? list[e.RowIndex] as KizItem : null;

                if (item != null)
                {
                    this._quantityOld = item.QUANTITY;
                }

                // Editing is allowed only while NUMERATOR is below DENOMINATOR. For example, 1 of
                // 2 is editable but 2 of 2 is not.
                e.Cancel = item == null || item.NUMERATOR >= item.DENOMINATOR;

                return;
            }

            // Without quantity editing, the check uses the current binding item's KIZ_NUMERATOR
            // and KIZ_DENOMINATOR. _quantityOld stays null, so the end-edit handler does nothing.
            IKizEntity kiz = this.gridItems.BindingSource.Current as IKizEntity;

            e.Cancel = kiz == null || kiz.KIZ_NUMERATOR >= kiz.KIZ_DENOMINATOR;
        }


        /// <summary>
        /// Конец редактирования значений
        /// </summary>
        private void GridItemsCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // No value was captured at the start of the edit, so there is nothing to roll back.
            if (!this._quantityOld.HasValue)
            {
                return;
            }

            IList list = this.gridItems.DataGridView.DataSource as IList;

            KizItem item = list != null && e.RowIndex >= 0 && e.RowIndex < list.Count ? list[e.RowIndex] as KizItem : null;

            // Values up to DENOMINATOR are kept. For example, with DENOMINATOR 10 and an old value
            // of 4, typing 10 is kept, while typing 12 restores 4.
            if (item == null || item.QUANTITY <= item.DENOMINATOR)
            {
                return;
            }

            item.QUANTITY = this._quantityOld.Value;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Undoes the subscription made in the parameterless constructor.
                SerialPortManager.Instance.DataReceived -= this.SerialPortListenerOnDataReceived;
            }

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Получили сообщение
        /// </summary>
        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
             // The event may arrive on a non-UI thread. BeginInvoke re-enters this method on the
             // form's thread before any controls are touched.
             if (this.InvokeRequired)
             {
                 this.BeginInvoke(new Action<object, SerialPortListenerDataReceivedEventArgs>(this.SerialPortListenerOnDataReceived), sender, e);

                 return;
             }

             // Scans are ignored unless this form is shown, live, enabled and focused, so only the
             // focused form removes codes.
             if (!this.Visible
                 || this.IsDisposed
                 || !this.IsHandleCreated
                 || !this.ContainsFocus
                 || !this.Created
                 || this.Disposing
                 || !this.Enabled
                 || this.RecreatingHandle)
             {
                 return;
             }

             // Passes both the decoded text and the raw bytes. KizDelete prefers the bytes when
             // any are present.
             this.KizDelete(e.Text, e.Bytes);
        }

        /// <summary>
        /// Выбирает первую строку
        /// </summary>
        protected void SelectFirstRow()
        {
            this.SelectRow(0);
        }

        /// <summary>
        /// Выбирает последнюю
        /// </summary>
        protected void SelectLastRow()
        {
            // On an empty grid this passes -1, which SelectRow rejects.
            this.SelectRow(this.gridItems.DataGridView.Rows.Count - 1);
        }

        /// <summary>
        /// Выбирает указанную строку
        /// </summary>
        /// <param name="index">Индекс строки</param>
        protected void SelectRow(int index)
        {
            // Out-of-range indexes, including -1 from KizDelete when no code matched, leave the
            // selection unchanged.
            if (index < 0 || index >= this.gridItems.DataGridView.Rows.Count)
            {
                return;
            }

            // Clears the existing selection first, so only the requested row ends up selected.
            foreach (DataGridViewRow row in this.gridItems.DataGridView.SelectedRows)
            {
                row.Selected = false;
            }


            this.gridItems.DataGridView.Rows[index].Selected = true;
        }

        /// <summary>
        /// Очистить
        /// </summary>
        private void ToolClearClick(object sender, EventArgs e)
        {
            // Empties only the working list. The caller's list is rewritten only on an OK close.
            this._items.Clear();
            
            this.RefreshItems();
        }

        /// <summary>
        /// Удалить
        /// </summary>
        private void ToolDeleteClick(object sender, EventArgs e)
        {
            // Row.Index maps directly into _items because the grid is bound to _items in the same
            // order.
            List<KizItem> items = this.gridItems.DataGridView.SelectedRows.Cast<DataGridViewRow>().Select(row => this._items[row.Index]).ToList();


            // Unbinds the grid before the list is changed underneath it.
            this.gridItems.DataSource = null;

            int index = 0;


            // Removes each selected item by reference. index ends up at the position of the last
            // item removed, so the row that moves into its place gets selected. For example, with
            // A,B,C,D and B selected, i is 1, B is removed, and C is selected.
            while (true)
            {
                KizItem item = items.Count > 0 ? items[0] : null;

                if (item == null)
                {
                    break;
                }

                items.RemoveAt(0);


                int i = 0;

                foreach (var item2 in this._items)
                {
                    if (!ReferenceEquals(item, item2))
                    {
                        i++;

                        continue;
                    }

                    this._items.RemoveAt(i);

                    break;
                }

                index = i;
            }
            
            // Clamps the index after removing from the end. For example, removing D from A,B,C,D
            // gives index 3 with 3 items left, so row 2 is selected.
            if (index >= this._items.Count)
            {
                index = this._items.Count > 0 ? (this._items.Count - 1) : 0;
            }


            this.gridItems.DataSource = this._items;

            this.RefreshItems(index);
        }


        /// <summary>
        /// Обновить значения и установить на первую строку
        /// </summary>
        private void RefreshItems()
        {
            // Setting the source to null and then back forces the grid to re-read the list,
            // because a plain List<T> raises no change notifications.
            this.gridItems.DataGridView.DataSource = null;

            this.gridItems.DataGridView.DataSource = this._items;

            this.SelectFirstRow();

            this.gridItems.DataGridView.Invalidate();
        }


        /// <summary>
        /// Обновить значения и установить на указанную строку
        /// </summary>
        private void RefreshItems(int index)
        {
            this.gridItems.DataGridView.DataSource = null;

            this.gridItems.DataGridView.DataSource = this._items;


            this.SelectRow(index);

            this.gridItems.DataGridView.Invalidate();
        }


        /// <summary>
        /// В буфер для обработки kiz
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // Scanners that type like keyboards fill this buffer one character at a time until
            // Return.
            this._sb.Append(e.KeyChar);
        }


        /// <summary>
        /// Обработка клавиш
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // In debug mode, F1 treats the clipboard text as a scan and discards any buffered
            // keystrokes.
            if (e.KeyCode == Keys.F1 && GTINUtils.As<bool>(Kz<GTINDebugMode>.As))
            {
                this.KizDelete(Clipboard.GetText(), null);

                this._sb.Length = 0;

                e.SuppressKeyPress = true;

                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;

                this.DialogResult = DialogResult.Cancel;

                this.Close();

                return;
            }

            if (e.KeyCode == Keys.F6)
            {
                e.SuppressKeyPress = true;

                // An OK result is what makes OnClosed copy the working list back to the caller.
                this.DialogResult = DialogResult.OK;
                
                this.Close();

                return;
            }


            if (e.KeyCode == Keys.Return)
            {
                // The buffered text is treated as one complete code, and the buffer is cleared
                // whether or not a row matched.
                this.KizDelete(this._sb.ToString(), null);

                this._sb.Length = 0;

                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Удаление кода
        /// </summary>
        private void KizDelete(string s, byte[] bytes)
        {
            // Same gate as the Delete button, so a form opened with enabled false never removes
            // codes.
            if (!this.toolDelete.Enabled)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(s))
            {
                s = s.Trim();

                // Trimmed input of three characters or fewer, such as a stray "12", is ignored.
                if (s.Length > 3)
                {
                    // The text is normalised by KizCorrect before the probe item is built from it.
                    s = GTINUtilsEx.KizCorrect(Kz.UI, s);

                    KizItem item = new KizItem();

                    if (bytes != null && bytes.Length > 0)
                    {
                        item.KIZ_BYTES = bytes;
                    }
                    else
                    {
                        item.KIZ = s;
                    }

                    int i = -1;

                    int index = -1;

                    // The loop stops at the first null entry or the first match. Duplicate codes
                    // therefore need one scan each.
                    foreach (KizItem item2 in this._items)
                    {
                        if (item2 == null)
                        {
                            break;
                        }

                        i++;

                        if (item2.GTIN_SGTIN_SSCC == item.GTIN_SGTIN_SSCC)
                        {
                            index = i;

                            break;
                        }
                    }

                    if (index > -1)
                    {
                        this._items.RemoveAt(index);
                    }

                    // Rebinds the grid and selects the row that took the removed one's place. When
                    // nothing matched, index is -1 and no row is selected explicitly.
                    this.RefreshItems(index);
                }
            }
        }

        /// <summary>
        /// Закрыли форму
        /// </summary>
        private void OnClosed(object sender, FormClosedEventArgs e)
        {
            // Cancel, which covers Escape and any close other than F6, leaves the caller's list
            // exactly as it was passed in.
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }

            // Rewrites the caller's list in place, with a new KizItem built from each remaining
            // working item, so the caller sees the result through its own reference.
            this._inItems.Clear();


            foreach (KizItem item in this._items)
            {
                this._inItems.Add(new KizItem(item));
            }
        }

        /// <summary>
        /// Инициализация компонентов
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GTINFormDetails));
            this.toolBar = new ToolStrip();
            this.toolDelete = new ToolStripButton();
            this.toolClear = new ToolStripButton();
            this.statusBar = new StatusStrip();
            this.labelSave = new ToolStripStatusLabel();
            this.labelCancel = new ToolStripStatusLabel();
            this.labelInfo = new Label();
            this.gridItems = new TableEditorControl();
            this.toolBar.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();

            this.toolBar.GripMargin = new Padding(0);
            this.toolBar.GripStyle = ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new ToolStripItem[] { this.toolDelete, this.toolClear });
            this.toolBar.Location = new Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.RenderMode = ToolStripRenderMode.System;
            this.toolBar.Size = new Size(684, 25);
            this.toolBar.TabIndex = 1;
            this.toolBar.Text = "toolBar";

            this.toolDelete.Image = (Image)resources.GetObject("toolDelete.Image");
            this.toolDelete.ImageTransparentColor = Color.Magenta;
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new Size(71, 22);
            this.toolDelete.Text = "Удалить";
            this.toolDelete.Click += this.ToolDeleteClick;

            this.toolClear.Image = (Image)resources.GetObject("toolClear.Image");
            this.toolClear.ImageTransparentColor = Color.Magenta;
            this.toolClear.Name = "toolClear";
            this.toolClear.Size = new Size(79, 22);
            this.toolClear.Text = "Очистить";
            this.toolClear.Click += this.ToolClearClick;

            this.statusBar.BackColor = Color.FromArgb(33, 115, 70);
            this.statusBar.GripMargin = new Padding(0);
            this.statusBar.Items.AddRange(new ToolStripItem[] { this.labelSave, this.labelCancel });
            this.statusBar.Location = new Point(0, 239);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new Size(684, 22);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 2;
            this.statusBar.Text = "statusBar";

            this.labelSave.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelSave.ForeColor = Color.White;
            this.labelSave.Name = "labelSave";
            this.labelSave.Size = new Size(171, 17);
            this.labelSave.Text = "F6 - СОХРАНИТЬ И ЗАКРЫТЬ";

            this.labelCancel.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelCancel.ForeColor = Color.White;
            this.labelCancel.Name = "labelCancel";
            this.labelCancel.Size = new Size(199, 17);
            this.labelCancel.Text = "ESC - ЗАКРЫТЬ БЕЗ СОХРАНЕНИЯ";

            this.labelInfo.Dock = DockStyle.Top;
            this.labelInfo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelInfo.ForeColor = SystemColors.HotTrack;
            this.labelInfo.Location = new Point(0, 25);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new Size(684, 25);
            this.labelInfo.TabIndex = 5;
            this.labelInfo.Text = "СКАНИРУЙТЕ ДЛЯ УДАЛЕНИЯ";
            this.labelInfo.TextAlign = ContentAlignment.MiddleCenter;

            this.gridItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            this.gridItems.DataSource = null;
            this.gridItems.Dock = DockStyle.Fill;
            this.gridItems.Location = new Point(0, 50);
            this.gridItems.Mnemocode = "KIZ_ADD";
            this.gridItems.Name = "gridItems";
            this.gridItems.ObjectList = null;
            this.gridItems.SearchingEnabled = true;
            this.gridItems.Size = new Size(684, 189);
            this.gridItems.TabIndex = 6;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(684, 261);
            this.Controls.Add(this.gridItems);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolBar);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimizeBox = false;
            this.Name = "GTINFormDetails";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Контрольные (идентификационные) знаки";
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
