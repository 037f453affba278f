/*
 * Carries the service's reply: the global order id, an error code with its text, and an
 * online-receipt flag. Because online_cheque is nullable, a reply without it leaves null rather
 * than zero.
 */
using ralraRex.OnlineTerminal.Common;

namespace ralraRex.OnlineTerminal.MiveNix
{
    public class Response
    {
        public string GetJson()
        {
            return SerializationHelper.JsonSerialize(this);
        }
        public string id_internet_order_global { get; set; }    //Глобальный идентификатор заказа
        public string error_code { get; set; }                  //Код ошибки
        public string error_message { get; set; }               //Расшифровка кода ошибки
        public long? online_cheque { get; set; }                //Признак того, чек сформирован online или не online
    }
}
