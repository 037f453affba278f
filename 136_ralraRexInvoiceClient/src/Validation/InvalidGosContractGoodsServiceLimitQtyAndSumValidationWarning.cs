using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    /// <summary>
    /// Warns when the quantity or sum for a state-contract goods line goes over the service limits
    /// on the invoice line.
    /// </summary>
    internal class InvalidGosContractGoodsServiceLimitQtyAndSumValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidGosContractGoodsServiceLimitQtyAndSumValidationWarning(INVOICE_ITEM item, GOS_CONTRACT gosContract)
        {
            // Если у товара приходной накладной не заполнены "Лимит для услуги, ед." и "Лимит для услуги, сумма", то проверки осуществлять не нужно.
            if (gosContract == null)
            {
                return;
            }

            // Limits of zero or below count as unset; with both unset nothing is checked.
            if (item.SERVICE_LIMIT_QTY <= 0 && item.SERVICE_LIMIT_SUM <= 0)
            {
                return;
            }

            //Получаем данные по выбранному товару из договора
            var gosContractGood = gosContract.Goods.FirstOrDefault(f => f.ID_GOS_CONTRACT_GOODS == item.ID_GOS_CONTRACT_GOODS);

            if (gosContractGood == null)
            {
                return;
            }
            // The quantity checked is the requested quantity plus the extra quantity allowed by
            // the contract, e.g. 8 + 2 = 10 against a limit of 9 gives a warning.
            var quantity = item.QUANTITY + gosContractGood.ADD_QTY;

            // Проверяем на превышение кол-ва заказанного и кол-ва исполненного
            var errors = new List<string>();
            var summaryErrors = new List<string>();

            // Если в приходной накладной поле "Лимит для услуги, ед." заполнено, то проверяем допускается ли к поступлению такое количество
            // товара на основании дополнительного соглашения Контракта. Проверяем:
            // Лимит для услуги, ед. Подз. товара (ИС «МДЛП конечного участника оборота лекарственных средств») < Поле «Кол-во (затребованное)» (Строка документа) + Доп. кол-во (Подз. товара Договора «Гос. ЛС»).
            if (item.SERVICE_LIMIT_QTY > 0)
            {
                if (quantity > item.SERVICE_LIMIT_QTY)
                {
                    var message = SysMessage.GetMessage("INVOICE_INVALID_GOS_CONTRACT_GOODS_SERVICE_LIMIT_QTY_VALIDATION");
                    var summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_GOS_CONTRACT_GOODS_SERVICE_LIMIT_QTY_VALIDATION_S");
                    errors.Add(message);
                    summaryErrors.Add(summaryMessage);
                }
            }

            // Если в приходной накладной поле "Лимит для услуги, сумма" заполнено, то проверяем допускается ли к поступлению такое количество
            // товара на основании дополнительного соглашения Контракта. Проверяем:
            // Лимит для услуги, сумма Подз. товара (ИС «МДЛП конечного участника оборота лекарственных средств») < (Поле «Кол-во (затребованное)» (Строка документа) + Доп. кол-во (Подз. товара Договора «Гос. ЛС»)) x Подз. товара Договора «Гос. ЛС» «Цена» (НДС вкл.).
            if (item.SERVICE_LIMIT_SUM > 0)
            {
                // Compares against the contract goods' price, e.g. 10 × 50.00 = 500.00
                // against a sum limit of 450.00 gives a warning.
                if (quantity * gosContractGood.PRICE > item.SERVICE_LIMIT_SUM)
                {
                    var message = SysMessage.GetMessage("INVOICE_INVALID_GOS_CONTRACT_GOODS_SERVICE_LIMIT_SUM_VALIDATION");
                    var summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_GOS_CONTRACT_GOODS_SERVICE_LIMIT_SUM_VALIDATION_S");
                    errors.Add(message);
                    summaryErrors.Add(summaryMessage);
                }
            }

            if (errors.Count <= 0)
            {
                return;
            }

            // Each failed limit adds one line to both the detailed and the summary message.
            _message = string.Join(Environment.NewLine, errors);
            _summaryMessage = string.Join(Environment.NewLine, summaryErrors);
        }
    }
}
