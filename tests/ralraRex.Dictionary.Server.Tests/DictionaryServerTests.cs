/*
 * Checks the dictionary server's business logic without a database: BLProvider returns each
 * published non-abstract plugin type by its full name, goods and keyword-filter methods reject
 * empty input, two Save methods carry the save-right attribute, and SQL-bound calls fail at the
 * connection or report it in their result.
 */
using System;
using System.Linq;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server.GoodsForMindBox;
using ralraRex.Interfaces;
using Xunit;

namespace ralraRex.Dictionary.Server.Tests
{
	public class DictionaryServerTests
	{
		[Fact]
		public void BusinessLogicIsHandedOutByItsTypeName()
		{
			Type[] published = ralraRex.Interfaces.Utils.GetDirTypes(typeof(IServerPluginBase), new[] { typeof(CONTRACTOR_BL).Assembly })
				.Where(t => !t.IsAbstract).ToArray();

			// Without this, an empty type list would let the loop below pass with nothing checked.
			Assert.Contains(typeof(SCALING_RATIO_BL), published);
			foreach (Type type in published)
				Assert.IsType(type, BLProvider.Instance.GetBL(type.FullName));
			// CONTRACTOR finds its group list by this name.
			Assert.Same(BLProvider.Instance.GetBL(typeof(CONTRACTOR_2_CONTRACTOR_GROUP_BL)),
				BLProvider.Instance.GetBL("ralraRex.Dictionary.Server.CONTRACTOR_2_CONTRACTOR_GROUP_BL"));
		}

		[Fact]
		public void GoodsNotYetSavedIsNotUpdated()
		{
			// A new GOODS has a zero id, which Update rejects with a plain Exception.
			var e = Assert.Throws<Exception>(() => new GOODS_BL().Update(new GOODS()));

			Assert.Equal("Идентификатор номенклатуры равен нулю. Изменение записи невозможно!", e.Message);
		}

		[Fact]
		public void FilterWithoutKeywordsLeavesTheGoodsUnfiltered()
		{
			var bl = new CATEGORICAL_GROUPS_BL();
			Guid[] result;

			// Input of separators only gives no keywords, so the method returns false and leaves
			// result null.
			Assert.False(bl.GetGoodsFilteredByKeywords(" ,.;", out result));
			Assert.Null(result);
			Assert.False(bl.GetGoodsFilteredByKeywords(null, out result));
		}

		[Fact]
		public void SavingAUnitOrAPriceCorrectionAsksForTheSaveRight()
		{
			foreach (Type type in new[] { typeof(UNIT_BL), typeof(ASSORT_PLAN_SUP_CORR_BL) })
			{
				var attr = (OperationSecurityTypeAttribute)System.Attribute.GetCustomAttribute(type.GetMethod("Save"), typeof(OperationSecurityTypeAttribute));
				Assert.Equal("Save", attr.Name);
			}
		}

		[Fact]
		public void DeletingAnAtsClassifierLinkReachesTheDatabase()
		{
			// No database here: the delete fails at its SqlClient connection.
			Assert.Throws<InvalidOperationException>(() => new ATS_CLASSIFIER_2_GOODS_BL().Delete(1, true));
		}

		[Fact]
		public void MindBoxFeedThatCannotReadTheGoodsReportsTheFailure()
		{
			// GetFile returns the query failure in LastException instead of throwing it.
			GoodsYmlLoadingResult result = new GoodsYmlLoader().GetFile();

			Assert.False(result.IsSuccessful);
			// No database here: the goods query fails at its SqlClient connection.
			Assert.IsType<InvalidOperationException>(result.LastException);
			Assert.Null(result.LocalPath);
		}
	}
}
