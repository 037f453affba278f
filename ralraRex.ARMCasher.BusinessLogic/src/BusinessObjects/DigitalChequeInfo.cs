namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Адрес покупателя для электронного чека: телефон или e-mail (ClientID) и e-mail.
    /// </summary>
    public class DigitalChequeInfo
    {
        public DigitalChequeInfo(string clientId, string clientEmail)
        {
            ClientID = clientId;
            ClientEmail = clientEmail;
        }

        public string ClientID { get; private set; }

        public string ClientEmail { get; private set; }
    }
}
