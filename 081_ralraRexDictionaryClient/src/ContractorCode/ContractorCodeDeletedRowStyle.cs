/*
 * Colours a contractor-code grid row red when its table has the deleted-date column and that row
 * holds a non-DBNull value in it.
 */
using System;
using System.Data;
using System.Drawing;

using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ContractorCode
{
	/// <summary>
	/// Расскраска строк кодов контрагентов (удалённые красным цветом)
	/// </summary>
	class ContractorCodeDeletedRowStyle : IRowStyle
	{
		public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
		{
			// IndexOf returns -1 when the column is missing, so rows from such tables keep their
			// default colour instead of throwing.
			int dateDeletedIndex = row.Table.Columns.IndexOf(ContractorCodeMetaData.DATE_DELETED);
			if (dateDeletedIndex >= 0 && !(row[dateDeletedIndex] is DBNull))
			{
				rowStyle.ForeColor = Color.Red;
			}
		}
	}
}
