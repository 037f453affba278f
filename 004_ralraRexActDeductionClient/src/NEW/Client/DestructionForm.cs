using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.Client.Core.Constants;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
	/// <summary>
	/// Реквизиты уничтожения КИЗ проведенного акта списания: организация-уничтожитель, вид и способ
	/// уничтожения, документ и акт передачи на уничтожение, адрес по ФИАС, документ об уничтожении.
	/// OK переносит их в акт, если контрагент годится (USP_KIZ_CHECK_ACT_DEDUCTION_DESTRUCTION_CONTRACTOR)
	/// и реквизиты полны (InvalidDestructionValidationError); иначе форма остается открытой.
	/// </summary>
	public class DestructionForm : Form
	{
		private readonly ACT_DEDUCTION _act;
		private readonly ACT_DEDUCTION_BL _bl = new ACT_DEDUCTION_BL();
		private readonly TableLayoutPanel _fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
		private readonly MetaPluginDictionarySelectControl ucContractor = new MetaPluginDictionarySelectControl { PluginMnemocode = "CONTRACTOR" };
		private readonly NumericUpDown nudType = new NumericUpDown { Maximum = int.MaxValue };
		private readonly Label lType = new Label { AutoSize = true };
		private readonly NumericUpDown nudMethod = new NumericUpDown { Maximum = int.MaxValue };
		private readonly Label lMethod = new Label { AutoSize = true };
		private readonly TextBox tbMoveDocNum = new TextBox();
		private readonly DateTimePicker dtpMoveDocDate = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true };
		private readonly TextBox tbMoveActNum = new TextBox();
		private readonly DateTimePicker dtpMoveActDate = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true };
		private readonly TextBox tbAoGuid = new TextBox();
		private readonly TextBox tbHouseGuid = new TextBox();
		private readonly TextBox tbFlat = new TextBox();
		private readonly TextBox tbDocNum = new TextBox();
		private readonly DateTimePicker dtpDocDate = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true };

		public DestructionForm(ACT_DEDUCTION act)
		{
			_act = act;
			Text = "Уничтожение КИЗ: акт списания " + act.MNEMOCODE;
			ClientSize = new Size(560, 420);
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;

			AddRow("Организация-уничтожитель:", ucContractor);
			AddRow("Вид уничтожения (код):", nudType);
			AddRow(string.Empty, lType);
			AddRow("Способ уничтожения (код):", nudMethod);
			AddRow(string.Empty, lMethod);
			AddRow("Документ передачи №:", tbMoveDocNum);
			AddRow("Дата документа передачи:", dtpMoveDocDate);
			AddRow("Акт передачи №:", tbMoveActNum);
			AddRow("Дата акта передачи:", dtpMoveActDate);
			AddRow("Адрес уничтожения (ФИАС AOGUID):", tbAoGuid);
			AddRow("Дом (ФИАС HOUSEGUID):", tbHouseGuid);
			AddRow("Квартира/офис:", tbFlat);
			AddRow("Документ об уничтожении №:", tbDocNum);
			AddRow("Дата документа об уничтожении:", dtpDocDate);

			var bOK = new Button { Text = "OK", Width = 90 };
			var bCancel = new Button { Text = "Отмена", Width = 90, DialogResult = DialogResult.Cancel };
			bOK.Click += OnOK;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(bCancel);
			buttons.Controls.Add(bOK);
			Controls.Add(_fields);
			Controls.Add(buttons);
			AcceptButton = bOK;
			CancelButton = bCancel;

			nudType.ValueChanged += (s, e) => lType.Text = TypeText((long)nudType.Value);
			nudMethod.ValueChanged += (s, e) => lMethod.Text = MethodText((long)nudMethod.Value);
			ShowAct();
		}

		private void AddRow(string caption, Control control)
		{
			_fields.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
			if (!(control is Label))
				control.Width = 300;
			_fields.Controls.Add(control);
		}

		private string TypeText(long id)
		{
			var type = id > 0 ? _bl.LoadKizDestructionType(id) : null;
			return type == null ? string.Empty : type.TEXT;
		}

		private string MethodText(long id)
		{
			var method = id > 0 ? _bl.LoadKizDestructionMethod(id) : null;
			return method == null ? string.Empty : method.TEXT;
		}

		private static void SetDate(DateTimePicker picker, DateTime value)
		{
			picker.Checked = value != DateTime.MinValue;
			if (picker.Checked)
				picker.Value = value;
		}

		private static DateTime GetDate(DateTimePicker picker)
		{
			return picker.Checked ? picker.Value.Date : DateTime.MinValue;
		}

		private void ShowAct()
		{
			ucContractor.Guid = _act.ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR;
			nudType.Value = _act.ID_KIZ_DESTRUCTION_TYPE;
			nudMethod.Value = _act.ID_KIZ_DESTRUCTION_METHOD;
			tbMoveDocNum.Text = _act.KIZ_MOVE_DESTRUCTION_DOC_NUM;
			SetDate(dtpMoveDocDate, _act.KIZ_MOVE_DESTRUCTION_DOC_DATE);
			tbMoveActNum.Text = _act.KIZ_MOVE_DESTRUCTION_ACT_NUM;
			SetDate(dtpMoveActDate, _act.KIZ_MOVE_DESTRUCTION_ACT_DATE);
			tbAoGuid.Text = _act.KIZ_MOVE_DESTRUCTION_FIAS_AOGUID;
			tbHouseGuid.Text = _act.KIZ_MOVE_DESTRUCTION_FIAS_HOUSEGUID;
			tbFlat.Text = _act.KIZ_MOVE_DESTRUCTION_FIAS_FLAT;
			tbDocNum.Text = _act.KIZ_DESTRUCTION_DOC_NUM;
			SetDate(dtpDocDate, _act.KIZ_DESTRUCTION_DOC_DATE);
		}

		private void OnOK(object sender, EventArgs e)
		{
			_act.ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR = ucContractor.Guid;
			_act.ID_KIZ_DESTRUCTION_TYPE = (int)nudType.Value;
			_act.ID_KIZ_DESTRUCTION_METHOD = (int)nudMethod.Value;
			_act.KIZ_MOVE_DESTRUCTION_DOC_NUM = tbMoveDocNum.Text;
			_act.KIZ_MOVE_DESTRUCTION_DOC_DATE = GetDate(dtpMoveDocDate);
			_act.KIZ_MOVE_DESTRUCTION_ACT_NUM = tbMoveActNum.Text;
			_act.KIZ_MOVE_DESTRUCTION_ACT_DATE = GetDate(dtpMoveActDate);
			_act.KIZ_MOVE_DESTRUCTION_FIAS_AOGUID = tbAoGuid.Text;
			_act.KIZ_MOVE_DESTRUCTION_FIAS_HOUSEGUID = tbHouseGuid.Text;
			_act.KIZ_MOVE_DESTRUCTION_FIAS_FLAT = tbFlat.Text;
			_act.KIZ_DESTRUCTION_DOC_NUM = tbDocNum.Text;
			_act.KIZ_DESTRUCTION_DOC_DATE = GetDate(dtpDocDate);

			string message = _act.ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR == Guid.Empty
				? null
				: _bl.CheckDestructionContractor(_act.ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR);
			if (string.IsNullOrEmpty(message))
				message = InvalidDestructionValidationError.Validate(_act,
					ActDeductionValidationSettings.FromXml(SysOption.GetValue("ACT_DEDU_VALID_CTRL")));
			if (!string.IsNullOrEmpty(message))
			{
				MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			DialogResult = DialogResult.OK;
		}
	}
}
