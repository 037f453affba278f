using System;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The state of a preferential recipe (series\number) as the recipe service reports it: its
	/// code, the note that goes with it and when the state last changed.
	/// </summary>
	[Serializable]
	public class LgotaRecipeStatus
	{
		[XmlProperty]
		[DataProperty]
		public string SeriaNumber { get; set; }

		[XmlProperty]
		[DataProperty]
		public LgotaRecipeStatusCode Code { get; set; }

		[XmlProperty]
		[DataProperty]
		public string Note { get; set; }

		[DataProperty]
		public DateTime DateModifiedState { get; set; }

		// The sale the status reports to the recipe service (084); ExchangeDate is when the status
		// was last exchanged.
		[DataProperty]
		public string UnifyId { get; set; }

		[DataProperty]
		public string ContractorId { get; set; }

		[DataProperty]
		public string SupplierId { get; set; }

		[DataProperty]
		public decimal RetailPrice { get; set; }

		[DataProperty]
		public decimal Quantity { get; set; }

		[DataProperty]
		public DateTime SaleDate { get; set; }

		[DataProperty]
		public int Denominator { get; set; }

		[DataProperty]
		public string IdGosContract { get; set; }

		[DataProperty]
		public Guid IdChequeItemGlobal { get; set; }

		[DataProperty]
		public string IdGosContractGoods { get; set; }

		[DataProperty]
		public string IdLotGlobal { get; set; }

		[DataProperty]
		public string UserLogin { get; set; }

		[DataProperty]
		public string UserName { get; set; }

		[DataProperty]
		public DateTime ExchangeDate { get; set; }

		public static LgotaRecipeStatus Create(string seriaNumber, LgotaRecipeStatusCode code)
		{
			return Create(seriaNumber, code, null);
		}

		public static LgotaRecipeStatus Create(string seriaNumber, LgotaRecipeStatusCode code, string note)
		{
			return new LgotaRecipeStatus { SeriaNumber = seriaNumber, Code = code, Note = note };
		}

		/// <summary>
		/// The code as the recipe service names it: the name of the enum member.
		/// </summary>
		public static string GetStatusCode(LgotaRecipeStatusCode code)
		{
			return code.ToString();
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}", SeriaNumber, EnumDescriptionAttribute.GetEnumDescription(Code));
		}
	}
}
