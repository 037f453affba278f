/*
 * Reads the SMS phone-confirmation settings from appSettings keys prefixed "Asterisk." and builds
 * random numeric confirmation codes. Integer settings that are missing or not numbers fall back to
 * fixed defaults.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

using ralraRex.ARMBusinessLogic;

namespace ralraRex.Asterisk.Domains.Cheque
{
    /// <summary>
    /// Подтверждение номера телефона дисконтной карты кодом по SMS через Asterisk: настройки из
    /// файла конфигурации кассы (appSettings Asterisk.*) и код подтверждения.
    /// </summary>
    public class Asterisk_Bl
    {
        /// <summary>
        /// Настройки подключения к Asterisk. Не задан сервер (Asterisk.Host) — подтверждение
        /// выключено.
        /// </summary>
        public AsteriskSettings GetAsteriskSettings()
        {
            var settings = new AsteriskSettings
            {
                Host = Setting("Host"),
                Port = IntSetting("Port", 5038),
                UserName = Setting("UserName"),
                Secret = Setting("Secret"),
                CodeLenght = IntSetting("CodeLenght", 4),
                AmountSendAttempt = IntSetting("AmountSendAttempt", 3),
                Span = IntSetting("Span", 1)
            };
            bool enabled;
            // Verification needs a host. A missing or unparsable IsVerifyingEnabled counts as on,
            // so only a parsable "false" turns it off; for example, "no" leaves it enabled.
            settings.IsVerifyingEnabled = !string.IsNullOrEmpty(settings.Host)
                && (!bool.TryParse(Setting("IsVerifyingEnabled"), out enabled) || enabled);
            return settings;
        }

        /// <summary>Код подтверждения из length случайных цифр.</summary>
        public static string GenerateCode(int length)
        {
            var code = new StringBuilder(length);
            var buffer = new byte[4];
            using (var random = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < length; i++)
                {
                    random.GetBytes(buffer);
                    // Each digit is a cryptographically random 32-bit value taken modulo 10 and
                    // offset from '0'; for example, 1234567 gives '7'. A length of zero or less
                    // yields an empty code.
                    code.Append((char)('0' + BitConverter.ToUInt32(buffer, 0) % 10));
                }
            }
            return code.ToString();
        }

        private static string Setting(string name)
        {
            return ConfigurationManager.AppSettings["Asterisk." + name];
        }

        private static int IntSetting(string name, int defaultValue)
        {
            int value;
            // For example, Port "abc" or an absent key gives 5038.
            return int.TryParse(Setting(name), out value) ? value : defaultValue;
        }
    }
}
