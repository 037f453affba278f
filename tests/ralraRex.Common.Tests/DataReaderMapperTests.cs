/*
 * Checks that the mapper from DataMapperFactory fills a nullable int field and a float field from
 * a one-row DataTable reader, and that BindingInfo asks for conversion only when its two types
 * differ.
 */
using System.Data;
using ralraRex.Common.Data;
using Xunit;

namespace ralraRex.Common.Tests
{
	public class DataReaderMapperTests
	{
		public class MappedRow
		{
			public int? QUANTITY;
			public float VAT_RATE;
		}

		/// <summary>
		/// Maps each column name to itself, so column QUANTITY binds to field QUANTITY and VAT_RATE
		/// to VAT_RATE.
		/// </summary>
		private class SameNames : DALCBase.MappingScheme
		{
			public override string Map(string field)
			{
				return field;
			}
		}

		[Fact]
		public void NullableAndRealColumnsAreLoaded()
		{
			var table = new DataTable();
			table.Columns.Add("QUANTITY", typeof(int));
			table.Columns.Add("VAT_RATE", typeof(float));
			table.Rows.Add(5, 1.5f);

			using (IDataReader reader = table.CreateDataReader())
			{
				IDataMapper mapper = DataMapperFactory.Instance.GetDataMapper(typeof(MappedRow), reader, new SameNames(), 1);
				// Read must come before LoadObject so that the reader sits on the one row.
				reader.Read();
				var row = (MappedRow)mapper.LoadObject(reader, 0);

				Assert.Equal(5, row.QUANTITY);
				Assert.Equal(1.5f, row.VAT_RATE);
			}
		}

		[Fact]
		public void BindingNeedsConvertOnlyWhenTypesDiffer()
		{
			// An int paired with a long needs conversion; the same type on both sides does not.
			Assert.True(new BindingInfo("F", "F", typeof(int), typeof(long)).NeedConvert);
			Assert.False(new BindingInfo("F", "F", typeof(int), typeof(int)).NeedConvert);
		}
	}
}
