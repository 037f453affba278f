/*
 * Builds the order payload: OrderData names the legal entity and the store, and Order wraps it and
 * can render itself as JSON.
 */
using ralraRex.OnlineTerminal.Common;

namespace ralraRex.OnlineTerminal.MiveNix
{
    public class OrderData
    {
        /// <summary>
        /// Both names are required at construction, while the global order id stays null until it
        /// is assigned.
        /// </summary>
        public OrderData(string legal_pers_short, string store_name)
        {
            this.legal_pers_short = legal_pers_short;
            this.store_name = store_name;
        }

        /// <summary>
        /// Static value shared by all instances; the constructor never reads it, so a caller must
        /// pass it in explicitly.
        /// </summary>
        public static string GardeliaLegalPersShort = "ООО «Ромашка»";
        public string legal_pers_short { get; set; }                    //Краткое наименование юридического лица, за которого совершали покупку
        public string store_name { get; set; }                          //Наименование торговой точки, в которой совершали покупку
        public string id_internet_order_global { get; set; }            //Глобальный идентификатор, присваиваемый Ритэйл-платформой 
    }

    public class Order
    {
        public OrderData data { get; set; }                             //Данные о заказе
        public string GetJson()
        {
            return SerializationHelper.JsonSerialize(this);
        }
    }
}
