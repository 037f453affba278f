/*
 * Creates wholesale price helpers for invoices. OptPriceInvoice builds a calculator for a model
 * plus lazily created calculators for its linked models, all initialised with an environment
 * reporting the invoice pricing source.
 */
using System;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;

namespace ralraRex.Pricing.Compilation
{
	public class OptPriceCalcProgressEventArgs : EventArgs
	{
		private readonly string _message;

		public OptPriceCalcProgressEventArgs(string message)
		{
			_message = message;
		}

		public string Message
		{
			get { return _message; }
		}
	}

	internal static class OptPriceFactory
	{
		public static IOptPrice Create(Type type, long idModel)
		{
			// Only OptPriceRevaluation and OptPriceInvoice are recognised; any other type throws.
			if (type == typeof(OptPriceRevaluation))
				return new OptPriceRevaluation(idModel);
			if (type == typeof(OptPriceInvoice))
				return new OptPriceInvoice(idModel);
			throw new Exception("Not recognized T");
		}
	}

	/// <summary>
	/// Расчеты оптовой цены для накладной
	/// </summary>
	internal class OptPriceInvoice : IOptPrice
	{

    public OptPriceItemCalculator Calculator
    {
      get
      {
        return _calc;
      }
    }

		private readonly OptPriceItemCalculator _calc;

		/// Конструктор.
		/// <param name="idModel">Код МЦО</param>
		public OptPriceInvoice(long idModel)
		{
			_calc = new OptPriceItemCalculator(idModel, new LinkedPricingModels(idModel, id =>
				{
					// Linked calculators get null instead of a LinkedPricingModels and their own
					// invoice environment before being returned.
					var calculator = new OptPriceItemCalculator(id, null);
					calculator.Init(new PricingEnvironmentInvoice());
					return calculator;
				}));
			_calc.Init(new PricingEnvironmentInvoice());
		}

		class PricingEnvironmentInvoice : IPricingEnvironment
		{
			public PricingSourceType PricingSource
			{
				get { return PricingSourceType.Invoice; }
			}
		}
	}
}
