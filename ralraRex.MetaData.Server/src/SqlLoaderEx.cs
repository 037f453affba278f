namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// The loader the parts map result tables with (GetList and LoadItem of a DataTable): it reads
	/// rows as SqlLoader does.
	/// </summary>
	public class SqlLoaderEx<T> : SqlLoader<T> where T : new()
	{
	}
}
