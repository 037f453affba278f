/*
 * Provides a shared validator for hub-agent invoices, used by both the error class and a warning
 * class. The checks run in a fixed order: store type, then the two contractors' INNs, then the
 * supplier's contractor group, then the hub-agent flag. The first failure sets its message and
 * stops. A null message means the invoice passed. The invoice overload passes storeTypeIsCritical
 * as false, so a store of another type produces no message at all.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;
using System;
using System.Xml;

namespace ralraRex.Invoice.Client.Validation
{
    class InvalidHubAgentValidationError : BaseValidationError
    {
        public InvalidHubAgentValidationError(INVOICE invoice)
        {
            // The validator's out parameter writes straight into _message.
            InvalidHubAgentValidator.GetMessage(invoice, out _message);
        }
    }

    static class InvalidHubAgentValidator
    {
        public static void GetMessage(INVOICE invoice, out string message)
        {
            message = null;

            var storeBL = new STORE_BL();
            var store = storeBL.Load(invoice.ID_STORE) as STORE;
            // If the store cannot be loaded, the message stays null.
            if (store == null)
                return;

            // Passes ID_CONTRACTOR as the contractor and ID_CONTRACTOR_SUPPLIER as the supplier.
            // The order matters for the INN and group checks.
            GetMessage(store.STORE_TYPE_MNEMOCODE, invoice.ID_CONTRACTOR, invoice.ID_CONTRACTOR_SUPPLIER, false, invoice.IS_HUB_AGENT, out message);
        }

        public static void GetMessage(string contractorStoreTypeMnemocode, long contractorId, long supplierId, bool storeTypeIsCritical, bool? isHubAgent, out string message)
        {
            message = null;

            var isStoreTypeValid = IsValidStoreType(contractorStoreTypeMnemocode);
            if (!isStoreTypeValid)
            {
                // With storeTypeIsCritical false, a wrong store type ends validation silently.
                // With true, it reports the store-type message.
                if (storeTypeIsCritical)
                    message = SysMessage.GetMessage("INVOICE_INVALID_HUB_AGENT_VALIDATION_STORE_TYPE");
                return;
            }

            var contractorBL = new CONTRACTOR_BL();
            var supplier = contractorBL.Load(supplierId) as CONTRACTOR;
            var contractor = contractorBL.Load(contractorId) as CONTRACTOR;
            // Fails when either contractor is missing or both have the same INN.
            var isContractorsINNValid = IsValidContractorsINN(supplier, contractor);
            if (!isContractorsINNValid)
            {
                message = SysMessage.GetMessage("INVOICE_INVALID_HUB_AGENT_VALIDATION_CONTRACTORS_INN");
                return;
            }

            var isSupplierContractorGroupHubAgents = IsValidSupplierContractorGroup(supplier);
            if (!isSupplierContractorGroupHubAgents)
            {
                message = SysMessage.GetMessage("INVOICE_INVALID_HUB_AGENT_VALIDATION_SUPPLIER_CONTRACTOR_GROUP");
                return;
            }

            // Only an explicit false fails. A null flag passes.
            if (isHubAgent == false)
            {
                message = SysMessage.GetMessage("INVOICE_INVALID_HUB_AGENT_VALIDATION_IS_HUB_AGENT");
                return;
            }
        }

        static bool IsValidStoreType(string storeType)
        {
            // An exact, case-sensitive comparison, so "agh" or null does not match.
            return storeType == "AGH";
        }

        static bool IsValidContractorsINN(CONTRACTOR supplier, CONTRACTOR contractor)
        {
            if (supplier == null || contractor == null)
                return false;

            return supplier.INN != contractor.INN;
        }

        static bool IsValidSupplierContractorGroup(CONTRACTOR supplier)
        {
            if (supplier == null)
                return false;

            var isHubAgentsGuid = GetGroupHubAgentsGuid();
            if (isHubAgentsGuid == Guid.Empty)
                return false;

            // The filter is built as text from the numeric contractor id.
            var filter = string.Format(" ID_CONTRACTOR = {0}", supplier.ID_CONTRACTOR);
            var c2cgs = new CONTRACTOR_2_CONTRACTOR_GROUP_BL().List(filter);
            if (c2cgs == null || c2cgs.Count == 0)
                return false;

            // Only the first group link returned is compared. A supplier in several groups passes
            // only if that first link is the hub-agents group.
            var c2cg = c2cgs[0] as CONTRACTOR_2_CONTRACTOR_GROUP;
            if (c2cg == null)
                return false;

            return c2cg.ID_CONTRACTOR_GROUP_GLOBAL == isHubAgentsGuid;
        }

        /// <summary>
        /// Expects the HUB_AGENTS option to be XML with an XML/GUID node. Parse errors are
        /// swallowed, and a missing node or bad GUID yields Guid.Empty, which makes the group check
        /// fail.
        /// </summary>
        static Guid GetGroupHubAgentsGuid()
        {
            var option = SysOption.GetValue("HUB_AGENTS");
            var doc = new XmlDocument();
            XmlNode guidNode = null;
            try
            {
                doc.LoadXml(option);
                guidNode = doc.SelectSingleNode("XML/GUID");
            }
            catch { }

            var guid = Guid.Empty;
            if (guidNode != null)
                Guid.TryParse(guidNode.InnerText, out guid);

            return guid;
        }
    }
}
