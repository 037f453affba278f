/*
 * Prints a sales memo for a cheque, chosen by a setting: either as plain text on the cash register
 * or as a report opened by the cheque's global ID. It then raises a print event that differs for
 * admin users. The text holds the seller, the register cheque number, the date, one line per item,
 * the totals and the cashier.
 */
using System;
using System.Text;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;

using ralraRex.Common.Exceptions;
using ralraRex.KKMWrapper;
using ralraRex.Reports.Client;

namespace ralraRex.ARMCasherNew.Reports
{
    class CashMemoReportManager
    {
        #region Methods

        /// <summary>
        /// Метод печатает товарный чек. Печать может быть как на КККМ, так и на принтере
        /// </summary>
        /// <param name="cheque"></param>
        public static void Print(CHEQUE cheque)
        {
            // If printing on the register is configured but the register is disabled, nothing is
            // printed and only a message is shown. The print event below is still raised.
            if (AppConfigurator.PrintCashMemoOnKKM)
            {
                if (AppConfigurator.KKMSettings.kkmEnable)
                {
                    KKMWrapper.KkmWrapper.Driver.PrintNonFiscalDoc(PrepareCashMemoReport(cheque), true);
                }
                else
                {
                    ARMUtils.UtilsArm.ShowMessageInformationOK("Необходимо подключить кассу для печати чека.\nДля печати чека на принтере необходимо выключить настройку \"Печатать товарный чек на ККМ\".");
                }
            }
            else
            {
                Reports.GoodsCheque.RepGoodsCheque repGoodsCheque = new Reports.GoodsCheque.RepGoodsCheque();
                repGoodsCheque.ShowReport(cheque.ID_CHEQUE_GLOBAL);
            }

            // Runs after either branch, including when nothing was printed. Both events are raised
            // with a null sender.
            if (ArmSecurityManager.CurrentUserIsAdmin)
            {
                BusinessLogicEvents.Instance.OnAdminChequePrint(null, new ARMCasher.BusinessLogic.Events.AdminChequePrintEvent(cheque));
            }
            else
            {
                BusinessLogicEvents.Instance.OnGoodsChequePrint(null, new ARMCasher.BusinessLogic.Events.GoodsChequePrintEvent(cheque));
            }
        }

        private static string PrepareCashMemoReport(CHEQUE cheque)
        {
            StringBuilder sb = new StringBuilder();

            // The seller name line is left out when the name is null or empty. The INN line is
            // printed regardless.
            if (!string.IsNullOrEmpty(DataSyncBL.Instance.ContractorSelf.FULL_NAME))
            {
                sb.AppendLine(DataSyncBL.Instance.ContractorSelf.FULL_NAME);
            }
            sb.AppendLine("ТОВАРНЫЙ ЧЕК");
            sb.AppendLine(string.Format("К ЧЕКУ №{0}", cheque.KKM_CHEQUE_NUMBER));
            sb.AppendLine(string.Format("ИНН: {0}", DataSyncBL.Instance.ContractorSelf.INN));
            sb.AppendLine(string.Format("ДАТА ПОКУПКИ: {0} ВРЕМЯ: {1}", cheque.DATE_CHEQUE.ToString("dd.MM.yyyy"), cheque.DATE_CHEQUE.ToString("HH:mm")));
            sb.AppendLine("--------------------");

            for (int i = 1; i <= cheque.CHEQUE_ITEMS.Count; i++)
            {
                var item = cheque.CHEQUE_ITEMS[i - 1];
                // Each item shows unit, name, price, quantity and a line total before discount.
                // Weighted goods get three quantity decimals and others none. Example: SUMM 90 and
                // SUMM_DISCOUNT 10 print a total of 100.
                sb.AppendLine(string.Format("{0} {1} {2} * {3} = {4}",
                    new object[]
                    { 
                        item.UNIT_NAME,
                        item.GOODS_NAME,
                        item.LOT_PRICE_VAT.FormatDecimal(2),
                        item.IS_WEIGHT ? item.QUANTITY.FormatDecimal(3) : item.QUANTITY.FormatDecimal(0),
                        (item.SUMM + item.SUMM_DISCOUNT).FormatDecimal(2)
                    }));
            }

            sb.AppendLine("--------------------");
            // The subtotal and discount lines appear only for a positive discount. The subtotal is
            // SUMM plus SUM_DISCOUNT, so ИТОГО shows the amount after discount, written out in
            // words on the next line.
            if (cheque.SUM_DISCOUNT > 0)
            {
                sb.AppendLine(string.Format("СУММА: {0}", (cheque.SUMM + cheque.SUM_DISCOUNT).FormatDecimal(2)));
                sb.AppendLine(string.Format("СКИДКА: {0}", cheque.SUM_DISCOUNT.FormatDecimal(2)));
                sb.AppendLine();
            }
            sb.AppendLine(string.Format("ИТОГО: {0}", cheque.SUMM.FormatDecimal(2)));
            sb.AppendLine(RusCurrency.Str(Convert.ToDouble(cheque.SUMM)));
            sb.AppendLine();
            sb.AppendLine(string.Format("КАССА: {0}", AppConfigurator.KKMSettings.Name));
            sb.AppendLine("КАССИР: " + MetaData.Client.SecurityContextEx.USER_NAME);
            sb.AppendLine();

            return sb.ToString();
        }
        #endregion

    }
}
