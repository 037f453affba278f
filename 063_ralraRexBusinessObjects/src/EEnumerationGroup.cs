/*
 * Lists enumeration groups and converts them to and from the numeric ids they are stored under.
 * GetEnum and GetValue are inverse tables. Any unknown id becomes Empty, and Empty or any
 * undefined enum value becomes 0, so GetEnum(GetValue(x)) returns x for every declared member.
 */
namespace ralraRex.BusinessObjects
{
	/// <summary>
	/// Enum ordinal values do not match the stored ids, which skip 9 and 10. Always convert through
	/// EEnumerationGroupConvert rather than casting.
	/// </summary>
	public enum EEnumerationGroup
	{
		/// <summary>
		/// Empty is both ordinal 0 and stored id 0, the shared fallback of both converters.
		/// </summary>
		Empty,
		PrescriptionTimeout,
		ImportStatus,
		DocumentState,
		DrugListNumber,
		RoundMethod,
		RoundPrecision,
		CompareType,
		InvoiceDocumentType,
		IssueType,
		PrescriptionPrintType,
		ExpenceTypePayment,
		InventoryDocumentType,
		// Лекарственные формы (EnumerationValueControl); хранимый номер группы 8 - наше прочтение.
		MedicineForm
	}

	public class EEnumerationGroupConvert
	{
		/// <summary>
		/// Any id not listed, including 0, 9 and 10, maps to Empty.
		/// </summary>
		public static EEnumerationGroup GetEnum(long val)
		{
			// For example, id 8 gives MedicineForm, the last member, and id 11 gives
			// InvoiceDocumentType, whose ordinal is 8, which shows why a plain cast would pick the
			// wrong member.
			switch(val)
			{
				case 1: return EEnumerationGroup.PrescriptionTimeout;
				case 2: return EEnumerationGroup.ImportStatus;
				case 3: return EEnumerationGroup.DocumentState;
				case 4: return EEnumerationGroup.DrugListNumber;
				case 5: return EEnumerationGroup.RoundMethod;
				case 6: return EEnumerationGroup.RoundPrecision;
				case 7: return EEnumerationGroup.CompareType;
				case 8: return EEnumerationGroup.MedicineForm;
				case 11: return EEnumerationGroup.InvoiceDocumentType;
				case 12: return EEnumerationGroup.IssueType;
				case 13: return EEnumerationGroup.PrescriptionPrintType;
				case 14: return EEnumerationGroup.ExpenceTypePayment;
				case 15: return EEnumerationGroup.InventoryDocumentType;
				default: return EEnumerationGroup.Empty;
			}
		}

		/// <summary>
		/// Checks by name, so reordering enum members does not change stored ids; a new member must
		/// be added to both switches or it maps to 0.
		/// </summary>
		public static long GetValue(EEnumerationGroup val)
		{
			switch(val)
			{
				case EEnumerationGroup.PrescriptionTimeout: return 1;
				case EEnumerationGroup.ImportStatus: return 2;
				case EEnumerationGroup.DocumentState: return 3;
				case EEnumerationGroup.DrugListNumber: return 4;
				case EEnumerationGroup.RoundMethod: return 5;
				case EEnumerationGroup.RoundPrecision: return 6;
				case EEnumerationGroup.CompareType: return 7;
				case EEnumerationGroup.MedicineForm: return 8;
				case EEnumerationGroup.InvoiceDocumentType: return 11;
				case EEnumerationGroup.IssueType: return 12;
				case EEnumerationGroup.PrescriptionPrintType: return 13;
				case EEnumerationGroup.ExpenceTypePayment: return 14;
				case EEnumerationGroup.InventoryDocumentType: return 15;
				default: return 0;
			}
		}
	}
}
