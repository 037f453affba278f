using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// A preferential recipe of a patient as the recipe service gives it: the recipe, the drug it
	/// prescribes and the patient, and the recipe's own XML, which is imported as it stands.
	/// </summary>
	[Serializable]
	public class LgotaRecipe
	{
		public string Id { get; set; }
		public string Seria { get; set; }
		public string Number { get; set; }
		public string Status { get; set; }
		public string Invalid { get; set; }
		public DateTime IssueDate { get; set; }
		public DateTime ExpirationDate { get; set; }
		public DateTime IncomeDate { get; set; }
		public bool IncomeDateSpecified { get; set; }
		public bool IsVk { get; set; }
		public string UrgencyMark { get; set; }

		public string Fio { get; set; }
		public string BirthDate { get; set; }
		public string PatientExtId { get; set; }
		public string Snils { get; set; }
		public string Credential { get; set; }

		public string UnifyId { get; set; }
		public string UnifyName { get; set; }
		public string UnifyCode { get; set; }
		public string TradeName { get; set; }
		public string NonproprietaryName { get; set; }
		public string Dosage { get; set; }
		public string CureForm { get; set; }
		public string CureFormId { get; set; }
		public decimal Quantity { get; set; }
		public decimal QuantityElements { get; set; }
		public int PackageSize { get; set; }
		public int Denominator { get; set; }
		public decimal Credit { get; set; }
		public string IdLotGlobal { get; set; }
		public bool AllowRecipeReserveMultiSupplier { get; set; }
		public bool AllowRecipeReserveMultiGoscontract { get; set; }

		public string RecipeXml { get; set; }
	}
}
