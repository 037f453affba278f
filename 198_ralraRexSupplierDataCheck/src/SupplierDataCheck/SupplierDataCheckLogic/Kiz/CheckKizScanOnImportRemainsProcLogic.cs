/*
 * Checks that the marking codes scanned for a document item add up to the item's quantity. Only
 * document-detail environments and items that are ISimpleKizEntity with IS_KIZ set are checked.
 * All others pass with null outputs.
 */
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.Kiz.Extensions.Markings;

// Проверка размеченности документа ведомости остатков ВКФ до перехода в обработан 

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.Kiz
{
    /// <summary>
    /// Проверка соответствия количества отсканированных КИЗов количеству позиции документа
    /// </summary>
    public class CheckKizScanOnImportRemainsProcLogic : ISupplierDataCheckLogic
    {
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = message;
            var details = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            if (details == null)
            {
                // Проверка только для entity документов
                return;
            }

            var kizEntity = item as ISimpleKizEntity;
            if (kizEntity == null)
            {
                // Проверка только для кизовых элементов
                return;
            }

            if (!kizEntity.IS_KIZ)
            {
                return;
            }

            // Each scanned code carries its own QUANTITY, so the check uses the sum, not the
            // count. For example, codes of 1 and 2 against an item quantity of 3 pass, while a
            // single code of 1 fails. An empty list sums to 0, so any non-zero quantity fails.
            var scanedKizCount = kizEntity.Kiz.Sum(kz => kz.QUANTITY);
            if (scanedKizCount != kizEntity.QUANTITY)
            {
                message = SysMessage.GetMessage("DATA_CONTROL_CHK_KIZ_SCAN_ON_IMPORT_REMAINS_PROC");
                summaryMessage = SysMessage.GetMessage("DATA_CONTROL_CHK_KIZ_SCAN_ON_IMPORT_REMAINS_PROC_S");
            }
        }
    }
}
