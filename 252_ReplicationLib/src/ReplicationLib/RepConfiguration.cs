/*
 * Holds the replication setup in three parts: common settings, the exchange tables and the
 * exchange configurations, with Id and name indexes over the tables. Deserialize fills the lists
 * from XML and then derives one extra read-only snapshot configuration. Serialize writes the lists
 * back but leaves snapshot configurations out, so the derived one is rebuilt on every load.
 * RefreshCache must run after the table list changes, because RepTableByName reads only the cached
 * name index. The other methods read these lists to write consistency reports to Trace and to
 * build SQL Server trigger scripts for the child tables of replication objects, some of them from
 * a configuration loaded anew from AppConfig.ConfigFile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;
using System.Diagnostics;
using ReplicationLib.SqlScript;

namespace ReplicationLib
{
	/// <summary>
	/// Конфигурация репликации при обмене данными. Описывает общие настройки обмена данными,
	/// используемые таблицы при обмене, документы, участвующие в обмене и настройку каждого обмена.
	/// </summary>
	public class RepConfiguration
	{
		public List<RepTable> RepTableList
		{
			get { return repTableList; }
		}

		private RepCommon repCommon = new RepCommon();
		private List<RepTable> repTableList = new List<RepTable>();
		private List<RepConfig> repConfigList = new List<RepConfig>();

		/// <summary>
		/// These indexes are filled only by RefreshCache, so on a new instance they are empty and
		/// lookups return null until it runs.
		/// </summary>
		private Dictionary<Guid, RepTable> dictRepTableById = new Dictionary<Guid, RepTable>();
		private Dictionary<String, RepTable> dictRepTableByName = new Dictionary<String, RepTable>();

		/// <summary>
		/// Replaces both indexes with new dictionaries built from repTableList. A table with an
		/// empty TableName is still indexed; only a trace line is written. When two tables share an
		/// Id or a name key, the first one in list order stays indexed and the later one is only
		/// reported to Trace.
		/// </summary>
		public void RefreshCache()
		{
			this.dictRepTableById = new Dictionary<Guid, RepTable>();
			this.dictRepTableByName = new Dictionary<string, RepTable>();
			foreach (RepTable repTable in this.repTableList)
			{
				if (String.IsNullOrEmpty(repTable.TableName))
				{
					Trace.WriteLine(String.Format("Не задано TableName для: {0}", repTable));
				}

				if (!this.dictRepTableById.ContainsKey(repTable.Id))
				{
					this.dictRepTableById[repTable.Id] = repTable;
				}
				else
				{
					Trace.WriteLine(String.Format("{0}: Дублируется Id={1}", repTable, repTable.Id));
				}

				// The name index is keyed by UtilsEx.Key of the name, and RepTableByName applies
				// the same function to its argument, so both sides must keep using it.
				string s = UtilsEx.Key(repTable.TableName);
				if (!this.dictRepTableByName.ContainsKey(s))
				{
					this.dictRepTableByName[s] = repTable;
				}
				else
				{
					Trace.WriteLine(String.Format("{0}: Дублируется TableName={1}", repTable, s));
				}
			}
		}

		public RepTable RepTableByName(string tableName)
		{
			return RepTableByName(tableName, false);
		}

		/// <summary>
		/// Looks the name up in the cached index built by RefreshCache. When it is absent, this
		/// returns null, or throws a plain Exception naming the key if nullException is true. The
		/// one-argument overload always takes the null path.
		/// </summary>
		public RepTable RepTableByName(string tableName, bool nullException)
		{
			String key = UtilsEx.Key(tableName);
			if (this.dictRepTableByName.ContainsKey(key))
			{
				return this.dictRepTableByName[key];
			}
			if (nullException)
			{
			    throw new Exception(String.Format("Не найдена таблица по имени: {0}", key));
			}
		    
            return null;
		}

		public List<RepConfig> RepConfigList
		{
			get { return repConfigList; }
		}

		/// <summary>
		/// Общие настройки конфигурации
		/// </summary>
		public RepCommon RepCommon
		{
			get { return repCommon; }
			set { repCommon = value; }
		}

		/// <summary>
		/// Writes RepCommon, every table and the non-snapshot configurations under three child
		/// nodes of root, using the element names Deserialize reads back.
		/// </summary>
		public void Serialize(XmlNode root)
		{
			XmlNode node = Utils.AddNode(root, "RepCommon", null);
			repCommon.Serialize(node);

			node = Utils.AddNode(root, "RepTables", null);
			foreach (RepTable exportTable in repTableList)
			{
				XmlNode itemNode = Utils.AddNode(node, "RepTable", null);
				exportTable.Serialize(itemNode);
			}

			node = Utils.AddNode(root, "RepConfigs", null);
			foreach (RepConfig config in repConfigList)
			{
				// Snapshot configurations are generated by Deserialize, so they are not stored.
				if (config.IsSnapshot) continue;
				XmlNode itemNode = Utils.AddNode(node, "RepConfig", null);
				config.Serialize(itemNode);
			}
		}

		/// <summary>
		/// Fills this instance from the layout written by Serialize, appending items to the
		/// existing lists. After reading, it clones the first non-snapshot configuration into a
		/// snapshot configuration and finally rebuilds the indexes.
		/// </summary>
		public void Deserialize(XmlNode root)
		{
			// общие настройки
			XmlNode node = root.SelectSingleNode("RepCommon");
			repCommon.Deserialize(node);

			// таблицы обмена
			XmlNodeList nodeList = root.SelectNodes("RepTables/RepTable");
			if (nodeList != null)
			{
				foreach (XmlNode itemNode in nodeList)
				{
					RepTable item = new RepTable(this);
					item.Deserialize(itemNode);
					repTableList.Add(item);
				}
			}

			// конфигурации обмена
			nodeList = root.SelectNodes("RepConfigs/RepConfig");
			if (nodeList != null)
			{
				foreach (XmlNode itemNode in nodeList)
				{
					// Snapshot configurations found in the file are skipped, because the snapshot
					// is always regenerated below.
					if (Utils.GetBool(itemNode, "IsSnapshot"))
						continue;

					RepConfig item = new RepConfig(this);
					item.Deserialize(itemNode);
					repConfigList.Add(item);
				}

				// Only the first non-snapshot configuration gets a snapshot copy, because the loop
				// ends with break after adding one. With no configurations, none is built.
				foreach (RepConfig config in repConfigList)
				{
					if (config.IsSnapshot)
						continue;

					RepConfig snapConfig = (RepConfig) config.Clone();
					// The copy gets a new Guid on each load, so its Id differs between runs.
					snapConfig.Id = Guid.NewGuid();
					snapConfig.Name = string.Format("Начальная выгрузка (только просмотр)");
					snapConfig.IsSnapshot = true;

					List<RepDocument> snapDocList = new List<RepDocument>();
					// Each document marked as used in the snapshot gets its snapshot scripts
					// copied into the export filter and the pre- and post-session import scripts,
					// and a clone of it goes to the new list. Documents not used in the snapshot
					// are dropped.
					foreach (RepDocument doc in snapConfig.DocumentsList)
					{
						if (doc.IsTableUsedInSnapshot)
						{
							doc.ScriptExportFilter = doc.ScriptExportFilter_Snapshot;
							doc.ScriptPreSessionImport = doc.ScriptPreSessionImport_Snapshot;
							doc.ScriptPostSessionImport = doc.ScriptPostSessionImport_Snapshot;
							snapDocList.Add((RepDocument) doc.Clone());
						}
					}
					snapConfig.DocumentsList = snapDocList;

					//
					// Удаление таблиц импорта, не используемых в снэпшотах
					//
					RefreshCache();
					// Collects the keys of every table the snapshot documents touch: each
					// document's own table plus the parent and local table of every export
					// structure. The first spelling seen for a key is kept as the value.
					Dictionary<string, string> dict = new Dictionary<string, string>();

					foreach (RepDocument doc in snapConfig.DocumentsList)
					{
						string key = UtilsEx.Key(doc.TableName);
						if (!dict.ContainsKey(key))
						{
							dict[key] = doc.TableName;
						}

						foreach (RepTableExportStructure tableExportStructure in doc.ExportTablesAll())
						{
							key = UtilsEx.Key(tableExportStructure.TableNameParent);

							if (!dict.ContainsKey(key))
							{
								dict[key] = tableExportStructure.TableNameParent;
							}

							key = UtilsEx.Key(tableExportStructure.TableNameLocal);

							if (!dict.ContainsKey(key))
							{
								dict[key] = tableExportStructure.TableNameLocal;
							}
						}
					}

					// Keeps only the import tables whose key is in that set, in their original
					// order. Example: a document on table A with an export structure from A to B,
					// and import tables A, B and C, leave A and B.
					List<RepConfigTableImport> snapImportList = new List<RepConfigTableImport>();
					foreach (RepConfigTableImport tableImport in snapConfig.ImportTables)
					{
						string key = UtilsEx.Key(tableImport.TableName);

						if (dict.ContainsKey(key))
						{
							snapImportList.Add(tableImport);
						}
					}

					snapConfig.ImportTables = snapImportList;

					// The snapshot's export order is its active documents, in the order
					// DocumentsListActive returns them.
					List<RepDocument> olist = new List<RepDocument>();
					foreach (RepDocument doc in snapConfig.DocumentsListActive())
					{
						olist.Add(doc);
					}
					snapConfig.ExportObjectOrder = olist;

					repConfigList.Add(snapConfig);
					break;
				}
			}

			RefreshCache();
		}

		/// <summary>
		/// Returns the tables whose ExportOptimisation flag is set, in list order. The Contains
		/// check keeps a table that appears twice in the list from being added twice.
		/// </summary>
		public List<RepTable> ExportOptimisationTables()
		{
			List<RepTable> exportOptimisationTables = new List<RepTable>();
			foreach (RepTable table in this.RepTableList)
			{
				if (!exportOptimisationTables.Contains(table) && table.ExportOptimisation)
				{
					exportOptimisationTables.Add(table);
				}
			}

			return exportOptimisationTables;
		}

		/// <summary>
		/// Список корневых таблиц объектов и их PrimaryKeyGlobal
		/// </summary>
		public String Check_RepTablePrimaryKeyRowGlobalType()
		{
			// For each root object table in list order, writes its name, then the name and SQL
			// type of the field named by PrimaryKeyGlobal, or a line saying it is not set when
			// GetRepTableField returns null.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("-------------------------------------------------");
			sb.AppendFormat("Корневые таблицы объектов и их PrimaryKeyGlobal\r\n");
			sb.AppendLine("-------------------------------------------------");

			foreach (RepTable repTable in this.RepTableList)
			{
				if (!repTable.IsRootObjectTable) continue;

				RepTableField repTableField = repTable.GetRepTableField(repTable.PrimaryKeyGlobal);
				sb.AppendFormat("{0}\r\n", repTable.TableName);
				if (repTableField != null)
				{
					sb.AppendFormat("    {0}\r\n", repTableField.Name);
					sb.AppendFormat("    {0}\r\n", repTableField.SqlType());
				}
				else
				{
					sb.AppendLine("    не задан PrimaryKeyGlobal");
				}

				sb.AppendLine("");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Writes two lists to Trace. The first is every table reference whose remote table has
		/// CreateReplaceRefTable off. The second is every table with the flag on that no table
		/// reference names as its remote table. Names are compared with exact string equality here,
		/// not through UtilsEx.Key.
		/// </summary>
		public void Check_CreateReplaceRefTable()
		{
			List<RepTableRef> list = new List<RepTableRef>();

			List<string> falseTable = new List<string>();
			foreach (RepTable repTable in this.RepTableList)
			{
				if (!repTable.CreateReplaceRefTable)
				{
					falseTable.Add(repTable.TableName);
				}
			}

			foreach (RepTable repTable in this.RepTableList)
			{
				foreach (RepTableRef repTableRef in repTable.TableRefs)
				{
					if (falseTable.Contains(repTableRef.TableNameRemote))
					{
						list.Add(repTableRef);
					}
				}
			}

			Trace.WriteLine("");
			Trace.WriteLine("Список перекодировок, в которых используется таблицы с выключенным флагом - нужно исправить:");
			if (list.Count == 0)
			{
				Trace.WriteLine("нет таких перекодировок");
			}

			foreach (RepTableRef repTableRef in list)
			{
				Trace.WriteLine(string.Format("{0}: {1}", repTableRef.TableNameLocal, repTableRef.ToString()));
			}			

			List<string> trueTable = new List<string>();
			foreach (RepTable repTable in this.RepTableList)
			{
				if (repTable.CreateReplaceRefTable)
				{
					trueTable.Add(repTable.TableName);
				}
			}

			// Collects every distinct remote table name referenced by any table, for the second
			// list.
			List<string> trueTable2 = new List<string>();
			foreach (RepTable repTable in this.RepTableList)
			{
				foreach (RepTableRef repTableRef in repTable.TableRefs)
				{
					if (!trueTable2.Contains(repTableRef.TableNameRemote))
					{
						trueTable2.Add(repTableRef.TableNameRemote);
					}
				}
			}

			Trace.WriteLine("");
			Trace.WriteLine("У этих таблиц можно снять флаг:");
			foreach (string tableName in trueTable)
			{
				if (!trueTable2.Contains(tableName))
				{
					Trace.WriteLine(tableName);
				}
			}


		}

		/// <summary>
		/// Список таблиц, которые составляют объект репликации и которые являются подчиненные другим таблицам
		/// </summary>
		public List<RepTableExportStructure> ObjectChildTables()
		{
			// Reads a new configuration from AppConfig.ConfigFile through RepConfiguration_BL
			// instead of using this instance's lists. It then returns every export structure
			// marked IsObjectMember from the active documents of its non-snapshot configurations.
			// Duplicates are kept, so one child table can appear several times.
			List<RepTableExportStructure> list = new List<RepTableExportStructure>();

			RepConfiguration_BL repCongiguration_BL = new RepConfiguration_BL(AppConfig.ConfigFile);
			RepConfiguration repConfiguration = null;
			repCongiguration_BL = new RepConfiguration_BL(AppConfig.ConfigFile);
			repConfiguration = repCongiguration_BL.Load();

			// раскладка таблиц по конфигурациям по именам таблиц
			foreach (RepConfig config in repConfiguration.RepConfigList)
			{
				if (config.IsSnapshot) continue;

				foreach (RepDocument doc in config.DocumentsListActive())
				{
					foreach (RepTableExportStructure expTableStruct in doc.ExportTablesAll())
					{
						if (expTableStruct.IsObjectMember)
						{
							list.Add(expTableStruct);
						}
					}
				}

			}

			return list;
		}

		/// <summary>
		/// Содержимое триггеров TRR_OWNER, которые устанавливаются на подчиненных таблицах объектов репликации.
		/// </summary>
		public string ObjectOwnerChildTablesTrigger_ParentTable()
		{
			// For each distinct local table name from ObjectChildTables, this emits a script that
			// creates trigger TRR_OWNER_<table> as a stub if it is absent and then alters it. The
			// generated body holds only early exits, for zero rows, nested calls, inactive
			// row-owner mode or replication context, and a final RETURN. ObjectChildTables, and
			// with it the configuration file, is read once for the name list and again for every
			// child name.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(SqlScript.ScriptUtils.Comment());
			sb.AppendLine("-- Триггеры для подчиненных таблиц объектов репликации для контроля их создания, редактирования и удаления");
			sb.AppendLine(SqlScript.ScriptUtils.Comment());

			List<string> allChildTables = new List<string>();
			foreach (RepTableExportStructure tableExportStructure in ObjectChildTables())
			{
				if (!allChildTables.Contains(tableExportStructure.TableNameLocal))
				{
					allChildTables.Add(tableExportStructure.TableNameLocal);
				}
			}

			Dictionary<string, List<RepTableExportStructure>> dictChildTable = new Dictionary<string, List<RepTableExportStructure>>();
			foreach (string childTableName in allChildTables)
			{
				List<RepTableExportStructure> expStructList = new List<RepTableExportStructure>();
				foreach (RepTableExportStructure tableExportStructure in ObjectChildTables())
				{
					if (tableExportStructure.TableNameLocal == childTableName)
						expStructList.Add(tableExportStructure);
				}

				dictChildTable.Add(childTableName, expStructList);
			}

			foreach (string childTableName in allChildTables)
			{
				// Объявлене триггера
				StringBuilder sbin = new StringBuilder();
				sbin.AppendLine(SqlScript.ScriptUtils.Comment());
				// Creating a stub through EXEC when OBJECT_ID is NULL lets the following ALTER
				// TRIGGER work whether or not the trigger exists. GO splits batches because CREATE
				// and ALTER TRIGGER must each open their own batch.
				sbin.AppendFormat(@"
IF OBJECT_ID('DBO.TRR_OWNER_{0}') IS NULL 
    EXEC('CREATE TRIGGER DBO.TRR_OWNER_{0} ON DBO.{0} FOR INSERT, UPDATE, DELETE AS BEGIN PRINT 0 END')
GO
ALTER TRIGGER DBO.TRR_OWNER_{0} ON DBO.{0} FOR INSERT, UPDATE, DELETE
AS
IF @@ROWCOUNT = 0 RETURN
IF TRIGGER_NESTLEVEL(@@PROCID) > 1 RETURN

IF ISNULL(dbo.FN_REPL_ROW_OWNER_MODE_IS_NOT_ACTIVE(), 0) = 1
    RETURN

-- триггер вызван при репликации, завершить его работу
IF DBO.FN_CONTEXT_REPLICATION_CONTEXT() = 1
    RETURN
SET NOCOUNT ON
", childTableName);

				sbin.Append(@"
RETURN
GO
");
				sb.Append(sbin.ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Содержимое триггеров которые установлены на подчиненных таблицах.
		/// Необходимо при изменениях любой таблицы объекта делать фиктивное обновление корневой таблицы.
		/// </summary>
		public string ObjectChildTablesTrigger_RootTable()
		{
			// Builds TRR_<child> triggers that, after an insert, update or delete in a child table
			// of a replication object, run a no-op update on the root table so the root table's
			// own triggers fire. Documents come from a configuration loaded anew from
			// AppConfig.ConfigFile, but tables are resolved through this instance's
			// RepTableByName, so RefreshCache must have run.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(SqlScript.ScriptUtils.Comment());
			sb.AppendLine("-- Триггеры для подчиненных таблиц объектов репликации для контроля их создания, редактирования и удаления");
			sb.AppendLine(SqlScript.ScriptUtils.Comment());

			List<RootTableAndChildTable> RootTableAndChildTableList = new List<RootTableAndChildTable>();

			RepConfiguration_BL repCongiguration_BL = new RepConfiguration_BL(AppConfig.ConfigFile);
			RepConfiguration repConfiguration = null;
			repCongiguration_BL = new RepConfiguration_BL(AppConfig.ConfigFile);
			repConfiguration = repCongiguration_BL.Load();

			// раскладка таблиц по конфигурациям по именам таблиц
			foreach (RepConfig config in repConfiguration.RepConfigList)
			{
				if (config.IsSnapshot) continue;

				foreach (RepDocument doc in config.DocumentsListActive())
				{
					RepTable rootTable = this.RepTableByName(doc.TableName);
					// Pairs come from the member tables of the document's root table. Only members
					// marked both IsObjectMember and CheskObjectOwnerRight count, and each root
					// and child pair is stored once.
					foreach (RepTableExportStructure expTableStruct in rootTable.ObjectMemberTables())
					{
						// Пропущена проверка, что родительская Таблица является корневой таблицей объекта
						if (expTableStruct.IsObjectMember && expTableStruct.CheskObjectOwnerRight)
						{
							RootTableAndChildTable item = new RootTableAndChildTable();
							item.RootTableName = doc.TableName;
							item.ChildTableName = expTableStruct.TableNameLocal;

							// Допускается создавать несколько обектов на базе одной таблицы
							// (например Отчеты, на базе таблицы Документы).
							if (!RootTableAndChildTableList.Exists(delegate (RootTableAndChildTable a)
							 {
								 return item.RootTableName == a.RootTableName && item.ChildTableName == a.ChildTableName;
							 }
							 ))
							{
								RootTableAndChildTableList.Add(item);
							}
						}
					}
				}
			}

			// Distinct child table names in first-seen order. Each gets one trigger holding an
			// update for every root it belongs to.
			List<string> ChildTableList = new List<string>();
			foreach (RootTableAndChildTable item in RootTableAndChildTableList)
			{
				if (!ChildTableList.Contains(item.ChildTableName))
				{
					ChildTableList.Add(item.ChildTableName);
				}
			}

			foreach (string ChildTableName in ChildTableList)
			{
				RepTable ChildTable = this.RepTableByName(ChildTableName);
				RepTableField primaryKeyField = ChildTable.GetRepTableField(ChildTable.PrimaryKeyLocal);

				sb.AppendLine("");
				// Marker line naming the script file; see FileDelimiterInScript.
				sb.Append(FileDelimiterInScript(string.Format("10500_TRR_{0}", ChildTableName)));

				sb.AppendFormat(@"
IF OBJECT_ID('DBO.TRR_{0}') IS NULL EXEC('CREATE TRIGGER DBO.TRR_{0} ON {0} FOR INSERT AS BEGIN PRINT 0 END')
GO
ALTER TRIGGER DBO.TRR_{0} ON DBO.{0}
FOR INSERT, UPDATE, DELETE
AS
BEGIN
IF @@ROWCOUNT = 0 RETURN
IF TRIGGER_NESTLEVEL(@@PROCID) > 1 RETURN
SET NOCOUNT ON

-- триггер вызван при репликации, завершить его работу
IF DBO.FN_CONTEXT_REPLICATION_CONTEXT() = 1
    RETURN
",
					ChildTableName);

				// For each pair with this child, every member structure of that root whose local
				// table is the child adds one UPDATE. Example: parent Orders with key Id and local
				// OrderLines with key OrderId give UPDATE on the root FROM Orders WHERE EXISTS(...
				// WHERE Orders.Id = T.OrderId), where T is the OrderId values of INSERTED union
				// DELETED.
				foreach (RootTableAndChildTable item in RootTableAndChildTableList)
				{
					if (item.ChildTableName == ChildTableName)
					{
						RepTable rootTable = this.RepTableByName(item.RootTableName);

						List<RepTableExportStructure> expList = rootTable.ObjectMemberTables();

						foreach (RepTableExportStructure tableExportStructure in expList)
						{
							if (tableExportStructure.TableNameLocal == ChildTableName)
							{

								StringBuilder sbUpdate = new StringBuilder();
								StringBuilder sbJoin = new StringBuilder();
								sbJoin.AppendFormat(@"FROM {0}
", tableExportStructure.TableNameParent);

								// A structure with a ParentId is nested deeper, so the join chain
								// climbs its ancestors toward the root.
								if (tableExportStructure.ParentId != Guid.Empty)
								{
									ObjectOwnerChildTablesTrigger_Child(sbJoin, expList, tableExportStructure.ParentId);
								}

								sbUpdate.AppendFormat(@"
-- сделать фиктивное обновление корневной таблицы - чтобы сработали триггеры на ней
UPDATE {0} SET {0}.{1} = {0}.{1}
",
									rootTable.TableName, rootTable.ColumnForFakeUpdate);

								sb.Append(sbUpdate.ToString());
								sb.Append(sbJoin.ToString());
								sb.AppendFormat(@"WHERE EXISTS(
	SELECT T.* FROM 
		(SELECT {2} FROM INSERTED
		 UNION
		 SELECT {2} FROM DELETED) T
	WHERE {0}.{1}= T.{2})
", tableExportStructure.TableNameParent, tableExportStructure.KeyFieldParent, tableExportStructure.KeyFieldLocal);
							}


						}
					}
				}

				sb.AppendLine(@"END
GO
");

				sb.AppendFormat(SqlScript.ScriptUtils.Comment());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Appends one INNER JOIN for each structure in expList whose Id equals Id, joining its
		/// parent table to its local table on their key fields. It then recurses with that
		/// structure's ParentId and stops at Guid.Empty, so the ParentId links must end there.
		/// </summary>
		private void ObjectOwnerChildTablesTrigger_Child(
			StringBuilder sbJoin,
			List<RepTableExportStructure> expList,
			Guid Id)
		{
			foreach (RepTableExportStructure expItem in expList)
			{
				if (expItem.Id == Id)
				{
					sbJoin.AppendFormat(
						"    INNER JOIN {0} ON {0}.{1} = {2}.{3}\r\n",
						expItem.TableNameParent,
						expItem.KeyFieldParent,
						expItem.TableNameLocal,
						expItem.KeyFieldLocal);

					if (expItem.ParentId != Guid.Empty)
					{
						ObjectOwnerChildTablesTrigger_Child(sbJoin, expList, expItem.ParentId);
					}
				}

			}
		}

		/// <summary>
		/// Returns a marker line such as '--&gt;&lt;-- 10500_TRR_Lines --&gt;&lt;--'. Because it
		/// starts with two dashes, SQL Server reads it as a comment.
		/// </summary>
		public static string FileDelimiterInScript(string file_name)
		{
			return string.Format("--><-- {0} --><--", file_name);
		}

		/// <summary>
		/// Returns root object tables, taken from the import tables of all configurations including
		/// the snapshot one, whose object member structures name tableName as their local or parent
		/// table. Each root appears once, in first-found order, and names are compared exactly.
		/// </summary>
		public List<string> RootTablesListByTable(string tableName)
		{
			List<string> list = new List<string>();

			foreach (RepConfig repConfig in this.RepConfigList)
			{
				foreach (RepConfigTableImport item in repConfig.ImportTables)
				{
					RepTable repTable = this.RepTableByName(item.TableName);
					if (!repTable.IsRootObjectTable) continue;

					foreach (RepTableExportStructure repTableExportStructure in repTable.ObjectMemberTables())
					{
						if (repTableExportStructure.TableNameLocal == tableName
							|| repTableExportStructure.TableNameParent == tableName)
						{
							if (!list.Contains(repTable.TableName))
							{
								list.Add(repTable.TableName);
							}
						}
					}
				}
			}

			return list;
		}

		/// <summary>
		/// Joins RootTablesListByTable with ', ' and cuts the trailing separator. Roots A and B
		/// give 'A, B', and no roots give an empty string.
		/// </summary>
		public string RootTablesListByTable_InString(string tab)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string s in RootTablesListByTable(tab))
			{
				sb.AppendFormat("{0}, ", s);
			}

			string result = sb.ToString();
			if (result.EndsWith(", "))
			{
				result = result.Substring(0, result.Length - 2);
			}

			return result;
		}
	}
}
