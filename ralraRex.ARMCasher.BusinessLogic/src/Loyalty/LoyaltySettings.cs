using System;

namespace ralraRex.Loyalty
{
    /// <summary>
    /// Настройки программы лояльности сети (таблица LOYALTY_SETTINGS).
    /// </summary>
    public class LoyaltySettings
    {
        public Guid ID_LOYALTY_SETTINGS_GLOBAL { get; set; }

        public string NAME { get; set; }

        /// <summary>Код программы (LoyaltyType).</summary>
        public int LOYALTY_TYPE { get; set; }

        public bool IS_ENABLED { get; set; }

        /// <summary>Параметры подключения к программе (XML).</summary>
        public string SETTINGS { get; set; }

        public LoyaltyType LoyaltyType
        {
            get { return (LoyaltyType)LOYALTY_TYPE; }
        }

        public override string ToString()
        {
            return NAME;
        }
    }
}
