/*
 * Edits a REG_CERT (number, date and issuing organ) in a two-column layout. The IBaseFormMethods
 * members load the object into controls, read it back, lock the controls and validate. Each method
 * casts the passed object to REG_CERT and throws InvalidCastException for any other type. The date
 * picker's check box stands for a present date: unchecked maps to DateTime.MinValue and back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Series.New.BusinessObject;

namespace ralraRex.CommonEx.Series.New.Client
{
    /// <summary>
    /// Карточка регистрационного удостоверения: номер, дата и выдавший орган.
    /// </summary>
    public class RegCertForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox tbName = new TextBox();
        private readonly DateTimePicker dtDate = new DateTimePicker();
        private readonly TextBox tbOrgan = new TextBox();

        public RegCertForm()
        {
            Text = "Регистрационное удостоверение";
            Size = new Size(480, 180);
            StartPosition = FormStartPosition.CenterParent;
            // The caption column is fixed at 140 pixels, and the input column takes the rest.
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddRow(panel, 0, "Номер", tbName);
            AddRow(panel, 1, "Дата", dtDate);
            AddRow(panel, 2, "Кем выдано", tbOrgan);
            dtDate.Format = DateTimePickerFormat.Short;
            dtDate.ShowCheckBox = true;
            Controls.Add(panel);
            // Moving the fill-docked panel to the front makes it take the space left by any other
            // docked controls on the form.
            panel.BringToFront();
        }

        private static void AddRow(TableLayoutPanel panel, int row, string caption, Control control)
        {
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            control.Dock = DockStyle.Fill;
            panel.Controls.Add(control, 1, row);
        }

        public string DocumentType
        {
            get { return "REG_CERT"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            REG_CERT regCert = (REG_CERT)editObject;
            tbName.Text = regCert.NAME;
            // The value is set only for a real date, because DateTime.MinValue lies below the
            // picker's MinDate and assigning it would throw.
            dtDate.Checked = regCert.DATE != DateTime.MinValue;
            if (regCert.DATE != DateTime.MinValue)
                dtDate.Value = regCert.DATE;
            tbOrgan.Text = regCert.ORGAN;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            REG_CERT regCert = (REG_CERT)editObject;
            // Whitespace-only input becomes empty here, and ValidateObject then rejects it.
            regCert.NAME = tbName.Text.Trim();
            // Only the date part is stored, dropping the picker's time of day.
            regCert.DATE = dtDate.Checked ? dtDate.Value.Date : DateTime.MinValue;
            regCert.ORGAN = tbOrgan.Text.Trim();
        }

        public void SetControlsState(bool canModify)
        {
            tbName.ReadOnly = !canModify;
            // DateTimePicker has no ReadOnly, so it is disabled instead.
            dtDate.Enabled = canModify;
            tbOrgan.ReadOnly = !canModify;
        }

        /// <summary>Удостоверение без номера не сохраняется.</summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // Returns false after showing the message, so the number is the only required field.
            if (string.IsNullOrEmpty(((REG_CERT)editObject).NAME))
            {
                ValidationUtils.ShowError("Не указан номер удостоверения");
                return false;
            }
            return true;
        }
    }
}
