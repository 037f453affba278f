/*
 * Reports a goods line for which no state-contract specification entry is found, as long as the
 * document refers to a non-empty state contract. All lookups go through the entity cache; the
 * contract itself only gates the check.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class GosContractSpecificationLogic : ISupplierDataCheckLogic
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

            var entity = environment as ISupplierDataCheckEnvironmentDocumentDetails;

            if (entity is null)
            {
                return;
            }

            // Guid.Empty marks a document without a contract; no lookups happen then.
            if (entity.IdGosContract == Guid.Empty)
            {
                return;
            }

            var goscontract = cache.GetEntity<GosContractProjection>(entity.IdGosContract);

            // A contract that resolves to an empty projection is handled the same as no contract.
            if (goscontract.IsEmpty)
            {
                return;
            }

            var goods = cache.GetEntity<GoodsProjection>(item.IdGoods);

            // The specification is looked up by the goods' producer name and name, not by the
            // contract id; a null result is the only failure case.
            var goscontractSpecification = cache.GetEntity<PriceGosContractProjection>(Tuple.Create(goods.ProducerName, goods.Name));

            if (goscontractSpecification is null)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_GOS_CONTRACT_SPECIFICATION", goods.Name);
                summaryMessage = SysMessage.GetMessage("DATA_CONTROL_GOS_CONTRACT_SPECIFICATION_S");
            }
        }

        #endregion
    }
}
