/*
 * Builds the error for an act line whose lot is picked into the document more than once. Both
 * messages are set only when ActRevaluationItemUtils.IsDuplicateItem returns true for this
 * document and line.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Ошибка повтора указанных партий
	/// </summary>
	internal class DuplicateLotsValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="item"></param>
		public DuplicateLotsValidationError(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item)
		{
			ACT_REVALUATION2_ITEM dupItem;
			if (ActRevaluationItemUtils.IsDuplicateItem(obj, item, out dupItem))
			{
				_message = "Партия подобрана в документ несколько раз";
				_summaryMessage = "Некоторые партии подобраны в документ несколько раз";
			}
		}
	}
}
