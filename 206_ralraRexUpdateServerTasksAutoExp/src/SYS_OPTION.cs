namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
	using System.Data.Linq.Mapping;

	/// <summary>
	/// Maps one row of dbo.SYS_OPTION (a system option: code and value) for LINQ to SQL; read by
	/// DataClassesDataContext.SYS_OPTIONs.
	/// </summary>
	[Table(Name = "dbo.SYS_OPTION")]
	public class SYS_OPTION
	{
		[Column(Name = "CODE", DbType = "VarChar(100)")]
		public string CODE { get; set; }

		[Column(Name = "VALUE", DbType = "VarChar(4000)")]
		public string VALUE { get; set; }
	}
}
