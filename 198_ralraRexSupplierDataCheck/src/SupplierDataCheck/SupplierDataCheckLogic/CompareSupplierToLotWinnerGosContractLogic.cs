/*
 * Checks that a state-contract document's supplier is the contractor that won the lot.
 * Environments without document details, or without a state-contract id, pass. A mismatch yields
 * one message that serves as both the detail and the summary.
 */
using System;
using System.Data.SqlClient;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.MetaData.Cache;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    /// <summary>
    /// Проверить сответсвие контрагента победителя лота
    /// </summary>
    class CompareSupplierToLotWinnerGosContractLogic : ISupplierDataCheckLogic
    {
        #region ISupplierDataCheckLogic Members

        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        public void Check(
            ISupplierDataCheckEnvironment environment,
            ISupplierDataCheckItem item,
            SupplierDataCheckValidationState state,
            IEntityCache cache,
            out string message,
            out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            ISupplierDataCheckEnvironmentDocumentDetails details = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            // Guid.Empty means no state contract is linked, so there is nothing to compare.
            if (details == null || details.IdGosContract == Guid.Empty) return;

            IGosContractDocInfo doc = details as IGosContractDocInfo;
            // Details that do not also implement IGosContractDocInfo pass, because there is no lot
            // winner id to compare against.
            if (doc != null && doc.IdContractorLotWinner != details.IdSupplier)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_COMP_SUPPLIER_2_LOT_WINNER_GOS_CONTRACT");
                summaryMessage = message;
            }
        }

        #endregion
    }
}
