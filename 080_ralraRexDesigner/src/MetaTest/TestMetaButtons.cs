/*
 * Loads every button group from the metadata store and, for each button, reports progress, logs a
 * missing image file and logs a mnemocode already used by an earlier button. The image load is
 * still attempted after a missing-file error.
 */
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core;
using System.Collections;
using System.Collections.Generic;


namespace ralraRex.Designer.MetaTest
{
    /// <summary>
    /// Тестирование картинок
    /// </summary>
    public class TestMetaButtons : IMetaTest
    {
        #region IMetaTest Members

        /// <summary>
        /// Выполнение тестирования
        /// </summary>
        /// <param name="progressChanged"></param>
        public void Execute(MetaTestDelegate progressChanged)
        {
			Hashtable buttonNames = new Hashtable();

			var m = new MetaStoreXml_BL();

			List<MetaTypedObject> groups = m.LoadList(EMetaType.ButtonCollection);

			// foreach casts each loaded object to MetaButtonGroup, so any other type in the list
			// throws.
			foreach (MetaButtonGroup group in groups) {
				foreach (MetaButton button in group.MetaButtons) {
					progressChanged(string.Format("Группа {0}: кнопка {1}", group.Name, button.Text));
					
					string f = Utils.FindFile(button.ImageName);
					if (f == null) {
						Logger.Error(string.Format("Не найдена картинка [{0}] для [{1}] ", button.ImageName, button.Mnemocode));
					}
				
					button.LoadImage(button.ImageName);

					// Buttons without a mnemocode are skipped here. A duplicate overwrites the
					// earlier entry, so a third copy is logged again.
					if (button.Mnemocode != null) {
						if (buttonNames.ContainsKey(button.Mnemocode)) {
							Logger.Error(string.Format("Дублирование мнемокода [{0}] для картино", button.Mnemocode));
						}
						buttonNames[button.Mnemocode] = button;
					}
				}
			}
        }

	    public override string ToString()
        {
            return @"Тестирование картинок и кнопок";
        }
        #endregion
    }
    
}
