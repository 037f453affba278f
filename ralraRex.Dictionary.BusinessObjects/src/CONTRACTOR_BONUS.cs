using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Мотивация (бонус) сотрудников за продажу товаров контрагента: процент, склады и группы
	/// товаров, на которые он распространяется, и способ расчёта.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_BONUS
	{
		/// <summary>
		/// Способ расчёта бонуса.
		/// </summary>
		public enum EMarginType
		{
			[Description("От маржи")]
			EMargin = 0,
			[Description("По детализации")]
			BY_DETAIL = 1,
			[Description("От суммы закупки")]
			BY_PURCHASE_SUM = 2
		}

		/// <summary>
		/// Пропуск проверки доходности при продаже.
		/// </summary>
		public enum ESkipProfitCheckType
		{
			[Description("Не пропускать")]
			NO_SKIP = 0,
			[Description("Пропускать")]
			SKIP = 1
		}

		/// <summary>
		/// Единица бонуса за допродажу к интернет-заказу.
		/// </summary>
		public enum EBonusUnitAddSaleInternetOrder
		{
			[Description("%")]
			PERCENT = 0,
			[Description("руб.")]
			RUB = 1
		}

		private List<DB_IDENTIFIER> idStores = new List<DB_IDENTIFIER>();
		private List<DB_IDENTIFIER> idGoodsGroups = new List<DB_IDENTIFIER>();

		public List<DB_IDENTIFIER> IdStores
		{
			get { return idStores; }
			set { idStores = value; }
		}

		public List<DB_IDENTIFIER> IdGoodsGroups
		{
			get { return idGoodsGroups; }
			set { idGoodsGroups = value; }
		}

		/// <summary>
		/// Процент бонуса.
		/// </summary>
		public decimal Value { get; set; }

		public bool EnabledStores { get; set; }

		public bool EnabledGoodsGroup { get; set; }

		/// <summary>
		/// Способ расчёта (EMarginType).
		/// </summary>
		public int MarginCode { get; set; }
	}
}
