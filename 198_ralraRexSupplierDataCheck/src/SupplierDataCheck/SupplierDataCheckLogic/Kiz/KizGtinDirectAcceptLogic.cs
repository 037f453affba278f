/*
 * Runs the same check as KizGtinBackAcceptLogic, marking codes summed against the item quantity,
 * but only for suppliers with acceptance type 0 instead of 1. It reports failures under its own
 * message code.
 */
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic.Kiz
{
    /// <summary>
    /// Проверка в документе КИЗов в режиме прямого акцепта
    /// </summary>
    public class KizGtinDirectAcceptLogic : KizGtinBackAcceptLogic
    {
        public override void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            GetMessage(environment, item, 0, "DATA_CONTROL_CHK_KIZ_GTIN", out message, out summaryMessage);
        }
    }
}
