using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Препарат льготного рецепта: наименование, МНН, торговое наименование, форма выпуска, дозировка.
    /// </summary>
    public class LgotaRecipeGoods
    {
        public string NAME { get; set; }

        public string SUBSTANCE { get; set; }

        public string TRADE_NAME { get; set; }

        public string CURE_FORM { get; set; }

        public string DOSAGE { get; set; }
    }
}
