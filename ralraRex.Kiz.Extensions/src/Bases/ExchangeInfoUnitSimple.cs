using System;
using ralraRex.Kiz.Extensions.ExchangeInfo;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Запись статистики обмена, заполняемая при обращении к ГИС "Маркировка".
    /// </summary>
    public class ExchangeInfoUnitSimple : IExchangeInfoUnit
    {
        public Guid? RequestId { get; set; }

        public Guid? DocumentId { get; set; }

        public DateTime DateStart { get; set; }

        public DateTime DateFinish { get; set; }

        public long? ElapsedMilliseconds { get; set; }

        public int? DocType { get; set; }

        public int OpType { get; set; }

        public string Status { get; set; }

        public string Error { get; set; }

        public string ShipperId { get; set; }

        public string ReceiverId { get; set; }

        public string IPSender { get; set; }
    }
}
