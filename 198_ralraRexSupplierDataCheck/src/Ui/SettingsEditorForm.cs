/*
 * Initialize loads the condition parameter types and either creates the rule with defaults or
 * reads it with its conditions; it must run before the form is shown. The list box mirrors
 * _conditions line for line, so its selected index addresses a condition. Add, Edit and Delete
 * change only the in-memory list. OK copies both combos into the rule, builds its text, collects
 * the condition ids and saves everything in one SaveSettings call; Cancel saves nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.SupplierDataCheck.Ui
{
	/// <summary>
	/// Правило контроля: действие, способ совмещения условий и сами условия (каждое правится в
	/// ConditionEditorForm). Сохраняется целиком одной процедурой при нажатии "ОК".
	/// </summary>
	public class SettingsEditorForm : Form
	{
		private readonly SupplierDataChecks_BL _bl = new SupplierDataChecks_BL();
		private IList<PRICING_CONDITION_PARAM> _conditionParams;
		private SUPPLIER_CHECK_SETTINGS _settings;
		private List<SUPPLIER_CHECK_CONDITION> _conditions;

		private ComboBox cmbAction;
		private ComboBox cmbRule;
		private ListBox lbConditions;
		private Button btnAdd;
		private Button btnEdit;
		private Button btnDelete;
		private Button btnOk;
		private Button btnCancel;

		public SettingsEditorForm()
		{
			InitializeComponent();

			cmbAction.Items.Add(new SupplierDataCheckActionDescription(SupplierDataCheckAction.None));
			cmbAction.Items.Add(new SupplierDataCheckActionDescription(SupplierDataCheckAction.Lock));
			cmbAction.Items.Add(new SupplierDataCheckActionDescription(SupplierDataCheckAction.Warn));
			cmbRule.Items.Add(TypeCombinationRule.And);
			cmbRule.Items.Add(TypeCombinationRule.Or);
		}

		/// <summary>
		/// Новое правило получает переданный id и мнемокод контроля; существующее читается по id
		/// вместе с условиями.
		/// </summary>
		public void Initialize(Guid idSettings, bool isNew, string mnemocode)
		{
			// Loaded on every Initialize and handed to each condition editor.
			_conditionParams = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
			if (isNew)
			{
				_settings = new SUPPLIER_CHECK_SETTINGS
				{
					ID_SUPPLIER_CHECK_SETTINGS = idSettings,
					MNEMOCODE = mnemocode,
					Action = SupplierDataCheckAction.Warn,
					CombinationRule = TypeCombinationRule.And
				};
				_conditions = new List<SUPPLIER_CHECK_CONDITION>();
			}
			else
			{
				_settings = _bl.LoadSettings(idSettings);
				// A rule that cannot be found stops here with an exception.
				if (_settings == null)
					throw new InvalidOperationException(string.Format("Правило контроля {0} не найдено", idSettings));
				_conditions = _bl.LoadConditions(idSettings).ToList();
			}

			// SelectedItem is looked up through Equals, so a fresh description selects an entry
			// only if it compares equal to one in the list; the boxed enum below compares by
			// value.
			cmbAction.SelectedItem = new SupplierDataCheckActionDescription(_settings.Action);
			cmbRule.SelectedItem = _settings.CombinationRule;
			RefreshConditions();
		}

		private void RefreshConditions()
		{
			lbConditions.Items.Clear();
			foreach (var condition in _conditions)
				lbConditions.Items.Add(condition.TEXT ?? string.Empty);
			btnEdit.Enabled = btnDelete.Enabled = _conditions.Count > 0;
		}

		private bool EditCondition(SUPPLIER_CHECK_CONDITION condition, bool isNew)
		{
			using (var form = new ConditionEditorForm(_conditionParams))
			{
				form.Initialize(condition, isNew);
				form.ShowInTaskbar = false;
				return form.ShowDialog(this) == DialogResult.OK;
			}
		}

		private void OnAdd(object sender, EventArgs e)
		{
			var condition = new SUPPLIER_CHECK_CONDITION
			{
				ID_SUPPLIER_CHECK_CONDITION = Guid.NewGuid(),
				ID_SUPPLIER_CHECK_SETTINGS = _settings.ID_SUPPLIER_CHECK_SETTINGS
			};
			// Only a confirmed condition joins the list; a cancelled new one is dropped.
			if (EditCondition(condition, true))
			{
				_conditions.Add(condition);
				RefreshConditions();
			}
		}

		private void OnEdit(object sender, EventArgs e)
		{
			if (lbConditions.SelectedIndex < 0)
				return;
			if (EditCondition(_conditions[lbConditions.SelectedIndex], false))
				RefreshConditions();
		}

		private void OnDelete(object sender, EventArgs e)
		{
			if (lbConditions.SelectedIndex < 0)
				return;
			_conditions.RemoveAt(lbConditions.SelectedIndex);
			RefreshConditions();
		}

		private void OnOk(object sender, EventArgs e)
		{
			_settings.Action = ((SupplierDataCheckActionDescription)cmbAction.SelectedItem).Action;
			_settings.CombinationRule = (TypeCombinationRule)cmbRule.SelectedItem;
			_settings.BuildText(_conditions);

			// Списки значений условий "в списке"/"не в списке" сохраняются отдельной таблицей.
			var ids = _conditions.Where(c => c.Ids != null).SelectMany(c => c.Ids).ToList();
			// E.g. one condition with Ids a and b and one with null give [a, b]; if SaveSettings
			// throws, the lines below do not run and the form stays open.
			_bl.SaveSettings(_settings, _conditions, ids);

			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// OK has no DialogResult, so the form closes only after OnOk saves; Cancel carries
		/// DialogResult.Cancel and closes without saving.
		/// </summary>
		private void InitializeComponent()
		{
			var lblAction = new Label { Text = "Действие", Location = new Point(12, 15), AutoSize = true };
			var lblRule = new Label { Text = "Совмещение условий", Location = new Point(12, 42), AutoSize = true };
			cmbAction = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, 12), Width = 200 };
			cmbRule = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, 39), Width = 200 };
			lbConditions = new ListBox { Location = new Point(12, 70), Size = new Size(328, 160) };
			btnAdd = new Button { Text = "Добавить", Location = new Point(350, 70), Width = 90 };
			btnEdit = new Button { Text = "Изменить", Location = new Point(350, 99), Width = 90 };
			btnDelete = new Button { Text = "Удалить", Location = new Point(350, 128), Width = 90 };
			btnOk = new Button { Text = "ОК", Location = new Point(269, 240), Width = 80 };
			btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(360, 240), Width = 80 };

			btnAdd.Click += OnAdd;
			btnEdit.Click += OnEdit;
			btnDelete.Click += OnDelete;
			btnOk.Click += OnOk;
			lbConditions.DoubleClick += OnEdit;

			Controls.AddRange(new Control[] { lblAction, lblRule, cmbAction, cmbRule, lbConditions, btnAdd, btnEdit, btnDelete, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new Size(452, 275);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Правило контроля";
		}
	}
}
