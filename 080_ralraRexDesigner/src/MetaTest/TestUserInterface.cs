/*
 * Loads every user interface from the metadata store and runs the shared MetaTestUtils action
 * check on each of its menu items, reporting the interface and action before each check.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Client;


namespace ralraRex.Designer.MetaTest
{
	public class TestUserInterface : IMetaTest
	{
		public void Execute(MetaTestDelegate progressChanged)
		{
			var m = new MetaStoreXml_BL();
			List<MetaTypedObject> uiList = m.LoadList(EMetaType.UI);

			foreach (MetaUserInterface ui in uiList)
			{
				foreach (MetaAction action in ui.MenuItems)
				{
					progressChanged(string.Format("Интерфейс {0}: действие {1}", ui.Name, action.Text));

					MetaTestUtils.CheckMetaAction(action);
				}
			}

		}

		public override string ToString()
		{
			return "Тестирование интерфейсов пользователя";
		}
	}
}
