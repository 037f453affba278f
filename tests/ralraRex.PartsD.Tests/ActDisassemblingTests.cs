using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.PartsD.Tests
{
    public class ActDisassemblingTests
    {
        /// <summary>
        /// The grid creates the act list's movement action from its ASSEMBLY_NAME/TYPE_NAME; it is
        /// enabled only for a posted act.
        /// </summary>
        [Fact]
        public void StoreMovementActionIsEnabledOnlyForPostedAct()
        {
            var action = (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
            {
                AssemblyName = "ralraRex.ActDisassembling.Client",
                TypeName = "ralraRex.ActDisassembling.Client.ActDisassemblingStoreMovementAction"
            });
            var table = new DataTable();
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            DataRow posted = table.Rows.Add("PROC");
            DataRow saved = table.Rows.Add("SAVE");

            Assert.True(action.IsEnabled(null, posted));
            Assert.False(action.IsEnabled(null, saved));
            Assert.False(action.IsEnabled(null, null));
        }
    }
}
