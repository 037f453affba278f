using System;
using System.Xml;
using ralraRex.Interfaces;
using Xunit;

namespace ralraRex.Interfaces.Tests
{
	public class ValueTests
	{
		[Fact]
		public void EmptyValuesGoToTheDatabaseAsNull()
		{
			Assert.Equal(DBNull.Value, DateTime.MinValue.ParamValue());
			Assert.Equal(DBNull.Value, Guid.Empty.ParamValue());
			Assert.Equal(DBNull.Value, ((object)null).ParamValue());
			Assert.Equal(0L, 0L.ParamValue());
			Assert.False(Utils.ValueIsNull(new DateTime(2020, 1, 1)));
		}

		[Fact]
		public void GettersTurnNullsIntoDefaultsAndReadEitherDecimalSeparator()
		{
			Assert.Equal(0, Utils.GetLong(DBNull.Value));
			Assert.Equal(12, Utils.GetLong("12"));
			Assert.Equal(0, Utils.GetLong("abc"));
			Assert.Equal(1.5m, Utils.GetDecimal("1,5"));
			Assert.Equal(1.5m, Utils.GetDecimal("1.5"));
			Assert.Equal(string.Empty, Utils.GetString(null));
			Assert.True(Utils.GetBool("1"));
			Assert.False(Utils.GetBool(DBNull.Value));
			Assert.Equal(new DateTime(2000, 1, 1), Utils.GetDate("01.01.2000"));
			Assert.Equal(new DateTime(2021, 5, 6), Utils.GetDate(new DateTime(2021, 5, 6, 13, 14, 15)));
		}

		[Fact]
		public void XmlGettersReadAttributesAndElements()
		{
			var doc = new XmlDocument();
			doc.LoadXml("<Reference PropertyName=\"ID_GOODS\" NeedLoad=\"true\"><Code>M1</Code></Reference>");
			Assert.Equal("ID_GOODS", Utils.GetString(doc.DocumentElement, "@PropertyName"));
			Assert.True(Utils.GetBool(doc.DocumentElement, "@NeedLoad"));
			Assert.Equal("M1", Utils.GetString(doc.DocumentElement, "Code"));
			Assert.Equal(string.Empty, Utils.GetString(doc.DocumentElement, "@Missing"));
		}

		[Theory]
		[InlineData("SAVE", EDocumentState.Saved)]
		[InlineData("proc", EDocumentState.Processed)]
		[InlineData("DEL", EDocumentState.Deleted)]
		[InlineData("", EDocumentState.NotSaved)]
		[InlineData("UNKNOWN", EDocumentState.NotSaved)]
		public void DocumentStateReadsTheStoredMnemocode(string mnemocode, EDocumentState state)
		{
			Assert.Equal(state, new DocumentState(mnemocode).State);
		}

		[Fact]
		public void EveryNameOfASavedDocumentIsStoredAsSave()
		{
			Assert.Equal("SAVE", new DocumentState(EDocumentState.UNPOSTED).Mnemocode);
			Assert.Equal("SAVE", new DocumentState(EDocumentState.dsProjected).Mnemocode);
			Assert.Equal("PROC", new DocumentState(EDocumentState.Committed).Mnemocode);
			Assert.Null(new DocumentState(EDocumentState.NotSaved).Mnemocode);
		}

		[Fact]
		public void TypesAreFoundByNameInTheLoadedAssemblies()
		{
			Assert.Equal(typeof(ServerPluginBase), Utils.GetType("ralraRex.Interfaces.ServerPluginBase"));
			Assert.Null(Utils.GetType("ralraRex.Interfaces.NoSuchType"));
			Assert.Contains(typeof(ServerPluginBase), Utils.GetDirTypes(typeof(IServerPluginBase), new[] { typeof(ServerPluginBase).Assembly }));
		}
	}
}
