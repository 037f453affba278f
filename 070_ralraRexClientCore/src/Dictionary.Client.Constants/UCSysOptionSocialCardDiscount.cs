namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Скидка по социальной карте.
    /// </summary>
    public class UCSysOptionSocialCardDiscount : UCSysOptionStructuredValue
    {
        public UCSysOptionSocialCardDiscount()
        {
            Name = "UCSysOptionSocialCardDiscount";
        }
    }
}
