/*
 * Edits one distribution matrix row in a dialog, and InitForm must run before saving. InitForm
 * loads the row by the list's current id (or creates one for Insert), clears the id for Copy, and
 * fills the pickers by global Guid and the MIN/MAX fields. The CommandSave handler checks that
 * goods and store are chosen, copies the controls into the row and saves it. It returns true only
 * when the save succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server.DistributionMatrix;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.DistributionMatrix
{
    /// <summary>
    /// Строка матрицы распределения: товар, склад и запас от MIN до MAX (поля загрузки матрицы из
    /// файла). OK сохраняет строку через DISTRIBUTION_MATRIX_BL; копия сохраняется новой строкой.
    /// </summary>
    public class DistributionMatrixForm : DialogBase
    {
        /// <summary>
        /// Fetched once per form and used for both Load and Save.
        /// </summary>
        private readonly DISTRIBUTION_MATRIX_BL bl = (DISTRIBUTION_MATRIX_BL)BLProvider.Instance.GetBL(typeof(DISTRIBUTION_MATRIX_BL));
        private DISTRIBUTION_MATRIX editItem;
        private readonly MetaPluginDictionarySelectControl editGoods = new MetaPluginDictionarySelectControl { PluginMnemocode = "GOODS2" };
        private readonly MetaPluginDictionarySelectControl editStore = new MetaPluginDictionarySelectControl { PluginMnemocode = "STORE" };
        /// <summary>
        /// Minimum stays at the NumericUpDown default of 0, and values show two decimals.
        /// </summary>
        private readonly NumericUpDown numMin = new NumericUpDown { Maximum = 999999, DecimalPlaces = 2 };
        private readonly NumericUpDown numMax = new NumericUpDown { Maximum = 999999, DecimalPlaces = 2 };

        public DistributionMatrixForm()
        {
            Text = "Матрица распределения";
            ClientSize = new Size(440, 156);
            // The inherited button panel is moved below the four fields.
            panelButtons.Location = new Point(0, 120);
            panelButtons.Size = new Size(440, 36);
            Controls.Add(new Label { Text = "Товар:", AutoSize = true, Location = new Point(12, 12) });
            Controls.Add(new Label { Text = "Склад:", AutoSize = true, Location = new Point(12, 39) });
            Controls.Add(new Label { Text = "Мин. запас:", AutoSize = true, Location = new Point(12, 66) });
            Controls.Add(new Label { Text = "Макс. запас:", AutoSize = true, Location = new Point(12, 93) });
            editGoods.Location = new Point(110, 9);
            editGoods.Size = new Size(315, 20);
            editStore.Location = new Point(110, 36);
            editStore.Size = new Size(315, 20);
            numMin.Location = new Point(110, 63);
            numMax.Location = new Point(110, 90);
            Controls.Add(editGoods);
            Controls.Add(editStore);
            Controls.Add(numMin);
            Controls.Add(numMax);
            CommandSave += DistributionMatrixForm_CommandSave;
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            base.InitForm(parentList, editMode);
            editItem = editMode == EEditMode.Insert ? new DISTRIBUTION_MATRIX() : (DISTRIBUTION_MATRIX)bl.Load(parentList.CurrentMasterId);
            // If Load returns null for Edit or Copy, an exception is raised instead of leaving
            // editItem empty.
            if (editItem == null)
                throw new InvalidOperationException("Строка матрицы распределения не найдена");
            // Only the id is cleared; goods, store and limits remain, so the copy starts from the
            // source values.
            if (editMode == EEditMode.Copy)
                editItem.ID_DISTRIBUTION_MATRIX = 0;
            editGoods.Guid = editItem.ID_GOODS_GLOBAL;
            editStore.Guid = editItem.ID_STORE_GLOBAL;
            // Only the upper bound is clamped, since a Value above Maximum throws. For example,
            // MIN 1500000 shows as 999999 and is saved as 999999 on OK.
            numMin.Value = Math.Min(numMin.Maximum, editItem.MIN);
            numMax.Value = Math.Min(numMax.Maximum, editItem.MAX);
        }

        private bool DistributionMatrixForm_CommandSave(object sender)
        {
            // Goods are checked first, so with neither chosen only the goods message appears.
            string error = editGoods.Guid == Guid.Empty ? "Не выбран товар."
                : editStore.Guid == Guid.Empty ? "Не выбран склад." : null;
            if (error != null)
            {
                MessageBox.Show(error, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The row is changed only after both pickers pass the check.
            editItem.ID_GOODS_GLOBAL = editGoods.Guid;
            editItem.ID_STORE_GLOBAL = editStore.Guid;
            editItem.MIN = numMin.Value;
            editItem.MAX = numMax.Value;
            try
            {
                bl.Save(editItem);
                return true;
            }
            catch (Exception ex)
            {
                // On a failed save the error text is shown and false is returned, but editItem
                // keeps the new values.
                MessageBox.Show(ex.Message, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
