namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Запрос списка карт по телефону владельца.
    /// </summary>
    public class ApiCardListRequest
    {
        public string Phone { get; set; }
    }
}
