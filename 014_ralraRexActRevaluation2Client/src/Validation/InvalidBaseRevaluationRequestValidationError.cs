/*
 * Flags an act line when ActRevaluationItemUtils.CheckDuplicateBaseRevaluationRequest reports a
 * duplicate base for the document's revaluation request, the act's global id and the line's lot
 * global id. The two constructors run the same check and differ only in how they are gated. The
 * two-argument form needs the Gardelia module license. The three-argument form also runs when
 * autoCreate is true. Both messages come from resources.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Properties;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData;

namespace ralraRex.ActRevaluation2.Client.Validation
{
	/// <summary>
	/// Данные об ошибке повторного использования основания на переоценку для партии.
	/// </summary>
	internal class InvalidBaseRevaluationRequestValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="item"></param>
		public InvalidBaseRevaluationRequestValidationError(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item)
		{
			// A request id of zero or below means there is no base request, so the database check
			// is skipped. The && also keeps the check from running without the license.
			if (LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia) && obj.ID_REVALUATION_REQUEST > 0)
			{
				if (ActRevaluationItemUtils.CheckDuplicateBaseRevaluationRequest(obj.ID_REVALUATION_REQUEST,
				                                                                 obj.ID_ACT_REVALUATION2_GLOBAL,
				                                                                 item.ID_LOT_GLOBAL))
				{
					_message = Properties.Resources.CheckDuplicateBaseRevaluationRequest_Message;
					_summaryMessage = Properties.Resources.CheckDuplicateBaseRevaluationRequest_SummaryMessage;
				}
			}
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="item"></param>
		/// <param name="autoCreate"></param>
		public InvalidBaseRevaluationRequestValidationError(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item, bool autoCreate)
		{
			// A true autoCreate skips the license test entirely. The request id test is kept as a
			// separate nested condition.
			if (autoCreate || LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia))
			{
				if (obj.ID_REVALUATION_REQUEST > 0 )
				{
					if (ActRevaluationItemUtils.CheckDuplicateBaseRevaluationRequest(obj.ID_REVALUATION_REQUEST,
																					 obj.ID_ACT_REVALUATION2_GLOBAL,
																					 item.ID_LOT_GLOBAL))
					{
						_message = Properties.Resources.CheckDuplicateBaseRevaluationRequest_Message;
						_summaryMessage = Properties.Resources.CheckDuplicateBaseRevaluationRequest_SummaryMessage;
					}
				}
			}
		}

	}
}
