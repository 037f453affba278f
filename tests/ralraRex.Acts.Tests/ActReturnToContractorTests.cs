/*
 * Works on return-to-contractor acts in memory. ToXml renders an act as its save sends it,
 * validation errors are built by name through reflection from the client assembly, and two client
 * controls are driven directly. The export test points the connection provider at an unreachable
 * database, so the export gets as far as writing the file and then fails on the database step.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using ralraRex.ActReturn.Client;
using ralraRex.MetaData.Server;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using Xunit;

namespace ralraRex.Acts.Tests
{
	public class ActReturnToContractorTests
	{
		/// <summary>
		/// The act writes under a root element named XML, and the root is returned so the tests'
		/// paths start at HEADER or DETAIL.
		/// </summary>
		private static XmlNode ToXml(ActReturnToContractor act)
		{
			var doc = new XmlDocument();
			var root = doc.AppendChild(doc.CreateElement("XML"));
			act.ToXml(doc, root);
			return root;
		}

		// The act's save (ACT_RETURN_TO_CONTRACTOR_BL.SaveDocument) hands this XML to its procedure.
		[Fact]
		public void SaveXmlCarriesHeaderReasonAndLinesWithTheirMarkingCodes()
		{
			var lot = Guid.NewGuid();
			var act = new ActReturnToContractor { ID_CONTRACTOR_TO = 7, RETURN_REASON = ReturnReason.Other, REASON_DESCRIPTION = "пересорт" };
			var item = new ActReturnToContractorItem { ID_LOT_GLOBAL = lot, QUANTITY = 2, PRICE_VAT = 110, IS_KIZ = true };
			item.Kiz.Add(new KizItem { KIZ = "0104601234567890215ABCDEFGHIJKL", QUANTITY = 1 });
			act.Items.Add(item);

			var root = ToXml(act);

			Assert.Equal("7", root.SelectSingleNode("HEADER/ID_CONTRACTOR_TO").InnerText);
			// RETURN_REASON Other is written as the code OTHER.
			Assert.Equal("OTHER", root.SelectSingleNode("HEADER/REASON_CODE").InnerText);
			Assert.Equal("пересорт", root.SelectSingleNode("HEADER/REASON_DESCRIPTION").InnerText);
			var line = root.SelectSingleNode("DETAIL/ITEM");
			// The last argument ignores case, since the Guid's text in the XML may differ in case
			// from ToString's.
			Assert.Equal(lot.ToString(), line.SelectSingleNode("ID_LOT_GLOBAL").InnerText, true);
			Assert.Equal(item.ID_ACT_RETURN_TO_CONTRACTOR_ITEM_GLOBAL.ToString(),
				line.SelectSingleNode("ID_ACT_RETURN_TO_CONTRACTOR_ITEM_GLOBAL").InnerText, true);
			// The one marking code on the line gives exactly one ITEM_KIZ_LIST node.
			Assert.Single(line.SelectNodes("ITEM_KIZ_LIST"));
		}

		[Fact]
		public void DescriptionIsKeptOnlyForTheOtherReasonAndStoredCodesReadBack()
		{
			var act = new ActReturnToContractor { REASON_CODE = "DEFECT", REASON_DESCRIPTION = "не нужен" };
			// With a DEFECT code the description is dropped from the XML.
			Assert.Null(ToXml(act).SelectSingleNode("HEADER/REASON_DESCRIPTION"));

			act.REASON_CODE = "other";
			// A lower-case code still reads back as Other.
			Assert.Equal(ReturnReason.Other, act.RETURN_REASON);
			Assert.True(new ReturnReasonDescription(ReturnReason.Other).Equals(act.RETURN_REASON));
		}

		private static string Message(string typeName, params object[] args)
		{
			// The error types are found by name in the client assembly and built from the act and
			// the line; a null Message means the check passed.
			var type = typeof(ralraRex.ActReturn.Client.ExportActGridControl).Assembly
				.GetType("ralraRex.ActReturn.Client.Validation." + typeName, true);
			return ((IValidationError)Activator.CreateInstance(type, args)).Message;
		}

		// The edit form's line checks (009) on the lot the line is taken from.
		[Fact]
		public void LineChecksRefuseMoreThanTheLotHoldsAndAForeignContract()
		{
			var act = new ActReturnToContractor { ID_CONTRACTS_GLOBAL = Guid.NewGuid() };
			var item = new ActReturnToContractorItem { QUANTITY = 5, QUANTITY_REM = 3, ID_CONTRACTS_GLOBAL = Guid.NewGuid() };

			// Asking 5 against 3 left on the lot is refused, and the line's contract differs from
			// the act's.
			Assert.Equal("Недостаточно товара на складе", Message("InvalidLotQuantityValidationError", act, item));
			Assert.NotNull(Message("InvalidLotContractValidationError", act, item));

			item.QUANTITY = 3;
			item.IS_IMPORT_REMAINS = true;
			// With the quantity equal to the remainder and the line marked as imported remains,
			// neither check reports.
			Assert.Null(Message("InvalidLotQuantityValidationError", act, item));
			Assert.Null(Message("InvalidLotContractValidationError", act, item));
		}

		[Fact]
		public void MarkedLineNeedsOneCodePerPack()
		{
			var act = new ActReturnToContractor();
			var item = new ActReturnToContractorItem { QUANTITY = 2, IS_KIZ = true, KIZ_NUMERATOR = 1, KIZ_DENOMINATOR = 1 };
			item.Kiz.Add(new KizItem { QUANTITY = 1 });
			// Two packs at 1/1 need two codes of one unit each; one code is not enough, and the
			// second clears the error.
			Assert.NotNull(Message("InvalidActReturnToContractorItemKizValidationError", act, item));

			item.Kiz.Add(new KizItem { QUANTITY = 1 });
			Assert.Null(Message("InvalidActReturnToContractorItemKizValidationError", act, item));
		}

		/// <summary>
		/// Exposes the protected OnClick so the test can click without a mouse.
		/// </summary>
		private class ClickableActGrid : ExportActGridControl
		{
			public void ClickFocusedRow() { OnClick(EventArgs.Empty); }
		}

		// The export list's click toggles the act of the clicked row, also after the user sorted the list.
		[Fact]
		public void ClickOnASortedExportListTogglesTheClickedAct()
		{
			using (var grid = new ClickableActGrid())
			{
				grid.InnerGridControl.DataSource = new List<ActReturnToContractor>();
				// Both acts are added unchecked, as the states asserted after the click show.
				grid.AddItem(new ActReturnToContractor { ID_ACT_RETURN_TO_CONTRACTOR = 1, MNEMOCODE = "ВП-1" }, false);
				grid.AddItem(new ActReturnToContractor { ID_ACT_RETURN_TO_CONTRACTOR = 2, MNEMOCODE = "ВП-2" }, false);
				var view = (ColumnView)grid.InnerGridControl.MainView;
				view.Columns.ColumnByFieldName("MNEMOCODE").SortOrder = ColumnSortOrder.Descending;
				view.FocusedRowHandle = 0;
				// The descending sort puts the second act at row 0, so row handle and list
				// position now differ.
				Assert.Equal("ВП-2", ((ActReturnToContractor)view.GetFocusedRow()).MNEMOCODE);

				grid.ClickFocusedRow();

				// Check states are kept by list position: the click on row 0 toggled item 1 and
				// left item 0 alone.
				Assert.False(grid.GetItemCheckState(0));
				Assert.True(grid.GetItemCheckState(1));
			}
		}

		private class UnreachableDatabase : IConnectionStringProvider
		{
			public string ConnectionString
			{
				get { return "Data Source=127.0.0.1,1;Initial Catalog=none;User ID=none;Password=none;Connect Timeout=2"; }
			}
		}

		// The export dialog (009's Export action) offers the acts not yet exported checked; a checked
		// act goes to the folder as its save XML, named by its number, and is then marked exported.
		[Fact]
		public void ExportDialogWritesTheCheckedActThenMarksItExported()
		{
			// A fresh temp folder, so the single file found later can only be this export's.
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			IConnectionStringProvider saved = ConnectionStringProvider.Current;
			ConnectionStringProvider.Current = new UnreachableDatabase();
			try
			{
				var sent = new ActReturnToContractor { ID_ACT_RETURN_TO_CONTRACTOR = 2, MNEMOCODE = "ВП-2", IS_SEND = 1 };
				var fresh = new ActReturnToContractor { ID_ACT_RETURN_TO_CONTRACTOR = 3, MNEMOCODE = "ВП/3", ID_CONTRACTOR_TO = 7 };
				using (var dialog = new ActReturnExport())
				{
					// The act with IS_SEND 1 is offered unchecked and the fresh one checked, so
					// only the fresh act is written.
					dialog.AddActs(new[] { sent, fresh });
					dialog.Folder = dir;
					// Marking as exported needs the database, which fails here; the file already
					// written shows that writing comes first.
					Assert.Throws<SqlException>(() => dialog.ExportChecked());
				}
			}
			finally
			{
				ConnectionStringProvider.Current = saved;
			}
			string file = Directory.GetFiles(dir).Single();
			// The slash in the number becomes an underscore in the file name.
			Assert.Equal("ВП_3.xml", Path.GetFileName(file));
			var xml = new XmlDocument();
			xml.Load(file);
			Assert.Equal("7", xml.SelectSingleNode("XML/HEADER/ID_CONTRACTOR_TO").InnerText);
		}
	}
}
