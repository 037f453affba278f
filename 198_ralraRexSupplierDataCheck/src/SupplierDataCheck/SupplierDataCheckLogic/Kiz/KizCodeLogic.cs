/*
 * Compares the document's KizCode with the code stored on the contractor whose id
 * ContractorSecurity.IdContractorSelf returns, loaded through CONTRACTOR_BL. The check is skipped
 * if the environment has no document details or the document code is blank. It is also skipped if
 * the contractor does not load as CONTRACTOR or its stored code is blank. A difference sets one
 * message as both outputs.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.Dictionary.Server;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.Kiz
{
    /// <summary>
    /// Проверка Кода параметр. вет. уч. ис-ка/произ-ля со своим поставщиком
    /// </summary>
    public class KizCodeLogic : ISupplierDataCheckLogic
    {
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
            var details = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            if (details != null)
            {
                var kizCode = details.KizCode;
                if (!string.IsNullOrWhiteSpace(kizCode))
                {
                    // The contractor compared here does not depend on the document's supplier,
                    // only on IdContractorSelf.
                    var idContractor = ContractorSecurity.IdContractorSelf();
                    var supplier = new CONTRACTOR_BL().Load(idContractor) as CONTRACTOR;
                    if (supplier != null)
                    {
                        if (!string.IsNullOrWhiteSpace(supplier.KIZ_CODE))
                        {
                            // Only the stored code is trimmed, and the comparison is ordinal. So
                            // case differences or surrounding spaces in the document code fail;
                            // for example, " A1" on the document against a stored "A1 " fails.
                            var supKizCode = supplier.KIZ_CODE.Trim();

                            if (string.CompareOrdinal(kizCode, supKizCode) != 0)
                            {
                                message = SysMessage.GetMessage("DATA_CONTROL_CHK_KIZ_CODE");
                                summaryMessage = message;
                            }
                        }
                    }
                }
            }
        }
    }
}
