/*
 * Turns a LoyaltyType into its integer code, the number its enum member is declared with.
 */
namespace ralraRex.Loyalty
{
    public static class LoyaltyTypeExtensions
    {
        /// <summary>Код типа клиента программы (CLIENT_ID_TYPE).</summary>
        public static int ToInt(this LoyaltyType loyaltyType)
        {
            // Synonyms share a value, so LsPoint and LSPoint both give 3.
            return (int)loyaltyType;
        }
    }
}
