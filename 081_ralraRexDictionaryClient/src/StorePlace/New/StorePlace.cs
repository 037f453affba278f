/*
 * Business object for a store place. It maps scalar fields to data columns and XML elements and
 * holds two validatable lists, one of goods and one of lots. Validation callbacks from both lists
 * are re-raised as this object's own events.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.StorePlace.New.Validation;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
	internal class StorePlace : IBusinessObject
	{
		/// <summary>
		/// Both lists are created in the constructor and never replaced, so the Goods and Lots
		/// properties are never null.
		/// </summary>
		private readonly ValidatableList<StorePlaceGoods> _goods;
		private readonly ValidatableList<StorePlaceLot> _lots;

		public StorePlace()
		{
			_goods = new ValidatableList<StorePlaceGoods>(OnValidateGoods);
			_lots = new ValidatableList<StorePlaceLot>(OnValidateLots);
		}

		[DataProperty("id_store_place")]
		public Guid IdStorePlace { get; set; }

		[DataProperty("name"), XmlProperty("NAME")]
		public string Name { get; set; }

		[DataProperty("description"), XmlProperty("DESCRIPTION")]
		public string Description { get; set; }

		[DataProperty("date_deleted")]
		public DateTime DateDeleted { get; set; }

		[XmlProperty("GOODS")]
		public ValidatableList<StorePlaceGoods> Goods
		{
			get { return _goods; }
		}

		[XmlProperty("LOTS")]
		public ValidatableList<StorePlaceLot> Lots
		{
			get { return _lots; }
		}
		#region Validation handlers
		public event ValidationHandler ValidateLots;
		/// <summary>
		/// Re-raises a lot validation with the store place as sender instead of the list. Nothing
		/// happens when no handler is attached.
		/// </summary>
		private void OnValidateLots(object sender, ValidationArgs e)
		{
			if (ValidateLots != null)
			{
				ValidateLots(this, e);
			}
		}
		public event ValidationHandler ValidateGoods;
		/// <summary>
		/// Re-raises a goods validation in the same way, with this object as sender.
		/// </summary>
		private void OnValidateGoods(object sender, ValidationArgs e)
		{
			if (ValidateGoods != null)
			{
				ValidateGoods(this, e);
			}
		}
		#endregion
		#region IBusinessObject Members

		public Guid RowGuid
		{
			get { return IdStorePlace; }
		}

		public long RowId
		{
			// Always 0, so these objects are identified by RowGuid alone.
			get { return 0; }
		}

		public string RowText
		{
			get { return Name; }
		}
		#endregion
	}
}
