/*
 * Checks that the marking codes on a document item add up to the item's quantity, but only for
 * suppliers whose acceptance type equals the one passed in. Check uses type 1, and
 * KizGtinDirectAcceptLogic reuses GetMessage with type 0. The supplier's type comes from the
 * document when set, otherwise from the CONTRACTOR table. The INVOICE_CONTROL_CHK_KIZ_QUANTITY
 * option decides which item quantity is compared. Items in external stores, unmarked items and
 * documents without a positive supplier pass.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.Kiz
{
    using System.Data.SqlClient;
    using System.Linq;

    using ralraRex.CommonEx;
    using ralraRex.Dictionary.Server.Caching;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.MetaData.Cache;
    using ralraRex.MetaData.Server;
    using ralraRex.SupplierDataCheck.Interfaces;
    using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

    using global::Dapper;
    using ralraRex.BusinessObjects.SysOptions;
    using ralraRex.Kiz.Extensions;

    /// <summary>
    /// Проверка в документе КИЗов в режиме возвратного акцепта
    /// </summary>
    public class KizGtinBackAcceptLogic : ISupplierDataCheckLogic
    {
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        public virtual void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            GetMessage(environment, item, 1, "DATA_CONTROL_CHK_KIZ_GTIN_BACK_ACCEPT", out message, out summaryMessage);
        }

        protected void GetMessage(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, short acceptionType, string messageCode, out string message, out string summaryMessage)
        {
            var details = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            if (details != null)
            {
                if (details.IdSupplier > 0)
                {
                    // This is a direct cast, so an item that does not implement ISimpleKizEntity
                    // throws InvalidCastException here instead of passing.
                    var hasKizGtin = (ISimpleKizEntity)item;
                    if (hasKizGtin.IS_KIZ && !ExternalStoreCache.Instance.IsExternalStore(environment.IdStore))
                    {
                        short? supplierAcceptionType = null;
                        // The document's own acceptance type takes precedence, and the database is
                        // queried only when it is missing. A missing row or null column leaves the
                        // type null, which equals no acceptance type, so the item passes.
                        if (details.KizAcceptionType.HasValue)
                        {
                            supplierAcceptionType = details.KizAcceptionType.Value;
                        }
                        else
                        {
                            const string Sql =
                                "select top 1 KIZ_ACCEPTION_TYPE from CONTRACTOR where ID_CONTRACTOR = @IdContractor";

                            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                            {
                                connection.Open();

                                var type = connection.QueryFirstOrDefault<short?>(Sql, new { IdContractor = details.IdSupplier });
                                if (type.HasValue)
                                {
                                    supplierAcceptionType = type.Value;
                                }
                            }
                        }

                        if (supplierAcceptionType == acceptionType)
                        {
                            // A null code list sums to 0, so any non-zero quantity fails. For
                            // example, codes of 2 and 3 sum to 5.
                            var sum = hasKizGtin.Kiz != null
                                ? hasKizGtin.Kiz.AsParallel().Sum(kiz => kiz.QUANTITY)
                                : 0;

                            decimal quantity = 0;
                            string inputMethod = SysOptionCached.GetValue("INVOICE_CONTROL_CHK_KIZ_QUANTITY", true);
                            // When the option equals this literal, ignoring case, the document
                            // QUANTITY is compared. Otherwise FACT_QTY is used if the item
                            // implements IQuantity, falling back to QUANTITY.
                            if (string.Compare(inputMethod, "Кол-во док", true) == 0)
                            {
                                quantity = hasKizGtin.QUANTITY;
                            }
                            else
                            {
                                var qtyEntity = item as ralraRex.Dictionary.BusinessObjects.Interfaces.IQuantity;
                                if (qtyEntity != null)
                                {
                                    quantity = qtyEntity.FACT_QTY;
                                }
                                else
                                {
                                    quantity = hasKizGtin.QUANTITY;
                                }
                            }

                            // The decimal comparison is exact. For example, quantity 5 against
                            // codes summing to 4 fails, while 5.0 against 5 passes.
                            if (quantity != sum)
                            {
                                message = SysMessage.GetMessage(messageCode);
                                summaryMessage = message;

                                return;
                            }
                        }
                    }
                }
            }

            message = null;
            summaryMessage = null;
        }
    }
}
