/*
 * Checks client pieces of inventory. TextExporter writes rows as delimited text, INVENTORY_VED
 * judges sheet lines by their scanned codes, INVENTORY_SESSION_CHECK reads its mode and state from
 * text fields, and FullInventorySessionChecker fails when its checks can't be read. Tests that
 * touch process-wide state, the thread culture or ConnectionStringProvider.Current, restore it in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using ralraRex.Inventory.Client.Export;
using ralraRex.Inventory.Client.InventorySession;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.Inventory.Tests
{
	public class InventoryClientTests
	{
		[Fact]
		public void TextExportWritesOneDelimitedLinePerRowWithEmptyDateBlank()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// The invariant culture fixes the decimal point and the month/day/year date form the
			// assertions expect.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				var rows = new List<INVENTORY_DATA_ROW>
				{
					new INVENTORY_DATA_ROW { AP_CODE = "A1", IDENTITY_CODE = "ID1", QUANTITY_REM = 2.5m, GOODS_NAME = "Аспирин", DENOMINATOR = 10, BEST_BEFORE = new DateTime(2027, 3, 1) },
					new INVENTORY_DATA_ROW { AP_CODE = "A2", IDENTITY_CODE = "ID2", QUANTITY_REM = 1m, GOODS_NAME = "Бинт", DENOMINATOR = 1 }
				};
				new TextExporter<INVENTORY_DATA_ROW>(file, "|").Export(rows);

				// Read back in code page 1251, in which the Cyrillic names must come out intact.
				string[] lines = File.ReadAllLines(file, Encoding.GetEncoding(1251));
				Assert.Equal(2, lines.Length);
				Assert.Contains("A1|", lines[0]);
				Assert.Contains("|Аспирин|", lines[0]);
				Assert.Contains("|2.5|", lines[0]);
				Assert.Contains("03/01/2027|", lines[0]);
				// Fields go AP_CODE, IDENTITY_CODE, QUANTITY_REM, GOODS_NAME, DENOMINATOR,
				// BEST_BEFORE, each followed by the delimiter. A row without BEST_BEFORE leaves
				// that field blank, hence the trailing ||.
				Assert.Equal("A2|ID2|1|Бинт|1||", lines[1]);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				File.Delete(file);
			}
		}

		[Fact]
		public void SheetLineIsValidOnlyWhenScannedCodesCoverItsQuantity()
		{
			// The marked line expects 2.5 while one code of 1 is scanned; the plain line expects
			// nothing.
			var kizLine = new INVENTORY_VED_ITEM { IS_KIZ = true, QUANTITY = 2.5m };
			kizLine.Kiz.Add(new KizItem { QUANTITY = 1m });
			var plainLine = new INVENTORY_VED_ITEM { IS_KIZ = false, QUANTITY = 0m };
			var sheet = new INVENTORY_VED(new[] { kizLine, plainLine });

			// The label counts scanned against expected, 1 of 2 here, and only marked lines get
			// one.
			Assert.Equal("1 из 2", sheet.GetLabel(0));
			Assert.False(sheet.IsValid(0));
			Assert.Null(sheet.GetLabel(1));
			Assert.True(sheet.IsValid(1));
			// An index past the end gives no label and counts as invalid instead of throwing.
			Assert.Null(sheet.GetLabel(2));
			Assert.False(sheet.IsValid(2));

			kizLine.Kiz.Add(new KizItem { QUANTITY = 1.5m });
			// The sheet reads the line's live Kiz list: 1 + 1.5 = 2.5 now covers the quantity.
			Assert.True(sheet.IsValid(0));
		}

		[Fact]
		public void SessionCheckWithAnyResultTextIsAFindingThatBlocksInErrorMode()
		{
			// DOC_MODE and INVENTORY_MODE are read ignoring case and surrounding spaces, so " err
			// " is Error.
			var check = new INVENTORY_SESSION_CHECK { DOC_MODE = " err ", INVENTORY_MODE = "part" };
			Assert.Equal(InventorySessionCheckMode.Error, check.CheckMode);
			Assert.Equal(InventoryMode.Part, check.InventoryMode);

			// Any non-blank Result is a finding: the state is Incorrect and DOC_STATE turns to
			// ERROR.
			check.Result = "LOT 12 reserved";
			Assert.Equal(InventorySessionCheckState.Incorrect, check.CheckState);
			Assert.Equal("ERROR", check.DOC_STATE);

			// A Result of spaces only counts as no finding.
			check.Result = "  ";
			Assert.Equal(InventorySessionCheckState.Success, check.CheckState);

			check.DOC_MODE = "WARN";
			Assert.Equal(InventorySessionCheckMode.Warning, check.CheckMode);
		}

		private class NoDatabase : IConnectionStringProvider
		{
			public string ConnectionString { get { return ""; } }
		}

		// The list of checks can't be read, so no check has run: the session may not open.
		[Fact]
		public void SessionCheckThatFailsToRunDoesNotPass()
		{
			// The provider is swapped for one with no usable database and restored afterwards,
			// since later tests read the same static.
			IConnectionStringProvider saved = ConnectionStringProvider.Current;
			ConnectionStringProvider.Current = new NoDatabase();
			try
			{
				using (var checker = new FullInventorySessionChecker())
					Assert.False(checker.Check());
			}
			finally
			{
				ConnectionStringProvider.Current = saved;
			}
		}
	}
}
