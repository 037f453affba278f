using System;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.Export1c.BookkeepingExchange
{	
	/// <summary>
	/// Создает классы для работы с удаленным каталогом конечной точки
	/// </summary>
	public class RemoteFolderHandlerFactory:IRemoteFolderHandlerFactory
	{
		/// <summary>
		/// Создать класс, необходимый для работы с уделенным каталогом конечной точки
		/// </summary>
		public RemoteFolderHandler CreateRemoteFolderHandler(IAccessPointManager manager)
		{
			var protocolName = manager.AccessPoint.ACTIVE_PROTOCOL;

			// Only the FILE protocol has a handler; any other value, including null, throws.
			switch (protocolName)
			{
				case "FILE":
					return new FileProtocolRemoteFolderHandler(manager);
				default:
					throw new InvalidOperationException(string.Format("Работа с конечными точками типа {0} не поддерживается", manager.AccessPoint.ACTIVE_PROTOCOL));
			}
		}
	}
}
