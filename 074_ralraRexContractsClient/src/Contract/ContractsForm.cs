/*
 * Edits a contract header inside the BaseForm editing framework through the IBaseFormMethods
 * members. Object2Control fills the controls from a CONTRACTS object and Control2Object writes
 * them back. ValidateObject checks the written object, and SetControlsState enables or locks the
 * fields. AddRow lays the fields out as caption and control rows in a two-column table. For a
 * CONTRACTS_WITH_GOODS object, a read-only goods grid fills the rest of the form.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.PurchaseContractRebind;

namespace ralraRex.Contracts.Client.Contract
{
    /// <summary>
    /// Форма редактирования договора (заголовок; у договора с товарами - и список товаров для
    /// просмотра, сами товары правятся действиями подчиненной таблицы).
    /// </summary>
    public class ContractsForm : BaseForm, IBaseFormMethods
    {
        private readonly TableLayoutPanel layout;
        private readonly TextBox tbName;
        private readonly ContractorSelect ucContractor;
        private readonly ComboBox cbType;
        private readonly DateTimePicker dtpStart;
        private readonly DateTimePicker dtpEnd;
        private readonly NumericUpDown nudDaysOfDelay;
        private readonly ComboBox cbTypeOfDelay;
        private readonly NumericUpDown nudReqAmount;
        private readonly CheckBox chkCheckSum;
        private readonly TextBox tbLotNum;
        private readonly TextBox tbProtokol;
        private readonly TextBox tbComment;
        private readonly DataGridView dgvGoods;

        public ContractsForm()
        {
            tbName = new TextBox { MaxLength = 255 };
            ucContractor = new ContractorSelect { ContractorGroup = ContractorGroup.All | ContractorGroup.NoGroup };
            // Type is a free-text combo. The two entries are only suggestions, and Control2Object
            // saves whatever text is in the box.
            cbType = new ComboBox { Items = { "SUPPLY", "PURCHASE" } };
            dtpStart = new DateTimePicker { Format = DateTimePickerFormat.Short };
            dtpEnd = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true };
            // Minimum stays at the default 0. Object2Control clamps stored delays into 0..3650.
            nudDaysOfDelay = new NumericUpDown { Maximum = 3650 };
            // Items are TypeOfDelayDescription wrappers. Object2Control selects by a new instance,
            // which finds an item only if that type's Equals treats equal values as equal;
            // otherwise nothing is selected.
            cbTypeOfDelay = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cbTypeOfDelay.Items.Add(new TypeOfDelayDescription(TypeOfDelay.BankDays));
            cbTypeOfDelay.Items.Add(new TypeOfDelayDescription(TypeOfDelay.CalendarDays));
            nudReqAmount = new NumericUpDown { Maximum = 999999999999m, DecimalPlaces = 2, ThousandsSeparator = true };
            chkCheckSum = new CheckBox { Text = "Контролировать сумму контракта", AutoSize = true };
            tbLotNum = new TextBox();
            tbProtokol = new TextBox();
            tbComment = new TextBox { Multiline = true, Height = 40 };
            // Hidden until Object2Control receives a contract that carries goods.
            dgvGoods = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, Visible = false };

            // AutoSize with Dock Top gives the field table its natural height, and the goods grid
            // fills what remains.
            layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow("Наименование:", tbName);
            AddRow("Контрагент:", ucContractor);
            AddRow("Тип:", cbType);
            AddRow("Начало действия:", dtpStart);
            AddRow("Окончание действия:", dtpEnd);
            AddRow("Отсрочка, дней:", nudDaysOfDelay);
            AddRow("Тип отсрочки:", cbTypeOfDelay);
            AddRow("Сумма контракта:", nudReqAmount);
            AddRow("", chkCheckSum);
            AddRow("Номер лота:", tbLotNum);
            AddRow("Протокол:", tbProtokol);
            AddRow("Комментарий:", tbComment);

            Text = DocumentType;
            ClientSize = new System.Drawing.Size(560, 560);
            Controls.Add(dgvGoods);
            Controls.Add(layout);
            Controls.SetChildIndex(pBottom, 0);
        }

        private void AddRow(string caption, Control control)
        {
            // Every field, including the pickers and the checkbox, stretches to the width of the
            // second column.
            control.Dock = DockStyle.Fill;
            // The label and the control are added in turn, so with two columns they land in the
            // same row.
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        #region IBaseFormMethods Members

        public string DocumentType
        {
            get { return "Контракт"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var obj = (CONTRACTS)editObject;

            tbName.Text = obj.NAME;
            ucContractor.Id = obj.ID_CONTRACTOR;
            cbType.Text = obj.TYPE;
            // Dates at or below the picker's MinDate, such as an unset DateTime.MinValue, are
            // replaced by today, because the picker rejects values under MinDate.
            dtpStart.Value = obj.START_DATE > dtpStart.MinDate ? obj.START_DATE : DateTime.Today;
            // No end date (DateTime.MinValue) is an unchecked picker.
            dtpEnd.Checked = obj.END_DATE != DateTime.MinValue;
            if (dtpEnd.Checked)
                dtpEnd.Value = obj.END_DATE;
            // The value is clamped because NumericUpDown throws outside its range. A negative
            // stored delay therefore shows as 0 and is saved back as 0.
            nudDaysOfDelay.Value = Math.Max(0, Math.Min(nudDaysOfDelay.Maximum, obj.DAYS_OF_DELAY));
            // If no item matches, nothing is selected, and Control2Object then writes false.
            cbTypeOfDelay.SelectedItem = new TypeOfDelayDescription(obj.TYPE_OF_DELAY);
            nudReqAmount.Value = Math.Max(0, Math.Min(nudReqAmount.Maximum, obj.REQ_AMOUNT));
            chkCheckSum.Checked = obj.CHECK_SUM;
            tbLotNum.Text = obj.LOT_NUM;
            tbProtokol.Text = obj.PROTOKOL;
            tbComment.Text = obj.COMMENT;

            // The goods list is shown only for the derived type. A plain contract hides the grid
            // and clears its binding.
            var withGoods = obj as CONTRACTS_WITH_GOODS;
            dgvGoods.Visible = withGoods != null;
            dgvGoods.DataSource = withGoods == null ? null : withGoods.Goods;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (CONTRACTS)editObject;

            // Name, type, lot and protocol are trimmed, but the comment is kept exactly as typed.
            obj.NAME = tbName.Text.Trim();
            obj.ID_CONTRACTOR = ucContractor.Id;
            obj.TYPE = cbType.Text.Trim();
            obj.START_DATE = dtpStart.Value.Date;
            // An unchecked end picker writes MinValue, which ValidateObject treats as an
            // open-ended contract.
            obj.END_DATE = dtpEnd.Checked ? dtpEnd.Value.Date : DateTime.MinValue;
            obj.DAYS_OF_DELAY = (int)nudDaysOfDelay.Value;
            var typeOfDelay = cbTypeOfDelay.SelectedItem as TypeOfDelayDescription;
            // TYPE_OF_DELAY is a bool, and it becomes false when no delay type is selected.
            obj.TYPE_OF_DELAY = typeOfDelay != null && typeOfDelay.Value;
            obj.REQ_AMOUNT = nudReqAmount.Value;
            obj.CHECK_SUM = chkCheckSum.Checked;
            obj.LOT_NUM = tbLotNum.Text.Trim();
            obj.PROTOKOL = tbProtokol.Text.Trim();
            obj.COMMENT = tbComment.Text;
        }

        /// <summary>
        /// A contract with movement keeps its header unless the user holds the header-edit right.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            // Header fields are editable when the user may modify and one of these holds: the
            // controller is not a ContractsWithGoodsController, no object is loaded yet, or
            // AllowEditContractHeader agrees.
            var controller = _controller as ContractsWithGoodsController;
            bool header = canModify && (controller == null || EditObject == null || controller.AllowEditContractHeader((CONTRACTS)EditObject));

            // The loop also sets tbComment, so the line after it must stay last to give the
            // comment its own rule: editable whenever modification is allowed.
            foreach (Control control in layout.Controls)
                if (!(control is Label))
                    control.Enabled = header;
            tbComment.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            var obj = (CONTRACTS)editObject;
            string error = null;

            // The checks run in order and only the first failure is shown. For example, an empty
            // name combined with a missing contractor reports only the name.
            if (string.IsNullOrEmpty(obj.NAME))
                error = "Не указано наименование контракта.";
            else if (obj.ID_CONTRACTOR <= 0)
                error = "Не указан контрагент.";
            else if (obj.END_DATE != DateTime.MinValue && obj.END_DATE < obj.START_DATE)
                error = "Дата окончания контракта раньше даты начала.";

            if (error == null)
                return true;

            MessageBox.Show(this, error, DocumentType, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }

        #endregion
    }
}
