using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    /// <summary>
    /// Пересчёт цен строки акта возврата: hasAdprice - от розничной наценки, useRetailPriceVat - от
    /// розничной цены с НДС.
    /// </summary>
    public delegate void CalculateActReturnVedItemHandler(ACT_RETURN_FROM_BUYER_ITEM item, bool hasAdprice, bool useRetailPriceVat);
}
