/*
 * Dialog for creating or editing a price-list type: name, numeric code and the whole-packages-only
 * flag. Initialize must be called before showing. It either creates an entity with a new Guid or
 * loads one through PListTypeDataManager, then copies its fields into the controls. The Save
 * button checks the name, copies the controls back into the same entity, and saves it. The dialog
 * closes with OK only if saving succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.PList.Data.Managers;
using ralraRex.PList.Data.Models;

namespace ralraRex.PList.Views
{
    /// <summary>
    ///     Форма типа прайс-листа: наименование, код, признак "только целыми упаковками"
    /// </summary>
    public class PListTypeForm : Form
    {
        private readonly Label lblName = new Label { Text = "Наименование", Location = new Point(12, 15), AutoSize = true };
        private readonly TextBox edtName = new TextBox { Location = new Point(120, 12), Width = 250 };
        private readonly Label lblCode = new Label { Text = "Код", Location = new Point(12, 43), AutoSize = true };
        /// <summary>
        /// The minimum stays at the default of 0 and the maximum is int.MaxValue, so the cast to
        /// int when saving cannot overflow. A stored CODE outside this range makes Initialize
        /// throw.
        /// </summary>
        private readonly NumericUpDown edtCode = new NumericUpDown { Location = new Point(120, 40), Width = 100, Maximum = int.MaxValue };
        private readonly CheckBox chbOnlyWholePackage = new CheckBox { Text = "Только целыми упаковками", Location = new Point(120, 68), AutoSize = true };
        private readonly UCButtonsPanel ucButtonsPanel = new UCButtonsPanel { Location = new Point(12, 100), Size = new Size(184, 31), TextButton1 = "&Сохранить", TextButton2 = "&Отменить" };
        /// <summary>
        /// Set by Initialize and reused by Save. It keeps the edited values even if a save fails.
        /// </summary>
        private P_LIST_TYPE _entity;

        public PListTypeForm()
        {
            Text = "Тип прайс-листа";
            ClientSize = new Size(385, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            Controls.AddRange(new Control[] { lblName, edtName, lblCode, edtCode, chbOnlyWholePackage, ucButtonsPanel });
            ucButtonsPanel.ButtonOkClick += ButtonOkOnClick;
        }

        /// <summary>
        ///     Инициализация формы
        /// </summary>
        public void Initialize(Guid id, bool isNew)
        {
            // For a new type the id argument is ignored and a fresh Guid is assigned.
            _entity = isNew
                ? new P_LIST_TYPE { ID_P_LIST_TYPE = Guid.NewGuid() }
                : new PListTypeDataManager().GetById(id);

            edtName.Text = _entity.NAME;
            edtCode.Value = _entity.CODE;
            chbOnlyWholePackage.Checked = _entity.ONLY_WHOLE_PACKAGE;
        }

        private void ButtonOkOnClick(object sender, EventArgs eventArgs)
        {
            if (Save())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        ///     Сохранение модели в БД
        /// </summary>
        private bool Save()
        {
            if (string.IsNullOrEmpty(edtName.Text))
            {
                edtName.Focus();
                // Focus is set before the message so that the cursor is in the name field once the
                // message is dismissed.
                MessageBox.Show(string.Format("Не заполнено поле '{0}'", lblName.Text), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The entity is updated before saving, so a retry after a failed save sends the values
            // currently in the form.
            _entity.NAME = edtName.Text;
            _entity.CODE = (int) edtCode.Value;
            _entity.ONLY_WHOLE_PACKAGE = chbOnlyWholePackage.Checked;

            try
            {
                new PListTypeDataManager().Save(_entity);
            }
            catch (InvalidOperationException exception)
            {
                // Нарушение уникальности кода: форма остаётся открытой
                edtCode.Focus();
                // The data manager's message is shown as is, and the form stays open for
                // correction.
                MessageBox.Show(exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
    }
}
