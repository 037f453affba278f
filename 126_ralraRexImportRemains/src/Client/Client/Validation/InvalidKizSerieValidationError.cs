/*
 * Checks an item's Kiz entries against its series number and best-before date, read through
 * ISeriesItem. Both message fields are passed by reference to GTINUtilsEx, which fills them.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ImportRemains.Server;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.ImportRemains.Client.Client.Validation {
	internal class InvalidKizSerieValidationError : BaseSummaryValidationError {
		public InvalidKizSerieValidationError(IMPORT_REMAINS_ITEM item) {
			var si = (ISeriesItem)item;
			GTINUtilsEx.KizItemSerieValidate(Kz.UI, item.Kiz, si.SeriesNumber, si.BestBefore, ref _message, ref _summaryMessage);
		}
	}
}
