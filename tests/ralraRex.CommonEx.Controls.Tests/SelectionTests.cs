using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.CommonEx.Controls.Tests
{
	/// <summary>
	/// What the selection controls accept and hand back.
	/// </summary>
	public class SelectionTests
	{
		[Fact]
		public void TypedTextMatchesDictionaryRowsByTheLikeOption()
		{
			Assert.True(MetaPluginDictionarySelectControl.TextMatches("Аспирин Упса", "асп", ELikeTextOption.StartWith));
			Assert.False(MetaPluginDictionarySelectControl.TextMatches("Аспирин Упса", "упс", ELikeTextOption.StartWith));
			Assert.True(MetaPluginDictionarySelectControl.TextMatches("Аспирин Упса", "упс", ELikeTextOption.LikeFull));
			Assert.True(MetaPluginDictionarySelectControl.TextMatches("Аспирин Упса", "УПСА", ELikeTextOption.EndWith));
			Assert.False(MetaPluginDictionarySelectControl.TextMatches("Аспирин Упса", "аспирин", ELikeTextOption.None));
		}

		private static DataRow InvoiceRow(DataTable table, long id, string number)
		{
			return table.Rows.Add(id, Guid.NewGuid(), number, new DateTime(2020, 3, 5));
		}

		[Fact]
		public void BaseDocumentIsTheOneChosenOrSeveral()
		{
			BaseDocumentTypeDescription invoice = new BaseDocumentTypeDescription(BaseDocumentType.Invoice);
			DataTable table = new DataTable();
			table.Columns.Add("ID_INVOICE", typeof(long));
			table.Columns.Add("ID_INVOICE_GLOBAL", typeof(Guid));
			table.Columns.Add("MNEMOCODE", typeof(string));
			table.Columns.Add("DOCUMENT_DATE", typeof(DateTime));
			DataRow first = InvoiceRow(table, 7, "П-7");
			DataRow second = InvoiceRow(table, 8, "П-8");

			DataRowItem item;
			Assert.True(invoice.ParseRow(first, out item));
			Assert.Equal("Приходная накладная № П-7 от 05.03.2020", item.Text);
			Assert.True(invoice == BaseDocumentType.IncomingInvoice);
			Assert.Equal(BaseDocumentType.Invoice, BaseDocumentTypeDescription.GetDocumentType("invoice"));

			DataRowItem one = new BaseDocumentSelectValuesChangedEventArgs(invoice, new List<DataRow> { first }, null).CalculateEffectiveBaseDocumentValue(true);
			Assert.Equal(7, one.Id);
			DataRowItem other = new BaseDocumentSelectValuesChangedEventArgs(invoice, new List<DataRow> { second }, one).CalculateEffectiveBaseDocumentValue(false);
			Assert.Equal(Guid.Empty, other.Guid);
			Assert.Equal("Приходная накладная: несколько документов", other.Text);
			Assert.Same(one, new BaseDocumentSelectValuesChangedEventArgs(invoice, new List<DataRow>(), one).CalculateEffectiveBaseDocumentValue(false));
			Assert.Null(new BaseDocumentSelectValuesChangedEventArgs(invoice, new List<DataRow>(), one).CalculateEffectiveBaseDocumentValue(true));
		}

		[Fact]
		public void StoreTypesAreIncludedOrExcluded()
		{
			StoreTypeFilter filter = new StoreTypeFilter { SelectedStoreTypes = new[] { new DataRowItem(0, Guid.NewGuid(), "MAIN", "Основной") } };

			Assert.False(filter.Accepts("main"));
			filter.IncludeSelectedStoreTypes = true;
			Assert.True(filter.Accepts("MAIN"));
			Assert.False(filter.Accepts("CLM"));
			Assert.True(new StoreTypeFilter().Accepts("CLM"));
		}

		private enum Period
		{
			[EnumDescription("15 дней")]
			D15 = 1,
			[EnumDescription("30 дней")]
			D30 = 2
		}

		[Fact]
		public void EnumListShowsDescriptionsAndReturnsValues()
		{
			using (EnumComboBox combo = new EnumComboBox())
			{
				combo.AddItems<Period>();
				Assert.Null(combo.GetSelectedItem<Period>());
				combo.SelectedIndex = 1;

				Assert.Equal("30 дней", combo.Text);
				Assert.Equal(Period.D30, combo.GetSelectedItem<Period>());
				Assert.Null(combo.GetSelectedItem<ELikeTextOption>());
			}
		}
	}
}
