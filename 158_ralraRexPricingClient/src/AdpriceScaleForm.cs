/*
 * Edits one markup-scale record in a dialog. Initialize must run before OK is pressed: it gets the
 * business-logic object from BLProvider, then either creates an empty record or loads one by id
 * and copies its fields into the controls. The OK handler checks input with CheckValues and writes
 * the controls back into the record. It then inserts or updates the record or, for Copy, saves a
 * duplicate with cloned conditions, and closes with DialogResult.OK only after saving.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.Common;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
	public partial class AdpriceScaleForm : Form
	{
		public AdpriceScaleForm()
		{
			InitializeComponent();
		}

		private PRICING_ADPRICE_SCALE_BL _bl;
		private PRICING_ADPRICE_SCALE _editItem;
		private ralraRex.MetaData.Core.EEditMode _editMode;

		/// <summary>
		/// In New mode a nonzero rowid is not a record id: it only preselects the type selector,
		/// and no record is loaded.
		/// </summary>
		public void Initialize(long rowid, EEditMode editMode)
		{
			_bl = (PRICING_ADPRICE_SCALE_BL)BLProvider.Instance.GetBL(typeof(PRICING_ADPRICE_SCALE_BL));
			_editMode = editMode;

			if (editMode == EEditMode.New)
			{
				_editItem = new PRICING_ADPRICE_SCALE();
				if (rowid != 0)
				{
					ucMetaPluginSelect1.SetId(rowid);
				}
			}
			else
			{
				_editItem = (PRICING_ADPRICE_SCALE)_bl.GetObject(new ralraRex.Common.Params.ParamSet("ID_PRICING_ADPRICE_SCALE", rowid));
				// A copy keeps the source row id until OK, because that id is used there to load
				// the source's conditions.
				if (editMode == EEditMode.Copy)
					_editItem.ID_PRICING_ADPRICE_SCALE_GLOBAL = Guid.NewGuid();
				edtAdpricePercent.Value = _editItem.ADPRICE_PERCENT;
				edtPriority.Value = _editItem.PRIORITY;
				ucMetaPluginSelect1.SetId(_editItem.ID_PRICING_ADPRICE_SCALE_TYPE);
				edtMinPercent.Value = _editItem.MIN_PERCENT;
				edtMaxPercent.Value = _editItem.MAX_PERCENT;
				chbIncludeSupplierAdprice.Checked = _editItem.INCLUDE_SUPPLIER_ADPRICE;
				// Any value other than "И" selects the second radio button.
				if (_editItem.CONDITION_METHOD == "И")
					radioButton1.Checked = true;
				else
					radioButton2.Checked = true;
			}
		}

		/// <summary>
		/// Each error is inserted at the start of the text, so the message lists them in reverse
		/// order of checking. focusCtrl keeps the last failing control, so a missing priority takes
		/// focus over the other fields.
		/// </summary>
		private bool CheckValues()
		{
			var errText = new StringBuilder();
			Control focusCtrl = null;

			if (ucMetaPluginSelect1.Id == 0)
			{
				errText.Insert(0, "Поле не выбрано: \"Вид шкалы наценок\"\r\n");
				focusCtrl = ucMetaPluginSelect1;
			}
			if (edtAdpricePercent.Value <= 0)
			{
				errText.Insert(0, "Поле не заполнено: \"Процент наценки\"\r\n");
				focusCtrl = edtAdpricePercent;
			}
			if (edtPriority.Value <= 0)
			{
				errText.Insert(0, "Поле не заполнено: \"Приоритет\"\r\n");
				focusCtrl = edtPriority;
			}

			if (errText.Length > 0)
			{
				MessageBox.Show(errText.ToString(), "Ошибка заполнения полей", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// focusCtrl is not null here, because every branch that adds error text also sets
				// it.
				focusCtrl.Focus();
				return false;
			}
			
			// A copy has no row of its own yet, so 0 is passed as the id to leave out of the
			// duplicate-priority search.
			if (_bl.ExistsPriority(Convert.ToInt32(edtPriority.Value), _editMode == EEditMode.Copy ? 0 : _editItem.ID_PRICING_ADPRICE_SCALE, ucMetaPluginSelect1.Id))
			{
				MessageBox.Show("Такое значение приоритета уже используется. Выберите другое", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				edtPriority.Focus();
				return false;
			}

			return true;
		}

		private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
		{
			if (!CheckValues())
				return;

			_editItem.ADPRICE_PERCENT = edtAdpricePercent.Value;
			_editItem.PRIORITY = Convert.ToInt32(edtPriority.Value);
			_editItem.ID_PRICING_ADPRICE_SCALE_TYPE = ucMetaPluginSelect1.Id;
			_editItem.MIN_PERCENT = edtMinPercent.Value;
			_editItem.MAX_PERCENT = edtMaxPercent.Value;
			_editItem.INCLUDE_SUPPLIER_ADPRICE = chbIncludeSupplierAdprice.Checked;
			_editItem.CONDITION_METHOD = radioButton1.Checked ? "И" : "ИЛИ";

			switch (_editMode)
			{
				case EEditMode.New:
					_bl.Insert(_editItem);
					break;
				case EEditMode.Edit:
					_bl.Update(_editItem);
					break;
				case EEditMode.Copy:
					// Conditions must be loaded under the source id before the next line zeroes
					// it.
					var conditions = _bl.LoadPricingConditions(_editItem.ID_PRICING_ADPRICE_SCALE).ToList();
					_editItem.ID_PRICING_ADPRICE_SCALE = 0;
					_editItem.ID_PRICING_ADPRICE_SCALE_GLOBAL = Guid.NewGuid();
					foreach (var condition in conditions)
					{
						condition.ID_PRICING_ADPRICE_SCALE = 0;
						condition.ID_PRICING_CONDITION = 0;
						condition.ID_PRICING_CONDITION_GLOBAL = Guid.NewGuid();
						// Child Ids take the condition's reset id (0) and its new global id, which
						// keeps them linked to it when saved.
						foreach (var conditionIds in condition.Ids)
						{
							conditionIds.ID_PRICING_CONDITION = condition.ID_PRICING_CONDITION;
							conditionIds.ID_PRICING_CONDITION_GLOBAL = condition.ID_PRICING_CONDITION_GLOBAL;
						}
					}
					
					_bl.SaveAdpriceScale(_editItem, conditions, conditions.SelectMany(condition => condition.Ids).ToList());
					break;
				default:
					// Any edit mode other than New, Edit and Copy throws.
					throw new ArgumentOutOfRangeException();
			}

			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
