namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// The kind of a DBF file: plain dBASE (III/IV) or Visual FoxPro.
	/// </summary>
	public enum FileFormat
	{
		DBF_Basic = 0,
		Dbase4 = 1,
		DBase4 = Dbase4,
		FoxProPlus = 2
	}
}
