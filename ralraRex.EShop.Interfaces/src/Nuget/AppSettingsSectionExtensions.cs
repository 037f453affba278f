/*
 * Extension methods that read keys from an AppSettingsSection and return null, or a caller's
 * default, for a missing key instead of throwing.
 */
using System.Configuration;
using System.Linq;

namespace ralraRex.Nuget._40
{
    /// <summary>
    /// Чтение ключей раздела appSettings-вида (настройки узла, Битрикса, RabbitMQ магазина).
    /// </summary>
    public static class AppSettingsSectionExtensions
    {
        public static bool KeyExists(this AppSettingsSection section, string key)
        {
            return section.Settings.AllKeys.Contains(key);
        }

        public static string GetValue(this AppSettingsSection section, string key)
        {
            return section.GetValue(key, null);
        }

        public static string GetValue(this AppSettingsSection section, string key, string defaultValue)
        {
            // The indexer returns null for a missing key, which maps to defaultValue. A key that
            // is present with an empty value returns that empty value, not the default.
            var element = section.Settings[key];
            return element == null ? defaultValue : element.Value;
        }
    }
}
