/*
 * Dialog that edits a contractor employee for internet orders. Employee's setter copies the
 * object's fields into a two-column table built by AddRow. OK requires a last name, then writes
 * every trimmed field back into the same object and closes with DialogResult.OK. An unset birth
 * date is carried as DateTime.MinValue in both directions.
 */
using System;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Сотрудник контрагента для интернет-заказов: правит переданный объект Employee; фамилия
    /// обязательна.
    /// </summary>
    public class FrmInternetOrderEmployee : Form
    {
        private TableLayoutPanel table;
        private TextBox textCode;
        private TextBox textLastName;
        private TextBox textFirstName;
        private TextBox textMiddleName;
        private DateTimePicker dateBirth;
        private CheckBox checkSex;
        private TextBox textJob;
        private TextBox textRoom;
        private TextBox textTel1;
        private TextBox textTel2;
        private TextBox textInfo;
        private UCButtonsPanel ucButtonsPanel;
        private INTERNET_ORDER_EMPLOYEE employee;

        public FrmInternetOrderEmployee()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Редактируемый сотрудник; изменения переносятся в него только по ОК.
        /// </summary>
        public INTERNET_ORDER_EMPLOYEE Employee
        {
            get { return employee; }
            set
            {
                employee = value;
                // For null, the controls keep what they held. OK still writes into employee, so an
                // object must be assigned before confirming.
                if (employee == null)
                    return;
                textCode.Text = employee.CODE;
                textLastName.Text = employee.LAST_NAME;
                textFirstName.Text = employee.FIRST_NAME;
                textMiddleName.Text = employee.MIDDLE_NAME;
                // Дата рождения не задана - поле без отметки.
                dateBirth.Checked = employee.BIRTHDATE > dateBirth.MinDate;
                // Value is set only when the box is checked, because dates at or below MinDate are
                // outside the picker's range and would be rejected.
                if (dateBirth.Checked)
                    dateBirth.Value = employee.BIRTHDATE;
                checkSex.Checked = employee.SEX;
                textJob.Text = employee.JOB;
                textRoom.Text = employee.ROOM;
                textTel1.Text = employee.TEL_1;
                textTel2.Text = employee.TEL_2;
                textInfo.Text = employee.INFO;
            }
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(textLastName.Text))
            {
                MessageBox.Show(this, "Не указана фамилия.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textLastName.Focus();
                return;
            }
            employee.CODE = textCode.Text.Trim();
            employee.LAST_NAME = textLastName.Text.Trim();
            employee.FIRST_NAME = textFirstName.Text.Trim();
            employee.MIDDLE_NAME = textMiddleName.Text.Trim();
            // An unchecked picker stores DateTime.MinValue. The setter reads that back as
            // unchecked, since it is not greater than MinDate, so an empty birth date survives a
            // round trip.
            employee.BIRTHDATE = dateBirth.Checked ? dateBirth.Value.Date : DateTime.MinValue;
            // SEX is true when the box captioned "Мужской" is checked.
            employee.SEX = checkSex.Checked;
            employee.JOB = textJob.Text.Trim();
            employee.ROOM = textRoom.Text.Trim();
            employee.TEL_1 = textTel1.Text.Trim();
            employee.TEL_2 = textTel2.Text.Trim();
            employee.INFO = textInfo.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Appends one AutoSize row at index RowCount, with the caption label in column 0 and the
        /// control filling column 1. The order of the calls therefore sets the order of the rows;
        /// for example, the fourth call lands in row 3.
        /// </summary>
        private void AddRow(string caption, Control control)
        {
            int row = table.RowCount;
            table.RowCount = row + 1;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            control.Dock = DockStyle.Fill;
            table.Controls.Add(control, 1, row);
        }

        private void InitializeComponent()
        {
            this.table = new TableLayoutPanel();
            this.textCode = new TextBox { MaxLength = 50 };
            this.textLastName = new TextBox { MaxLength = 100 };
            this.textFirstName = new TextBox { MaxLength = 100 };
            this.textMiddleName = new TextBox { MaxLength = 100 };
            this.dateBirth = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
            this.checkSex = new CheckBox { Text = "Мужской" };
            this.textJob = new TextBox { MaxLength = 200 };
            this.textRoom = new TextBox { MaxLength = 50 };
            this.textTel1 = new TextBox { MaxLength = 50 };
            this.textTel2 = new TextBox { MaxLength = 50 };
            this.textInfo = new TextBox { MaxLength = 1000, Multiline = true, Height = 60 };
            this.ucButtonsPanel = new UCButtonsPanel();
            this.table.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.ColumnCount = 2;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table.Dock = DockStyle.Fill;
            this.table.Name = "table";
            this.table.Padding = new Padding(6);
            AddRow("Код:", this.textCode);
            AddRow("Фамилия:", this.textLastName);
            AddRow("Имя:", this.textFirstName);
            AddRow("Отчество:", this.textMiddleName);
            AddRow("Дата рождения:", this.dateBirth);
            AddRow("Пол:", this.checkSex);
            AddRow("Должность:", this.textJob);
            AddRow("Кабинет:", this.textRoom);
            AddRow("Телефон:", this.textTel1);
            AddRow("Телефон 2:", this.textTel2);
            AddRow("Примечание:", this.textInfo);
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Dock = DockStyle.Bottom;
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.ButtonOkClick += new EventHandler(this.ButtonOkClick);
            // 
            // FrmInternetOrderEmployee
            // 
            this.CancelButton = this.ucButtonsPanel.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(434, 390);
            this.Controls.Add(this.table);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInternetOrderEmployee";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Сотрудник";
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
