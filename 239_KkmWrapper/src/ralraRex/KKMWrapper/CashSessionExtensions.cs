/*
 * Copies the counters and sums of a workstation cash session into a new KKM_CASH_SESSION used by
 * the cash register reports. The extension method maps each property by name one to one, with no
 * conversion or calculation. The result is a snapshot, so reassigning a session property later
 * does not change it.
 */
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Перевод кассовой смены рабочего места в итоги смены для отчётов ККМ.
    /// </summary>
    public static class CashSessionExtensions
    {
        /// <summary>
        /// Calling this on a null session throws NullReferenceException at the first property read.
        /// </summary>
        public static KKM_CASH_SESSION ToKKMCashSession(this CASH_SESSION session)
        {
            return new KKM_CASH_SESSION
            {
                ID_CASH_SESSION = session.ID_CASH_SESSION,
                ID_CASH_SESSION_GLOBAL = session.ID_CASH_SESSION_GLOBAL,
                ID_CASH_REGISTER = session.ID_CASH_REGISTER,
                ID_USER_DATA = session.ID_USER_DATA,
                ID_FOLDER = session.ID_FOLDER,
                DATE_OPEN = session.DATE_OPEN,
                QUANTITY_SALES = session.QUANTITY_SALES,
                SUM_SALES = session.SUM_SALES,
                SUM_SALES_CASH = session.SUM_SALES_CASH,
                SUM_SALES_CARD = session.SUM_SALES_CARD,
                QUANTITY_SALES_RETURNS = session.QUANTITY_SALES_RETURNS,
                SUM_SALES_RETURNS = session.SUM_SALES_RETURNS,
                SUM_SALES_RETURNS_CASH = session.SUM_SALES_RETURNS_CASH,
                SUM_SALES_RETURNS_CARD = session.SUM_SALES_RETURNS_CARD,
                QUANTITY_PAYMENT = session.QUANTITY_PAYMENT,
                SUM_PAYMENT = session.SUM_PAYMENT,
                QUANTITY_REQUISITIONING = session.QUANTITY_REQUISITIONING,
                SUM_REQUISITIONING = session.SUM_REQUISITIONING,
                SUM_DISCOUNT = session.SUM_DISCOUNT,
                CASH = session.CASH
            };
        }
    }
}
