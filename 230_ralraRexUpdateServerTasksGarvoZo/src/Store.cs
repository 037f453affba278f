/*
 * Describes a row with contractor code, code and name in field positions 0 to 2, each loaded as a
 * non-null varchar column.
 */
namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	class Store
	{
		[CsvOrder(0)]
		[DataReaderProperty("contractor_code", "varchar(max) not null")]
		public string ContractorCode { get; set; }
		
		[CsvOrder(1)]
		[DataReaderProperty("code", "varchar(max) not null")]
		public string Code { get; set; }

		[CsvOrder(2)]
		[DataReaderProperty("name", "varchar(max) not null")]
		public string Name { get; set; }
	}
}
