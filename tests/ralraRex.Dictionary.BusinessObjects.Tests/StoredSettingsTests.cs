using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects.Bonuses;
using Xunit;

namespace ralraRex.Dictionary.BusinessObjects.Tests
{
	/// <summary>
	/// The business objects kept as XML text in settings and columns read back what they wrote.
	/// </summary>
	public class StoredSettingsTests
	{
		[Fact]
		public void ContractorBonusesSurviveTheBonusesColumn()
		{
			CONTRACTOR_ATTRIBUTES attributes = new CONTRACTOR_ATTRIBUTES();
			CONTRACTOR_BONUS bonus = new CONTRACTOR_BONUS { Value = 2.5m, EnabledStores = true, MarginCode = (int)CONTRACTOR_BONUS.EMarginType.BY_DETAIL };
			Guid store = Guid.NewGuid();
			bonus.IdStores.Add(new DB_IDENTIFIER { Guid = store });
			attributes.CONTRACTOR_BONUSES.BONUSES.Add(bonus);

			string xml = CONTRACTOR_ATTRIBUTES.SerializeObject(attributes.CONTRACTOR_BONUSES, false);
			CONTRACTOR_BONUSES read = CONTRACTOR_ATTRIBUTES.DeserializeObject(xml);

			Assert.DoesNotContain("<?xml", xml);
			CONTRACTOR_BONUS readBonus = Assert.Single(read.BONUSES);
			Assert.Equal(2.5m, readBonus.Value);
			Assert.True(readBonus.EnabledStores);
			Assert.Equal((int)CONTRACTOR_BONUS.EMarginType.BY_DETAIL, readBonus.MarginCode);
			Assert.Equal(store, Assert.Single(readBonus.IdStores).Guid);
			Assert.Empty(CONTRACTOR_ATTRIBUTES.DeserializeObject(null).BONUSES);
		}

		[Fact]
		public void ColorPairsSurviveTheSetting()
		{
			List<INT_COLOR_PAIR> pairs = new List<INT_COLOR_PAIR>
			{
				new INT_COLOR_PAIR { Value = 3, Color = Color.FromArgb(255, 10, 20, 30) },
				new INT_COLOR_PAIR { Value = -1, Color = Color.Red }
			};

			List<INT_COLOR_PAIR> read = INT_COLOR_PAIR.ListFromXML(INT_COLOR_PAIR.ListToXML(pairs));

			Assert.Equal(new[] { 3, -1 }, read.ConvertAll(p => p.Value));
			Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), read[0].Color.ToArgb());
			Assert.Equal(Color.Red.ToArgb(), read[1].Color.ToArgb());
			Assert.Empty(INT_COLOR_PAIR.ListFromXML(""));
		}

		[Fact]
		public void ColoringMethodsAreTriedInPriorityOrder()
		{
			ItemColoringPriorities priorities = new ItemColoringPriorities();
			priorities.NeedFreeForLgotaPriority = 0;
			priorities.AcceleratorItemsPriority = 12;

			ItemColoringPriorities read = new ItemColoringPriorities(priorities.ToXML());
			List<ItemColoringPriorities.ColoringMethodRecord> sorted = read.GetMethodsSorted();

			Assert.Equal(ItemColoringPriorities.ColoringMethod.NeedFreeForLgota, sorted[0].method);
			Assert.Equal(ItemColoringPriorities.ColoringMethod.BestBeforeDate, sorted[1].method);
			Assert.Equal(ItemColoringPriorities.ColoringMethod.Accelerator, sorted[sorted.Count - 1].method);
			// A setting written before a method existed keeps that method's default.
			Assert.Equal(11, new ItemColoringPriorities("<ITEM_COLORING_PRIORITIES><ACCELERATOR>4</ACCELERATOR></ITEM_COLORING_PRIORITIES>").NeedFreeForLgotaPriority);
		}

		[Fact]
		public void ProfitRestoreSettingsSurviveTheTaskSettings()
		{
			CHEQUE_ITEM_PROFIT_RESTORE settings = new CHEQUE_ITEM_PROFIT_RESTORE
			{
				RESTORE_TYPE = 2,
				RESTORE_DESTINATION = 1,
				ID_CONTRACTOR_GLOBAL = Guid.NewGuid(),
				AUTO_CALCULATE_DATE = true,
				PERIOD_DAYS = 30,
				MARKET_CODE_LIST = new List<string> { "MM1", " MM2" }
			};
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.AppendChild(doc.CreateElement("SETTINGS"));
			settings.ToXml(root);

			CHEQUE_ITEM_PROFIT_RESTORE read = new CHEQUE_ITEM_PROFIT_RESTORE(root);
			read.CalculateDate();

			Assert.Equal(2, read.RESTORE_TYPE);
			Assert.Equal(1, read.RESTORE_DESTINATION);
			Assert.Equal(settings.ID_CONTRACTOR_GLOBAL, read.ID_CONTRACTOR_GLOBAL);
			Assert.True(read.AUTO_CALCULATE_DATE);
			Assert.Equal(new[] { "MM1", " MM2" }, read.MARKET_CODE_LIST);
			Assert.Equal(DateTime.Today, read.DATE_TO);
			Assert.Equal(DateTime.Today.AddDays(-30), read.DATE_FROM);
		}
	}
}
