/*
 * Reports goods whose movement or sale is prohibited, using prohibition data from the entity cache
 * keyed by goods id and a second long value. Nothing runs unless the WareHouse module is licensed.
 * Incoming and outgoing invoices use the key with 0, while movements use the destination
 * IdMovementTo. Each source has its own date rule and its own pair of messages, and other sources
 * produce nothing.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.MetaData;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class MovementOfXGroupGoodsLogic : ISupplierDataCheckLogic
    {
        #region ISupplierDataCheckLogic Members

        /// <inheritdoc />
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        /// <inheritdoc />
        public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            if (!LicenseChecker.TryModuleLicensed(LicensedModules.WareHouse))
            {
                return;
            }

            switch (environment.Source)
            {
                case SupplierDataCheckSource.Invoice:

                    var goodsInfo = cache.GetEntity<SupplierDataCheckMovementXGroup>(Tuple.Create(item.IdGoods, 0L));
                    var xGroupItem = item as IXGroupItem;

                    // Prohibition applies by default. A date only narrows it when the cache holds
                    // a prohibit date and the line implements IXGroupItem with a set order date.
                    // With a prohibit date on day 10, an order on day 5 passes and an order on day
                    // 10 is reported.
                    if (goodsInfo != null && goodsInfo.IsMovementProhibit)
                    {
                        var isProhibit = true;

                        if (goodsInfo.MovementProhibitDate != default && xGroupItem != null)
                        {
                            if (xGroupItem.OrderDate != default)
                            {
                                isProhibit = xGroupItem.OrderDate >= goodsInfo.MovementProhibitDate;
                            }
                        }

                        if (isProhibit)
                        {
                            message = SysMessage.GetMessage("DATA_CONTROL_MOVEMENT_XGROUP_GOODS_FOR_INVOICE");
                            summaryMessage = SysMessage.GetMessage("DATA_CONTROL_MOVEMENT_XGROUP_GOODS_FOR_INVOICE_S");
                        }
                    }
                    break;

                case SupplierDataCheckSource.Movement:

                    var movementXGroup = item as IXGroupItem;

                    // Lines that do not implement IXGroupItem have no destination, so they are
                    // skipped.
                    if (movementXGroup == null)
                    {
                        break;
                    }

                    goodsInfo = cache.GetEntity<SupplierDataCheckMovementXGroup>(Tuple.Create(item.IdGoods, movementXGroup.IdMovementTo));

                    if (goodsInfo != null && goodsInfo.IsMovementProhibit)
                    {
                        // Unlike the invoice case, an unset prohibit date means no report here.
                        if (goodsInfo.MovementProhibitDate != default)
                        {
                            // The date comes from the cached record, not the line: its order date,
                            // or its invoice date when the order date is unset. With neither set,
                            // nothing is reported.
                            var date = goodsInfo.OrderDate == default ? goodsInfo.InvoiceDate : goodsInfo.OrderDate;

                            if (date != default && date >= goodsInfo.MovementProhibitDate)
                            {
                                message = SysMessage.GetMessage("DATA_CONTROL_MOVEMENT_XGROUP_GOODS_FOR_MOVEMENT");
                                summaryMessage = SysMessage.GetMessage("DATA_CONTROL_MOVEMENT_XGROUP_GOODS_FOR_MOVEMENT_S");
                            }
                        }
                    }
                    break;

                case SupplierDataCheckSource.InvoiceOut:

                    // Only lines tied to a lot (a non-empty IdLotGlobal) are checked, and only
                    // against the realization flag.
                    if (item.IdLotGlobal != Guid.Empty)
                    {
                        goodsInfo = cache.GetEntity<SupplierDataCheckMovementXGroup>(Tuple.Create(item.IdGoods, 0L));

                        if (goodsInfo != null && goodsInfo.IsRealizationProhibit)
                        {
                            message = SysMessage.GetMessage("DATA_CONTROL_MOVEMENT_XGROUP_GOODS_FOR_INVOICE_OUT");
                            summaryMessage = SysMessage.GetMessage("DATA_CONTROL_MOVEMENT_XGROUP_GOODS_FOR_INVOICE_OUT_S");
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
