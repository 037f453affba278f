/*
 * Edit form for a GOS_CONTRACT, implementing IBaseFormMethods for BaseForm. Object2Control keeps
 * the edited object in _contract and fills the header fields and the goods grid. The goods toolbar
 * and double-click then change _contract.Goods directly through GosContractGoodsForm dialogs,
 * while Control2Object copies back only the header fields. SetControlsState stores the modify
 * right for CanModify and splits it: header fields also need the controller's header permission,
 * while the comment and adding or deleting goods need only the right itself. Goods actions read
 * _contract, so Object2Control must run before any of them.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.PurchaseContractRebind;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Форма редактирования госконтракта: заголовок и товары (товар правится в GosContractGoodsForm).
    /// </summary>
    public class GosContractForm : BaseForm, IBaseFormMethods
    {
        private readonly TableLayoutPanel layout;
        private readonly TextBox tbCode;
        private readonly TextBox tbName;
        private readonly DateTimePicker dtpDate;
        private readonly DateTimePicker dtpStart;
        private readonly DateTimePicker dtpEnd;
        private readonly ContractorSelect ucContractor;
        private readonly MetaPluginDictionarySelectControl ucTaskProgram;
        private readonly GosContractFundingSourceSelect ucFundingSource;
        private readonly NumericUpDown nudSumm;
        private readonly TextBox tbLotNum;
        private readonly ContractorSelect ucLotWinner;
        private readonly TextBox tbProtokol;
        private readonly DateTimePicker dtpProtokolDate;
        private readonly CheckBox chkFictive;
        private readonly TextBox tbComment;
        private readonly DataGridView dgvGoods;
        private readonly ToolStrip tsGoods;
        private readonly ToolStripButton tsbAdd;
        private readonly ToolStripButton tsbEdit;
        private readonly ToolStripButton tsbDelete;
        /// <summary>
        /// The object being edited; Object2Control sets it, and the goods methods change its Goods
        /// list in place.
        /// </summary>
        private GOS_CONTRACT _contract;
        /// <summary>
        /// The last value passed to SetControlsState, returned by CanModify.
        /// </summary>
        private bool _canModify;

        public GosContractForm()
        {
            tbCode = new TextBox();
            tbName = new TextBox { MaxLength = 255 };
            dtpDate = new DateTimePicker { Format = DateTimePickerFormat.Short };
            dtpStart = new DateTimePicker { Format = DateTimePickerFormat.Short };
            dtpEnd = new DateTimePicker { Format = DateTimePickerFormat.Short };
            ucContractor = new ContractorSelect { ContractorGroup = ContractorGroup.All | ContractorGroup.NoGroup };
            ucTaskProgram = new MetaPluginDictionarySelectControl { PluginMnemocode = "TASK_PROGRAM" };
            ucFundingSource = new GosContractFundingSourceSelect();
            nudSumm = new NumericUpDown { Maximum = 999999999999m, DecimalPlaces = 2, ThousandsSeparator = true };
            tbLotNum = new TextBox();
            ucLotWinner = new ContractorSelect { ContractorGroup = ContractorGroup.All | ContractorGroup.NoGroup };
            tbProtokol = new TextBox();
            // ShowCheckBox lets the protocol date be left empty; an unchecked box stands for
            // DateTime.MinValue in the object.
            dtpProtokolDate = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true };
            chkFictive = new CheckBox { Text = "Фиктивный", AutoSize = true };
            tbComment = new TextBox { Multiline = true, Height = 40 };

            layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow("Код:", tbCode);
            AddRow("Наименование:", tbName);
            AddRow("Дата:", dtpDate);
            AddRow("Начало действия:", dtpStart);
            AddRow("Окончание действия:", dtpEnd);
            AddRow("Контрагент:", ucContractor);
            AddRow("Целевая программа:", ucTaskProgram);
            AddRow("Источник финансирования:", ucFundingSource);
            AddRow("Сумма:", nudSumm);
            AddRow("Номер лота:", tbLotNum);
            AddRow("Победитель лота:", ucLotWinner);
            AddRow("Протокол:", tbProtokol);
            AddRow("Дата протокола:", dtpProtokolDate);
            // An empty caption keeps the tick box in the second column, beside the other editors.
            AddRow("", chkFictive);
            AddRow("Комментарий:", tbComment);

            tsbAdd = new ToolStripButton("Добавить", null, (s, e) => AddGoods());
            tsbEdit = new ToolStripButton("Изменить", null, (s, e) => EditGoods());
            tsbDelete = new ToolStripButton("Удалить", null, (s, e) => DeleteGoods());
            tsGoods = new ToolStrip(tsbAdd, tsbEdit, tsbDelete) { Dock = DockStyle.Top };
            dgvGoods = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
            };
            // Double-clicking a row opens the same editor as the Edit button.
            dgvGoods.CellDoubleClick += (s, e) => EditGoods();

            Text = DocumentType;
            ClientSize = new System.Drawing.Size(720, 680);
            Controls.Add(dgvGoods);
            Controls.Add(tsGoods);
            Controls.Add(layout);
            // Controls added later are docked first: the header layout takes the top, the goods
            // toolbar sits under it and the grid fills the rest. pBottom, moved to the front of
            // the z-order, is docked after all of them.
            Controls.SetChildIndex(pBottom, 0);
        }

        private void AddRow(string caption, Control control)
        {
            control.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        /// <summary>
        /// Госконтракт не удален и (для правки заголовка) по нему нет поставок или есть право
        /// правки заголовка
        /// </summary>
        public override bool CanModify
        {
            // Set only in SetControlsState, and false until that method has run.
            get { return _canModify; }
        }

        #region Goods

        private GOS_CONTRACT_GOODS SelectedGoods
        {
            get { return dgvGoods.CurrentRow == null ? null : dgvGoods.CurrentRow.DataBoundItem as GOS_CONTRACT_GOODS; }
        }

        /// <summary>
        /// Goods changes in place without notifying the grid, so the source is cleared and set
        /// again to rebuild the rows; a null _contract leaves the grid empty.
        /// </summary>
        private void RefreshGoods()
        {
            dgvGoods.DataSource = null;
            dgvGoods.DataSource = _contract == null ? null : _contract.Goods;
        }

        private void AddGoods()
        {
            // A new line gets a fresh ID, the contract's ID and the default control type before
            // the dialog opens.
            var goods = new GOS_CONTRACT_GOODS
            {
                ID_GOS_CONTRACT_GOODS = Guid.NewGuid(),
                ID_GOS_CONTRACT = _contract.ID_GOS_CONTRACT,
                ControlType = GosContractGoodsContolTypeDescription.Default,
            };
            using (var form = new GosContractGoodsForm(this, goods))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                // The dialog's Goods object is the one added, which need not be the object created
                // above; Cancel leaves the list unchanged.
                _contract.Goods.Add(form.Goods);
            }
            RefreshGoods();
        }

        private void EditGoods()
        {
            var goods = SelectedGoods;
            if (goods == null)
                return;
            using (var form = new GosContractGoodsForm(this, goods))
            {
                // The dialog edits a copy; OK puts the copy in place of the line.
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                // The line is found by reference, so the copy returned by the dialog takes exactly
                // the selected line's place.
                _contract.Goods[_contract.Goods.IndexOf(goods)] = form.Goods;
            }
            RefreshGoods();
        }

        private void DeleteGoods()
        {
            var goods = SelectedGoods;
            // A line with supplies (ADD_QTY) already made stays.
            if (goods == null || goods.ADD_QTY != 0)
                return;
            _contract.Goods.Remove(goods);
            RefreshGoods();
        }

        #endregion

        #region IBaseFormMethods Members

        public string DocumentType
        {
            get { return "Госконтракт"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            _contract = (GOS_CONTRACT)editObject;

            tbCode.Text = _contract.CODE;
            tbName.Text = _contract.NAME;
            // Setting a DateTimePicker Value below its MinDate throws, so DateOrToday shows
            // today's date for DateTime.MinValue and other unset dates.
            dtpDate.Value = DateOrToday(_contract.DATE);
            dtpStart.Value = DateOrToday(_contract.START_DATE);
            dtpEnd.Value = DateOrToday(_contract.END_DATE);
            ucContractor.Id = _contract.ID_CONTRACTOR;
            ucTaskProgram.Guid = _contract.ID_TASK_PROGRAM;
            ucFundingSource.Id = _contract.ID_GOS_CONTRACT_FUNDING_SOURCE;
            // Clamped to 0..999999999999 because NumericUpDown throws for values outside its
            // range.
            nudSumm.Value = Math.Max(0, Math.Min(nudSumm.Maximum, _contract.SUMM));
            tbLotNum.Text = _contract.LOT_NUM;
            ucLotWinner.Id = _contract.ID_CONTRACTOR_LOT_WINNER;
            tbProtokol.Text = _contract.PROTOKOL;
            // DateTime.MinValue means there is no protocol date: the box is unchecked and the
            // picker's Value is left as it is.
            dtpProtokolDate.Checked = _contract.PROTOKOL_DATE != DateTime.MinValue;
            if (dtpProtokolDate.Checked)
                dtpProtokolDate.Value = _contract.PROTOKOL_DATE;
            chkFictive.Checked = _contract.IS_FICTIVE;
            tbComment.Text = _contract.COMMENT;
            RefreshGoods();
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (GOS_CONTRACT)editObject;

            obj.CODE = tbCode.Text.Trim();
            obj.NAME = tbName.Text.Trim();
            // .Date drops any time part the pickers hold.
            obj.DATE = dtpDate.Value.Date;
            obj.START_DATE = dtpStart.Value.Date;
            obj.END_DATE = dtpEnd.Value.Date;
            obj.ID_CONTRACTOR = ucContractor.Id;
            obj.ID_TASK_PROGRAM = ucTaskProgram.Guid;
            obj.ID_GOS_CONTRACT_FUNDING_SOURCE = (int)ucFundingSource.Id;
            obj.SUMM = nudSumm.Value;
            obj.LOT_NUM = tbLotNum.Text.Trim();
            obj.ID_CONTRACTOR_LOT_WINNER = ucLotWinner.Id;
            obj.PROTOKOL = tbProtokol.Text.Trim();
            // Writes DateTime.MinValue for an unchecked date, the same marker that Object2Control
            // reads.
            obj.PROTOKOL_DATE = dtpProtokolDate.Checked ? dtpProtokolDate.Value.Date : DateTime.MinValue;
            obj.IS_FICTIVE = chkFictive.Checked;
            obj.COMMENT = tbComment.Text;
        }

        public void SetControlsState(bool canModify)
        {
            _canModify = canModify;
            var controller = _controller as GosContractController;
            // Header editing needs the modify right and, when both a controller and a contract are
            // present, the controller's consent. For example, with canModify true and
            // AllowEditGosContractHeader false, the header fields are locked, but the comment and
            // the Add and Delete buttons stay enabled.
            bool header = canModify && (controller == null || _contract == null || controller.AllowEditGosContractHeader(_contract));

            // This loop also switches tbComment, so it must run before the line below, which sets
            // the comment from canModify alone.
            foreach (Control control in layout.Controls)
                if (!(control is Label))
                    control.Enabled = header;
            tbComment.Enabled = canModify;
            tsbAdd.Enabled = tsbDelete.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // All checks are left to the controller, and the cast expects _controller to be a
            // GosContractController.
            return ((GosContractController)_controller).ValidateObject(editObject);
        }

        #endregion

        /// <summary>
        /// Compares against dtpDate.MinDate, which none of the form's pickers change. The test is
        /// strict, so a value equal to MinDate is also replaced with today's date.
        /// </summary>
        private DateTime DateOrToday(DateTime value)
        {
            return value > dtpDate.MinDate ? value : DateTime.Today;
        }
    }
}
