using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects.Bonuses;
using ralraRex.MetaData.Server;
using ralraRex.UpdateServer.Tasks.BonusesCalculate;
using Xunit;

namespace ralraRex.UpdateServer.Tests
{
	/// <summary>
	/// Task part 208 (bonuses recalculation by marketing event): its settings panel and its run.
	/// </summary>
	public class UpdateTaskFindsTests
	{
		private class UnreachableDatabase : IConnectionStringProvider
		{
			public string ConnectionString
			{
				get { return "Data Source=127.0.0.1,1;Initial Catalog=none;User ID=none;Password=none;Connect Timeout=2"; }
			}
		}

		[Fact]
		public void BonusesPanelSavesClearedMarketCodes()
		{
			var settings = new BonusesCalculateTaskSettings
			{
				ChequeItemProfitRestore = new CHEQUE_ITEM_PROFIT_RESTORE { MARKET_CODE_LIST = new List<string> { "ММ-1" } }
			};
			// The panel is built from its designer code alone: its Init reads the contractors from
			// the database. The settings are given as LoadSettings gives them.
			var panel = (BonusesCalculateSettingsControl)FormatterServices.GetUninitializedObject(typeof(BonusesCalculateSettingsControl));
			typeof(UserControl).GetConstructor(Type.EmptyTypes).Invoke(panel, null);
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(BonusesCalculateSettingsControl).GetMethod("InitializeComponent", flags).Invoke(panel, null);
			typeof(BonusesCalculateSettingsControl).GetField("_settings", flags).SetValue(panel, settings);
			typeof(BonusesCalculateSettingsControl).GetField("_settingsValue", flags).SetValue(panel, settings.ChequeItemProfitRestore);

			// The user deletes every code from the text box and saves.
			((TextBox)typeof(BonusesCalculateSettingsControl).GetField("tbCodeMM", flags).GetValue(panel)).Text = "";
			panel.SaveSettings();

			Assert.Empty(settings.ChequeItemProfitRestore.MARKET_CODE_LIST);
		}

		[Fact]
		public void BonusesTaskWithTwoMarketCodesReachesTheDatabase()
		{
			var settings = new BonusesCalculateTaskSettings
			{
				ChequeItemProfitRestore = new CHEQUE_ITEM_PROFIT_RESTORE { MARKET_CODE_LIST = new List<string> { "ММ-1", "ММ-2" } }
			};
			IConnectionStringProvider saved = ConnectionStringProvider.Current;
			ConnectionStringProvider.Current = new UnreachableDatabase();
			try
			{
				// The codes go out as Code elements; the run stops at the SqlClient connection.
				using (var task = settings.CreateTask())
					Assert.Throws<SqlException>(() => task.Execute());
			}
			finally
			{
				ConnectionStringProvider.Current = saved;
			}
		}
	}
}
