// Written for the build: the class was missing from the first commit; members are those the SBIS
// calls read (ReadContractorInfo fills them from USP_SBIS_CONTRACTORS / USP_GET_CONTRACTOR_BY_INVOICE_OUT).
namespace ralraRex.Sbis
{
	/// <summary>
	/// Контрагент, известный СБИС: код, ИНН, КПП и наименование.
	/// </summary>
	public class ContractorSbisInfo
	{
		public long ID_CONTRACTOR { get; set; }
		public string SBIS_CODE { get; set; }
		public string Inn { get; set; }
		public string Kpp { get; set; }
		public string Name { get; set; }
	}
}
