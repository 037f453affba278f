/*
 * Edits a movement reason's name and selection procedure in a DialogBase dialog. InitForm must run
 * first: it creates a new record for Insert, or loads the current master row of the parent list
 * for Update and Copy, and copies its fields into the text boxes. CommandSave checks the name,
 * writes the trimmed fields back, saves through the business-logic object, and returns true only
 * when the save succeeds. A missing name or an exception shows a message and returns false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Server.MovementReason;
using ralraRex.Interfaces;
using MOVEMENT_REASON_BO = ralraRex.Dictionary.BusinessObjects.MOVEMENT_REASON;

namespace ralraRex.Dictionary.Client.MovementReason
{
    /// <summary>
    /// Форма редактирования причины перемещения: наименование и процедура отбора товаров из остатков
    /// склада-отправителя (её запускает форма перемещения при выборе причины).
    /// </summary>
    public class MovementReasonForm : DialogBase
    {
        /// <summary>
        /// The business-logic instance is obtained from BLProvider by type when the form is
        /// constructed.
        /// </summary>
        private readonly MOVEMENT_REASON_BL bl = (MOVEMENT_REASON_BL)BLProvider.Instance.GetBL(typeof(MOVEMENT_REASON_BL));
        private MOVEMENT_REASON_BO editItem;
        private readonly TextBox tbName = new TextBox();
        private readonly TextBox tbProcedure = new TextBox();

        public MovementReasonForm()
        {
            Text = "Причина перемещения";
            ClientSize = new Size(440, 102);
            // The inherited button panel sits at the bottom of the 102-pixel client area: 66 + 36
            // = 102.
            panelButtons.Location = new Point(0, 66);
            panelButtons.Size = new Size(440, 36);
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(12, 12) });
            Controls.Add(new Label { Text = "Процедура отбора:", AutoSize = true, Location = new Point(12, 39) });
            tbName.Location = new Point(130, 9);
            tbName.Size = new Size(295, 20);
            tbName.TabIndex = 1;
            tbProcedure.Location = new Point(130, 36);
            tbProcedure.Size = new Size(295, 20);
            tbProcedure.TabIndex = 2;
            Controls.Add(tbName);
            Controls.Add(tbProcedure);
            CommandSave += MovementReasonForm_CommandSave;
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            base.InitForm(parentList, editMode);
            // Update and Copy both load the record identified by the parent list's
            // CurrentMasterId.
            if (editMode == EEditMode.Insert)
                editItem = new MOVEMENT_REASON_BO();
            else
                editItem = (MOVEMENT_REASON_BO)bl.Load(parentList.CurrentMasterId);
            // Копия сохраняется новой записью.
            if (editMode == EEditMode.Copy)
                editItem.ID_MOVEMENT_REASON = 0;
            tbName.Text = editItem.NAME;
            tbProcedure.Text = editItem.REASON_PROCEDURE;
        }

        private bool MovementReasonForm_CommandSave(object sender)
        {
            // A name that is empty or only whitespace is rejected before anything is written to
            // editItem.
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            editItem.NAME = tbName.Text.Trim();
            // A blank procedure is stored as null, not as an empty string.
            editItem.REASON_PROCEDURE = string.IsNullOrWhiteSpace(tbProcedure.Text) ? null : tbProcedure.Text.Trim();
            try
            {
                bl.Save(editItem);
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is shown and false is returned.
                MessageBox.Show(ex.Message, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
