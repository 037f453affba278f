using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Подключение к телефонии Asterisk (звонок покупателю для подтверждения номера кодом).
    /// </summary>
    public class AsteriskSettings
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Secret { get; set; }

        /// <summary>Подтверждать номер телефона кодом.</summary>
        public bool IsVerifyingEnabled { get; set; }

        /// <summary>Длина кода подтверждения.</summary>
        public int CodeLenght { get; set; }

        /// <summary>Сколько раз пробовать отправить SMS с кодом.</summary>
        public int AmountSendAttempt { get; set; }

        /// <summary>GSM-канал станции, через который уходят SMS.</summary>
        public int Span { get; set; }
    }
}
