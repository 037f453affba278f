/*
 * Collects every NetType element from the metadata XML file, keeps those with an assembly name and
 * tries to instantiate each one. A null result or an exception is logged, and the test continues
 * with the next type.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Designer.MetaTest
{

	public class TestTypes : IMetaTest
	{
		public void Execute(MetaTestDelegate progressChanged)
		{
			var m = new MetaStoreXml_BL();
			string configFile = m.ConfigFile;

			if (!File.Exists(configFile)) {
				throw new Exception(string.Format("Не найден конфигурационный файл: {0}", configFile));
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(configFile);

			List<MetaNetType> metaNetTypes = new List<MetaNetType>();
			progressChanged("Формирование списка доступных типов");
			// NetType elements at any depth are deserialized, and ones without an assembly name
			// are dropped before counting.
			foreach (XmlNode node in doc.SelectNodes("//NetType"))
			{
				string actionButton = Utils.GetString(node, "./../../ActionButton");
				MetaNetType metaNetType = new MetaNetType();
				metaNetType.Deserialize(node);

				if (!string.IsNullOrEmpty(metaNetType.AssemblyName))
				{
					metaNetTypes.Add(metaNetType);
				}
			}
			int n = 0;
			int max = metaNetTypes.Count;
			foreach (MetaNetType nt in metaNetTypes)
			{
				// n is post-incremented, so with three types the progress reads 0/3, 1/3, 2/3.
				progressChanged(string.Format("Создание типа {0}/{1}: {2}",n++, max, nt));
				try
				{
					object o = MetaNetType.CreateInstance(nt);
					// A null instance is only logged at info level and does not stop the loop.
					if (o == null)
					{
						Logger.Info(string.Format("Тип {0} не создан, возможно не найдена библиотека\r\nили указан неправильный тип", nt));
					}
				}
				catch (Exception ex)
				{
					Logger.Info("---------------------------------------------------------------");
					Logger.Info(string.Format("Ошибка создания типа {0},{1}", nt.AssemblyName, nt.TypeName));
					Logger.Info("---------------------------------------------------------------");
					Logger.ErrorException(ex);
				}
			}
		}

		public override string ToString()
		{
			return "Тестирование типов, обработчиков событий";
		}	
	}
}
