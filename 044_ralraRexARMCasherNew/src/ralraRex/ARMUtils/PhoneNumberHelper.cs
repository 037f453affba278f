using System.Linq;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Номер телефона, набранный кассиром по маске поиска ("+7(912)345-67-89"), в том виде, в
    /// каком его ищут карты: знак "+" в начале и цифры ("+79123456789").
    /// </summary>
    public static class PhoneNumberHelper
    {
        public static string GetPhoneNumberFromMask(string maskedPhone)
        {
            if (string.IsNullOrWhiteSpace(maskedPhone))
                return string.Empty;

            string text = maskedPhone.Trim();
            string digits = new string(text.Where(char.IsDigit).ToArray());
            return text[0] == '+' ? "+" + digits : digits;
        }
    }
}
