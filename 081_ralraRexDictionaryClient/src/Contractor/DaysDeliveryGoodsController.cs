/*
 * Object controller used with DaysDeliveryGoodsForm. It supplies the edit form, turns navigation
 * off, and declares the object lockable under the resource code DaysDeliveryGoods.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Contractor
{
	public class DaysDeliveryGoodsController : BaseObjectController
	{
		public DaysDeliveryGoodsController(IGridController gridController) : base(gridController)
		{
		}

		public override bool CanNavigate
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Each read creates a new form instance, so reading the property twice gives two different
		/// forms.
		/// </summary>
		public override BaseForm EditForm
		{
			get
			{
				return new DaysDeliveryGoodsForm();
			}
		}

		public override bool CanModifyObject(IBusinessObject editObject)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override void Save(IBusinessObject item)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override string LockResourceCode
		{
			get
			{
				return "DaysDeliveryGoods";
			}
		}

		public override bool Lockable
		{
			get
			{
				return true;
			}
		}
	}
}
