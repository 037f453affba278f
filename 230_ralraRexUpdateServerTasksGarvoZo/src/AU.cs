/*
 * Describes one row of AU.txt: field 0 is the code and field 1 the name, both loaded as non-null
 * varchar columns.
 */
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	internal class AU
	{
		[CsvOrder(0)]
		[DataReaderProperty("code", "varchar(max) not null")]
		public string Code
		{
			get;
			set;
		}

		[CsvOrder(1)]
		[DataReaderProperty("name", "varchar(max) not null")]
		public string Name
		{
			get;
			set;
		}
	}
}
