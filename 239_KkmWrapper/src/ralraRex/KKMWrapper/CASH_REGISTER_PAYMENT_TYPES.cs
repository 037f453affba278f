namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Вид оплаты, заведённый в ККМ: наименование вида оплаты рабочего места и его номер в ККМ.
    /// </summary>
    public class CASH_REGISTER_PAYMENT_TYPES
    {
        public string NAME { get; set; }

        /// <summary>Номер вида оплаты в ККМ.</summary>
        public string EXTERNAL_ID { get; set; }
    }
}
