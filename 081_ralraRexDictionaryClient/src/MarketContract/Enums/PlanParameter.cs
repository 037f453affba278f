/*
 * Lists the planning parameters of a market contract, each captioned as a section and a measure,
 * where the section is Остатки, Закупки or Продажи. Values are numbered explicitly from 0 to 12
 * and grouped by section: stock 0 to 1, purchases 2 to 5, sales 6 to 12. Because each name is
 * pinned to its number, a new entry needs its own unused number, and the existing numbers should
 * stay unchanged.
 */
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    public enum PlanParameter
    {
        [EnumDescription("Остатки - Мин.запас")]
        StoreMinQty = 0,
        [EnumDescription("Остатки - Место хранения")]
        StoreStorePlace = 1,
        [EnumDescription("Закупки - Объем")]
        PurchaseQty = 2,
        [EnumDescription("Закупки - План")]
        PurchasePlan = 3,
        [EnumDescription("Закупки - Место хранения")]
        PurchaseStorePlace = 4,
        [EnumDescription("Закупки - Сумма")]
        PurchaseSum = 5,
        [EnumDescription("Продажи - Объем")]
        SaleQty = 6,
        [EnumDescription("Продажи - План")]
        SalePlan = 7,
        [EnumDescription("Продажи - Бонус аптеке")]
        SaleBonus = 8,
        [EnumDescription("Продажи - Бонус провизору")]
        SaleProvisorBonus = 9,
        [EnumDescription("Продажи - Место хранения")]
        SaleStorePlace = 10,
        [EnumDescription("Продажи - Сумма")]
        SaleSum = 11,
        // Read by the cash register's sale plan (044 MarketContractManager.GetSalePlan); the
        // contract form's parameter filter (MarketContractForm.changePlanUI) does not offer it.
        [EnumDescription("Продажи - Сумма предоставленной наценки")]
        SumGrantedMarkup = 12
    }
}
