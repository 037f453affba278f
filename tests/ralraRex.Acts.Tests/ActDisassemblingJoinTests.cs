using System.Data;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Acts.Tests
{
	/// <summary>
	/// Part 006: the disassembling act's grid actions that open its form, created as the client's
	/// grid creates them.
	/// </summary>
	public class ActDisassemblingJoinTests
	{
		// Copying and editing need a selected act.
		[Fact]
		public void CopyAndEditNeedARow()
		{
			var table = new DataTable();
			table.Columns.Add("DOCUMENT_STATE", typeof(string));
			foreach (string name in new[] { "ActDisassemblingCopyAction", "ActDisassemblingEditAction" })
			{
				var action = (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
				{
					AssemblyName = "ralraRex.ActDisassembling.Client",
					TypeName = "ralraRex.ActDisassembling.Client." + name
				});
				Assert.False(action.IsEnabled(null, null));
				Assert.True(action.IsEnabled(null, table.Rows.Add("SAVE")));
			}
		}
	}
}
