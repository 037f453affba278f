/*
 * Builds the exchange settings from the application config file's appSettings, layered over the
 * base defaults. A missing or blank AccessToken stops loading with an exception, while absent or
 * unparsable optional keys keep the values the base Load set.
 */
using System.Configuration;

namespace ralraRex.Evotor.Exchange
{
    public class AppConfigEvotorConfiguration : EmptyEvotorConfiguration
    {
        public override void Load()
        {
            base.Load();
            var accessToken = ConfigurationManager.AppSettings["AccessToken"];
            if (string.IsNullOrWhiteSpace(accessToken))
            {
                throw new System.InvalidOperationException("Конфигурационный файл не содержит AccessToken");
            }
            AccessToken = accessToken;
            var isOnlyQuantities = ConfigurationManager.AppSettings["IsOnlyQuantities"];
            if (!string.IsNullOrWhiteSpace(isOnlyQuantities))
            {
                // Only the exact lowercase text "true" turns this on, so "True" or "1" set it to
                // false.
                IsOnlyQuantities = isOnlyQuantities == "true";
            }
            var maxProductsCount = ConfigurationManager.AppSettings["MaxProductsCount"];
            int v;
            if (!string.IsNullOrWhiteSpace(maxProductsCount) && int.TryParse(maxProductsCount, out v))
            {
                MaxProductsCount = v;
            }
        }
    }
}
