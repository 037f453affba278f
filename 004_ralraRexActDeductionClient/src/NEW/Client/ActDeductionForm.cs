/*
 * Edits a deduction act on BaseForm: the IBaseFormMethods members copy ACT_DEDUCTION fields to the
 * controls and back, switch editing on or off and run validation. The grid is bound through
 * bsItems straight to act.Items, so quantities typed in a row land in the act's items. The fill
 * and delete buttons change that list directly and then make the grid reread it. Reasons come from
 * DeductionReasonBl and are looked up by id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ActDeduction.Client.DeductionReason.Server;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
	using DeductionReason = ralraRex.ActDeduction.Client.DeductionReason.BusinessObject.DeductionReason;

	/// <summary>
	/// Форма акта списания (контроллер ActDeductionController): номер, дата, склад, причина списания,
	/// приказ, комментарий и строки акта. Строки заполняются остатками склада и удаляются; в строке
	/// меняется количество. Проверка перед сохранением - проверки контроллера (как при проведении, но
	/// как предупреждения).
	/// </summary>
	public class ActDeductionForm : BaseForm, IBaseFormMethods
	{
		private readonly TextBox tbMnemocode = new TextBox();
		private readonly DateTimePicker dtpDate = new DateTimePicker { Format = DateTimePickerFormat.Short };
		private readonly MetaPluginDictionarySelectControl ucStore = new MetaPluginDictionarySelectControl { PluginMnemocode = "STORE" };
		/// <summary>
		/// Bound to the reason list from DeductionReasonBl; each item shows its Name.
		/// </summary>
		private readonly ComboBox cbReason = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
		private readonly TextBox tbOrderNumber = new TextBox();
		/// <summary>
		/// Its checkbox marks whether the act has an order date.
		/// </summary>
		private readonly DateTimePicker dtpOrderDate = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true };
		private readonly TextBox tbComment = new TextBox();
		private readonly Button bFillByStore = new Button { Text = "Заполнить по складу", AutoSize = true };
		private readonly Button bDeleteItems = new Button { Text = "Удалить строки", AutoSize = true };
		/// <summary>
		/// AutoGenerateColumns is off, so only the columns added in the constructor appear.
		/// </summary>
		private readonly DataGridView gridItems = new DataGridView
		{
			Dock = DockStyle.Fill,
			AutoGenerateColumns = false,
			AllowUserToAddRows = false,
			AllowUserToDeleteRows = false,
			RowHeadersVisible = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect
		};
		private readonly BindingSource bsItems = new BindingSource();
		private readonly DeductionReasonBl _reasonBl = new DeductionReasonBl();

		public ActDeductionForm()
		{
			Text = "Акт списания";
			ClientSize = new Size(900, 560);

			// Four columns: caption, control, caption, control. The comment row fills only two
			// cells, so a control added after it would flow into that row's empty cells.
			var header = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, AutoSize = true, Padding = new Padding(4) };
			AddField(header, "Номер:", tbMnemocode, "Дата:", dtpDate);
			AddField(header, "Склад:", ucStore, "Причина:", cbReason);
			AddField(header, "Приказ №:", tbOrderNumber, "Дата приказа:", dtpOrderDate);
			AddField(header, "Комментарий:", tbComment, null, null);

			var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
			buttons.Controls.Add(bFillByStore);
			buttons.Controls.Add(bDeleteItems);
			bFillByStore.Click += OnFillByStore;
			bDeleteItems.Click += OnDeleteItems;

			AddColumn("GOODS_NAME", "Товар", true, 250);
			AddColumn("LOT_MNEMOCODE", "Партия", true, 100);
			AddColumn("SERIES_NUMBER", "Серия", true, 80);
			AddColumn("QUANTITY_REM", "Остаток", true, 70);
			AddColumn("QUANTITY", "Количество", false, 80);
			AddColumn("PRICE_SAL", "Цена", true, 70);
			AddColumn("SUM_SAL", "Сумма", true, 80);
			gridItems.DataSource = bsItems;

			// Docked controls are laid out from the last one added, so the header is placed first,
			// the buttons go under it and the grid fills the rest.
			var body = new Panel { Dock = DockStyle.Fill };
			body.Controls.Add(gridItems);
			body.Controls.Add(buttons);
			body.Controls.Add(header);
			Controls.Add(body);
			// Brought to the front so that it is docked last on the form and fills the space left
			// by any other docked controls.
			body.BringToFront();
		}

		private ActDeductionController Controller
		{
			// Casts BaseForm's controller; the form works only with an ActDeductionController.
			get { return (ActDeductionController)_controller; }
		}

		private static void AddField(TableLayoutPanel panel, string caption1, Control control1, string caption2, Control control2)
		{
			panel.Controls.Add(new Label { Text = caption1, AutoSize = true, Anchor = AnchorStyles.Left });
			// First controls are 280 pixels wide and second controls 200.
			control1.Width = 280;
			panel.Controls.Add(control1);
			if (control2 == null)
				return;
			panel.Controls.Add(new Label { Text = caption2, AutoSize = true, Anchor = AnchorStyles.Left });
			control2.Width = 200;
			panel.Controls.Add(control2);
		}

		private void AddColumn(string property, string header, bool readOnly, int width)
		{
			gridItems.Columns.Add(new DataGridViewTextBoxColumn
			{
				DataPropertyName = property,
				HeaderText = header,
				ReadOnly = readOnly,
				Width = width
			});
		}

		#region IBaseFormMethods

		public string DocumentType
		{
			get { return "Акт списания"; }
		}

		public void Object2Control(IBusinessObject editObject)
		{
			var act = (ACT_DEDUCTION)editObject;
			tbMnemocode.Text = act.MNEMOCODE;
			// An unset date shows today.
			dtpDate.Value = act.DATE == DateTime.MinValue ? DateTime.Today : act.DATE;
			ucStore.Id = act.ID_STORE;
			// The reason list is reloaded on every load. An id that matches no reason leaves the
			// combo with the default that Find returns.
			List<DeductionReason> reasons = _reasonBl.List();
			cbReason.DataSource = reasons;
			cbReason.SelectedItem = reasons.Find(r => r.Id == act.ID_DEDUCTION_REASON);
			tbOrderNumber.Text = act.ORDER_NUMBER;
			// DateTime.MinValue means the act has no order date, so the checkbox is cleared;
			// Control2Object maps an unchecked box back to MinValue.
			dtpOrderDate.Checked = act.ORDER_DATE != DateTime.MinValue;
			if (dtpOrderDate.Checked)
				dtpOrderDate.Value = act.ORDER_DATE;
			tbComment.Text = act.COMMENT;
			bsItems.DataSource = act.Items;
		}

		public void Control2Object(IBusinessObject editObject)
		{
			var act = (ACT_DEDUCTION)editObject;
			// Commits a cell still in edit, such as a typed quantity, into its bound item. Items
			// need no copying because the grid edits act.Items directly.
			gridItems.EndEdit();
			act.MNEMOCODE = tbMnemocode.Text;
			act.DATE = dtpDate.Value.Date;
			act.ID_STORE = ucStore.Id;
			var reason = cbReason.SelectedItem as DeductionReason;
			// No selected reason is stored as 0.
			act.ID_DEDUCTION_REASON = reason == null ? 0 : reason.Id;
			act.ORDER_NUMBER = tbOrderNumber.Text;
			act.ORDER_DATE = dtpOrderDate.Checked ? dtpOrderDate.Value.Date : DateTime.MinValue;
			act.COMMENT = tbComment.Text;
		}

		public void SetControlsState(bool canModify)
		{
			foreach (Control control in new Control[] { tbMnemocode, dtpDate, ucStore, cbReason, tbOrderNumber, dtpOrderDate, tbComment, bFillByStore, bDeleteItems })
				control.Enabled = canModify;
			// When editing is on, each column's own ReadOnly still holds, so only the quantity can
			// be changed.
			gridItems.ReadOnly = !canModify;
		}

		public bool ValidateObject(IBusinessObject editObject)
		{
			var act = (ACT_DEDUCTION)editObject;
			// A reason is loaded only for a positive id; otherwise the controller gets null.
			DeductionReason reason = act.ID_DEDUCTION_REASON > 0 ? _reasonBl.Get((int)act.ID_DEDUCTION_REASON) : null;
			return Controller.ValidateObject(act, reason, false);
		}

		#endregion

		/// <summary>
		/// Заменяет строки акта остатками выбранного склада.
		/// </summary>
		private void OnFillByStore(object sender, EventArgs e)
		{
			var act = (ACT_DEDUCTION)EditObject;
			// Uses the selector's store rather than the act's saved one, then writes it into the
			// act so the items and the act agree.
			if (ucStore.Id == 0)
			{
				MessageBox.Show("Не выбран склад", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			act.ID_STORE = ucStore.Id;
			List<ACT_DEDUCTION_ITEM> items = new ACT_DEDUCTION_BL().GenerateDeductionItemsByStore(act.ID_STORE, act.ID_ACT_DEDUCTION_GLOBAL);
			// The current items are dropped, quantities included, and replaced by the store's
			// remaining stock; ResetBindings makes the grid reread the list.
			act.Items.Clear();
			act.Items.AddRange(items);
			bsItems.ResetBindings(false);
		}

		private void OnDeleteItems(object sender, EventArgs e)
		{
			var act = (ACT_DEDUCTION)EditObject;
			// The selected items are collected first, because removing them from the bound list
			// while walking SelectedRows would change that collection during the loop.
			var selected = new List<ACT_DEDUCTION_ITEM>();
			foreach (DataGridViewRow row in gridItems.SelectedRows)
				selected.Add((ACT_DEDUCTION_ITEM)row.DataBoundItem);
			foreach (ACT_DEDUCTION_ITEM item in selected)
				act.Items.Remove(item);
			bsItems.ResetBindings(false);
		}
	}
}
