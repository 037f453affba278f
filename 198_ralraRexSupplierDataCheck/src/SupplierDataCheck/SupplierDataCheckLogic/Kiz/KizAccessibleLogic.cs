/*
 * Decides whether the marking codes of a lot item are in an accessible state. The
 * SET_KIZ_READY_STATE option is read once in the constructor, and each lot's original invoice
 * quantity comes from a stored procedure. An item passes if its original codes match both the
 * original invoice quantity and its current quantity and are all accessible. It also passes if its
 * current codes match its quantity and are all accessible. Otherwise the message reports the
 * original quantity, the number of original codes and how many of them are accessible.
 */
using ralraRex.BusinessObjects.SysOptions;
using System.Collections.Generic;
using ralraRex.CommonEx;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using System.Linq;
using System;
using System.Data.SqlClient;

using global::Dapper;
using System.Data;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.Kiz
{
    /// <summary>
    /// Проверка доступа к КИЗам партии
    /// </summary>
    public class KizAccessibleLogic : ISupplierDataCheckLogic
    {
        /// <summary>
        /// Read once per instance, so a later change to the option is seen only by instances
        /// created after it.
        /// </summary>
        private readonly SysOptionSetKizReadyState _kizReadyStateOption;

        public KizAccessibleLogic()
        {
            _kizReadyStateOption = SysOption.GetValue<SysOptionSetKizReadyState>("SET_KIZ_READY_STATE");
        }

        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;
            var details = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            if (details == null)
            {
                // Проверка только для entity документов
                return;
            }

            var invoiceItem = item as ILotInfo;
            if (invoiceItem == null)
            {
                // Проверка только для потомков ILotInfo
                return;
            }

            if (!invoiceItem.IsKiz)
            {
                return;
            }

            var itemKiz = item as ISimpleKizEntity;
            if (itemKiz == null)
            {
                return;
            }

            // The original quantity is fetched before either path is tried, so every marked item
            // costs at most one procedure call per lot and instance.
            var originalQuantity = GetOriginalInvoiceQuantityEx(invoiceItem.IdLot);
            // Materialized once because it is used for the length test, the state test and the
            // count in the message.
            var kizOrigin = item.KizOrigin.ToArray();

            // Для остатков проверку не выполняем, отсутствует информация об изначальных КИЗах
            // сравним только длину
            if (itemKiz.QUANTITY == originalQuantity
                && itemKiz.QUANTITY == kizOrigin.Length 
                && kizOrigin.All(IsAccessable))
            {
                return;
            }

            // The second path compares the quantity with the number of current codes, not with
            // their summed quantities.
            if (itemKiz.QUANTITY == itemKiz.Kiz.Count && itemKiz.Kiz.All(IsAccessable))
            {
                return;
            }
            
            message = SysMessage.GetMessage(
                "DATA_CONTROL_CHK_KIZ_ACCESSIBLE", 
                originalQuantity,
                kizOrigin.Length,
                kizOrigin.Count(this.IsAccessable));
            summaryMessage = message;
        }

        private bool IsSimpleModeActive()
        {
            return _kizReadyStateOption.SelectedStageValue == MdlpExchangeStage.Simple;
        }

        /// <summary>
        /// The STATE comparison ignores case. PROC is always accessible, HOLD counts only in simple
        /// exchange mode, and any other state is not accessible.
        /// </summary>
        private bool IsAccessable(KizItem kizItem)
        {
            if (kizItem.STATE.Equals("PROC", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (IsSimpleModeActive() && kizItem.STATE.Equals("HOLD", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Filled on the first request for a lot id and never cleared, so each lot is queried at
        /// most once per instance.
        /// </summary>
        private readonly Dictionary<long, decimal> _cache = new Dictionary<long, decimal>();

        private decimal GetOriginalInvoiceQuantityEx(long idLot)
        {
            if (_cache.ContainsKey(idLot))
            {
                return _cache[idLot];
            }

            decimal quantity = GetOriginalInvoiceQuantity(idLot);
            _cache.Add(idLot, quantity);
            return quantity;
        } 

        /// <summary>
        /// Оригинальное количество лота в накладной
        /// </summary>
        /// <param name="idLot"></param>
        /// <returns></returns>
        private static decimal GetOriginalInvoiceQuantity(long idLot)
        {
            decimal quantity = 0;
            string sql = "EXEC USP_GetOriginalInvoiceQuantity @IdLot";
            using (SqlConnection connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.Open();
                // QueryFirst throws if the procedure returns no row, so a lot without a result
                // makes the whole Check call throw.
                quantity = connection.QueryFirst<decimal>(sql, new { IdLot = idLot });
            }

            return quantity;
        }
    }
}
