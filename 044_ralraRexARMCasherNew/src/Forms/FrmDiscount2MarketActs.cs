/*
 * Shows the marketing actions passed in through SetActs in a read-only grid. It has a name column
 * and a description column that wraps and stretches, and rows grow to fit the wrapped text. Esc or
 * Enter close the window from ProcessCmdKey, before the grid can use those keys.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Маркетинговые акции, действующие сегодня на кассе (название и описание); Esc или Enter —
    /// закрыть.
    /// </summary>
    public class FrmDiscount2MarketActs : Form
    {
        private readonly DataGridView _grdActs;

        public FrmDiscount2MarketActs()
        {
            Text = "Маркетинговые акции";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 400);
            KeyPreview = true;

            // AutoGenerateColumns is off, so only the Name and Description properties of each item
            // appear.
            _grdActs = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells
            };
            _grdActs.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Акция", Width = 220 });
            _grdActs.Columns.Add(new DataGridViewTextBoxColumn
            {
                DataPropertyName = "Description",
                HeaderText = "Описание",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                DefaultCellStyle = { WrapMode = DataGridViewTriState.True }
            });
            Controls.Add(_grdActs);
        }

        public void SetActs(Discount2ProgramOnStartup[] acts)
        {
            // Null shows an empty grid rather than leaving the previous list bound.
            _grdActs.DataSource = acts ?? new Discount2ProgramOnStartup[0];
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Exact match: Enter with a modifier, such as Shift+Enter, is passed on to the base
            // handling.
            if (keyData == Keys.Escape || keyData == Keys.Enter)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
