using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Карта внешней программы лояльности (процессинга): тип клиента CLIENT_ID_TYPE — числовое
    /// значение типа программы (LoyaltyType).
    /// </summary>
    public class PCXDiscount2Card : DISCOUNT2_CARD_POLICY
    {

        public PCXDiscount2Card()
        {
        }

        public PCXDiscount2Card(int clientIdType)
        {
            CLIENT_ID_TYPE = clientIdType;
        }

        public int CLIENT_ID_TYPE { get; set; }

        /// <summary>Сумма скидки (списания бонусов) по карте.</summary>
        public decimal DiscountSum { get; set; }
    }
}
