/*
 * Edits one SUPPLIER_CHECK_CONDITION through a parameter selector, a compare-type combo and a
 * value editor, then writes the result back into that same object when OK is pressed. The value
 * editor has two kinds: a multi-value editor for the list operators (Contains, NotContains) and a
 * single ConditionParameterValueEditor for all others. Changing the parameter or crossing between
 * list and non-list operators disposes the current editor and builds the other kind. Construct the
 * form with the parameter list, then call Initialize before showing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Client;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.Ui
{
	public partial class ConditionEditorForm : Form
	{
		/// <summary>
		/// Form height captured right after InitializeComponent; PlaceSingleEditor restores it and
		/// PlaceMultiEditor grows the form from it.
		/// </summary>
		private readonly int _height;
		private readonly IList<PRICING_CONDITION_PARAM> _pricingConditionParams;

		private SUPPLIER_CHECK_CONDITION _condition;

		private MultiValueEditor _multiValueEditor;
		/// <summary>
		/// Last applied compare type and parameter id, compared against the controls so handlers
		/// skip work when nothing relevant changed.
		/// </summary>
		private EPricingCompareType _oldCompareType;
		private long _oldConditionParam;
		private ConditionParameterValueEditor _valueEditor;


		public ConditionEditorForm(IList<PRICING_CONDITION_PARAM> pricingConditionParams)
		{
			if (pricingConditionParams == null)
			{
				throw new ArgumentNullException("pricingConditionParams");
			}

			InitializeComponent();

			_height = Height;
			_pricingConditionParams = pricingConditionParams;
			// The template is never shown; single editors copy its position, size and tab index.
			valueEditorTemplate.Visible = false;

			ucButtonsPanel.ButtonOkClick += ButtonOkOnClick;
		}


		/// <summary>
		/// Handlers are attached only at the end, so setting ucParameter.Id and the selected
		/// compare type here does not fire ParameterChanged or CompareTypeChanged.
		/// </summary>
		public void Initialize(SUPPLIER_CHECK_CONDITION condition, bool isNew)
		{
			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			_condition = condition;
			if (isNew)
			{
				//задаем начальные значения и инициализируем редакторы
				_valueEditor = new ConditionParameterValueEditor(PRICING_CONDITION_PARAM.Default);
				// The lookup may match no parameter, in which case null is passed on.
				UpdateCompareItemSource(_pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id));
				// A fresh description instance can be selected because ComboBox locates
				// SelectedItem with Equals, the same comparison UpdateCompareItemSource relies on.
				ucCompareType.SelectedItem = new EPricingCompareTypeDescription(EPricingCompareTypeDescription.Default);
				PlaceSingleEditor(_valueEditor.Control);
			}
			else
			{
				//проставляем значения из условия
				ucParameter.Id = condition.ID_PRICING_CONDITION_PARAM;
				var conditionParam = _pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id);
				UpdateCompareItemSource(conditionParam);
				ucCompareType.SelectedItem = new EPricingCompareTypeDescription(_condition.CompareType);
				if (IsListOperator(_condition.CompareType))
				{
					_multiValueEditor = new MultiValueEditor();
					_multiValueEditor.Initialize(
						conditionParam, _condition.Ids.Select(ids => new DataRowItem { Guid = ids.IdAsGuid, Text = ids.NAME }));
					PlaceMultiEditor(_multiValueEditor);
				}
				else
				{
					_valueEditor = new ConditionParameterValueEditor(conditionParam);
					// A non-empty ID_ROW means the value is a dictionary row reference; otherwise
					// the numeric PARAM_VALUE is loaded.
					if (_condition.ID_ROW != Guid.Empty)
					{
						_valueEditor.AsGuid = _condition.ID_ROW;
					}
					else
					{
						_valueEditor.Value = _condition.PARAM_VALUE;
					}
					PlaceSingleEditor(_valueEditor.Control);
				}
			}

			_oldConditionParam = ucParameter.Id;
			_oldCompareType = ((EPricingCompareTypeDescription)ucCompareType.SelectedItem).Type;

			ucParameter.ValueChanged += ParameterChanged;
			ucCompareType.SelectedIndexChanged += CompareTypeChanged;
		}

		private void UpdateCompareItemSource(PRICING_CONDITION_PARAM pricingConditionParam)
		{
			// Rebuilds the operator list for the parameter, keeping the current selection if it is
			// still among the valid operators and falling back to the default otherwise.
			var newItems = PRICING_CONDITION_PARAM
				.ValidOperators(pricingConditionParam)
				.Select(type => new EPricingCompareTypeDescription(type))
				.ToArray();

			var oldSelection = newItems.SingleOrDefault(d => Equals(d, ucCompareType.SelectedItem))
			                   ?? new EPricingCompareTypeDescription(EPricingCompareTypeDescription.Default);

			ucCompareType.Items.Clear();
			ucCompareType.Items.AddRange(newItems);
			ucCompareType.SelectedItem = oldSelection;
		}

		private void ParameterChanged(object sender, EventArgs args)
		{
			if (_oldConditionParam == ucParameter.Id)
			{
				return;
			}

			// Detached so that rebuilding the combo items does not run CompareTypeChanged halfway
			// through; the finally block reattaches it even if the update throws.
			ucCompareType.SelectedIndexChanged -= CompareTypeChanged; 
			try
			{
				UpdateCompareItemSource(_pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id));
				// The editor is always rebuilt here because a new parameter can need a different
				// editor type.
				ChangeValueEditor();
				_oldConditionParam = ucParameter.Id;
				_oldCompareType = ((EPricingCompareTypeDescription)ucCompareType.SelectedItem).Type;
			}
			finally
			{
				ucCompareType.SelectedIndexChanged += CompareTypeChanged;
			}
		}

		private void CompareTypeChanged(object sender, EventArgs args)
		{
			var typeDescription = ucCompareType.SelectedItem as EPricingCompareTypeDescription;
			if (typeDescription == null)
			{
				return;
			}

			// Only a switch between list and non-list operators swaps editors, so a change between
			// two non-list operators keeps the typed value.
			if (IsListOperator(_oldCompareType) == IsListOperator(typeDescription.Type))
			{
				return;
			}

			ChangeValueEditor();
			_oldCompareType = typeDescription.Type;
		}

		private void ChangeValueEditor()
		{
			//убираем старый редактор
			if (_valueEditor != null)
			{
				_valueEditor.Dispose();
				_valueEditor = null;
			}

			if (_multiValueEditor != null)
			{
				_multiValueEditor.Dispose();
				_multiValueEditor = null;
			}

			// Falls back to a decimal parameter when the selected id matches none in the list.
			var conditionParam =
				_pricingConditionParams.SingleOrDefault(p => p.ID_PRICING_CONDITION_PARAM == ucParameter.Id) ??
				new PRICING_CONDITION_PARAM { PARAM_TYPE = PRICING_CONDITION_PARAM.TypeDecimal };

			var typeDescription = (EPricingCompareTypeDescription)ucCompareType.SelectedItem;
			//устанавливаем новый редактор
			if (IsListOperator(typeDescription.Type))
			{
				_multiValueEditor = new MultiValueEditor();
				_multiValueEditor.Initialize(conditionParam, new DataRowItem[0]);
				PlaceMultiEditor(_multiValueEditor);
			}
			else
			{
				_valueEditor = new ConditionParameterValueEditor(conditionParam);
				PlaceSingleEditor(_valueEditor.Control);
			}
		}

		private void PlaceMultiEditor(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			lblValue.Visible = false;
			control.Parent = this;
			control.Left = lblValue.Left;
			control.Top = lblValue.Top;
			// The multi editor spans from the label column to the combo's right edge; the form
			// grows by 150 minus the label height.
			control.Width = ucCompareType.Right - lblCompareType.Left;
			control.Height = 150;
			Height = _height + control.Height - lblValue.Height;
		}

		private void PlaceSingleEditor(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			lblValue.Visible = true;
			control.Parent = this;
			control.Left = valueEditorTemplate.Left;
			control.Top = valueEditorTemplate.Top;
			control.Width = valueEditorTemplate.Width;
			control.Height = valueEditorTemplate.Height;
			// Copying TabIndex keeps the tab order the same as with the designer template.
			control.TabIndex = valueEditorTemplate.TabIndex;

			Height = _height;
		}

		/// <summary>
		/// Returns at the first failing check, in order: parameter, compare type, then whichever
		/// editor exists; control is the one to focus.
		/// </summary>
		private bool Validate(out string message, out Control control)
		{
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

		private void ButtonOkOnClick(object sender, EventArgs eventArgs)
		{
			Control control;
			string message;
			// On failure the offending control gets focus and the form stays open.
			if (!Validate(out message, out control))
			{
				control.Focus();
				MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			var typeDescription = (EPricingCompareTypeDescription)ucCompareType.SelectedItem;
			
			_condition.ID_PRICING_CONDITION_PARAM = ucParameter.Id;
			_condition.COMPARE_TYPE = typeDescription.Code;
			
			// For list operators the scalar fields are zeroed and Ids is rebuilt, each item linked
			// to this condition's id.
			if (IsListOperator(_condition.CompareType))
			{
				_condition.PARAM_VALUE = 0M;
				_condition.ID_ROW = Guid.Empty;
				_condition.Ids =
					_multiValueEditor.GetValues().Select(
						dataRowItem => new SUPPLIER_CHECK_CONDITION_IDS
						               {
							               ID_SUPPLIER_CHECK_CONDITION = _condition.ID_SUPPLIER_CHECK_CONDITION,
							               IdAsGuid = dataRowItem.Guid,
							               NAME = dataRowItem.Text
						               }).ToList();

				var resultText = string.Join("; ", _condition.Ids.Select(ids => ids.NAME));
				_condition.TEXT = string.Format("[{0}] {1} '{2}'", ucParameter.Text, typeDescription.Description.ToLower(), resultText);
			}
			else
			{
				// For a scalar operator exactly one of ID_ROW or PARAM_VALUE carries the value,
				// and the other is reset.
				_condition.Ids = null; 

				if (_valueEditor.IsDictionarySelector)
				{
					_condition.ID_ROW = _valueEditor.AsGuid;
					_condition.PARAM_VALUE = 0M;
				}
				else
				{
					_condition.ID_ROW = Guid.Empty;
					_condition.PARAM_VALUE = _valueEditor.Value;
				}

				_condition.TEXT = string.Format("[{0}] {1} '{2}'", ucParameter.Text, typeDescription.Description.ToLower(), _valueEditor.Text);
			}
			
			// The caller reads the updated condition after seeing DialogResult.OK.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Only these two operators take a list of values and use the multi-value editor.
		/// </summary>
		private bool IsListOperator(EPricingCompareType compareType)
		{
			return compareType == EPricingCompareType.Contains || compareType == EPricingCompareType.NotContains;
		}
	}
}
