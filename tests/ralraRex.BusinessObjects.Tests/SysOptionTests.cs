/*
 * Round-trips system-option objects through their XML forms and checks the mapping between
 * enumeration groups and their stored ids.
 */
using System;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using Xunit;

namespace ralraRex.BusinessObjects.Tests
{
	public class SysOptionTests
	{
		[Fact]
		public void DataRowItemListComesBackFromItsXml()
		{
			var list = new SysOptionDataRowItemList { PluginMnemocode = "STORE" };
			Guid guid = Guid.NewGuid();
			list.Items.Add(new DataRowItem(5, guid, "S5", "Склад 5"));
			// Guid.Empty and a null text check that missing values survive the round trip.
			list.Items.Add(new DataRowItem(7, Guid.Empty, "S7", null));

			// ToXml followed by FromXml must return the same values, and the null text must stay
			// null rather than become empty.
			SysOptionDataRowItemList read = SysOptionDataRowItemList.FromXml(SysOptionDataRowItemList.ToXml(list));

			Assert.Equal("STORE", read.PluginMnemocode);
			Assert.Equal(2, read.Items.Count);
			Assert.Equal(5, read.Items[0].Id);
			Assert.Equal(guid, read.Items[0].Guid);
			Assert.Equal("Склад 5", read.Items[0].Text);
			Assert.Equal("S7", read.Items[1].Code);
			Assert.Null(read.Items[1].Text);
		}

		[Fact]
		public void OptionPropertiesComeBackFromXmlData()
		{
			// Built from null XML, the property starts from its defaults and is then set by hand.
			var property = new SYS_OPTION_PROPERTY(null)
			{
				ValueType = ESysOptionType.ComboBox,
				MaxLength = 20,
				ComboValues = "A, B,,C",
				IsEncrypted = true
			};

			// XmlData writes the settings out, and a second property built from that text reads
			// them back.
			var read = new SYS_OPTION_PROPERTY(property.XmlData());

			Assert.Equal(ESysOptionType.ComboBox, read.ValueType);
			Assert.Equal(20, read.MaxLength);
			Assert.True(read.IsEncrypted);
			// ComboValues is split on commas and trimmed: "A, B,,C" gives A, B, an empty item and
			// C, so empty entries are kept.
			Assert.Equal(new[] { "A", "B", "", "C" }, read.ComboValues2);
			// An editor type the program does not know keeps the option editable as text.
			Assert.Equal(ESysOptionType.Text, new SYS_OPTION_PROPERTY("<xml><ValueType>NoSuchEditor</ValueType></xml>").ValueType);
		}

		[Fact]
		public void EnumerationGroupsMapToTheirStoredIds()
		{
			// The stored ids skip 8 to 10, so the enum's order is not its id.
			Assert.Equal(11, EEnumerationGroupConvert.GetValue(EEnumerationGroup.InvoiceDocumentType));
			// The reverse mapping of 11 gives the same group back.
			Assert.Equal(EEnumerationGroup.InvoiceDocumentType, EEnumerationGroupConvert.GetEnum(11));
			// An id with no group maps to Empty instead of throwing.
			Assert.Equal(EEnumerationGroup.Empty, EEnumerationGroupConvert.GetEnum(9));
		}
	}
}
