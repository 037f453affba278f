namespace ralraRex.Loyalty
{
    /// <summary>
    /// Сведения о карте покупателя в программе лояльности, полученные от программы.
    /// </summary>
    public class LoyaltyCardInfo
    {
        /// <summary>Баланс (бонусы) на карте.</summary>
        public decimal Balance { get; set; }

        public string CardNumber { get; set; }

        /// <summary>Имя владельца карты.</summary>
        public string ClientName { get; set; }

        /// <summary>По чему программа узнаёт покупателя: по номеру карты или по телефону.</summary>
        public PublicIdType ClientIdType { get; set; }

        /// <summary>Телефон покупателя (когда программа узнаёт его по телефону).</summary>
        public string Phone { get; set; }

        /// <summary>Статус карты в программе (пусто — программа его не сообщает).</summary>
        public string CardStatus { get; set; }

        /// <summary>Идентификатор покупателя в программе: телефон или номер карты (по ClientIdType).</summary>
        public string GetPublicId()
        {
            return ClientIdType == PublicIdType.Phone ? Phone : CardNumber;
        }
    }
}
