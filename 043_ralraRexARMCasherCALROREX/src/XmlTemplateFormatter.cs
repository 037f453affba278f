using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Core;
namespace ralraRex.ARMCasher_CALROREX
{
	/// <summary>
	/// Builds a request XML by walking a template tree and repeating nodes for DataSet rows. Not
	/// safe to share across calls, since Create resets its fields.
	/// </summary>
	public class XmlTemplateFormatter
	{
		private List<DataTable> dataList;
		private DataSet dataSet;

        // формирование согласно шаблону строки запроса
		public XmlDocument Create(DataSet ds, XmlDocument template)
		{
			dataSet = ds;
			dataList = new List<DataTable>(ds.Tables.Count);
			XmlDocument newDocument = new XmlDocument();
			CopyTemplate(template, newDocument, newDocument, null);
			return newDocument;
		}

        // формирование строки запроса
        // идет рекурсивный спуск по XmlDocument-ту (пример шаблона - Templates\ArmCasher.Calrorex\O_RoomList.xml)
        // (template.xml), в котором есть table - это обращение к таблице датасета с передачей параметров через
        // таблицу (table) и соответсвующих ей полей (parentKey, childKey) (шаблон для парен. таблицы 
        // обычно отражает часть шаблона для дочерней (за исключ. xml-тега!))
		private void CopyTemplate(XmlNode currentTemplateNode, XmlNode currentNewNode, XmlDocument newDocument, DataRow parentRow)
		{
			if (!currentTemplateNode.HasChildNodes)
			{
				return;
			}
			foreach(XmlNode node in currentTemplateNode.ChildNodes)
			{
				// если есть параметр table
				if (node.Attributes != null && node.Attributes["table"] != null)
				{
					// The table attribute is an index into the DataSet; out-of-range indexes drop
					// the node and its subtree.
					int i = Utils.GetInt(node.Attributes["table"].Value);
					if (i >= 0 && i < dataSet.Tables.Count)
					{
						string vParent = null;
						string vChild = null;
                        // есть еще два параметра (parentKey, childKey) - это поля, 
                        // по которым текущая таблица (node) привязывается 
                        // к родительской (parentRow - строка родительской таблицы)
						if (parentRow != null)
						{
							if (node.Attributes["parentKey"] != null && node.Attributes["childKey"] != null)
							{

								string parentKey = Utils.GetString(node.Attributes["parentKey"].Value);
								vChild = Utils.GetString(node.Attributes["childKey"].Value);
								// If either key column is missing, vParent stays null and every
								// row of the child table is used, not just those of the parent
								// row.
								if (parentRow.Table.Columns.Contains(parentKey) && dataSet.Tables[i].Columns.Contains(vChild))
								{
									vParent = Utils.GetString(parentRow[parentKey]);
								}
							}
						}
						//создается тег для текущего уровня дерева (типа рекурсивного обхода дерева в структурах данных)
						foreach (DataRow row in dataSet.Tables[i].Rows)
						{

							// Each matching row gets its own copy of the template node, with that
							// row passed down as parentRow.
							if (vParent == null || Utils.GetString(row[vChild]) == vParent)
							{
								CreateNextLevelNode(node, currentNewNode, newDocument, row);
							}
						}
					}
				}
                // иначе если это body (используется при формировании тега REQUEST) 
				else if (node.Attributes != null && node.Attributes["body"] != null && parentRow != null)
				{
					foreach (DataColumn col in parentRow.Table.Columns)
					{
						if (!col.ColumnName.StartsWith("SYS_"))
						{
							if (col.DataType == typeof(DateTime))
							{
								Utils.AddNode(currentNewNode, col.ColumnName, Utils.SqlDate(Utils.GetDate(parentRow[col.ColumnName])));
							}
							else if (col.DataType == typeof(decimal))
							{
								Utils.AddNode(currentNewNode, col.ColumnName, Utils.SqlNumber(Utils.GetDecimal(parentRow[col.ColumnName])));
							}
							else
							{
								Utils.AddNode(currentNewNode, col.ColumnName, Utils.GetString(parentRow[col.ColumnName]));
							}

						}
					}
				} // иначе - статический тег какой-либо
				else
				{
					CreateNextLevelNode(node, currentNewNode, newDocument, parentRow);
				}
			}
		}

		private void CreateNextLevelNode(XmlNode node, XmlNode currentNewNode, XmlDocument newDocument, DataRow parentRow)
		{
			// Shallow import, then attributes removed, so table, parentKey, childKey and body
			// never reach the output.
			XmlNode item = newDocument.ImportNode(node, false);
			if (item.Attributes != null)
			{
				item.Attributes.RemoveAll();
			}
			currentNewNode.AppendChild(item);
			CopyTemplate(node, item, newDocument, parentRow);
		}
	}
}
