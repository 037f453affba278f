/*
 * Checks one act item against a revaluation request, evaluating one rule per call as chosen by the
 * validation type. Each rule returns Valid, Invalid or NotApplied. On Invalid it fills a per-row
 * message and, for most rules, a summary message for a list of rows. Most item rules look up the
 * request line by goods id and global lot id and return NotApplied when no line matches, so they
 * bind only items the request covers. The public overloads differ only in whether the
 * duplicate-lot rule first checks the module license.
 */
using System;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.ActRevaluation2.Properties;
using ralraRex.MetaData;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
    public class RevaluationRequestValidator
    {
        /// <summary>
        /// Always passes checkLicense as true, so an unlicensed module makes the duplicate-lot rule
        /// return Valid.
        /// </summary>
        public static RevaluationRequestValidationResult IsValid(RevaluationRequestValidationType type, RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
       
            return IsValidDo(type, args, true, out message, out summaryMessage);
        }
        public static RevaluationRequestValidationResult IsValidDo(RevaluationRequestValidationType type, RevaluationRequestValidationArgs args, bool checkLicense, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
       
            // This test comes before the dispatch, so a missing request gives NotApplied even for
            // a type the switch does not handle.
            if (args.Request == null)
                return RevaluationRequestValidationResult.NotApplied;

            switch (type)
            {
                case RevaluationRequestValidationType.CheckRecipient:
                    return CheckRecipient(args, out message, out summaryMessage);
                case RevaluationRequestValidationType.CheckAdprice:
                    return CheckAdprice(args, out message, out summaryMessage);
                case RevaluationRequestValidationType.CheckPrice:
                    return CheckPrice(args, out message, out summaryMessage);
                case RevaluationRequestValidationType.CheckMinBestBefore:
                    return CheckMinBestBefore(args, out message, out summaryMessage);
                case RevaluationRequestValidationType.CheckMaxBestBefore:
                    return CheckMaxBestBefore(args, out message, out summaryMessage);
                case RevaluationRequestValidationType.CheckAllowPriceUp:
                    return CheckAllowPriceUp(args, out message, out summaryMessage);
                case RevaluationRequestValidationType.CheckGoods:
                    return CheckGoods(args, out message, out summaryMessage);
                case RevaluationRequestValidationType.CheckDisassembled:
                    return CheckDisassembled(args, out message, out summaryMessage);
                case RevaluationRequestValidationType.CheckDuplicateRequestLots:
                    // Если интеграция не проставит факт лицензирования модуля,
                    // то можно проверить её наличие и не делать проверку на указание партий, если её нет.
                    if (checkLicense && !LicenseChecker.TryModuleLicensed(LicensedModules.RevaluationRequest))
                        return RevaluationRequestValidationResult.Valid;

                    return CheckDuplicateRequestLots(args, out  message, out summaryMessage);
                default:
                    // Reached only when a request is present and the type matches none of the
                    // cases.
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// With checkLicense false the duplicate-lot rule always runs, whatever the license state.
        /// </summary>
        public static RevaluationRequestValidationResult IsValid(RevaluationRequestValidationType type, RevaluationRequestValidationArgs args, bool checkLicense, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
       
            return IsValidDo(type, args, checkLicense, out message, out summaryMessage);
        }

        /// <summary>
        /// Unlike the other item rules, a missing request line counts as Invalid here, not
        /// NotApplied.
        /// </summary>
        private static RevaluationRequestValidationResult CheckGoods(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
            var item = args.Request.GetItem(args.Item.IdGoods, args.Item.IdLotGlobal);
            if (item != null)
            {
                return RevaluationRequestValidationResult.Valid;
            }

            message = "Товар не указан в заявке на переоценку";
            summaryMessage = "Некоторые товары не указаны в заявке на переоценку";
            return RevaluationRequestValidationResult.Invalid;
        }
        private static RevaluationRequestValidationResult CheckAllowPriceUp(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
            var item = args.Request.GetItem(args.Item.IdGoods, args.Item.IdLotGlobal);
            if (item == null)
            {
                return RevaluationRequestValidationResult.NotApplied;
            }

            // The rule passes when the request allows price increases or the new price does not
            // exceed the original. For example, an original of 100 and a new price of 95 passes,
            // and 105 fails unless AllowPriceUp is set.
            if (item.AllowPriceUp || (args.Item.OriginalPriceSal >= args.Item.PriceSal))
            {
                return RevaluationRequestValidationResult.Valid;
            }

            message = "Переоценка вверх для этого товара запрещена в заявке на переоценку";
            summaryMessage = "Переоценка вверх для некоторых товаров запрещена в заявке на переоценку";
            return RevaluationRequestValidationResult.Invalid;
        }

        private static RevaluationRequestValidationResult CheckMinBestBefore(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
            // An item without a best-before date passes without any lookup.
            if (args.Item.BestBefore == DateTime.MinValue)
            {
                return RevaluationRequestValidationResult.Valid;
            }
            var item = args.Request.GetItem(args.Item.IdGoods, args.Item.IdLotGlobal);
            if (item == null)
            {
                return RevaluationRequestValidationResult.NotApplied;
            }
            var minDate = item.MinBestBefore.Date;
            // A request line without a minimum date imposes no limit.
            if (minDate == DateTime.MinValue)
            {
                return RevaluationRequestValidationResult.Valid;
            }

            var bb = args.Item.BestBefore.Date;
            // Both sides are compared by date only, and the test is inclusive, so an item expiring
            // on the minimum date itself passes.
            if ((minDate <= bb) || (bb == DateTime.MinValue))
            {
                return RevaluationRequestValidationResult.Valid;
            }

            message = "Срок годности меньше минимального срока годности, указанного в заявке на переоценку";
            summaryMessage = "Некоторые товары имеют срок годности меньше минимального, указанного в заявке на переоценку";
            return RevaluationRequestValidationResult.Invalid;
        }

        private static RevaluationRequestValidationResult CheckMaxBestBefore(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
            if (args.Item.BestBefore == DateTime.MinValue)
            {
                return RevaluationRequestValidationResult.Valid;
            }

            var item = args.Request.GetItem(args.Item.IdGoods, args.Item.IdLotGlobal);
            if (item == null)
            {
                return RevaluationRequestValidationResult.NotApplied;
            }
            var maxDate = item.MaxBestBefore.Date;
            // A request line without a maximum date imposes no limit.
            if (maxDate == DateTime.MinValue)
            {
                return RevaluationRequestValidationResult.Valid;
            }

            var bb = args.Item.BestBefore.Date;
            // The test is inclusive and by date only, so an item expiring exactly on the maximum
            // date passes.
            if ((maxDate >= bb) && (bb != DateTime.MinValue))
            {
                return RevaluationRequestValidationResult.Valid;
            }

            // Separates a date past the maximum from a date whose day part equals
            // DateTime.MinValue, so each case gets its own message.
            if (bb != DateTime.MinValue)
            {
                message = "Срок годности больше максимального срока годности, указанного в заявке на переоценку";
                summaryMessage = "Некоторые товары имеют срок годности больше максимального, указанного в заявке на переоценку";
            }
            else
            {
                message = "Не задан срок годности";
                summaryMessage = "Для некоторых товаров не задан срок годности";
            }
            return RevaluationRequestValidationResult.Invalid;
        }

        private static RevaluationRequestValidationResult CheckPrice(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
            
            // Applies only to price-type requests, and automatic requests are skipped.
            if (args.Request.Request.RequestType != RevaluationRequestType.Price) return RevaluationRequestValidationResult.NotApplied;
            if (args.Request.Request.Auto != null && args.Request.Request.Auto.Value) return RevaluationRequestValidationResult.NotApplied;

            var item = args.Request.GetItem(args.Item.IdGoods, args.Item.IdLotGlobal);
            if (item == null) return RevaluationRequestValidationResult.NotApplied;
            
            // The request price is scaled to the item's fraction and rounded to two places, with
            // midpoints going to the even digit. For example, 120.00 * 1 / 3 gives 40.00, so only
            // an item price of exactly 40.00 is Valid.
            var priceSal = Math.Round(item.PriceSal * args.Item.Numerator /args.Item.Denominator, 2);
            
            if (priceSal == args.Item.PriceSal)
            {
                return RevaluationRequestValidationResult.Valid;
            }

            message = string.Format("Неверная цена. Ожидается {0:n2}", priceSal);
            summaryMessage = "Для некоторых строк документа указана неверная цена";
            return RevaluationRequestValidationResult.Invalid;
        }

        private static RevaluationRequestValidationResult CheckAdprice(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            if (args.Request.Request.RequestType != RevaluationRequestType.Adprice)
                return RevaluationRequestValidationResult.NotApplied;

            var item = args.Request.GetItem(args.Item.IdGoods, args.Item.IdLotGlobal);
            if (item == null)
                return RevaluationRequestValidationResult.NotApplied;

            // The item's markup is truncated, not rounded, to two places before the exact
            // comparison. For example, 12.349 becomes 12.34 and matches a request value of 12.34,
            // while 12.35 does not.
            if ((Math.Floor(args.Item.AdpriceSal * 100) / 100) == item.AdpriceSal)
            {
                return RevaluationRequestValidationResult.Valid;
            }

            message = string.Format("Неверная наценка. Ожидается {0}", item.AdpriceSal);
            summaryMessage = "Для некоторых строк документа указана неверная наценка";
            return RevaluationRequestValidationResult.Invalid;
        }

        private static RevaluationRequestValidationResult CheckRecipient(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
            // Valid as soon as any recipient id equals the act's contractor. An empty recipient
            // list is therefore Invalid, and only the row message is set.
            foreach (var recipient in args.Request.Request.Recipients)
            {
                if (recipient.Id == args.Act.IdContractor) return RevaluationRequestValidationResult.Valid;
            }
            message = "Заявка на перемещение предназначена для другой аптеки";
            return RevaluationRequestValidationResult.Invalid;
        }

        private static RevaluationRequestValidationResult CheckDisassembled(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
            var item = args.Request.GetItem(args.Item.IdGoods, args.Item.IdLotGlobal);
            if (item == null)
            {
                return RevaluationRequestValidationResult.NotApplied;
            }

            if (item.AllowDisassembled)
            {
                return RevaluationRequestValidationResult.Valid;
            }

            // An item counts as divided unless both numerator and denominator are 1. For example,
            // 1/2 fails unless the request line allows divided goods.
            if ((args.Item.Denominator == 1) && (args.Item.Numerator == 1))
            {
                return RevaluationRequestValidationResult.Valid;
            }

            message = "Переоценка деленого товара запрещена в заявке на переоценку";
            summaryMessage = "Для некоторых товаров переоценка деленого товара запрещена в заявке на переоценку";
            return RevaluationRequestValidationResult.Invalid;
        }

        private static RevaluationRequestValidationResult CheckDuplicateRequestLots(RevaluationRequestValidationArgs args, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            // Checks by the request id and the item's global lot, with an empty Guid as the second
            // argument. The explicit cast means args.Item must be a RevaluationRequestPricingItem,
            // or an InvalidCastException is thrown.
            var hasDuplicates = ActRevaluationItemUtils.CheckDuplicateBaseRevaluationRequest(
                args.Request.Request.ID_REVALUATION_REQUEST,
                Guid.Empty,
                ((RevaluationRequestPricingItem)args.Item).IdLotGlobal);

            if (!hasDuplicates)
                return RevaluationRequestValidationResult.Valid;

            // Both texts come from the project resources rather than literals.
            message = Properties.Resources.CheckDuplicateBaseRevaluationRequest_Message;
            summaryMessage = Properties.Resources.CheckDuplicateBaseRevaluationRequest_SummaryMessage;
            return RevaluationRequestValidationResult.Invalid;
        }
    }
}
