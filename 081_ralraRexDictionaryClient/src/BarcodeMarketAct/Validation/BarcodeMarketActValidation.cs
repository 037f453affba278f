/*
 * Defines the validation rules for a market promotion and its items. Each rule does its check in
 * its constructor. It sets _message, plus _summaryMessage for summary errors, only when the check
 * fails; otherwise the fields stay unassigned. Item rules cover an empty barcode, a barcode with
 * no matching goods, and a barcode repeated within the act. Act rules cover an empty item list, a
 * missing name, a missing start date, a start after the end, and another stored act with the same
 * key fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.BarcodeMarketAct.Validation
{
    #region Validation

    #region MarketActItem

    /// <summary>
    /// A summary error pairs a per-item message with one summary line for the whole list.
    /// </summary>
    internal class MarketActItemEmptyBarcodeValidationError : BaseSummaryValidationError
    {
        public MarketActItemEmptyBarcodeValidationError(MarketActItem item)
        {
            if (string.IsNullOrEmpty(item.BarCode))
            {
                _message = "Не заполнен штрихкод для товара, участвующего в акции";
                _summaryMessage = "Для некоторых товаров, участвующих в акции, не заполнен штрихкод";
            }
        }
    }

    internal class MarketActItemNoGoodsValidationWarning : BaseValidationWarning
    {
        /// <summary>
        /// When saving is true it returns before checking, so this warning appears only while
        /// editing and never blocks a save.
        /// </summary>
        public MarketActItemNoGoodsValidationWarning(MarketActItem item, bool saving)
        {
            if (saving)
                return;

            if (string.IsNullOrEmpty(item.Goods))
            {
                _message = "Товар с таким ШК не найден";
            }
        }
    }

    internal class MarketActItemAlreadyExistsValidationError : BaseSummaryValidationError
    {
        public MarketActItemAlreadyExistsValidationError(MarketAct act, MarketActItem item)
        {
            // Only the boolean result is used; the duplicate found is ignored.
            MarketActItem duplicate;

            if (BarcodeMarketActController.IsDuplicate(act, item, out duplicate))
            {
                _message = "Товар с таким ШК уже подобран";
                _summaryMessage = "В акции заведено несколько одинаковых товаров";
            }
        }
    }

    #endregion

    #region MarketAct

    internal class InvalidMarketActItemsValidationError : BaseValidationError
    {
        public InvalidMarketActItemsValidationError(MarketAct act)
        {
            // Count <= 0 fires only for an empty list.
            if (act.Items.Count <= 0)
            {
                _message = "Не заданы товары, участвующие в акции";
            }
        }
    }
    
    internal class InvalidMarketActNameValidationError : BaseValidationError
    {
        public InvalidMarketActNameValidationError(MarketAct act)
        {
            if (String.IsNullOrEmpty(act.Name))
            {
                _message = "Не задано наименование акции";
            }
        }
    }

    internal class InvalidMarketActDateFromValidationError : BaseValidationError
    {
        public InvalidMarketActDateFromValidationError(MarketAct act)
        {
            // A default DateTime.MinValue is below SqlDateTime.MinValue, so an unset start date
            // fails this check.
            if (act.DateFrom.Date <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                _message = "Не задана дата начала акции";
            }
        }
    }

    internal class InvalidMarketActPeriodValidationError : BaseValidationError
    {
        public InvalidMarketActPeriodValidationError(MarketAct act)
        {
            // Only dates are compared. An unset DateTo skips the check, so a start of the 10th
            // with no end passes, while a start of the 10th with an end of the 5th fails.
            if (act.DateFrom.Date > act.DateTo.Date &&
                act.DateTo > System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                _message = "Неверный период действия акции";
            }
        }
    }

    internal class MarketActExistsValidationError : BaseValidationError
    {
        public MarketActExistsValidationError(MarketAct act)
        {
            // Looks for a different act, by id, with the same name, start date and organizer.
            // ISNULL makes a null organizer match an empty one. The selected value is never read;
            // only whether a row comes back matters.
            object res = CustomDataService.ExecText(
                  @"
SELECT NULL
FROM PBARCODE_MARKET_ACT
WHERE ID_PBARCODE_MARKET_ACT <> @ID
AND NAME = @NAME
AND ISNULL(ORGANIZER,'') = ISNULL(@ORGANIZER,'')
AND DATE_FROM = @DATE_FROM
",
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.Int, act.Id),
                CustomDataService.CreateNullableSqlParameter("@NAME", SqlDbType.VarChar, act.Name),
                CustomDataService.CreateNullableSqlParameter("@ORGANIZER", SqlDbType.VarChar, act.Organizer),
                CustomDataService.CreateNullableSqlParameter("@DATE_FROM", SqlDbType.DateTime, act.DateFrom.Date)
                  ).AsScalar();

            // A null result means no matching act was found, and the rule stays silent.
            if (res == null)
                return;

            _message = "Такая акция уже существует";
        }
    }

    #endregion
    #endregion
}
