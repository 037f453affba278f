/*
 * Reports unconditionally: every call to Check returns the same text as detail and summary,
 * whatever the environment, line or cache hold, and InitParameters stores nothing.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    /// <summary>
    /// Проверка наличия спецТНП
    /// </summary>
    public class SpecialGoodsCheckerLogic : ISupplierDataCheckLogic
    {
        #region ISupplierDataCheckLogic Members

        /// <inheritdoc />
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
            // not use
        }

        /// <inheritdoc />
        public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            // No input is read, so any filtering of which lines reach this check has to happen
            // before Check is called.
            message = SysMessage.GetMessage("DATA_CONTROL_SPECIAL_GOODS_CHECKER");
            summaryMessage = message;
        }

        #endregion
    }
}
