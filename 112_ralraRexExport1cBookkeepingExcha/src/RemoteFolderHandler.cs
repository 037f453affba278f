using System;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Управляет удаленным каталогом в конечной точке
	/// </summary>
	public abstract class RemoteFolderHandler
	{
		/// <summary>
		/// Set once in the constructor and never null afterwards; derived handlers use it directly.
		/// </summary>
		protected readonly IAccessPointManager _pointManager;
		
		/// <summary>
		/// Проверить наличие каталога в конечной точке
		/// </summary>
		public abstract bool IsFolderExists(string name);
		
		/// <summary>
		/// Создает каталог в конечной точке
		/// </summary>
		/// <param name="name">Имя создаваемого каталога</param>
		public abstract bool CreateRemoteFolder(string name);
		
		/// <summary>
		/// Полный путь к каталогу в конечной точке
		/// </summary>
		public abstract string GetRemoteFolderPath(string name);

		/// <summary>
		/// ктор
		/// </summary>
		/// <param name="pointManager">Менеджер протокола конечной точки</param>
		protected RemoteFolderHandler(IAccessPointManager pointManager)
		{
			// Checked here, but the FILE handler's constructor reads pointManager.AccessPoint in
			// its own body, so a null there fails only after this check has thrown.
			if (pointManager == null)
			{
				throw new ArgumentNullException("pointManager");
			}

			_pointManager = pointManager;
		}
	}	
}
