using System;
using System.Data;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Dictionary.Client.Tests
{
    public class DeleteRestoreActionsTests
    {
        static IPluginGridAction Create(string type)
        {
            // The plug-in loader creates an action from its CLASS_NAME and ASSEMBLY_NAME.
            return (IPluginGridAction)Activator.CreateInstance(Type.GetType(type, true));
        }

        static DataRow Row(string dateColumn, object value)
        {
            var table = new DataTable();
            table.Columns.Add(dateColumn, typeof(DateTime));
            return table.Rows.Add(value);
        }

        /// <summary>
        /// Store places (the new list): a live place may be deleted, not restored; a deleted one the reverse.
        /// </summary>
        [Fact]
        public void StorePlaceDeleteAndRestoreFollowDeletionDate()
        {
            var delete = Create("ralraRex.Dictionary.Client.StorePlace.New.StorePlaceDelete, ralraRex.Dictionary.Client");
            var restore = Create("ralraRex.Dictionary.Client.StorePlace.New.StorePlaceRestore, ralraRex.Dictionary.Client");
            DataRow live = Row("DATE_DELETED", DBNull.Value);
            DataRow deleted = Row("DATE_DELETED", new DateTime(2024, 3, 1));

            Assert.True(delete.IsEnabled(null, live));
            Assert.False(delete.IsEnabled(null, deleted));
            Assert.False(restore.IsEnabled(null, live));
            Assert.True(restore.IsEnabled(null, deleted));
        }
    }
}
