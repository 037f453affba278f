/*
 * Rejects sale lines taxed at 18% once the date reaches a start date taken from config, or
 * 2019-01-01 if none is set. The check looks at both the rate derived from the lot and the sale
 * VAT rate, and it can show a message that depends on whether the item is a service.
 */
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Config;
using System;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Helpers
{
    public class ItemVatValidator
    {
        private const string GoodsVat18In2019Error = "Ставка НДС добавляемого товара должна быть 20%. Необходима переоценка! Для переоценки товара в F3TAIL зайдите в Меню - \"Документы\" -> \"Переоценка\" -> \"Переоценить до НДС 20%\"";
        private const string ServiceVat18In2019Error = "Ставка НДС добавляемой услуги должна быть 20%. Необходима переоценка! Для переоценки услуги в F3TAIL запустите отчет: Мастер изменения ставки НДС с 18% до 20%";
        private static readonly DateTime StartNewRule;

        static ItemVatValidator()
        {
            StartNewRule = AppConfigManager.Nds20ValidatorStartDate ?? new DateTime(2019, 1, 1);
        }

        public bool Validate(CHEQUE_ITEM item, DateTime date, bool showError)
        {
            // Dates before the start date always pass.
            if (date < StartNewRule)
            {
                return true;
            }

            bool isGoods = true;
            if (item.LOT_PRICE_VAT > 0)
            {
                // This works out the lot's VAT percent from the VAT amount and the VAT-inclusive
                // price. For example, 18 / (118 − 18) × 100 = 18 flags the lot, while 20 / (120 −
                // 20) × 100 = 20 does not.
                isGoods = Math.Round(item.LOT_PVAT / (item.LOT_PRICE_VAT - item.LOT_PVAT) * 100) != 18;
            }

            // The item passes only when neither the lot rate nor VAT_SAL is 18.
            bool result = (isGoods && item.VAT_SAL != 18);

            if (!result)
            {
                if (showError)
                {
                    MessageBox.Show((item.IsService) ? ServiceVat18In2019Error : GoodsVat18In2019Error, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            return result;
        }
    }
}
