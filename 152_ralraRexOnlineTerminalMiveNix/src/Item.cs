/*
 * Describes receipt line items for the order service. A base Item carries the VAT data, and goods
 * and service variants add quantity and price. Goods also carry an attribute block and a barcode,
 * and services carry an internal code.
 */
namespace ralraRex.OnlineTerminal.MiveNix
{
    public class Tax
    {
        //0	Отсутствует
        //1	НДС чека по ставке 0%
        //2	НДС чека по ставке 10%
        //3	НДС чека по ставке 18%
        //4	НДС чека по расчётной ставке 10/110
        //5	НДС чека по расчётной ставке 18/118
        //6	НДС не облагается
        public int taxType { get; set; }
        /// <summary>
        /// VAT amount for the line as a decimal, paired with the taxType code.
        /// </summary>
        public decimal taxSum { get; set; }
    }

    //В случае наличия данного объекта услугой не является
    public class Item
    {
        public Tax tax { get; set; }            //Сведения о ставке НДС     
    }

    public class Quantity
    {
        /// <summary>
        /// Decimal, so a fractional weight such as 0.5 can be given together with its unit in
        /// measure.
        /// </summary>
        public decimal value {get;set;}         //Количество, вес товаров в партии
        public string measure { get; set; }     //Единица измерения
    }

    //Данные по товарам
    public class ItemGoods:Item
    {
        public ItemAttributes itemAttributes { get; set; }  //Атрибуты предметов расчета
        public string apcode { get; set; }                  //Штриход
        public Quantity quantity { get; set; }              //Количество
        public decimal price { get; set; }                  //Цена
    }

    //Данные по услугам
    public class ItemService : Item
    {
        public Quantity quantity { get; set; }              //Количество
        public decimal price { get; set; }                  //Цена
        public string INTERNAL_BARCODE { get; set; }        //Код товара внутренний
    }
}
