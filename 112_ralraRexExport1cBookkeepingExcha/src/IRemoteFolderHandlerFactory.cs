using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Класс для создания объектов обработки удаленных каталогов конечной точки
	/// </summary>
	public interface IRemoteFolderHandlerFactory
	{
		/// <summary>
		/// Создать класс, необходимый для работы с удаленнным каталогом конечной точки
		/// </summary>
		RemoteFolderHandler CreateRemoteFolderHandler(IAccessPointManager manager);
	}
}
