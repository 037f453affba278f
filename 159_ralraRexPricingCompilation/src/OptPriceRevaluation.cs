/*
 * Builds the wholesale price calculator used for revaluation: the root OptPriceItemCalculator for
 * the given model gets a LinkedPricingModels whose factory builds and initialises a calculator for
 * any linked id. Every calculator, root or linked, is initialised with an environment that reports
 * the Revaluation pricing source.
 */
namespace ralraRex.Pricing.Compilation
{
    /// <summary>
    /// Расчеты оптовой цены для переоценки
    /// </summary>
    internal class OptPriceRevaluation : IOptPrice
    {
        private readonly OptPriceItemCalculator _calc;

        public OptPriceItemCalculator Calculator
        {
            get { return _calc; }
        }

        /// Конструктор.
        /// <param name="idModel">Код МЦО</param>
        public OptPriceRevaluation(long idModel)
        {
            _calc = new OptPriceItemCalculator(idModel, new LinkedPricingModels(idModel, id =>
                {
                    // Linked calculators are given null instead of a LinkedPricingModels, so they
                    // have no linked models of their own.
                    var calculator = new OptPriceItemCalculator(id, null);
                    calculator.Init(new PricingEnvironmentRevaluation());
                    return calculator;
                }));
            _calc.Init(new PricingEnvironmentRevaluation());
        }

        class PricingEnvironmentRevaluation : IPricingEnvironment
        {
            public PricingSourceType PricingSource
            {
                get { return PricingSourceType.Revaluation; }
            }
        }
    }
}
