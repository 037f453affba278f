/*
 * Validates, for outgoing invoices only, that the document's contractor holds a farm license in
 * force on the document date. Check reads the contractor through the entity cache and stops at the
 * first rule that fails, so at most one message is produced, and the summary repeats the detail
 * text.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class FarmLicenseLogic : ISupplierDataCheckLogic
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

            // Every other document source passes without a message.
            if (environment.Source != SupplierDataCheckSource.InvoiceOut)
            {
                return;
            }

            var document = environment as ISupplierDataCheckEnvironmentDocumentDetails;

            if (document is null)
            {
                return;
            }

            var contractor = cache.GetEntity<ContractorProjection>(document.IdContractor);

            // A license counts as missing when its number is null or empty or its start date is
            // unset; both are needed before the date tests can run.
            if (string.IsNullOrEmpty(contractor.FarmLicense) || contractor.FarmLicenseBegin is null)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_FARM_LICENSE", contractor.Name);
                summaryMessage = message;

                return;
            }

            // The values are compared as they are, with no truncation to the day.
            if (document.DocumentDate < contractor.FarmLicenseBegin.Value)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_FARM_LICENSE_NOT_BEGAN", contractor.FarmLicense, contractor.Name, contractor.FarmLicenseBegin.Value);
                summaryMessage = message;

                return;
            }

            // An unset end date means the license never expires; a document dated exactly on the
            // end date still passes because the test is strictly greater.
            if (contractor.FarmLicenseEnd != null)
            {
                if (document.DocumentDate > contractor.FarmLicenseEnd.Value)
                {
                    message = SysMessage.GetMessage("DATA_CONTROL_FARM_LICENSE_EXPIRED", contractor.FarmLicense, contractor.Name, contractor.FarmLicenseEnd.Value);
                    summaryMessage = message;
                }
            }
        }

        #endregion
    }
}
