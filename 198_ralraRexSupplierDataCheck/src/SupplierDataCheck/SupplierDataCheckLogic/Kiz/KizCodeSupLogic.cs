/*
 * Compares the document's KizCodeSup with the code stored on the document's supplier, loaded
 * through CONTRACTOR_BL by details.IdSupplier. It differs from KizCodeLogic only in the document
 * field, the contractor used and the message code. Missing details, a blank document code, a
 * contractor that does not load as CONTRACTOR or a blank stored code all pass with null outputs.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.Kiz
{
    using ralraRex.CommonEx;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;
    using ralraRex.SupplierDataCheck.Interfaces;
    using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

    /// <summary>
    /// Проверка Кода параметр. вет. уч. ис-ка/произ-ля со справочником поставщика
    /// </summary>
    public class KizCodeSupLogic : ISupplierDataCheckLogic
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
                var kizCode = details.KizCodeSup;
                if (!string.IsNullOrWhiteSpace(kizCode))
                {
                    var supplier = new CONTRACTOR_BL().Load(details.IdSupplier) as CONTRACTOR;
                    if (supplier != null)
                    {
                        if (!string.IsNullOrWhiteSpace(supplier.KIZ_CODE))
                        {
                            // Trimming applies only to the stored code, and the ordinal comparison
                            // is case-sensitive, so "a1" against "A1" fails.
                            var supKizCode = supplier.KIZ_CODE.Trim();

                            if (string.CompareOrdinal(kizCode, supKizCode) != 0)
                            {
                                message = SysMessage.GetMessage("DATA_CONTROL_CHK_KIZ_CODE_SUP");
                                summaryMessage = message;
                            }
                        }
                    }
                }
            }
        }
    }
}
