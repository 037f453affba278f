using System;

namespace ralraRex.Kiz.Extensions.ExchangeInfo
{
    /// <summary>
    /// Запись статистики обмена с ГИС "Маркировка": одно обращение (отправка, квитанция, сведения о запросе).
    /// </summary>
    public interface IExchangeInfoUnit
    {
        Guid? RequestId { get; set; }

        Guid? DocumentId { get; set; }

        DateTime DateStart { get; set; }

        DateTime DateFinish { get; set; }

        long? ElapsedMilliseconds { get; set; }

        int? DocType { get; set; }

        /// <summary>Вид обращения (<see cref="ExchangeType"/>).</summary>
        int OpType { get; set; }

        /// <summary>"success" или "failure".</summary>
        string Status { get; set; }

        string Error { get; set; }

        string ShipperId { get; set; }

        string ReceiverId { get; set; }

        string IPSender { get; set; }
    }
}
