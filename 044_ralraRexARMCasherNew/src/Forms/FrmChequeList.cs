/*
 * Shows a list of cheques above the items of the selected cheque, with a totals line and a line
 * describing the hot keys. A presenter drives the form through the view methods. It binds a
 * BindingSource to each grid, fills the totals, registers hot key captions and installs one
 * handler that receives every key. KeyPreview routes keys to OnKeyDown even while a grid has
 * focus. The form passes every key on instead of acting on it itself, except that Esc also closes
 * the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Список чеков с позициями выбранного чека (сверху чеки, снизу позиции), итогами и строкой
    /// горячих клавиш: чеки смены и сбойные чеки (отложенные — FrmDepositChequeList). Каждая
    /// клавиша передаётся обработчику презентера, Esc закрывает список.
    /// </summary>
    public class FrmChequeList : Form, ISaleChequeView, IFaultyChequeView
    {
        private readonly DataGridView _gridCheques;
        private readonly DataGridView _gridItems;
        private readonly Label _lblTotal;
        private readonly Label _lblHotKeys;
        /// <summary>
        /// The single callback that receives key presses. It is null until SetHotKeyHandler is
        /// called, and until then keys are ignored apart from Esc closing the form.
        /// </summary>
        private Action<KeyEventArgs> _hotKeyHandler;
        /// <summary>
        /// Used only to build the hot key caption line; key handling never consults it.
        /// </summary>
        private IDictionary<Keys, string> _hotKeys = new Dictionary<Keys, string>();

        public FrmChequeList(string caption)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            KeyPreview = true;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(900, 600);
            Font = new Font("Arial", 10f);

            _gridCheques = CreateGrid();
            _gridCheques.Dock = DockStyle.Fill;
            _gridItems = CreateGrid();
            _gridItems.Dock = DockStyle.Fill;

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 300 };
            split.Panel1.Controls.Add(_gridCheques);
            split.Panel2.Controls.Add(_gridItems);

            _lblTotal = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
            _lblHotKeys = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.DimGray };

            // Docked controls added later take their edge first, so _lblHotKeys sits at the very
            // bottom, _lblTotal above it, and the split fills what remains.
            Controls.Add(split);
            Controls.Add(_lblTotal);
            Controls.Add(_lblHotKeys);
        }

        private static DataGridView CreateGrid()
        {
            return new DataGridView
            {
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
                RowHeadersVisible = false
            };
        }

        public void BindList(BindingSource bs)
        {
            // DataSource is reassigned only when a different BindingSource arrives, so repeated
            // calls with the same one do not rebind the grid.
            if (_gridCheques.DataSource != bs)
                _gridCheques.DataSource = bs;
        }

        public void BindDetail(BindingSource bs)
        {
            if (_gridItems.DataSource != bs)
                _gridItems.DataSource = bs;
        }

        public void FillTotalInfo(int qty, decimal totalSum, decimal avgSum)
        {
            // Sums are shown with at least one integer digit and exactly two decimals, so a zero
            // sum appears as 0.00 with the current culture's separator.
            _lblTotal.Text = string.Format("Чеков: {0}   Сумма: {1:#0.00}   Средний чек: {2:#0.00}", qty, totalSum, avgSum);
        }

        public void RegHotKeys(IDictionary<Keys, string> keys)
        {
            // A null dictionary is replaced by an empty one, which clears the caption line.
            _hotKeys = keys ?? new Dictionary<Keys, string>();
            _lblHotKeys.Text = string.Join("   ", _hotKeys.Select(k => KeyText(k.Key) + " — " + k.Value));
        }

        public void SetHotKeyHandler(Action<KeyEventArgs> callback)
        {
            _hotKeyHandler = callback;
        }

        private static string KeyText(Keys keys)
        {
            // The key code is masked out of the modifier bits. Return is shown as Enter, and other
            // keys by their enum name. Modifiers are prepended one by one, so Control|Shift|F5
            // yields Ctrl+Shift+F5.
            string text = (keys & Keys.KeyCode) == Keys.Return ? "Enter" : (keys & Keys.KeyCode).ToString();
            if ((keys & Keys.Alt) != 0) text = "Alt+" + text;
            if ((keys & Keys.Shift) != 0) text = "Shift+" + text;
            if ((keys & Keys.Control) != 0) text = "Ctrl+" + text;
            return text;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // If a KeyDown subscriber marked the key handled, it goes no further.
            if (e.Handled)
                return;

            // Only a bare Esc closes the list. The handler still sees it first, so the presenter
            // can react before Close.
            if (e.KeyCode == Keys.Escape && !e.Alt && !e.Control && !e.Shift)
            {
                _hotKeyHandler?.Invoke(e);
                Close();
                return;
            }

            _hotKeyHandler?.Invoke(e);
        }
    }
}
