namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
	/// <summary>
	/// Values rise with severity, from no action through warning to block.
	/// </summary>
	public enum SupplierDataCheckAction
	{
		// Синонимы None ("не проверять"), которыми его называет загрузка электронных накладных. Они
		// стоят до None: код действия пишется через ToString, который берет имя по отсортированному
		// списку значений (двоичный поиск), и так ToString дает None. Порядок не менять.
		Skip = None,
		NoCheck = None,
		None = 0,
		Warn = 1,
		Lock = 2
	}
}
