using System;
using System.Globalization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// A preferential recipe as the cash register reads it from the recipe's bar code or from its
	/// series and number, and as it is sent to the recipe service to be created there.
	/// </summary>
	[Serializable]
	public class BarcodeRecipe
	{
		public BarcodeRecipe()
		{
		}

		/// <summary>
		/// A recipe known by its series and number only.
		/// </summary>
		public BarcodeRecipe(string seria, string number)
		{
			Seria = seria;
			Number = number;
		}

		public string Seria { get; set; }
		public string Number { get; set; }
		public DateTime IssueDate { get; set; }
		public string ValidPeriodCode { get; set; }
		public int FundingSource { get; set; }
		public int PayPercent { get; set; }
		public string LpuOgrn { get; set; }
		public string LpuFoms { get; set; }
		public string DoctorCode { get; set; }
		public bool IsVk { get; set; }
		public string Snils { get; set; }
		public string PrivilegeCode { get; set; }
		public string Reserve { get; set; }
		public string MkbCode { get; set; }
		public decimal Quantity { get; set; }

		/// <summary>
		/// TrnCode is the international nonproprietary name's code when set, else the trade name's.
		/// </summary>
		public bool IsMnn { get; set; }
		public string TrnCode { get; set; }
		public string LekForm { get; set; }
		public string Unit { get; set; }
		public string Dosage { get; set; }

		/// <summary>
		/// True when the recipe carries its contents (read from a bar code or typed in), not only
		/// its series and number.
		/// </summary>
		public bool IsFull { get; private set; }

		/// <summary>
		/// "series\number", as the recipe service keys recipes.
		/// </summary>
		public string SeriaNumber
		{
			get { return LgotaRecipeServiceUtils.ConcatSeriaNumber(Seria, Number); }
		}

		public static BarcodeRecipe CreateRecipe(string seria, string number, DateTime issueDate, string validPeriodCode,
			int fundingSource, int payPercent, string lpuOgrn, string lpuFoms, string doctorCode, bool isVk, string snils,
			string privilegeCode, string reserve, string mkbCode, decimal quantity, bool isMnn, string trnCode,
			string lekForm, string dosage)
		{
			return new BarcodeRecipe(seria, number)
			{
				IssueDate = issueDate,
				ValidPeriodCode = validPeriodCode,
				FundingSource = fundingSource,
				PayPercent = payPercent,
				LpuOgrn = lpuOgrn,
				LpuFoms = lpuFoms,
				DoctorCode = doctorCode,
				IsVk = isVk,
				Snils = snils,
				PrivilegeCode = privilegeCode,
				Reserve = reserve,
				MkbCode = mkbCode,
				Quantity = quantity,
				IsMnn = isMnn,
				TrnCode = trnCode,
				LekForm = lekForm,
				Dosage = dosage,
				IsFull = true
			};
		}

		#region From the bar code

		/// <summary>
		/// The bar code of the first format ("s!"): the fields are named as its description in the
		/// decoder (ОГРН_ЛПУ, СЕРИЯ, НОМЕР, ГОД, МЕСЯЦ, ДЕНЬ ...).
		/// </summary>
		public static BarcodeRecipe CreateEvvavo1Recipe(string[] data, BarcodeRecipeFieldMap map)
		{
			BarcodeRecipe recipe = new BarcodeRecipe(map.GetField(data, "СЕРИЯ"), map.GetField(data, "НОМЕР"));
			recipe.LpuOgrn = map.GetField(data, "ОГРН_ЛПУ");
			recipe.LpuFoms = map.GetField(data, "КОД_ЛПУ_ТФОМС");
			recipe.DoctorCode = map.GetField(data, "КОД_ВРАЧА");
			recipe.PrivilegeCode = map.GetField(data, "КОД_КАТ_ГРАЖДАН");
			recipe.MkbCode = map.GetField(data, "КОД_ЗАБОЛ");
			recipe.FundingSource = ToInt(map.GetField(data, "ИСТ_ФИН"));
			recipe.PayPercent = ToInt(map.GetField(data, "ПРОЦЕНТ_ЛЬГОТЫ"));
			recipe.IssueDate = ToDate(map.GetField(data, "ГОД"), map.GetField(data, "МЕСЯЦ"), map.GetField(data, "ДЕНЬ"));
			recipe.ValidPeriodCode = map.GetField(data, "СРОК_ДЕЙСТВ");
			recipe.Snils = map.GetField(data, "СНИЛС");
			recipe.IsMnn = ToBool(map.GetField(data, "ПРИЗНАК_МНН"));
			recipe.TrnCode = map.GetField(data, "КОД_ТОРГ_НАИМ");
			recipe.Dosage = map.GetField(data, "ДОЗИРОВКА");
			recipe.LekForm = map.GetField(data, "КОД_ЛЕК_ФОРМ");
			recipe.Unit = map.GetField(data, "КОД_ЕД_ИЗМ");
			recipe.Quantity = ToDecimal(map.GetField(data, "КОЛВО"));
			recipe.IsVk = ToBool(map.GetField(data, "ПРИЗНАК_ВК"));
			recipe.Reserve = map.GetField(data, "РЕЗЕРВ");
			recipe.IsFull = true;
			return recipe;
		}

		/// <summary>
		/// The bar code of format version 6.
		/// </summary>
		public static BarcodeRecipe CreateFormat6Recipe(string[] data, BarcodeRecipeFieldMap map)
		{
			BarcodeRecipe recipe = new BarcodeRecipe(map.GetField(data, "СерияРецепта"), map.GetField(data, "НомерРецепта"));
			recipe.DoctorCode = map.GetField(data, "КодВрача");
			recipe.LpuOgrn = map.GetField(data, "ОГРН_ЛПУ");
			recipe.LpuFoms = map.GetField(data, "КодЛПУ");
			recipe.MkbCode = map.GetField(data, "КодМКБ");
			recipe.FundingSource = ToInt(map.GetField(data, "ИсточникФинансирования"));
			recipe.PayPercent = ToInt(map.GetField(data, "ПроцентЛьготыРецепта"));
			recipe.IsMnn = ToBool(map.GetField(data, "ПризнакМНН_ТРН"));
			recipe.TrnCode = map.GetField(data, "МНН_ТРН");
			recipe.Snils = map.GetField(data, "СНИЛС");
			recipe.Dosage = map.GetField(data, "Дозировка");
			recipe.Quantity = ToDecimal(map.GetField(data, "КоличествоЕдиниц"));
			recipe.PrivilegeCode = map.GetField(data, "КодКатегорииЛьготы");
			recipe.ValidPeriodCode = map.GetField(data, "СрокДействия");
			recipe.IssueDate = ToDate(map.GetField(data, "Год"), map.GetField(data, "Месяц"), map.GetField(data, "День"));
			recipe.IsVk = ToBool(map.GetField(data, "ПризнакВК"));
			recipe.IsFull = true;
			return recipe;
		}

		/// <summary>
		/// The bar code of format version 4: series and number in one field, "series\number".
		/// </summary>
		public static BarcodeRecipe CreateFormat4Recipe(string[] data, BarcodeRecipeFieldMap map)
		{
			string[] seriaNumber = LgotaRecipeServiceUtils.SplitSeriaNumber(map.GetField(data, "СЕРИЯ_НОМЕР"));
			BarcodeRecipe recipe = new BarcodeRecipe(seriaNumber[0], seriaNumber[1]);
			recipe.DoctorCode = map.GetField(data, "КодВрача");
			recipe.LpuOgrn = map.GetField(data, "ОГРН_ЛПУ");
			recipe.LpuFoms = map.GetField(data, "КОД_ЛПУ");
			recipe.MkbCode = map.GetField(data, "КОД_ЗАБОЛ");
			recipe.FundingSource = ToInt(map.GetField(data, "ИСТ_ФИН"));
			recipe.PayPercent = ToInt(map.GetField(data, "ПРОЦЕНТ_ЛЬГОТЫ"));
			recipe.IsMnn = ToBool(map.GetField(data, "ПРИЗНАК_МНН"));
			recipe.TrnCode = map.GetField(data, "КОД_МНН");
			recipe.Snils = map.GetField(data, "СНИЛС");
			recipe.Dosage = map.GetField(data, "ДОЗИРОВКА");
			recipe.Quantity = ToDecimal(map.GetField(data, "КОЛВО_ЕД"));
			recipe.PrivilegeCode = map.GetField(data, "КОД_КАТ_ГРАЖД");
			recipe.ValidPeriodCode = map.GetField(data, "СРОК_ДЕЙСТВ");
			recipe.IssueDate = ToDate(map.GetField(data, "ГОД"), map.GetField(data, "МЕСЯЦ"), map.GetField(data, "ДЕНЬ"));
			recipe.IsVk = ToBool(map.GetField(data, "ПРИЗНАК_КЭК"));
			recipe.IsFull = true;
			return recipe;
		}

		/// <summary>
		/// The bar code of format version 8.
		/// </summary>
		public static BarcodeRecipe CreateFormat8Recipe(string[] data, BarcodeRecipeFieldMap map)
		{
			BarcodeRecipe recipe = new BarcodeRecipe(map.GetField(data, "СЕРИЯ_РЕЦЕПТА"), map.GetField(data, "НОМЕР_РЕЦЕПТА"));
			recipe.LpuOgrn = map.GetField(data, "ОГРН_ЛПУ");
			recipe.DoctorCode = map.GetField(data, "КОД_ВРАЧА");
			recipe.LpuFoms = map.GetField(data, "КОД_ЛПУ");
			recipe.Reserve = map.GetField(data, "РЕЗЕРВ");
			recipe.MkbCode = map.GetField(data, "КОД_ЗАБОЛЕВАНИЯ");
			recipe.FundingSource = ToInt(map.GetField(data, "ИСТОЧНИК_ФИНАНСИРОВАНИЯ"));
			recipe.PayPercent = ToInt(map.GetField(data, "ПРОЦЕНТ_ЛЬГОТЫ"));
			recipe.IsMnn = ToBool(map.GetField(data, "ПРИЗНАК_МНН"));
			recipe.TrnCode = map.GetField(data, "КОД_МНН");
			recipe.Snils = map.GetField(data, "СНИЛС");
			recipe.Dosage = map.GetField(data, "ДОЗИРОВКА");
			recipe.Quantity = ToDecimal(map.GetField(data, "КОЛИЧЕСТВО_ЕДИНИЦ"));
			recipe.PrivilegeCode = map.GetField(data, "КОД_КАТЕГОРИИ_ГРАЖДАНИНА");
			recipe.ValidPeriodCode = map.GetField(data, "СРОК_ДЕЙСТВИЯ");
			recipe.IssueDate = ToDate(map.GetField(data, "ГОД_ВЫПИСКИ_РЕЦЕПТА"), map.GetField(data, "МЕСЯЦ_ВЫПИСКИ_РЕЦЕПТА"), map.GetField(data, "ДЕНЬ_ВЫПИСКИ_РЕЦЕПТА"));
			recipe.IsVk = ToBool(map.GetField(data, "ПРИЗНАК_НАЛИЧИЯ_ПРОТОКОЛА_ВК"));
			recipe.IsFull = true;
			return recipe;
		}

		private static int ToInt(string value)
		{
			return int.Parse(value.Trim(), CultureInfo.InvariantCulture);
		}

		private static decimal ToDecimal(string value)
		{
			return decimal.Parse(value.Trim(), CultureInfo.InvariantCulture);
		}

		private static bool ToBool(string value)
		{
			return ToInt(value) != 0;
		}

		/// <summary>
		/// The year is coded by its last two digits (7 bits).
		/// </summary>
		private static DateTime ToDate(string year, string month, string day)
		{
			return new DateTime(2000 + ToInt(year), ToInt(month), ToInt(day));
		}

		#endregion
	}
}
