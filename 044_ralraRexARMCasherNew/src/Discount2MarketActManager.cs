/*
 * Serves discount marketing acts at the cashier. It loads the acts active today for a cash
 * register, reads the option limiting how many are displayed, and shows them in a dialog whose
 * size is remembered per user. It also fetches the goods, groups and classifiers an act's lot
 * selector should use. Both database calls temporarily replace the process-wide
 * ConnectionStringProvider.Current with an employee connection and restore the previous value in a
 * finally block, so a failing call still restores it. A nested reader reads the lot selector
 * parameters from up to four result sets.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasherNew
{
	class Discount2MarketActManager
	{
		/// <summary>
		/// The stored procedure's rows are mapped to Discount2ProgramOnStartup through its
		/// DataProperty column attributes.
		/// </summary>
		public static Discount2ProgramOnStartup[] LoadActiveActs(long idCashRegister)
		{
			var saved = ConnectionStringProvider.Current;

			try
			{
				ConnectionStringProvider.Current = new ArmServerConnectionString(loadAsEmployee: true);

				var result = CustomDataService.ExecStoredProc("DISCOUNT2_MARKET_ACT_TODAY",
					CustomDataService.CreateSqlParameter("@ID_CASH_REGISTER", System.Data.SqlDbType.BigInt, idCashRegister))
					.AsCustomDataServiceReader<GenericCollectionDataLoader<Discount2ProgramOnStartup>>()
					.Collection;

				return result.ToArray();
			}
			finally
			{
				ConnectionStringProvider.Current = saved;
			}
		}

		public static int GetMaxDisplay()
		{
			var crbl = new CASH_REGISTER2_BL();

			return Utils.GetInt(crbl.GetSysOptionValue("DISCOUNT2_MARKET_ACT_MAX_DISPLAY"));
		}

		public static void ShowActs(Discount2ProgramOnStartup[] acts)
		{
			// Settings live in a per-user config file named after the form. The saved width and
			// height are applied before showing, and the current size is stored after the modal
			// dialog closes.
			var settingsManager = new FormSettingsManager("FrmDiscount2MarketActs.xml");

			using (var form = new Forms.FrmDiscount2MarketActs())
			{
				settingsManager.ApplySettings(form);

				form.SetActs(acts);

				form.ShowDialog();

				settingsManager.StoreSettings(form);
			}
		}

		public static Discount2ProgramOnStartupLotSelectorParams GetLotSelectorParams(Discount2ProgramOnStartup dp)
		{
			var saved = ConnectionStringProvider.Current;

			try
			{
				ConnectionStringProvider.Current = new ArmServerConnectionString(loadAsEmployee: true);

				return CustomDataService.ExecStoredProc("DISCOUNT2_MARKET_ACT_GET_LOT_SELECTOR_PARAMS", CustomDataService.CreateSqlParameter("@ID_DISCOUNT2_PROGRAM_GLOBAL", System.Data.SqlDbType.UniqueIdentifier, dp.IdDiscount2ProgramGlobal))
					.AsCustomDataServiceReader<Discount2ProgramOnStartupLotSelectorParamsLoader>().Result;
			}
			finally
			{
				ConnectionStringProvider.Current = saved;
			}
		}

		private class FormSettingsManager
		{
			private class FormSettings
			{
				[XmlProperty]
				public int Width { get; set; }

				[XmlProperty]
				public int Height { get; set; }
			}

			private readonly IXmlSettingsManagerExceptionHandler _exceptionHandler;
			private readonly XmlSettingsManager<FormSettings> _manager;

			public FormSettingsManager(string fileName)
			{
				// Load and save errors are reported by a message box offering Retry or Cancel.
				_exceptionHandler = new MessageBoxXmlSettingsManagerExceptionHandler(MessageBoxButtons.RetryCancel);
				_manager = new XmlSettingsManager<FormSettings>(new FileXmlSettingsRepositoryProvider(Utils.ConfigFile(SecurityContextEx.Context.User, fileName)));
			}

			public void ApplySettings(Form form)
			{
				FormSettings settings;

				_manager.Load(out settings, _exceptionHandler);

				// With no stored settings, the form keeps its designed size.
				if (settings == null)
				{
					return;
				}

				form.Width = settings.Width;
				form.Height = settings.Height;
			}

			public void StoreSettings(Form form)
			{
				var settings = new FormSettings { Height = form.Height, Width = form.Width };
				_manager.Save(settings, _exceptionHandler);
			}
		}

		/// <summary>
		/// Reads the result sets in order: goods ids, then group ids, then classifier GUIDs, then
		/// one row holding the undivided flag, each from column 0. A missing later set leaves its
		/// array empty or the flag false; for example, a procedure returning only goods yields
		/// empty groups and classifiers.
		/// </summary>
		private class Discount2ProgramOnStartupLotSelectorParamsLoader : ICustomDataServiceReader
		{
			public Discount2ProgramOnStartupLotSelectorParams Result { get; private set; }

			public void Read(object sender, SqlDataReaderEventArgs e)
			{
				var goods = new List<long>();

				while (e.Reader.Read())
				{
					var idGoods = e.Reader.GetInt64(0);

					goods.Add(idGoods);
				}

				var groups = new List<long>();

				if (e.Reader.NextResult())
				{
					while (e.Reader.Read())
					{
						var idGroup = e.Reader.GetInt64(0);

						groups.Add(idGroup);
					}
				}

				var classifiers = new List<Guid>();

				if (e.Reader.NextResult())
				{
					while (e.Reader.Read())
					{
						var idClassifier = e.Reader.GetGuid(0);

						classifiers.Add(idClassifier);
					}
				}

				var undevided = false;

				if (e.Reader.NextResult() && e.Reader.Read())
				{
					undevided = e.Reader.GetBoolean(0);
				}

				Result = new Discount2ProgramOnStartupLotSelectorParams(goods.ToArray(), groups.ToArray(), classifiers.ToArray(), undevided);
			}
		}
	}
}
