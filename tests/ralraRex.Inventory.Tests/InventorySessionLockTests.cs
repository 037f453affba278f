using System;
using System.Data;
using ralraRex.Gardelia;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.Inventory.Tests
{
	public class InventorySessionLockTests
	{
		private class UnreachableDatabase : IConnectionStringProvider
		{
			public string ConnectionString
			{
				get { return "Data Source=127.0.0.1,1;Initial Catalog=none;User ID=none;Password=none;Connect Timeout=2"; }
			}
		}

		private class CountingAction : InventorySessionLock
		{
			public int Executed;

			protected override void InnerExecute(IGridController gridController, DataRow row)
			{
				Executed++;
			}

			protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
			{
				return row == null;
			}
		}

		[Fact]
		public void DocumentActionDoesNotRunWhenTheSessionCheckCannotPass()
		{
			IConnectionStringProvider saved = ConnectionStringProvider.Current;
			ConnectionStringProvider.Current = new UnreachableDatabase();
			try
			{
				var action = new CountingAction();
				IPluginGridAction gridAction = action;

				// Enablement is the action's own rule, without asking the database.
				Assert.True(gridAction.IsEnabled(null, null));
				// The inventory session is checked first: without an answer nothing is done.
				Assert.ThrowsAny<Exception>(() => gridAction.Execute(null, null));
				Assert.Equal(0, action.Executed);
				Assert.ThrowsAny<Exception>(() => InventorySessionLock.CheckExistsOpenedInventorySession());
			}
			finally
			{
				ConnectionStringProvider.Current = saved;
			}
		}
	}
}
