/*
 * Warns about defective goods on a line. First it checks whether the line's BestBefore date counts
 * as expired. Otherwise it looks for a cached defect result keyed by item global id, goods id and
 * series. On a cache miss it asks for this one item, or, when the item also implements
 * IOtherItems, queries all sibling items in one batch and searches the result for this line.
 * Messages are set only for an expired date or a found defect.
 */
using System;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Server;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class WarnGoodsDefectLogic : BaseSupplierDataCheckLogic
    {
        /// <summary>
        /// One GOODS_DEFECT_BL is created per logic instance and reused for every item it checks.
        /// </summary>
        private readonly GOODS_DEFECT_BL _goodsDefectBl = new GOODS_DEFECT_BL();

        public override void InnerCheck(ISupplierDataCheckEnvironment environment,
                                        ISupplierDataCheckItem item,
                                        SupplierDataCheckValidationState state,
                                        SupplierDataCheckMessages checkMessages,
                                        IEntityCache cache)
        {
            // Expiry takes precedence: the message includes the BestBefore date, and the defect
            // lookup is skipped.
            if (_goodsDefectBl.ExpiredByDate(item.BestBefore))
            {
                checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_WARN_GOODS_DEFECT_EXPIRED_BY_DATE", item.BestBefore.Date);
                checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_WARN_GOODS_DEFECT_EXPIRED_BY_DATE_S");
                return;
            }

            // A null result means nothing is cached; a cached true or false is used as is.
            var cached = _goodsDefectBl.FindInCache(item.IdItemGlobal, item.IdGoods, item.SeriesNumber);
            bool success;
            if (cached != null)
            {
                success = cached.Value;
            }
            else
            {
                var withOthers = item as IOtherItems;
                if (withOthers == null)
                {
                    success = _goodsDefectBl.AlarmGoodsDefect(item.IdGoods, item.SeriesNumber, item.BestBefore, item.IdItemGlobal);
                }
                else
                {
                    // Duplicate (goods, series, global id) triples are removed before the batch
                    // call. AsParallel does not keep the order, which matters here only because
                    // the result is searched.
                    var toSend = withOthers.GetAllItems().AsParallel()
                        .Select(s => new Tuple<long, string, Guid>(s.IdGoods, s.SeriesNumber, s.IdItemGlobal))
                        .Distinct()
                        .ToList();

                    var idGoodsWithSeries = _goodsDefectBl.GetDefectItems(toSend);

                    // A line matches on goods id and series only, using a case-sensitive
                    // comparison; two null series compare equal. For example, goods 5 with series
                    // "A1" matches a returned (5, "A1") entry whatever its global id.
                    success = idGoodsWithSeries.FirstOrDefault(w => w.Item1 == item.IdGoods && string.Compare(w.Item2, item.SeriesNumber, false) == 0) != null;
                }
            }

            if (!success)
            {
                return;
            }

            checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_WARN_GOODS_DEFECT");
            checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_WARN_GOODS_DEFECT_S");
        }
    }
}
