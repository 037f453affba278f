/*
 * Edits a VAT correction document. InitializeForm must run before the form is shown, because it
 * creates or loads the document that every handler works on. Calculate asks VAT_CORRECT_BL.CalcVat
 * for rows from the chosen store, period date and sum, and replaces the document's rows with them.
 * OK copies the store and sum back into the document. It then saves with Save for a new document
 * or SaveEd for an existing one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Client.Core.VatCorrect
{
    /// <summary>
    /// Документ корректировки НДС: склад, сумма прироста к распределению и дата периода расчёта;
    /// спецификация рассчитывается по остаткам склада (CalcVat) и сохраняется с документом.
    /// </summary>
    public class VatCorrectForm : Form
    {
        /// <summary>
        /// One business-logic instance serves the mnemocode, load, calculation and both save paths.
        /// </summary>
        private readonly VAT_CORRECT_BL bl = new VAT_CORRECT_BL();
        private readonly UCMetaPluginSelect storeSelect = new UCMetaPluginSelect();
        private readonly DateTimePicker dateCalc = new DateTimePicker();
        private readonly NumericUpDown numSum = new NumericUpDown();
        private readonly Button btnCalc = new Button();
        private readonly TableEditorControl gridItems = new TableEditorControl();
        private readonly Label lblTotal = new Label();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();
        /// <summary>
        /// Stays null until InitializeForm runs. The handlers dereference it without a check.
        /// </summary>
        private VAT_CORRECT document;
        private EEditMode editMode;

        public VatCorrectForm()
        {
            Text = "Корректировка НДС";
            ClientSize = new Size(760, 480);

            var top = new Panel { Dock = DockStyle.Top, Height = 64 };
            top.Controls.Add(new Label { Text = "Склад:", Location = new Point(8, 10), AutoSize = true });
            storeSelect.Mnemocode = "STORE";
            storeSelect.SetBounds(120, 6, 300, 21);
            top.Controls.Add(storeSelect);
            top.Controls.Add(new Label { Text = "Дата периода:", Location = new Point(8, 38), AutoSize = true });
            dateCalc.Format = DateTimePickerFormat.Short;
            dateCalc.SetBounds(120, 34, 110, 20);
            top.Controls.Add(dateCalc);
            top.Controls.Add(new Label { Text = "Прирост к распределению:", Location = new Point(240, 38), AutoSize = true });
            numSum.DecimalPlaces = 2;
            // Minimum stays at the NumericUpDown default of 0, so the accepted sum runs from 0 to
            // one billion with two decimals.
            numSum.Maximum = 1000000000m;
            numSum.ThousandsSeparator = true;
            numSum.SetBounds(400, 34, 120, 20);
            top.Controls.Add(numSum);
            btnCalc.Text = "Рассчитать";
            btnCalc.SetBounds(530, 33, 90, 23);
            btnCalc.Click += btnCalc_Click;
            top.Controls.Add(btnCalc);

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            lblTotal.SetBounds(8, 9, 400, 18);
            bottom.Controls.Add(lblTotal);
            btnOk.Text = "OK";
            btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Positions come from the initial client width. The right anchor then keeps both
            // buttons at the bottom panel's right edge when the form is resized.
            btnOk.SetBounds(ClientSize.Width - 166, 4, 75, 23);
            btnOk.Click += btnOk_Click;
            btnCancel.Text = "Отмена";
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.SetBounds(ClientSize.Width - 85, 4, 75, 23);
            btnCancel.Click += (sender, e) => Close();
            bottom.Controls.Add(btnOk);
            bottom.Controls.Add(btnCancel);

            gridItems.Dock = DockStyle.Fill;
            // The fill grid is added before the two docked panels. The panels therefore claim
            // their top and bottom strips first, and the grid takes the space between them.
            Controls.Add(gridItems);
            Controls.Add(top);
            Controls.Add(bottom);
        }

        /// <summary>Новый документ (id не нужен) или документ id для правки.</summary>
        public void InitializeForm(EEditMode mode, Guid id)
        {
            editMode = mode;
            // A new document gets its title number from GetMnemocode, and the id argument is
            // ignored.
            if (mode == EEditMode.NEW)
            {
                document = new VAT_CORRECT();
                Text = string.Format("Корректировка НДС № {0} (новый)", bl.GetMnemocode());
            }
            else
            {
                document = bl.Load(id);
                Text = "Корректировка НДС";
            }
            storeSelect.SetId(document.ID_STORE);
            // The value is clamped because NumericUpDown throws on values outside
            // Minimum..Maximum. For example, a stored 2,000,000,000 shows as 1,000,000,000, and OK
            // then saves that clamped value.
            numSum.Value = Math.Max(numSum.Minimum, Math.Min(numSum.Maximum, document.SUM_SAL));
            ShowItems();
        }

        private void ShowItems()
        {
            // Resetting to null before assigning the same list object makes the grid take a fresh
            // binding after the list has been refilled.
            gridItems.DataSource = null;
            gridItems.DataSource = document.Items;
            // The footer total is summed from SUM_SUP of every row. An empty list shows 0 rows and
            // 0.00.
            decimal total = 0;
            foreach (VAT_CORRECT_ITEM item in document.Items)
                total += item.SUM_SUP;
            lblTotal.Text = string.Format("Строк: {0}, сумма поставщика: {1:N2}", document.Items.Count, total);
        }

        private void btnCalc_Click(object sender, EventArgs e)
        {
            // The calculation needs a store, and an Id of 0 means none is selected.
            if (storeSelect.Id == 0)
            {
                Logger.ShowInfo("Не выбран склад");
                return;
            }
            try
            {
                Cursor = Cursors.WaitCursor;
                // Only the date part of the picker is passed as the period.
                var items = bl.CalcVat(dateCalc.Value.Date, numSum.Value, storeSelect.Id);
                // Rows are replaced, not merged, and only after CalcVat returns. A failed
                // calculation therefore leaves the previous rows in place.
                document.Items.Clear();
                document.Items.AddRange(items);
                ShowItems();
            }
            catch (Exception ex)
            {
                Logger.ShowError(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Control values are copied into the document before the store check, so they stay in
            // the document even when the save is refused.
            document.ID_STORE = storeSelect.Id;
            document.SUM_SAL = numSum.Value;
            if (document.ID_STORE == 0)
            {
                Logger.ShowInfo("Не выбран склад");
                return;
            }
            try
            {
                if (editMode == EEditMode.NEW)
                    bl.Save(document);
                else
                    bl.SaveEd(document);
            }
            catch (Exception ex)
            {
                // On a save error the form stays open with the document unchanged, so the user can
                // retry.
                Logger.ShowError(ex);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
