using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml;
using ralraRex.MetaData.Core;
using System.IO;
using ReplicationShared;
using ReplicationLib.ReplConfig;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Класс импорта экспорта дополнительных файлов
    /// </summary>
    public class ReplicationFileExchanger
    {
        private REPLICATION_CONFIG repl;

        public ReplicationFileExchanger(Guid contractorId)
        {
            ralraRex.Replication.REPLICATION_CONFIG_BL bl = new ralraRex.Replication.REPLICATION_CONFIG_BL();
            this.repl = bl.LoadByContractor(contractorId);
        }

        public ReplicationFileExchanger(REPLICATION_CONFIG aRepl)
        {
            this.repl = aRepl;
        }

        /// <summary>
        /// Наименованеи класса для обработки файла
        /// </summary>
        /// <param name="tableName">Имя таблицы для обрабатываемого файла</param>
        /// <returns>Наименоавние класса</returns>
        private bool GetClassName(string tableName, out string className)
        {
            className = null;
            // The first table whose name matches exactly (case-sensitive) and whose CLASS_NAME is
            // not blank wins.
            foreach (ReplicationTable tab in IMPORT_TABLE_BL.ReplicationTable)
            {
                if (!string.IsNullOrEmpty(tab.TABLE_NAME) && tab.TABLE_NAME.Equals(tableName))
                {
                    if (tab.CLASS_NAME != null && !string.IsNullOrEmpty(tab.CLASS_NAME.Trim()))
                    {
                        className = tab.CLASS_NAME;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Получение инстанса класса для обрабаотки файлов
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <returns>Инстанс класа с реализованным интерфейсом IReplicationFileExchange</returns>
        private IReplicationFileExchange GetInstance(string tableName)
        {
            string className = null;
            if (!GetClassName(tableName, out className))
            {
                return null;
            }
			
			var assStrongClassName = className.ClearStrongType();

			IReplicationFileExchange instance = null;
			try
			{
				// Type.GetType is tried first. If that fails, the second part of the name is
				// loaded as an assembly with any file extension removed, for example "X, Lib.dll"
				// loads Lib.
				var typeClassName = Type.GetType(assStrongClassName);

				if (typeClassName == null)
				{
					//не смогло загрузить так пробуем еще 

					var s = assStrongClassName.Split(',');
                    if (s.Length == 2)
					{
						var ass = Assembly.Load(System.IO.Path.GetFileNameWithoutExtension(s[1].Trim()));
						typeClassName = ass.GetType(s[0].Trim());

					}
				}

				// A missing type or an instance that does not implement the interface is caught,
				// logged and turned into null. The caller then skips the file exchange.
				instance = (IReplicationFileExchange)Activator.CreateInstance(typeClassName);
			}
			catch (Exception ex)
			{
				ralraRex.Replication.ReplicationUtils.WriteLog("Таблица {0}:\r\nНе найден тип, указанный в поле CLASS_NAME ({1}). Или тип ({1}) не соответствует интерфейсу IReplicationFileExchange\r\nОбмен дополнительными файлами произведен не будет\r\n{2}", tableName, className, ex.Message);
			}

			return instance;
        }

        /// <summary>
        /// Написание XML манифеста о файлах, обрабатываемых для таблицы
        /// </summary>
        /// <param name="node"></param>
        /// <param name="files"></param>
        private void AddFiles2Manifest(XmlNode node, string[] files)
        {
            // The FILES node is added even if every entry is empty.
            XmlNode val = node.AddNode("FILES");
            foreach (var file in files)
            {
                if (!string.IsNullOrEmpty(file))
                {
                    val.AddNode("FILE", file);
                }
            }
        }

        /// <summary>
        /// Экспорт файлов
        /// </summary>
        /// <param name="manifestNode">Узел манифекста для ведения информации о файлая</param>
        /// <param name="workDir">Рабочий каталог</param>
        /// <param name="tableName">Таблица, для которой выполняется экспорт</param>
        /// <param name="tabData">набор данных, для которой выполняется экспорт</param>
        public void DoExport(XmlNode manifestNode, string workDir, string tableName, System.Data.DataTable tabData, bool showWinForm)
        {
            IReplicationFileExchange exchange = GetInstance(tableName);

            if (exchange == null)
            {
                return;
            }

            string[] files = exchange.Export(workDir, tableName, tabData);
            // Without files, the manifest gets no FILES node.
            if (files == null || files.Length == 0)
            {
                return;
            }

            AddFiles2Manifest(manifestNode, files);
        }

        /// <summary>
        /// Импорт файла
        /// </summary>
        /// <param name="manifestItem">Элемент манифеста</param>
        /// <param name="workDir">Рабочий каталог</param>
        public void DoImport(ManifestItem manifestItem, string workDir, bool showWinForm, bool checkCanUpdate)
        {
            IReplicationFileExchange exchange = GetInstance(manifestItem.TableName);

            if (exchange == null)
            {
                return;
            }

            IMPORT_TABLE_BL bl = new IMPORT_TABLE_BL();
            bool needUpdate = true;
            // When checkCanUpdate is false the import always updates. Otherwise the session
            // decides whether it may update.
            if (checkCanUpdate)
            {
                needUpdate = bl.CanUpdate(manifestItem.Parent.IdSession, manifestItem.TableName);
            }
            exchange.Import(manifestItem.Parent.IdSession, workDir, manifestItem.TableName, manifestItem.Files.ToArray(), needUpdate);
        }
    }

    /// <summary>
    /// Информация о классе для обработки
    /// </summary>
    public class ReplicationTable
    {
        private string tableName;
        /// <summary>
        /// Имя таблицы
        /// </summary>
        public string TABLE_NAME
        {
            get { return this.tableName; }
            set { this.tableName = value; }
        }

        private string className;
        /// <summary>
        /// Тип класса
        /// </summary>
        public string CLASS_NAME
        {
            get { return this.className; }
            set { this.className = value; }
        }
    }
}
