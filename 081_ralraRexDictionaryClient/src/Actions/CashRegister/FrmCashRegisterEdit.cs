/*
 * Dialog editing two sync settings of a CASH_REGISTER and showing its store list read-only.
 * Assigning CashRegister copies SYNC_FREQUENCY and SYNC_ENTITY_BIT_MAP into numeric boxes and
 * binds STORE_LIST to the grid; OK writes the box values back onto the same object and calls
 * SaveServer. The object changes before the save is tried, so after a failed save the caller's
 * instance already holds the new values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.Actions.CashRegister
{
    /// <summary>
    /// Настройки ККМ: частота синхронизации и битовая маска синхронизируемых сущностей; склады ККМ
    /// только показываются. Расширенные настройки (EXT_SETTING) сохраняются такими, какими их дал
    /// CASH_REGISTER2_BL. OK сохраняет ККМ через CASH_REGISTER2_BL.SaveServer.
    /// </summary>
    public class FrmCashRegisterEdit : Form
    {
        private readonly CASH_REGISTER2_BL bl = new CASH_REGISTER2_BL();
        private CASH_REGISTER cashRegister;
        /// <summary>
        /// Setting Value above Maximum throws, so the default limit of 100 would fail for larger
        /// stored values; with Minimum at its default 0 the range is 0..int.MaxValue, and the int
        /// casts in bOk_Click cannot overflow.
        /// </summary>
        private readonly NumericUpDown numSyncFrequency = new NumericUpDown { Maximum = int.MaxValue };
        private readonly NumericUpDown numSyncEntityBitMap = new NumericUpDown { Maximum = int.MaxValue };
        private readonly DataGridView gridStores = new DataGridView();

        public FrmCashRegisterEdit()
        {
            Text = "Настройки ККМ";
            ClientSize = new Size(420, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            numSyncFrequency.Location = new Point(190, 12);
            numSyncEntityBitMap.Location = new Point(190, 39);
            gridStores.Location = new Point(12, 90);
            gridStores.Size = new Size(396, 120);
            // Only the two declared columns are shown; other STORE_LIST properties are not turned
            // into columns.
            gridStores.AutoGenerateColumns = false;
            gridStores.AllowUserToAddRows = false;
            gridStores.ReadOnly = true;
            gridStores.RowHeadersVisible = false;
            gridStores.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "STORE_NAME", HeaderText = "Склад", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            gridStores.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "ONLY_VIEW", HeaderText = "Только просмотр", Width = 110 });
            var bOk = new Button { Text = "OK", Location = new Point(252, 218) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(333, 218) };
            bOk.Click += bOk_Click;
            Controls.Add(new Label { Text = "Частота синхронизации:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "Синхронизируемые сущности:", AutoSize = true, Location = new Point(12, 42) });
            Controls.Add(new Label { Text = "Склады:", AutoSize = true, Location = new Point(12, 72) });
            Controls.Add(numSyncFrequency);
            Controls.Add(numSyncEntityBitMap);
            Controls.Add(gridStores);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Редактируемая ККМ; присвоение показывает её в форме.
        /// </summary>
        public CASH_REGISTER CashRegister
        {
            get { return cashRegister; }
            set
            {
                cashRegister = value;
                // Math.Max clamps a negative stored value to the box minimum; e.g. -1 is shown as
                // 0 and saved as 0 if OK is pressed. A null value throws here.
                numSyncFrequency.Value = Math.Max(0, value.SYNC_FREQUENCY);
                numSyncEntityBitMap.Value = Math.Max(0, value.SYNC_ENTITY_BIT_MAP);
                gridStores.DataSource = value.STORE_LIST;
            }
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Requires CashRegister to have been assigned; the box values are written onto that
            // same object before saving.
            cashRegister.SYNC_FREQUENCY = (int)numSyncFrequency.Value;
            cashRegister.SYNC_ENTITY_BIT_MAP = (int)numSyncEntityBitMap.Value;
            try
            {
                bl.SaveServer(cashRegister);
            }
            catch (Exception exc)
            {
                // On failure the error is shown and the dialog stays open with DialogResult unset,
                // so the user can retry or cancel.
                MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // bOk has no DialogResult of its own, so the form closes with OK only here, after a
            // successful save.
            DialogResult = DialogResult.OK;
        }
    }
}
