/*
 * Tests how the summary inventory form adds and removes sheets and how it checks the summary
 * before saving. The static error and warning dialogs of ValidationUtils are swapped by reflection
 * for delegates that collect their messages, and the connection provider is pointed at a database
 * that cannot be reached. All three are restored in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Inventory.Client.InventorySved;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.Inventory.Tests
{
	/// <summary>
	/// Part 133: the summary inventory's sheets (added from the sheet list with their store,
	/// removed) and the checks before it is saved.
	/// </summary>
	public class InventorySvedFormTests
	{
		/// <summary>
		/// Points at port 1 on loopback with a two-second connect timeout, so the form's database
		/// check fails quickly instead of waiting.
		/// </summary>
		private class UnreachableDatabase : IConnectionStringProvider
		{
			public string ConnectionString
			{
				get { return "Data Source=127.0.0.1,1;Initial Catalog=none;User ID=none;Password=none;Connect Timeout=2"; }
			}
		}

		private static DataRowItem Sheet(DataTable table, string text, long idStore)
		{
			// Each sheet's row carries only its store id, and a new Guid identifies the sheet.
			return new DataRowItem(null, table.Rows.Add(idStore)) { Guid = Guid.NewGuid(), Text = text };
		}

		// A sheet of another store is refused; once it is removed the summary goes on (the open-sheet
		// check can't reach the database here and only warns). A sheet is taken once.
		[Fact]
		public void SheetsOfTheSummaryMustBeOfItsStore()
		{
			const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
			FieldInfo errorDialog = typeof(ValidationUtils).GetField("ErrorDialog", statics);
			FieldInfo warningDialog = typeof(ValidationUtils).GetField("WarningDialog", statics);
			// These values are static and shared with other code, so they are kept here and put
			// back in finally.
			object savedError = errorDialog.GetValue(null), savedWarning = warningDialog.GetValue(null);
			IConnectionStringProvider savedConnection = ConnectionStringProvider.Current;
			var errors = new List<string>();
			var warnings = new List<string>();
			errorDialog.SetValue(null, (Action<string>)errors.Add);
			// The warning dialog answers yes to every question, so a warning alone does not stop
			// validation.
			warningDialog.SetValue(null, (Func<string, bool, bool>)((text, yes) => { warnings.Add(text); return true; }));
			ConnectionStringProvider.Current = new UnreachableDatabase();
			try
			{
				using (var form = new InventorySvedForm())
				{
					var sved = new INVENTORY_SVED { ID_STORE = 5 };
					typeof(InventorySvedForm).GetProperty("EditObject").SetValue(form, sved);
					var table = new DataTable();
					table.Columns.Add("ID_STORE", typeof(long));
					DataRowItem own = Sheet(table, "Ведомость 1", 5);
					// The own sheet is passed twice and only its first copy is kept, which gives
					// two items; the sheet of store 7 is accepted here and refused only by
					// validation.
					form.AddSheets(new[] { own, Sheet(table, "Ведомость 2", 7), own });

					Assert.Equal(2, sved.Items.Count);
					Assert.Equal(7, sved.Items[1].ID_STORE);
					Assert.False(form.ValidateSved());
					Assert.Contains("Склад", Assert.Single(errors));

					// Index 1 is the store 7 sheet, which leaves only the own sheet.
					form.RemoveSheets(new[] { 1 });
					Assert.Equal(own.Guid, Assert.Single(sved.Items).Guid);
					Assert.True(form.ValidateSved());
					Assert.Contains("Ведомость открыта на изменение", Assert.Single(warnings));

					// A store id of 0 counts as no store chosen.
					sved.ID_STORE = 0;
					Assert.False(form.ValidateSved());
					Assert.Contains("Не выбран склад", errors[1]);
				}
			}
			finally
			{
				errorDialog.SetValue(null, savedError);
				warningDialog.SetValue(null, savedWarning);
				ConnectionStringProvider.Current = savedConnection;
			}
		}
	}
}
