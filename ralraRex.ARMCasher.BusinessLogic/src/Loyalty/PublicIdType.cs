namespace ralraRex.Loyalty
{
    /// <summary>Идентификатор покупателя в программе лояльности.</summary>
    public enum PublicIdType
    {
        /// <summary>Номер карты.</summary>
        CardNumber,

        /// <summary>Номер телефона.</summary>
        Phone
    }
}
