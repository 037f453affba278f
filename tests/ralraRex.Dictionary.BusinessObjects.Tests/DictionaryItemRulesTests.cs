using System.Xml;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
using Xunit;

namespace ralraRex.Dictionary.BusinessObjects.Tests
{
	/// <summary>
	/// The computed members of the dictionary items.
	/// </summary>
	public class DictionaryItemRulesTests
	{
		[Fact]
		public void ScalingValueIsThePartOfThePackage()
		{
			Assert.Equal(0.1, new SCALING_RATIO { NUMERATOR = 1, DENOMINATOR = 10 }.ScalingValue, 10);
			Assert.Equal(0, new SCALING_RATIO { NUMERATOR = 1, DENOMINATOR = 0 }.ScalingValue);
		}

		[Fact]
		public void KeywordsAreTheWordsOfTheKeywordsText()
		{
			Assert.Equal(new[] { "аспирин", "боль", "жар" }, new CATEGORICAL_GROUP { KEYWORDS = "аспирин, боль;;жар " }.Keywords);
			Assert.Empty(new GOODS_CLASSIFIER().Keywords);
		}

		[Fact]
		public void EnumerationAttributeListsItsValues()
		{
			ATTRIBUTE attribute = new ATTRIBUTE { TYPE = "ENUM", ENUM_VALUES = "<ITEM>красный</ITEM><ITEM>синий</ITEM>" };

			Assert.Equal(new[] { "красный", "синий" }, attribute.GetEnumValues());
			Assert.Empty(new ATTRIBUTE().GetEnumValues());
		}

		[Fact]
		public void GoodsWritesItsDetailsOnlyWhenAsked()
		{
			GOODS goods = new GOODS { ID_GOODS = 7, NAME = "Аспирин" };
			goods.BARCODELIST.Add(new BAR_CODE { ID_GOODS = 7, CODE = "4601234567890" });
			XmlDocument doc = new XmlDocument();
			XmlNode plain = doc.AppendChild(doc.CreateElement("ROW"));
			goods.ToXml(doc, plain);
			XmlNode full = doc.CreateElement("ROW");
			goods.ToXml(doc, full, true);

			Assert.Equal("7", plain.SelectSingleNode("ID_GOODS").InnerText);
			Assert.Null(plain.SelectSingleNode("BAR_CODE"));
			Assert.Equal("4601234567890", full.SelectSingleNode("BAR_CODE/CODE").InnerText);
			Assert.Equal(7, goods.ObjectId);
		}
	}
}
