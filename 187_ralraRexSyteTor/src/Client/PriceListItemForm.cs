/*
 * Shows and edits one SyteTorItem line: the goods, minimum and maximum markup, and price. The
 * constructor flag _isPriceModel decides in SetControlsState whether the two markup boxes can be
 * edited. Object2Control and Control2Object copy values between the item and the controls.
 * ValidateObject checks the item's own fields.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.SyteTor.BusinessObject;

namespace ralraRex.SyteTor.Client
{
	public partial class PriceListItemForm : BaseForm, IBaseFormMethods
	{
		public PriceListItemForm(bool IsPriceModel)
		{
			InitializeComponent();
			_isPriceModel = IsPriceModel;
		}
		/// <summary>
		/// Set only in the constructor.
		/// </summary>
		bool _isPriceModel;

		#region IBaseFormMethods Members

		public void Control2Object(IBusinessObject editObject)
		{
			SyteTorItem Item = (SyteTorItem)editObject;

			Item.MinAdprice = nbMinAdprice.Value;
			Item.MaxAdprice = nbMaxAdprice.Value;
			Item.Price = nbPrice.Value;
			// The goods selector's Id goes into Code and its Text into Goods. A Code of 0 means no
			// goods were chosen, and ValidateObject rejects it.
			Item.Code = ucGoods2.Id;
			Item.Goods = ucGoods2.Text;
		}
		public string DocumentType
		{
			get { return "Строка"; }
		}
		public void Object2Control(IBusinessObject editObject)
		{
			SyteTorItem Item = (SyteTorItem)editObject;
			nbMinAdprice.Value = Item.MinAdprice;
			nbMaxAdprice.Value = Item.MaxAdprice;
			nbPrice.Value = Item.Price;
			// Code is passed twice, once as the id and once in its string form.
			ucGoods2.SetValues(new MetaData.Client.DataRowItem(Item.Code, Guid.Empty, 
				Item.Code.ToString(), Item.Goods));
		}
		public void SetControlsState(bool canModify)
		{
			ucGoods2.Enabled = canModify;
			nbPrice.Enabled = canModify;
			// Without a pricing model the markup boxes stay disabled even when canModify is true.
			if (_isPriceModel)
			{
				nbMaxAdprice.Enabled = canModify;
				nbMinAdprice.Enabled = canModify;
			}
			else
			{
				nbMaxAdprice.Enabled = false; 
				nbMinAdprice.Enabled = false; 
			}
		}
        public bool ValidateObject(IBusinessObject editObject)
		{
			// The checks run in this order: goods set, max at most 100, min at most 100, min not
			// above max. For example, min 30 with max 20 passes the first three and fails the
			// last. Min equal to max passes because only strictly greater is rejected.
			SyteTorItem Item = (SyteTorItem)editObject;
			//проверяем на валидность номенклатуру
			if (Item.Code == 0)
			{
				Logger.ShowInfo("Номенклатура должна быть заданна");
				return false;
			}
			//проверяем на валидность максимальную наценку
			if (Item.MaxAdprice > 100)
			{
				Logger.ShowInfo("Максимальная наценка не может быть более 100%");
				return false;
			}
			//проверяем на валидность минимальную наценку
			if (Item.MinAdprice > 100)
			{
				Logger.ShowInfo("Минимальная наценка не может быть более 100%");
				return false;
			}
			//проверяем что мин наценка меньше макс
			if (Item.MinAdprice > Item.MaxAdprice)
			{
				Logger.ShowInfo("Минимальная наценка должна быть меньше максимальной");
				return false;
			}
			return true;
		}

		#endregion
	}
}
