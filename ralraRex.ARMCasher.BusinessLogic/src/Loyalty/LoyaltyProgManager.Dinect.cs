using System.Collections.Generic;
using System.Configuration;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// The global configuration of the Golden programme: its processing is the Dinect mobile
    /// service, whose address and cash-desk token are appSettings DiscountMobile.Url and
    /// DiscountMobile.PosToken (as the cash desk's Dinect client reads them).
    /// </summary>
    public static partial class LoyaltyProgManager
    {
        /// <summary>The Golden programme's connection (Url, PosToken) as last loaded; empty before the first load.</summary>
        public static IDictionary<string, string> GoldenGlobalConfig { get; private set; } = new Dictionary<string, string>();

        /// <summary>Loads the Golden programme's connection from the Dinect settings (again, so a changed setting is seen).</summary>
        public static void LoadGlobalConfigFromDinectSettings()
        {
            GoldenGlobalConfig = new Dictionary<string, string>
            {
                { "Url", ConfigurationManager.AppSettings["DiscountMobile.Url"] },
                { "PosToken", ConfigurationManager.AppSettings["DiscountMobile.PosToken"] }
            };
        }
    }
}
