using System.Linq;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Идентификатор покупателя в программе лояльности для экрана кассира: название и запись.
    /// </summary>
    public static partial class LoyaltyProgManager
    {
        /// <summary>Название идентификатора покупателя: "Карта" или "Телефон".</summary>
        public static string GetPublicIdTypeTitle(PublicIdType idType)
        {
            return idType == PublicIdType.Phone ? "Телефон" : "Карта";
        }

        /// <summary>
        /// Идентификатор для показа: телефон из 11 цифр (7 или 8 в начале) или из 10 цифр — в виде
        /// "+7 (912) 345-67-89"; номер карты и прочие телефоны — как есть.
        /// </summary>
        public static string FormatPublicId(string publicId, PublicIdType idType)
        {
            if (idType != PublicIdType.Phone || string.IsNullOrEmpty(publicId))
                return publicId;

            string digits = new string(publicId.Where(char.IsDigit).ToArray());
            if (digits.Length == 11 && (digits[0] == '7' || digits[0] == '8'))
                digits = digits.Substring(1);
            if (digits.Length != 10)
                return publicId;

            return string.Format("+7 ({0}) {1}-{2}-{3}",
                digits.Substring(0, 3), digits.Substring(3, 3), digits.Substring(6, 2), digits.Substring(8, 2));
        }
    }
}
