/*
 * Row styler whose SetRowStyle has an empty body, so every row's style stays untouched.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Goods2ATS
{
	class Goods2ATSDeletedRowStyle : IRowStyle
	{
		public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
		{
		}
	}
}
