// Written for the build: the class was missing from the first commit. It holds the column positions
// of a contractor row, looked up once per reader.
using System.Data;

namespace ralraRex.Sbis
{
	/// <summary>
	/// Номера колонок строки контрагента СБИС.
	/// </summary>
	internal class ContractorOrdinal
	{
		public int ContractorId { get; private set; }
		public int SbisCode { get; private set; }
		public int Inn { get; private set; }
		public int Kpp { get; private set; }
		public int Name { get; private set; }

		public static ContractorOrdinal FromReader(IDataRecord reader)
		{
			return new ContractorOrdinal
			{
				ContractorId = reader.GetOrdinal("ID_CONTRACTOR"),
				SbisCode = reader.GetOrdinal("SBIS_CODE"),
				Inn = reader.GetOrdinal("INN"),
				Kpp = reader.GetOrdinal("KPP"),
				Name = reader.GetOrdinal("NAME")
			};
		}
	}
}
