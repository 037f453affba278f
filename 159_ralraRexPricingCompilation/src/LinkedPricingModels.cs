/*
 * Runs a pricing entry through every model linked to a primary model and keeps the retail price
 * picked by a max or min rule. Linked model ids are loaded once in the constructor, and each
 * calculator is built lazily from the supplied factory on first use.
 */
using System;
using System.Collections.Generic;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using NLog;

namespace ralraRex.Pricing.Compilation
{
	public class LinkedPricingModels: ILinkedPricingModels
	{
		private readonly long _idPrimaryModel;
		private readonly List<Lazy<PricingCalculator>> _lazyCalculators;
		public LinkedPricingModels(long idPrimaryModel, Func<long, PricingCalculator> calculatorFactory)
		{
			if(calculatorFactory == null)
				throw new ArgumentNullException("calculatorFactory");
			_idPrimaryModel = idPrimaryModel;
			_lazyCalculators = new List<Lazy<PricingCalculator>>();
			var bll = new PRICING_PRICING_MODEL_BL();
			foreach (var idModel in bll.LoadLinkedModels(idPrimaryModel))
			{
				// Copying the loop variable gives each lazy factory its own id to capture.
				var localId = idModel;
				_lazyCalculators.Add(new Lazy<PricingCalculator>(() =>
					                                      {
						                                      var calculator = calculatorFactory(localId);
						                                      calculator.IsLinkedModel = true;
						                                      return calculator;
					                                      }));
			}
		}

		public bool HasModels
		{
			get { return _lazyCalculators.Count > 0; }
		}

		private static NLog.Logger _logger = NLog.LogManager.GetLogger(typeof(PricingCalculator).FullName);

		private IPricingItem SelectItem(TypePriceSelectRule priceSelectRule, IPricingItem first, IPricingItem second)
		{
			// Ties keep first, the running best; e.g. FromMax with 100 and 120 picks the 120 item.
			if(priceSelectRule == TypePriceSelectRule.FromMax)
			{
				return first.RETAIL_PRICE >= second.RETAIL_PRICE ? first : second;
			}
			else
			{
				return first.RETAIL_PRICE <= second.RETAIL_PRICE ? first : second;
			}
		}
		public void CalculateEntry(TypePriceSelectRule priceSelectRule, IPricingItem original, PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice)
		{
			CalculateEntry(priceSelectRule,original,entry,value,hasAdpriceValue,hasRetailPrice,true);
		}

		/// <summary>
		/// The original item is the input for every linked calculator; fpi holds a copy of the best
		/// item so far and is written back to original only after the loop.
		/// </summary>
		public void CalculateEntry(TypePriceSelectRule priceSelectRule, IPricingItem original, PricingEntry entry, decimal value, bool hasAdpriceValue, bool hasRetailPrice, bool useAssortPlan)
		{
			IPricingItem fpi = new FakePricingItem(original);
			foreach (var calc in _lazyCalculators)
			{
				var calculator = calc.Value;
				// A factory that returns the primary model's calculator is rejected, as that model
				// would be priced as its own link.
				if(calculator.Model.ID_PRICING_PRICING_MODEL == _idPrimaryModel)
					throw new InvalidOperationException(string.Format("Повторный вызов калькулятора для одной и той же (родительской) модели. Проверьте делегат 'calculatorFactory' при создании {0}.",calculator.GetType()));
				_logger.Trace("Расчет по связанной МЦО ID {0} '{1}'", calculator.Model.ID_PRICING_PRICING_MODEL, calculator.Model.NAME);
				var linkedEntry = calculator.Entries.Find(entry.Name);
				if(linkedEntry == null)
					throw new InvalidOperationException(string.Format("Не удалось посчитать цену по связанной модели '{0}': родительская Entry '{1}' не найдена",calculator.Model.NAME,entry.Name));
				calculator.PricingItem = original;
				try
				{
					calculator.CalcEntry(linkedEntry, value, hasAdpriceValue, hasRetailPrice, useAssortPlan);
					fpi = new FakePricingItem(SelectItem(priceSelectRule, fpi, original));
				}
				catch (PricingCalculator.NotApplicablePricingModelException ex)
				{
					_logger.Trace(ex.Message);
				}
			}
			fpi.AssignTo(original);
		}
	}
}
