/*
 * Allows outgoing invoices only when the contractor has a medical license valid on the document
 * date. The contractor comes from the entity cache by the document's IdContractor. The rules run
 * in order and the first failure ends the check, with the summary set to the same text as the
 * detail.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class MedLicenseLogic : ISupplierDataCheckLogic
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

            // Other document sources are not checked and return no message.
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

            // Both the license number and its start date must be present; a missing one is
            // reported before any date is compared.
            if (string.IsNullOrEmpty(contractor.MedLicense) || contractor.MedLicenseBegin is null)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_MED_LICENSE", contractor.Name);
                summaryMessage = message;

                return;
            }

            // A document dated before the start is reported; the comparison uses the values as
            // they are, without cutting them to the day.
            if (document.DocumentDate < contractor.MedLicenseBegin.Value)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_MED_LICENSE_NOT_BEGAN", contractor.MedLicense, contractor.Name, contractor.MedLicenseBegin.Value);
                summaryMessage = message;

                return;
            }

            // Without an end date the license is open-ended; a document dated on the end date
            // itself still passes, since only later dates fail.
            if (contractor.MedLicenseEnd != null)
            {
                if (document.DocumentDate > contractor.MedLicenseEnd.Value)
                {
                    message = SysMessage.GetMessage("DATA_CONTROL_MED_LICENSE_EXPIRED", contractor.MedLicense, contractor.Name, contractor.MedLicenseEnd.Value);
                    summaryMessage = message;
                }
            }
        }

        #endregion
    }
}
