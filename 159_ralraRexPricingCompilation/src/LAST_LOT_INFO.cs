/*
 * Data shapes for last-supply details and static rules that pick one supply record from a list.
 * LOT_INFO rows carry typed values and flags, LAST_LOT_INFO groups them under a LAST_LOT_GROUP,
 * and LAST_SUPPLY chooses an entry by group priority. The selection methods sort the caller's list
 * in place, and PriceSal also overwrites each group's PRIORITY first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData.Server;


namespace ralraRex.Pricing.Compilation
{
	public class LAST_LOT_GROUP
	{
		[DataProperty]
		public int GROUP_ID { get; set; }

		[DataProperty]
		public string GROUP_NAME { get; set; }

		[DataProperty]
		public bool HAS_HISTORY { get; set; }

		[DataProperty]
		public int PRIORITY { get; set; }


		public override string ToString()
		{
			return GROUP_NAME;
		}

		public override bool Equals(object obj)
		{
			LAST_LOT_GROUP lLLGroup = obj as LAST_LOT_GROUP;
			// Two groups are equal when their GROUP_ID matches; for any other object the
			// comparison from object applies.
			if (lLLGroup != null)
				return lLLGroup.GROUP_ID == this.GROUP_ID;
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public PricingCalculationPriceSalSource ToPricingCalculationPriceSalSource()
		{
			// AyNetworkPriceSal uses this mapping to spot the assortment-plan group; ids other
			// than 1, 2 and 3 map to Null.
			switch (GROUP_ID)
			{
				case 1: return PricingCalculationPriceSalSource.DrugStore;
				case 2: return PricingCalculationPriceSalSource.Network;
				case 3: return PricingCalculationPriceSalSource.AssortmentPlan;
				default: return PricingCalculationPriceSalSource.Null;
			}
		}
	}

	public class LOT_INFO
	{
		[DataProperty]
		public int GROUP_ID { get; set; }

		[DataProperty]
		public string NAME { get; set; }

		[DataProperty]
		public string VALUE_CHAR { get; set; }

		[DataProperty]
		public DateTime VALUE_DATE { get; set; }

		[DataProperty]
		public decimal VALUE_MONEY { get; set; }

		[DataProperty]
		public bool IN_SHORT { get; set; }

		[DataProperty]
		public int VALUE_TYPE { get; set; }

		[DataProperty]
		public bool IS_PRICE_SAL { get; set; }

		[DataProperty]
		public int PRIORITY { get; set; }
	}

	public class LAST_LOT_INFO
	{
		//это имя группы, отображается в заголовке
		public LAST_LOT_GROUP Group { get; set; }

		private readonly List<LOT_INFO> lot_info = new List<LOT_INFO>();

		public List<LOT_INFO> LotInfo { get { return lot_info; } }

		public List<LOT_INFO> SortedLotInfo
		{
			get
			{
				// Sorts the backing list itself, so LotInfo shows this order afterwards too.
				lot_info.Sort((a, b) => a.PRIORITY.CompareTo(b.PRIORITY));
				return lot_info;
			}
		}

		public decimal GetPriceSal()
		{
			// Takes the first IS_PRICE_SAL row in current list order; 0 when none is flagged.
			LOT_INFO priceInfo = LotInfo.Find((info) => info.IS_PRICE_SAL);
			if (priceInfo == null) return 0;
			return priceInfo.VALUE_MONEY;
		}
		/// <summary>
		/// Преобразование в строку с возможностью управления
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(string.Format("{0}:", Group.GROUP_NAME));

			// FindAll returns a copy, so sorting it leaves the stored order alone; only IN_SHORT
			// rows become lines under the group name header.
			List<LOT_INFO> lles = LotInfo.FindAll((info) => info.IN_SHORT);
			lles.Sort((a, b) => a.PRIORITY.CompareTo(b.PRIORITY));

			lles.ForEach((info) =>
			{
				string value = string.Empty;
				// Other value types give an empty line; money uses two decimals with
				// current-culture separators.
				switch (info.VALUE_TYPE)
				{
					case (int)ELastLotDataType.Varchar:
						value = info.VALUE_CHAR;
						break;
					case (int)ELastLotDataType.Datetime:
						value = info.VALUE_DATE.ToString("dd.MM.yyyy");
						break;
					case (int)ELastLotDataType.Money:
						value = info.VALUE_MONEY.ToString("n2");
						break;
				}
				sb.AppendLine(value);
			});
			return sb.ToString();
		}
	}

	public class LAST_SUPPLY
	{
		/// <summary>
		/// Sentinel given to groups missing from the reference list in PriceSal.
		/// </summary>
		public static int NOTFOUNDGROUP_PRIORITY = 100;

		/// <summary>
		/// Определяет ЦПП по АП.
		/// </summary>
		public static bool ApAyNetworkPriceSal(List<LAST_LOT_INFO> info, out LAST_LOT_INFO lastLotInfo)
		{
			lastLotInfo = null;
			if (info == null)
				return false;
			if (info.Count == 0)
				return false;

			info.Sort((a, b) => a.Group.PRIORITY.CompareTo(b.Group.PRIORITY));

			lastLotInfo = info[0];
			return true;
		}

		/// <summary>
		/// Определяет ЦПП по АУ.
		/// </summary>
		public static bool AyNetworkPriceSal(List<LAST_LOT_INFO> info, out LAST_LOT_INFO lastLotInfo)
		{
			lastLotInfo = null;
			if (info == null)
				return false;
			if (info.Count == 0)
				return false;

			info.Sort((a, b) => a.Group.PRIORITY.CompareTo(b.Group.PRIORITY));

			// A lone assortment-plan entry gives nothing usable; when it sorts first among
			// several, the next one is used, e.g. AP=1, network=2 returns the network entry.
			if (info.Count == 1 && info[0].Group.ToPricingCalculationPriceSalSource() == PricingCalculationPriceSalSource.AssortmentPlan)  
				return false;
			
			lastLotInfo = info[0].Group.ToPricingCalculationPriceSalSource() == PricingCalculationPriceSalSource.AssortmentPlan ? 
																							info[1]: info[0];
			return true;
		}

		/// <summary>
		/// Определяет цену продажи. (Учитывает FACT_ADPRICE больше цены продажи)
		/// </summary>
		public static bool PriceSal(List<LAST_LOT_INFO> info, List<LAST_LOT_GROUP> group, out LAST_LOT_INFO lastLotInfo)
		{
			lastLotInfo = null;
			if (info == null)
				return false;
			if (info.Count == 0)
				return false;
			if (group == null)
				return false;
			if (group.Count == 0)
				return false;

			foreach (var lli in info)
			{
				// Priority comes from the reference list, not the info's own group, and is written
				// into the caller's LAST_LOT_GROUP objects.
				var group1 = group.Find((llg) => llg.GROUP_ID == lli.Group.GROUP_ID);
				lli.Group.PRIORITY = group1 == null ? (int) NOTFOUNDGROUP_PRIORITY : group1.PRIORITY;
			}

			info.Sort((a, b) => a.Group.PRIORITY.CompareTo(b.Group.PRIORITY));

			// Fails when even the best entry had no matching group.
			if (info[0].Group.PRIORITY == LAST_SUPPLY.NOTFOUNDGROUP_PRIORITY)
				return false;

			lastLotInfo = info[0];
			return true;
		}
	}
}
