using System.Data;
using ralraRex.Production.Client;
using Xunit;

namespace ralraRex.Production.Tests
{
    public class ProductionActionsTests
    {
        private static DataRow Row(string stateColumn, string state, bool isKiz)
        {
            var table = new DataTable();
            table.Columns.Add(stateColumn, typeof(string));
            table.Columns.Add("IS_KIZ", typeof(bool));
            return table.Rows.Add(state, isKiz);
        }

        [Fact]
        public void KizReturnToCirculationOnlyForPostedKizDocuments()
        {
            var action = new ProductionKizReturntoCirculationAction();
            Assert.True(action.IsEnabled(null, Row("STATE", "PROC", true)));
            Assert.False(action.IsEnabled(null, Row("STATE", "PROC", false)));
            Assert.False(action.IsEnabled(null, Row("STATE", "SAVE", true)));
        }

        [Fact]
        public void MovementOnlyForPostedDocuments()
        {
            var action = new ProductionMovement();
            Assert.True(action.IsEnabled(null, Row("DOCUMENT_STATE", "PROC", false)));
            Assert.False(action.IsEnabled(null, Row("DOCUMENT_STATE", "SAVE", false)));
        }
    }
}
