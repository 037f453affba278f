using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Связь товара с элементом классификатора АТС.
	/// </summary>
	[Serializable]
	public class ATS_CLASSIFIER_2_GOODS : BusinessObject, IBusinessObjectMembers, IMasterItemMember
	{
		#region Private fields
		private long idatsclassifier2goods;
		private long idatsclassifier;
		private long idgoods;
		private string atsclassifiername;
		private string goodsname;
		#endregion

		#region Public attributes
		/// <summary>
		/// IdAtsClassifier2Goods
		/// </summary>
		[TableKeyField()]
		public long IdAtsClassifier2Goods
		{
			get { return idatsclassifier2goods; }
			set { idatsclassifier2goods = value; }
		}

		/// <summary>
		/// IdAtsClassifier
		/// </summary>
		[TableField()]
		public long IdAtsClassifier
		{
			get { return idatsclassifier; }
			set { idatsclassifier = value; }
		}

		/// <summary>
		/// IdGoods
		/// </summary>
		[TableField()]
		public long IdGoods
		{
			get { return idgoods; }
			set { idgoods = value; }
		}

		/// <summary>
		/// AtsClassifierName
		/// </summary>
		[TableField()]
		public string AtsClassifierName
		{
			get { return atsclassifiername; }
			set { atsclassifiername = value; }
		}

		/// <summary>
		/// GoodsName
		/// </summary>
		[TableField()]
		public string GoodsName
		{
			get { return goodsname; }
			set { goodsname = value; }
		}

		#endregion

		/// <summary>
		/// Код классификатора АТХ (показывается в форме вместе с наименованием).
		/// </summary>
		public string AtsClassifierCode { get; set; }

		#region IBusinessObjectMembers, IMasterItemMember
		public long BusinessObjectId
		{
			get { return IdAtsClassifier2Goods; }
			set { IdAtsClassifier2Goods = value; }
		}

		public string BusinessObjectName
		{
			get { return AtsClassifierName; }
		}

		/// <summary>
		/// The goods the classifier is bound to.
		/// </summary>
		public long ID_MASTER_ITEM
		{
			get { return IdGoods; }
			set { IdGoods = value; }
		}

		public string MASTER_ITEM_NAME
		{
			get { return GoodsName; }
			set { GoodsName = value; }
		}
		#endregion

		/// <summary>
		/// The key property is IdAtsClassifier2Goods, not the ID_ name the class name gives.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "IdAtsClassifier2Goods"; }
		}
	}
}
