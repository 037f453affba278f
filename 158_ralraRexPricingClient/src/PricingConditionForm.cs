/*
 * Edits one pricing condition, which links a parameter, a compare type and a value to one of five
 * kinds of scale or schema selected by a mnemocode string. Initialize(long, ...) creates or loads
 * the condition and passes it to Initialize(condition, ...). That second overload fills the
 * parameter, compare-type and formula controls, then builds either a single-value editor or, for
 * In/NotIn, a multi-value editor. The parameter and compare-type handlers swap editors, using
 * _oldConditionParam and _oldCompareType as the last applied state. ButtonOkClick validates the
 * input, writes it back into the condition, builds its TEXT and saves it through the business
 * layer unless the condition is in memory. Handlers are attached only at the end of Initialize, so
 * one overload must run before the form is shown.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ralraRex.Common;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.Server;

using PRICING_CONDITION_BL = ralraRex.Pricing.Server.PRICING_CONDITION_BL;
using PRICING_CONDITION_PARAM_BL = ralraRex.Pricing.Server.PRICING_CONDITION_PARAM_BL;

#endregion

namespace ralraRex.Pricing.Client
{
	#region PricingConditionForm Class

	public class PricingConditionForm : Form
	{

		#region Constructor

		public PricingConditionForm()
		{
			InitializeComponent();
			// The designed height is captured here because PlaceSingleEditor restores it and
			// PlaceMultiEditor grows the form from it.
			_height = Height;

			// keep the valueEditorTemplate in size for positioning purposes
			valueEditorTemplate.Visible = false;
		}

		#endregion
		
		#region Initialize

		/// <summary>
		/// Insert builds a new condition and sets only the foreign key that matches paramType, so
		/// an unknown paramType leaves every key unset. Other modes load the row by rowId, and Copy
		/// clears ID_PRICING_CONDITION on the loaded object. Either way the result is handled as
		/// persisted (inMemory false).
		/// </summary>
		public void Initialize(long rowId, string paramType, EEditMode editMode)
		{
			if (paramType == null)
			{
				throw new ArgumentNullException("paramType");
			}

			PRICING_CONDITION condition;

			if (editMode == EEditMode.Insert)
			{
				condition = new PRICING_CONDITION();
				switch (paramType)
				{
					case "PRICING_ADPRICE_SCALE":
						condition.ID_PRICING_ADPRICE_SCALE = rowId;
						break;
					case "PRICING_PRICE_CALC_SCHEMA":
						condition.ID_PRICING_PRICE_CALC_SCHEMA = rowId;
						break;
					case "PRICING_EXTREME_ADPRICE_SCHEMA":
						condition.ID_PRICING_EXTREME_ADPRICE_SCHEMA = rowId;
						break;
					case "PRICING_MIN_ADPRICE_SCHEMA":
						condition.ID_PRICING_MIN_ADPRICE_SCHEMA = rowId;
						break;
					case "PRICING_ROUND_SCALE":
						condition.ID_PRICING_ROUND_SCALE = rowId;
						break;
				}
			}

			else
			{
				var bl = (PRICING_CONDITION_BL)BLProvider.Instance.GetBL(typeof(PRICING_CONDITION_BL));
				condition = bl.GetById(rowId);

				if (editMode == EEditMode.Copy)
				{
					condition.ID_PRICING_CONDITION = 0;
				}
			}

			Initialize(condition, paramType, inMemory: false);
		}

		/// <summary>
		/// With inMemory true, ButtonOkClick skips the required-scale check and the save, and only
		/// updates this same condition object in place for the caller.
		/// </summary>
		public void Initialize(PRICING_CONDITION condition, string paramType, bool inMemory)
		{
			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			_condition = condition;
			_inMemory = inMemory;

			SetupParamType(paramType);

			var paramBl = (PRICING_CONDITION_PARAM_BL)BLProvider.Instance.GetBL(typeof(PRICING_CONDITION_PARAM_BL));
			_pricingConditionParams = paramBl.LoadParameterTypes();

			cbValue.Items.Clear();

			// The empty first row means "no formula". ValueChanged resets the combo to Items[0],
			// and an empty NAME on OK makes the typed value the one that is used.
			var emptyRow = new PRICING_PRICE_CALC_ENTRY_FORMULA { NAME = string.Empty, DESCRIPTION = string.Empty };
			cbValue.Items.Add(emptyRow);

			var formulaBl = (PRICING_PRICE_CALC_ENTRY_FORMULA_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICE_CALC_ENTRY_FORMULA_BL));
			List<PRICING_PRICE_CALC_ENTRY_FORMULA> entryFormulaList = formulaBl.GetEntryFormulaList();
			cbValue.Items.AddRange(entryFormulaList.ToArray());

			cbValue.SelectedItem = emptyRow;

			// Order matters here: the parameter id comes first, because the compare-type list is
			// built from it before the condition's own compare type is selected on top of it.
			ucParameter.Id = _condition.ID_PRICING_CONDITION_PARAM;
			UpdateScaleId(_paramType);
			UpdateCompareItemSource(_pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id));
			ucCompareType.SelectedItem = new EPricingCompareTypeDescription(_condition.CompareType);

			// A parameter that is not found, for example id 0 on insert, falls back to
			// PRICING_CONDITION_PARAM.Default.
			PRICING_CONDITION_PARAM condParam = _pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id) ?? PRICING_CONDITION_PARAM.Default;

			// In/NotIn gets a multi-value editor seeded from the condition's Ids. Every other
			// operator gets a single editor seeded with PARAM_VALUE.
			if (IsListOperator(_condition.CompareType))
			{
				_multiValueEditor = new MultiValueEditor();
				_multiValueEditor.Initialize(condParam, _condition.Ids.Select(ids => new DataRowItem { Guid = ids.IdAsGuid, Text = ids.NAME }));
				PlaceMultiEditor(_multiValueEditor);
			}
			else
			{
				_valueEditor = new ConditionParameterValueEditor(condParam) { Value = _condition.PARAM_VALUE };
				_valueEditor.ControlValueChanged += ValueChanged;
				PlaceSingleEditor(_valueEditor.Control);
			}

			// Initialization of schemes
			foreach (PRICING_PRICE_CALC_ENTRY_FORMULA bl in cbValue.Items)
			{
				// The formula whose NAME equals PARAM_VALUE_REF is selected. If none matches, the
				// empty row stays selected. No handler is attached yet, so this does not reset the
				// value editor.
				if (bl.NAME == _condition.PARAM_VALUE_REF)
				{
					cbValue.SelectedItem = bl;
					break;
				}
			}

			UpdateValueCombobox();

			// These snapshots let ParameterChanged and CompareTypeChanged ignore events that
			// change nothing.
			_oldConditionParam = ucParameter.Id;
			_oldCompareType = ((EPricingCompareTypeDescription)ucCompareType.SelectedItem).Type;

			// The handlers are attached last so the programmatic selections above do not fire
			// them.
			ucParameter.ValueChanging += ParameterChanging;
			ucParameter.ValueChanged += ParameterChanged;
			ucCompareType.SelectedIndexChanged += CompareTypeChanged;
			cbValue.SelectedIndexChanged += ComboBoxValueChanged;
		}

		#endregion

		/// <summary>
		/// A parameter whose NAME the calculator does not support is rejected and the previous
		/// selection is kept. Missing args or a missing row let the change through.
		/// </summary>
		private void ParameterChanging(object sender, ValueChangingCancelEventArgs args)
		{
			if (args == null || args.Value == null || args.Value.Row == null)
				return;
			args.Cancel = !PricingCalculator.IsSupportedParameter((string)args.Value.Row["NAME"]);
			if (args.Cancel)
			{
				MessageBox.Show("Выбранный параметр не поддерживается", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// An unknown paramType keeps the designer captions but is still passed to ucScale as its
		/// plugin mnemocode.
		/// </summary>
		private void SetupParamType(string paramType)
		{
			if (paramType == null)
			{
				throw new ArgumentNullException("paramType");
			}

			_paramType = paramType;
			switch (paramType)
			{
				case "PRICING_ADPRICE_SCALE":
					Text = "Условия применения шкалы наценок";
					lblScale.Text = "Шкала наценок:";
					break;
				case "PRICING_PRICE_CALC_SCHEMA":
					Text = "Условия применения схемы расчета цен";
					lblScale.Text = "Схема расчета цен:";
					break;
				case "PRICING_EXTREME_ADPRICE_SCHEMA":
					Text = "Условия применения схемы предельных наценок";
					lblScale.Text = "Схема предельных наценок:";
					break;
				case "PRICING_MIN_ADPRICE_SCHEMA":
					Text = "Условия применения схемы мин. наценок";
					lblScale.Text = "Схема мин. наценок:";
					break;
				case "PRICING_ROUND_SCALE":
					Text = "Условия применения схемы округления";
					lblScale.Text = "Схема округления:";
					break;
			}

			ucScale.PluginMnemocode = paramType;
		}

		private void UpdateValueCombobox()
		{
			// The formula combo is enabled only for parameters whose TABLE_NAME is "calc". An
			// unknown parameter disables it.
			var param = _pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id);

			// enable/disable schemes editing
			cbValue.Enabled = param != null && param.TABLE_NAME == "calc";
		}

		private void UpdateCompareItemSource(PRICING_CONDITION_PARAM pricingConditionParam)
		{
			// The offered operators are the parameter's valid operators filtered to those the
			// calculator supports. The current selection survives only if it is still in that
			// list; otherwise the default description is selected.
			EPricingCompareTypeDescription[] compareTypes = 
					pricingConditionParam
					.ValidOperators()
					.Where(PricingCalculator.IsSupportedOperator)
					 .Select(type => new EPricingCompareTypeDescription(type))
					.ToArray();

			EPricingCompareTypeDescription selectedCompareType = 
				compareTypes.SingleOrDefault(d => Equals(d, ucCompareType.SelectedItem)) ?? new EPricingCompareTypeDescription(EPricingCompareTypeDescription.Default);

			ucCompareType.Items.Clear();
			ucCompareType.Items.AddRange(compareTypes);
			ucCompareType.SelectedItem = selectedCompareType;
		}

		private void ParameterChanged(object sender, EventArgs args)
		{
			// The id has not changed, so nothing needs rebuilding.
			if (_oldConditionParam == ucParameter.Id)
			{
				return;
			}

			// CompareTypeChanged is detached while the list is rebuilt, so the editor is swapped
			// exactly once, here. The finally block reattaches it even if a step throws.
			ucCompareType.SelectedIndexChanged -= CompareTypeChanged;
			try
			{
				UpdateCompareItemSource(_pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id));
				// A new parameter always gets a fresh editor, because the editor type depends on
				// the parameter.
				ChangeValueEditor();
				_oldCompareType = ((EPricingCompareTypeDescription)ucCompareType.SelectedItem).Type;
				UpdateValueCombobox();
				_oldConditionParam = ucParameter.Id;
			}
			finally
			{
				ucCompareType.SelectedIndexChanged += CompareTypeChanged;
			}

		}

		private void CompareTypeChanged(object sender, EventArgs args)
		{
			var cmp = ucCompareType.SelectedItem as EPricingCompareTypeDescription;
			if (cmp == null)
			{
				return;
			}

			// Editors are swapped only when crossing between list and scalar operators. For
			// example, In→NotIn keeps the multi editor and its items, while In→a scalar operator
			// replaces it.
			if (IsListOperator(_oldCompareType) == IsListOperator(cmp.Type))
			{
				return;
			}

			ChangeValueEditor();
			_oldCompareType = cmp.Type;
		}

		/// <summary>
		/// Both old editors are disposed and a fresh, empty one is built, so values entered so far
		/// are lost. A list operator with an unknown parameter falls back to a single editor on
		/// Default.
		/// </summary>
		private void ChangeValueEditor()
		{
			PRICING_CONDITION_PARAM param = _pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id);
			var cmp = (EPricingCompareTypeDescription)ucCompareType.SelectedItem;

			if (_valueEditor != null)
			{
				_valueEditor.ControlValueChanged -= ValueChanged;
				_valueEditor.Dispose();
				_valueEditor = null;
			}

			if (_multiValueEditor != null)
			{
				_multiValueEditor.Dispose();
				_multiValueEditor = null;
			}

			if (IsListOperator(cmp.Type) && param != null)
			{
				_multiValueEditor = new MultiValueEditor();
				_multiValueEditor.Initialize(param, new DataRowItem[0]);
				PlaceMultiEditor(_multiValueEditor);
			}
			else
			{
				param = param ?? PRICING_CONDITION_PARAM.Default;
				_valueEditor = new ConditionParameterValueEditor(param);
				_valueEditor.ControlValueChanged += ValueChanged;
				PlaceSingleEditor(_valueEditor.Control);
			}
		}

		/// <summary>
		/// The multi editor covers the value label and formula combo, which are hidden. With the
		/// designer sizes (template 20, combo 21), Height becomes _height + 150 − 20 − 21 − 7 =
		/// _height + 102.
		/// </summary>
		private void PlaceMultiEditor(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			lblValue.Visible = false;
			cbValue.Visible = false;
			control.Parent = this;

			control.Left = lblValue.Left;
			control.Top = lblValue.Top;
			control.Width = ucCompareType.Right - lblCompareType.Left;
			control.Height = 150;

			Height = _height + control.Height - valueEditorTemplate.Height - cbValue.Height - 7;
		}

		/// <summary>
		/// The single editor takes the bounds of the hidden template control, and the form returns
		/// to its designed height.
		/// </summary>
		private void PlaceSingleEditor(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			lblValue.Visible = true;
			cbValue.Visible = true;
			control.Parent = this;

			control.Left = valueEditorTemplate.Left;
			control.Top = valueEditorTemplate.Top;
			control.Width = valueEditorTemplate.Width;
			control.Height = valueEditorTemplate.Height;

			Height = _height;
		}

		private bool IsListOperator(EPricingCompareType compareType)
		{
			return compareType == EPricingCompareType.In || compareType == EPricingCompareType.NotIn;
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure reports its message and the control to
		/// focus. The scale is required only for persisted conditions, and the editors' own
		/// Validate fills the out values when they fail.
		/// </summary>
		private bool Validate(out string message, out Control control)
		{
			if (ucScale.Id == 0 && !_inMemory)
			{
				message = string.Format("Не заполнено поле '{0}'", lblScale.Text);
				control = ucScale;
				return false;
			}
			if (ucParameter.Id == 0)
			{
				message = string.Format("Не заполнено поле '{0}'", lblParameter.Text);
				control = ucParameter;
				return false;
			}
			if (ucCompareType.SelectedItem == null)
			{
				message = string.Format("Не заполнено поле '{0}'", lblCompareType.Text);
				control = ucCompareType;
				return false;
			}
			if (_valueEditor != null && !_valueEditor.Validate(out message, out control))
			{
				return false;
			}

			if (_multiValueEditor != null && !_multiValueEditor.Validate(out message, out control))
			{
				return false;
			}

			message = null;
			control = null;
			return true;
		}

		private void ButtonOkClick(object sender, EventArgs e)
		{
			string message;
			Control control;

			if (!Validate(out message, out control))
			{
				control.Focus();

				MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);

				return;
			}

			_condition.ID_PRICING_CONDITION_PARAM = ucParameter.Id;
			_condition.COMPARE_TYPE = ((EPricingCompareTypeDescription)ucCompareType.SelectedItem).Code;

			// An unknown paramType shows a message and leaves the dialog open without saving,
			// although the parameter and compare type have already been written into _condition.
			if (_paramType == "PRICING_ADPRICE_SCALE")
			{
				_condition.ID_PRICING_ADPRICE_SCALE = ucScale.Id;
			}
			else if (_paramType == "PRICING_EXTREME_ADPRICE_SCHEMA")
			{
				_condition.ID_PRICING_EXTREME_ADPRICE_SCHEMA = ucScale.Id;
			}
			else if (_paramType == "PRICING_MIN_ADPRICE_SCHEMA")
			{
				_condition.ID_PRICING_MIN_ADPRICE_SCHEMA = ucScale.Id;
			}
			else if (_paramType == "PRICING_PRICE_CALC_SCHEMA")
			{
				_condition.ID_PRICING_PRICE_CALC_SCHEMA = ucScale.Id;
			}
			else if (_paramType == "PRICING_ROUND_SCALE")
			{
				_condition.ID_PRICING_ROUND_SCALE = ucScale.Id;
			}
			else
			{
				MessageBox.Show("Не могу найти нужный параметр.");
				return;
			}

			var cmp = (EPricingCompareTypeDescription)ucCompareType.SelectedItem;

			// The list branch zeroes the scalar fields and rebuilds Ids from the editor, carrying
			// the condition's global id. TEXT becomes "[parameter] operator 'A; B'", with the
			// names joined by "; ".
			if (IsListOperator(_condition.CompareType))
			{
				_condition.PARAM_VALUE = 0;
				_condition.PARAM_VALUE_REF = null;

				_condition.Ids = _multiValueEditor.GetValues().Select(i => new PRICING_CONDITION_IDS { IdAsGuid = i.Guid, NAME = i.Text, ID_PRICING_CONDITION_GLOBAL = _condition.ID_PRICING_CONDITION_GLOBAL }).ToList();

				var items = string.Join("; ", _condition.Ids.Select(ids => ids.NAME));

				_condition.TEXT = string.Format("[{0}] {1} '{2}'", ucParameter.Text, cmp.Description.ToLower(), items);
			}
			else
			{
				if (_condition.Ids != null)
					_condition.Ids.Clear();
				// A chosen formula zeroes PARAM_VALUE and shows the formula description in
				// brackets. With no formula, the editor's value and its display text are used.
				_condition.PARAM_VALUE_REF = ((PRICING_PRICE_CALC_ENTRY_FORMULA)cbValue.SelectedItem).NAME;
				if (!string.IsNullOrEmpty(_condition.PARAM_VALUE_REF))
				{
					_condition.PARAM_VALUE = 0;
					var paramValueRef = string.Format("[{0}]", ((PRICING_PRICE_CALC_ENTRY_FORMULA)cbValue.SelectedItem).DESCRIPTION);
					_condition.TEXT = string.Format("[{0}] {1} '{2}'", ucParameter.Text, cmp.Description.ToLower(), paramValueRef);
				}
				else
				{
					_condition.PARAM_VALUE = _valueEditor.Value;
					_condition.TEXT = string.Format("[{0}] {1} '{2}'", ucParameter.Text, cmp.Description.ToLower(), _valueEditor.Text);
				}
			}

			// In-memory conditions are not saved here. The caller's object has already been
			// updated above.
			if (!_inMemory)
			{
				var bl = (PRICING_CONDITION_BL)BLProvider.Instance.GetBL(typeof(PRICING_CONDITION_BL));
				bl.SaveCondition(_condition);
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Typing a value resets the formula combo to the empty row. Its handler is detached so
		/// ComboBoxValueChanged does not zero the value just typed.
		/// </summary>
		private void ValueChanged(object sender, EventArgs e)
		{
			cbValue.SelectedIndexChanged -= ComboBoxValueChanged;
			cbValue.SelectedItem = cbValue.Items[0];
			cbValue.SelectedIndexChanged += ComboBoxValueChanged;
		}

		/// <summary>
		/// Picking a formula zeroes a decimal editor, with ValueChanged detached so the combo is
		/// not reset back to the empty row. Editors of other parameter types keep their value.
		/// </summary>
		private void ComboBoxValueChanged(object sender, EventArgs e)
		{
			if (_valueEditor == null)
			{
				return;
			}

			if (_valueEditor.ParameterType == PRICING_CONDITION_PARAM.TypeDecimal)
			{
				_valueEditor.ControlValueChanged -= ValueChanged;
				_valueEditor.Value = 0M;
				_valueEditor.ControlValueChanged += ValueChanged;
			}
		}

		/// <summary>
		/// Reads the key that matches paramType into ucScale. An unknown paramType leaves
		/// ucScale.Id unchanged.
		/// </summary>
		private void UpdateScaleId(string paramType)
		{
			if (paramType == "PRICING_ADPRICE_SCALE")
			{
				ucScale.Id = _condition.ID_PRICING_ADPRICE_SCALE;
			}
			else if (paramType == "PRICING_PRICE_CALC_SCHEMA")
			{
				ucScale.Id = _condition.ID_PRICING_PRICE_CALC_SCHEMA;
			}
			else if (paramType == "PRICING_EXTREME_ADPRICE_SCHEMA")
			{
				ucScale.Id = _condition.ID_PRICING_EXTREME_ADPRICE_SCHEMA;
			}
			else if (paramType == "PRICING_MIN_ADPRICE_SCHEMA")
			{
				ucScale.Id = _condition.ID_PRICING_MIN_ADPRICE_SCHEMA;
			}
			else if (paramType == "PRICING_ROUND_SCALE")
			{
				ucScale.Id = _condition.ID_PRICING_ROUND_SCALE;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.lblCompareType = new System.Windows.Forms.Label();
            this.lblParameter = new System.Windows.Forms.Label();
            this.ucParameter = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.ucCompareType = new System.Windows.Forms.ComboBox();
            this.valueEditorTemplate = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.lblScale = new System.Windows.Forms.Label();
            this.ucScale = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.cbValue = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 162);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 9;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ButtonOkClick);
            // 
            // lblCompareType
            // 
            this.lblCompareType.AutoSize = true;
            this.lblCompareType.Location = new System.Drawing.Point(12, 67);
            this.lblCompareType.Name = "lblCompareType";
            this.lblCompareType.Size = new System.Drawing.Size(86, 13);
            this.lblCompareType.TabIndex = 4;
            this.lblCompareType.Text = "Вид сравнения:";
            // 
            // lblParameter
            // 
            this.lblParameter.AutoSize = true;
            this.lblParameter.Location = new System.Drawing.Point(12, 41);
            this.lblParameter.Name = "lblParameter";
            this.lblParameter.Size = new System.Drawing.Size(61, 13);
            this.lblParameter.TabIndex = 2;
            this.lblParameter.Text = "Параметр:";
            // 
            // ucParameter
            // 
            this.ucParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucParameter.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucParameter.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Like;
            this.ucParameter.FocusAfterSelectEntity = true;
            this.ucParameter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucParameter.Location = new System.Drawing.Point(117, 38);
            this.ucParameter.Name = "ucParameter";
            this.ucParameter.PluginMnemocode = "PRICING_CONDITION_PARAM";
            this.ucParameter.SelectNextControlAfterSelectEntity = false;
            this.ucParameter.Size = new System.Drawing.Size(278, 20);
            this.ucParameter.TabIndex = 3;
            this.ucParameter.UseEnterToOpenPlugin = true;
            this.ucParameter.UseSpaceToOpenPlugin = true;
            // 
            // ucCompareType
            // 
            this.ucCompareType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucCompareType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucCompareType.Location = new System.Drawing.Point(117, 64);
            this.ucCompareType.Name = "ucCompareType";
            this.ucCompareType.Size = new System.Drawing.Size(278, 21);
            this.ucCompareType.TabIndex = 5;
            // 
            // valueEditorTemplate
            // 
            this.valueEditorTemplate.DecimalPlaces = 2;
            this.valueEditorTemplate.DecimalSeparator = '.';
            this.valueEditorTemplate.Enabled = false;
            this.valueEditorTemplate.Location = new System.Drawing.Point(117, 91);
            this.valueEditorTemplate.MaxLength = 18;
            this.valueEditorTemplate.Name = "valueEditorTemplate";
            this.valueEditorTemplate.Positive = true;
            this.valueEditorTemplate.Size = new System.Drawing.Size(278, 20);
            this.valueEditorTemplate.TabIndex = 7;
            this.valueEditorTemplate.Text = "0.00";
            this.valueEditorTemplate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.valueEditorTemplate.ThousandSeparator = ' ';
            this.valueEditorTemplate.TypingMode = ralraRex.CommonEx.Controls.TypingMode.AutoDecimalInsert;
            this.valueEditorTemplate.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(12, 94);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(58, 13);
            this.lblValue.TabIndex = 6;
            this.lblValue.Text = "Значение:";
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new System.Drawing.Point(12, 15);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(88, 13);
            this.lblScale.TabIndex = 0;
            this.lblScale.Text = "Шкала наценок:";
            // 
            // ucScale
            // 
            this.ucScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucScale.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucScale.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Like;
            this.ucScale.Enabled = false;
            this.ucScale.FocusAfterSelectEntity = true;
            this.ucScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucScale.Location = new System.Drawing.Point(117, 12);
            this.ucScale.Name = "ucScale";
            this.ucScale.PluginMnemocode = "PRICING_ADPRICE_SCALE";
            this.ucScale.SelectNextControlAfterSelectEntity = false;
            this.ucScale.Size = new System.Drawing.Size(278, 20);
            this.ucScale.TabIndex = 1;
            this.ucScale.UseEnterToOpenPlugin = true;
            this.ucScale.UseSpaceToOpenPlugin = true;
            // 
            // cbValue
            // 
            this.cbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValue.Enabled = false;
            this.cbValue.FormattingEnabled = true;
            this.cbValue.Location = new System.Drawing.Point(117, 117);
            this.cbValue.Name = "cbValue";
            this.cbValue.Size = new System.Drawing.Size(278, 21);
            this.cbValue.TabIndex = 8;
            // 
            // PricingConditionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 205);
            this.Controls.Add(this.cbValue);
            this.Controls.Add(this.ucScale);
            this.Controls.Add(this.lblScale);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.valueEditorTemplate);
            this.Controls.Add(this.ucCompareType);
            this.Controls.Add(this.ucParameter);
            this.Controls.Add(this.ucButtonsPanel);
            this.Controls.Add(this.lblCompareType);
            this.Controls.Add(this.lblParameter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "PricingConditionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Условие";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// Height captured after InitializeComponent, used as the single-editor layout height.
		/// </summary>
		private readonly int _height;
		private PRICING_CONDITION _condition;
		/// <summary>
		/// Only one of _multiValueEditor and _valueEditor is created at a time; ChangeValueEditor
		/// disposes both before building the new one.
		/// </summary>
		private MultiValueEditor _multiValueEditor;
		/// <summary>
		/// Compare type and parameter id last applied to the editors, compared against new
		/// selections to skip redundant rebuilds.
		/// </summary>
		private EPricingCompareType _oldCompareType;
		private long _oldConditionParam;
		/// <summary>
		/// Mnemocode string that selects which scale or schema key the condition uses.
		/// </summary>
		private string _paramType;
		private IList<PRICING_CONDITION_PARAM> _pricingConditionParams;
		private ConditionParameterValueEditor _valueEditor;
		/// <summary>
		/// True when the condition is edited for the caller without the required-scale check or a
		/// save.
		/// </summary>
		private bool _inMemory;

		private System.ComponentModel.IContainer components;
		private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;
		private System.Windows.Forms.Label lblCompareType;
		private System.Windows.Forms.Label lblParameter;
		private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl ucParameter;
		private System.Windows.Forms.ComboBox ucCompareType;
		/// <summary>
		/// Hidden template whose bounds position the single-value editor.
		/// </summary>
		private ralraRex.CommonEx.Controls.ralraRexNumericBox valueEditorTemplate;
		private System.Windows.Forms.Label lblValue;
		private System.Windows.Forms.Label lblScale;
		private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl ucScale;
		private System.Windows.Forms.ComboBox cbValue;
	}

	#endregion
}
