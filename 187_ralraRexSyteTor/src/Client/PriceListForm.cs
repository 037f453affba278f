/*
 * Shows and edits one SyteTor record (code, name and pricing model) on a BaseForm through the
 * IBaseFormMethods members. Object2Control fills the two text boxes and the pricing-model selector
 * from the record. Control2Object copies them back. SetControlsState turns editing on or off for
 * all three. ValidateObject checks the record's fields, not the controls, so an edit counts only
 * once Control2Object has copied it in.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.SyteTor.BusinessObject;
using ralraRex.SyteTor.Server;
using ralraRex.CommonEx.Controls;

namespace ralraRex.SyteTor.Client
{
	public partial class PriceListForm : BaseForm, IBaseFormMethods
	{
		public PriceListForm()
		{
			InitializeComponent();
		}

		#region IBaseFormMethods Members

		public void Control2Object(IBusinessObject editObject)
		{
    	// The cast has no check, so a business object of another type throws InvalidCastException.
    	BusinessObject.SyteTor editItem = (BusinessObject.SyteTor)editObject;
			editItem.Code = tbCode.Text;
			editItem.Name = tbName.Text;;
			// The record stores both the selector's Id and its CodeText, so it keeps the model's
			// id and display text side by side.
			editItem.IdPricingModel = ucPricingModel.Id;
			editItem.PricingModel = ucPricingModel.CodeText;
		}

		public string DocumentType
		{
			get { return "Акционные прайс-листы"; }
		}

		public void Object2Control(IBusinessObject editObject)
		{
			BusinessObject.SyteTor editItem = (BusinessObject.SyteTor)editObject;
			tbCode.Text = editItem.Code;
			tbName.Text = editItem.Name;
			// The selector is rebuilt from the stored id and text rather than looked up again.
			ucPricingModel.SetValues(new MetaData.Client.DataRowItem(editItem.IdPricingModel, Guid.Empty, null, editItem.PricingModel));
		}

		public void SetControlsState(bool canModify)
		{
			tbCode.Enabled = canModify;
			tbName.Enabled = canModify;
			ucPricingModel.Enabled = canModify;
		}

        public bool ValidateObject(IBusinessObject editObject)
		{
			// The checks run in this order: code, uniqueness, then name. The first one that fails
			// shows its message and returns false. A code of only spaces counts as empty because
			// of Trim.
			BusinessObject.SyteTor editItem = (BusinessObject.SyteTor)editObject;
			//проверяем на валидность код
			if (string.IsNullOrEmpty(editItem.Code.Trim()))
			{
				Logger.ShowInfo("Код должен быть задан");
				return false;
			}
			else
			{
				// This is reached only when the code is not blank. A new SyteTorBl is made for
				// each validation.
				SyteTorBl bl = new SyteTorBl();
				// Uniqueness applies only to a new list, whose IdSyteTor is still 0; an edited
				// list keeps its own code.
				if ((bl.CheckCodePriceList(editItem.Code)) && (editItem.IdSyteTor == 0))
				{
					Logger.ShowInfo("Код должен быть уникальным");
					return false;
				}
			}
			//проверяем на валидность наименование
			if (string.IsNullOrEmpty(editItem.Name.Trim()))
			{
				Logger.ShowInfo("Наименование должно быть заданно");
				return false;
			}
		  return true;
		}

		#endregion
	}
}
