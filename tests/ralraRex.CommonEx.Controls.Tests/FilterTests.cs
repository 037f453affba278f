using System;
using System.Xml;
using ralraRex.CommonEx.ComboFilter;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.GoodsConcurrence;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.MetaData.Client;
using Xunit;

namespace ralraRex.CommonEx.Controls.Tests
{
	/// <summary>
	/// Filters turn their values into the conditions the journal queries read.
	/// </summary>
	public class FilterTests
	{
		[Fact]
		public void SwitchedOnConditionsAreJoinedWithAnd()
		{
			using (SwitchFilterHost host = new SwitchFilterHost())
			{
				MultiSelectFilter stores = new MultiSelectFilter { FieldName = "ID_STORE" };
				MultiSelectFilter groups = new MultiSelectFilter { FieldName = "ID_GOODS", LinkTableName = "GOODS_2_GROUP", LinkTableId = "ID_GOODS_GROUP" };
				host.AddFilter("Склад", stores);
				host.AddFilter("Группы", groups);
				stores.SetSelected(new[] { new DataRowItem(3, Guid.Empty, null, "Склад 3"), new DataRowItem(5, Guid.Empty, null, "Склад 5") });
				groups.SetSelected(new[] { new DataRowItem(9, Guid.Empty, null, "Группа") });

				Assert.Null(host.WhereSection);
				host.Activate("Склад", true);
				host.Activate("Группы", true);
				Assert.Equal("(ID_STORE IN (3, 5)) AND (ID_GOODS IN (SELECT ID_GOODS FROM dbo.GOODS_2_GROUP WHERE ID_GOODS_GROUP IN (9)))", host.WhereSection);

				string saved = host.ToXML();
				host.Reset();
				Assert.Null(host.WhereSection);
				host.FromXML(saved);
				Assert.Equal("(ID_STORE IN (3, 5)) AND (ID_GOODS IN (SELECT ID_GOODS FROM dbo.GOODS_2_GROUP WHERE ID_GOODS_GROUP IN (9)))", host.WhereSection);
			}
		}

		[Fact]
		public void GoodsNamesSplitIntoDistinctKeywords()
		{
			Assert.Equal(new[] { "Аспирин", "Упса", "500мг" }, Concurence.SplitIntoKeywords("Аспирин (Упса) 500мг, аспирин"));
			Assert.Empty(Concurence.SplitIntoKeywords("  ,. "));

			System.Data.SqlClient.SqlParameter[] parameters;
			string sql = Concurence.BuildPrepareCommand(new[] { "50%", "Упса" }, out parameters);
			Assert.Contains("g.NAME LIKE @k0 AND g.NAME LIKE @k1", sql);
			Assert.Equal("%50[%]%", parameters[0].Value);
		}

		[Fact]
		public void StockFilterSendsOnlyEnabledValues()
		{
			using (UCStockFilter filter = new UCStockFilter())
			{
				filter.StoreId = 12;
				filter.ContractorId = 4;
				filter.ContractorEnabled = false;
				filter.StockFilterDocumentType = StockFilterDocumentType.Movement;
				filter.SetFilterText(QuickStockFilterType.Barcode, "4600702002416");

				XmlDocument values = filter.GetValues();
				Assert.Equal("12", values.SelectSingleNode("XML/ID_STORE").InnerText);
				Assert.Null(values.SelectSingleNode("XML/ID_CONTRACTOR"));
				Assert.Equal("Movement", values.SelectSingleNode("XML/DOCUMENT_TYPE").InnerText);
				Assert.Equal("BarCode", values.SelectSingleNode("XML/FILTER_TYPE").InnerText);
				Assert.Null(values.SelectSingleNode("XML/OFF_BALANCE"));

				filter.BalanceOffBalance = EBalanceOffBalance.OffBalanceOnly;
				Assert.Equal("1", filter.GetValues().SelectSingleNode("XML/OFF_BALANCE").InnerText);
			}
		}
	}
}
