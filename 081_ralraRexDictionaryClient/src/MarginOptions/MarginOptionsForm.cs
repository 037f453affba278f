/*
 * Grid editor for the six margin steps, bound directly to the list that MarginOption_BL.Load
 * returns when the form loads. The margin column is always read-only. LockUnsavedCells sets the
 * border cells read-only according to IsCellSaved. It runs after SetItems and after every data
 * binding, so the flags are applied again whenever the grid rebinds its rows. OK saves that same
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.MarginOptions
{
    /// <summary>
    /// Настройка диапазонов наценки: шесть ступеней (значение наценки и границы партии слева и
    /// справа). Сохраняются правая граница ступени 6, обе границы ступеней 2-5 и левая граница
    /// ступени 1, остальные ячейки только для просмотра.
    /// </summary>
    public class MarginOptionsForm : Form
    {
        private readonly DataGridView dgvOptions;
        private readonly MarginOption_BL _bl = new MarginOption_BL();
        private List<MarginOption> _items;

        public MarginOptionsForm()
        {
            Text = "Настройка диапазонов наценки";
            ClientSize = new Size(420, 260);
            StartPosition = FormStartPosition.CenterParent;

            dgvOptions = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    AutoGenerateColumns = false,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false
                };
            dgvOptions.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "MARGIN_VALUE", HeaderText = "Наценка", ReadOnly = true, Width = 120 });
            dgvOptions.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "MARGIN_LOT_LEFT", HeaderText = "Слева", Width = 120 });
            dgvOptions.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "MARGIN_LOT_RIGHT", HeaderText = "Справа", Width = 120 });
            dgvOptions.DataBindingComplete += (s, e) => LockUnsavedCells();

            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var bOk = new Button { Text = "OK" };
            // EndEdit comes first so that a value still being typed reaches _items before the
            // save. An exception from Save is not caught here, and the form then stays open.
            bOk.Click += (s, e) => { dgvOptions.EndEdit(); _bl.Save(_items); DialogResult = DialogResult.OK; };
            bottom.Controls.Add(bCancel);
            bottom.Controls.Add(bOk);
            CancelButton = bCancel;

            Controls.Add(dgvOptions);
            Controls.Add(bottom);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetItems(_bl.Load());
        }

        internal void SetItems(List<MarginOption> items)
        {
            // The grid is bound to this same list, so cell edits change the objects that Save
            // later receives.
            _items = items;
            dgvOptions.DataSource = _items;
            LockUnsavedCells();
        }

        /// <summary>
        /// Правая граница ступени 1 и левая граница ступени 6 не сохраняются
        /// </summary>
        internal bool IsCellSaved(int rowIndex, int columnIndex)
        {
            // Rows are steps 1 to 6 at indexes 0 to 5; column 1 is the left bound and column 2 the
            // right. For example, row 5, column 1 (left bound of step 6) gives false and is
            // locked, while row 5, column 2 gives true. Column 0 always gives false.
            if (columnIndex == 1) return rowIndex != 5;
            if (columnIndex == 2) return rowIndex != 0;
            return false;
        }

        private void LockUnsavedCells()
        {
            // The loop starts at column 1, so the margin column keeps the read-only setting of its
            // column.
            foreach (DataGridViewRow row in dgvOptions.Rows)
                for (int c = 1; c < dgvOptions.Columns.Count; c++)
                    row.Cells[c].ReadOnly = !IsCellSaved(row.Index, c);
        }
    }
}
