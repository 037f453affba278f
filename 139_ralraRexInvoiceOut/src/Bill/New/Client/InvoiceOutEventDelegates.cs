using System.Xml;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
using ralraRex.MetaData.Client;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    #region Делегаты и обработчики событий 
    /// <summary>
    /// Делегат для добавления значения информации о расценке ТМЦ
    /// </summary>
    /// <param name="row">Строка информации о расценке</param>
    /// <param name="root">Список вывода обработчиков события</param>
    public delegate void AddNodeDelegate(DataRowItem row, XmlNode root);

    /// <summary>
    /// Делегат для описания обработчиков события для расчета цены позиции в приходе
    /// </summary>
    /// <param name="item">Позиция прихода</param>
    /// <param name="priceSource">Источник цены</param>
    /// <param name="hasAdprice">Признак надичия АТС</param>
    /// <param name="hasRetailPrice">Признак наличия РРЦ</param>    
    public delegate void CalculateBillItemHandler(BILL_ITEM item, PriceSource priceSource, bool hasAdprice,
        bool hasRetailPrice);
   #endregion

    /// <summary>
    /// Источник цены
    /// </summary>
    public enum PriceSource
    {
        // Справочник ТМЦ
        Goods,
        // Цены в партии
        Lot,
        // Прайс-лист
        PriceList,
        // Динамический прайс
        DynamicPriceList
    }
}
