namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Подтверждение карты по SMS.
    /// </summary>
    public class UCSysOptionVerifyCardBySms : UCSysOptionStructuredValue
    {
        public UCSysOptionVerifyCardBySms()
        {
            Name = "UCSysOptionVerifyCardBySms";
        }
    }
}
