/*
 * Shared check used by the UI and plugin tests. It verifies that an action's button image is
 * registered and that the .NET type behind menu, plugin-grid and button actions can be
 * instantiated.
 */
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Designer.MetaTest
{
	/// <summary>
	/// Проверка метаобъектов
	/// </summary>
	public class MetaTestUtils
	{
		/// <summary>
		/// Проверка и загрузка действий и меню
		/// </summary>
		/// <param name="metaAction"></param>
		public static void CheckMetaAction(MetaAction metaAction)
		{
			Hashtable buttonNames = AppManager.MetaButtons;
			// Actions without a button code return here, so their types are never instantiated.
			if (string.IsNullOrEmpty(metaAction.ButtonCode))
			{
				return;
			}

			if (buttonNames[metaAction.ButtonCode] == null)
			{
				Logger.Error(string.Format("Не найдена картинка ButtonCode = [{0}] ", metaAction.ButtonCode));
			}

			if (metaAction is MetaActionAppMenu)
			{
				var metaActionMenu = metaAction as MetaActionAppMenu;
				// The created object is discarded; only whether creation throws matters to the
				// caller's error handling.
				Utils.CreateInstance(metaActionMenu.NetType.AssemblyName, metaActionMenu.NetType.TypeName);
			}

			if (metaAction is MetaActionPluginGrid)
			{
				var metaActionMenu = metaAction as MetaActionPluginGrid;
				Utils.CreateInstance(metaActionMenu.NetType.AssemblyName, metaActionMenu.NetType.TypeName);

			}
			if (metaAction is MetaActionAppButton)
			{
				var metaActionButton = metaAction as MetaActionAppButton;
				Utils.CreateInstance(metaActionButton.NetType.AssemblyName, metaActionButton.NetType.TypeName);

			}

		}
	}
}
