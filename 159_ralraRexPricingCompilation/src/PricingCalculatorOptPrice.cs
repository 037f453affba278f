/*
 * Works out how to reprice a newly received batch and the batches still on hand. Calculate gathers
 * (item, target price) pairs from CalculateImportant or CaclulateNonImportant, and item.Important
 * decides which one yields anything. It then pushes each target through a revaluation calculator
 * and yields the items whose RetailPriceVat changed. Calculators are kept per pricing model id in
 * two per-instance caches, one for invoices and one for revaluations, so a single
 * PricingCalculatorOptPrice reuses them across calls. Each decision step is reported through the
 * Progress event.
 */
using System;
using System.Collections.Generic;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Compilation
{
  public class PricingCalculatorOptPrice
  {
    /// <summary>
    /// Lazily builds one T per pricing model id through OptPriceFactory.Create and hands out its
    /// Calculator. Later calls with the same id return the same calculator object, so state set on
    /// it, such as PricingItem, carries over until it is overwritten.
    /// </summary>
    private class OptPricePricingModelCache<T> where T : IOptPrice 
    {
      private readonly Dictionary<long, T> _cache = new Dictionary<long, T>();

      public OptPriceItemCalculator GetCalculator(long idPricingModel)
      {
        if (!_cache.ContainsKey(idPricingModel))
        {
          // The factory result is cast to T, so a result of another type throws
          // InvalidCastException here.
          _cache.Add(idPricingModel, (T)OptPriceFactory.Create(typeof(T), idPricingModel));
        }

        return _cache[idPricingModel].Calculator;
      }
    }
    private readonly OptPricePricingModelCache<OptPriceInvoice> _optPriceInvoiceCache = new OptPricePricingModelCache<OptPriceInvoice>();
    private readonly OptPricePricingModelCache<OptPriceRevaluation> _optPriceRevaluationCache = new OptPricePricingModelCache<OptPriceRevaluation>();

    /// <summary>
    /// Invoice calculators are keyed by IdPricingModel, while revaluation calculators below use
    /// IdPricingModelOptPrice, so one item can use two different models.
    /// </summary>
    private OptPriceItemCalculator GetInvoiceCalculator(OptPriceItem item)
    {
      var idPricingModel = item.IdPricingModel;
      return _optPriceInvoiceCache.GetCalculator(idPricingModel);
    }
    
    private OptPriceItemCalculator GetRevaluationCalculator(OptPriceItem item)
    {
      var idPricingModel = item.IdPricingModelOptPrice;
      return _optPriceRevaluationCache.GetCalculator(idPricingModel);
    }
    
    /// <summary>
    /// This is a lazy iterator: nothing is computed and no item changes until the caller
    /// enumerates. AddRange drains both helper sequences first, so every target price, including
    /// averages read from the remains, is fixed before any revaluation mutates an item.
    /// </summary>
    public IEnumerable<OptPriceItem> Calculate(OptPriceItem item, OptPriceItem[] remains)
    {
      var items = new List<Tuple<OptPriceItem, decimal>>();

      items.AddRange(CalculateImportant(item, remains));
      items.AddRange(CaclulateNonImportant(item, remains));

      foreach (var calcItem in items)
      {
        var oldPrice = calcItem.Item1.RetailPriceVat;
        var revaluationCalculator = GetRevaluationCalculator(calcItem.Item1);

        revaluationCalculator.PricingItem = calcItem.Item1;
        var priceSalEntry = revaluationCalculator.Entries.Find("ЦРсНДС");
        // The target is scaled by Numerator/Denominator before rounding; for example, a target of
        // 120 with 1/2 gives 60.
        var priceSal = calcItem.Item2 * calcItem.Item1.Numerator / calcItem.Item1.Denominator;
        OnProgress("Попытка переоценить товар до {0}", priceSal);
        priceSal = revaluationCalculator.RoundRetailPrice(priceSal);

        // CalcEntry writes into calcItem.Item1 through PricingItem, which is why RetailPriceVat is
        // read again afterwards.
        revaluationCalculator.CalcEntry(priceSalEntry, priceSal, false, true);

        var newPrice = calcItem.Item1.RetailPriceVat;
        OnProgress("Полученная цена {0}", newPrice);

        // Items whose rounded price equals the old one are not returned.
        if (oldPrice != newPrice)
        {
          yield return calcItem.Item1;
        }
      }
    }

    /// <summary>
    /// Quantity-weighted supplier price over the new batch and the remains. For example, 10 at 20
    /// plus 30 at 40 gives 1400 / 40 = 35. It returns 0 when the total quantity is 0.
    /// </summary>
    private decimal GetAvgPriceSup(OptPriceItem item, OptPriceItem[] remains)
    {
      var sum = item.QuantityUnit * item.PriceSupUnit;
      var cnt = item.QuantityUnit;

      foreach (var remain in remains)
      {
        sum += remain.QuantityUnit * remain.PriceSupUnit;
        cnt += remain.QuantityUnit;
      }

      if (cnt != 0)
      {
        return sum / cnt;
      }

      return 0;
    }

    /// <summary>
    /// Same average, but the new batch's quantity counts 1.5 times: the example above gives (300 +
    /// 1200) / (15 + 30) ≈ 33.33.
    /// </summary>
    private decimal GetAvgPriceSupRecalc(OptPriceItem item, OptPriceItem[] remains)
    {
      var sum = item.QuantityUnit * item.PriceSupUnit * 1.5m;
      var cnt = item.QuantityUnit * 1.5m;

      foreach (var remain in remains)
      {
        sum += remain.QuantityUnit * remain.PriceSupUnit;
        cnt += remain.QuantityUnit;
      }

      if (cnt != 0)
      {
        return sum / cnt;
      }

      return 0;
    }

    /// <summary>
    /// Quantity-weighted retail price of the remains only; it is 0 when there are no remains or
    /// their total quantity is zero.
    /// </summary>
    private decimal GetAvgPriceSal(OptPriceItem[] remains)
    {
      decimal sum = 0;
      decimal cnt = 0;

      foreach (var remain in remains)
      {
        sum += remain.QuantityUnit * remain.PriceSalUnit;
        cnt += remain.QuantityUnit;
      }

      if (cnt != 0)
      {
        return sum / cnt;
      }

      return 0;
    }

    /// <summary>
    /// For non-Important items, derives a retail price from an averaged supplier price. It then
    /// either reprices only the new batch to the remains' average retail price, or reprices the new
    /// batch and every remain to the derived price.
    /// </summary>
    private IEnumerable<Tuple<OptPriceItem, decimal>> CaclulateNonImportant(OptPriceItem item, OptPriceItem[] remains)
    {
      if (!item.Important)
      {
        OnProgress("Товар не ЖНВЛП");
        var avg = GetAvgPriceSup(item, remains);
        OnProgress("Средневзвешенная закупочная цена остатка {0}", avg);
        // Percent deviation of the average from the new batch's supplier price: avg 45 against 50
        // gives -10. A zero supplier price yields 0.
        var percent = item.PriceSupUnit == 0 ? 0 : avg / item.PriceSupUnit * 100 - 100;
        OnProgress("Отклонение {0}", percent);

        decimal avgRecalc;
        // Each band pairs a range of avg with a required drop. With avg 45 and -10 the first band
        // matches, so the weighted recalculation is used.
        if (
            (0 <= avg && avg <= 49.99m && -100 <= percent && percent <= -10) ||
            (50 <= avg && avg <= 99.99m && -100 <= percent && percent <= -7) ||
            (100 <= avg && avg <= 500 && -100 <= percent && percent <= -5) ||
            (500 < avg && -100 <= percent && percent <= -3)
           )
        {
          OnProgress("Взвешенный пересчет");
          avgRecalc = GetAvgPriceSupRecalc(item, remains);
        }
        else
        {
          OnProgress("Усредненная наценка");
          avgRecalc = avg;
        }

        OnProgress("Рассчитывается розничная цена от ЦПсНДС {0}", avgRecalc);

        // The invoice calculation runs on the object returned by ObjectCopier.Clone, and only its
        // resulting PriceSalUnit is used.
        var cloned = (OptPriceItem)ObjectCopier.Clone(item);
        var calculator = GetInvoiceCalculator(cloned);

        calculator.PricingItem = cloned;
        var priceSupSF = calculator.Entries.Find("ЦПсНДС");
        // The supplier price entry is set to avgRecalc scaled by the item's Numerator/Denominator,
        // and the calculator derives the other entries from it.
        calculator.CalcEntry(priceSupSF, avgRecalc * item.Numerator / item.Denominator, false, false);
        var currentPrice = cloned.PriceSalUnit;

        OnProgress("ЦРЦ {0}", currentPrice);

        var couv = GetAvgPriceSal(remains);
        OnProgress("Средневзешенная розничная цена отстатка до прихода {0}", couv);

        // Deviation of the remains' average retail price from the computed one: couv 48 against 50
        // gives -4, which falls inside the ±4 band for prices up to 49.99.
        percent = currentPrice == 0 ? 0 : couv / currentPrice * 100 - 100;
        OnProgress("Отклонение {0}", percent);
        if (
          (0 <= couv && couv <= 49.99m && -4 <= percent && percent <= 4) ||
          (50 <= couv && couv <= 99.99m && -3 <= percent && percent <= 3) ||
          (100 <= couv && couv <= 500 && -2 <= percent && percent <= 2) ||
          (500 < couv && -1 <= percent && percent <= 1) 
          )
        {
          OnProgress("Будет переоценена пришедшая партия по {0}", couv);
          yield return new Tuple<OptPriceItem, decimal>(item, couv);
          // Within tolerance, only the incoming batch is repriced to couv and the remains are left
          // as they are.
          yield break;
        }
        else
        {
          OnProgress("Будут переоценены партии на остатках по {0}", currentPrice);
          yield return new Tuple<OptPriceItem, decimal>(item, currentPrice);
          foreach(var remainItem in remains)
          {
            yield return new Tuple<OptPriceItem, decimal>(remainItem, currentPrice);
          }
        }
      }
    }

    /// <summary>
    /// For Important items, compares the new batch's retail price with remains[0] only. When the
    /// deviation fits its band, the dearer of the two is lowered to the other's price.
    /// </summary>
    private IEnumerable<Tuple<OptPriceItem, decimal>> CalculateImportant(OptPriceItem item, OptPriceItem[] remains)
    {
      if (item.Important)
      {
        OnProgress("Товар ЖНВЛП");

        if (remains.Length == 0)
        {
          OnProgress("Не найдена предыдущая партия товара. Переоценка не производится");
        }
        else
        {
          var prevItem = remains[0];
          var prevItemPrice = prevItem.PriceSalUnit;
          OnProgress("Цена предыдущей партии {0}",  prevItemPrice);
          var itemPrice = item.PriceSalUnit;

          // For example, prev 102 against new 100 gives 2, which is inside the ±2 band for
          // 100–500, so the previous batch is repriced to 100.
          var percentPrev = itemPrice == 0 ? 0 : prevItemPrice / itemPrice * 100 - 100;
          OnProgress("Отклонение {0}", percentPrev);

          if (
            (0 <= prevItemPrice && prevItemPrice <= 49.99m && -4 <= percentPrev && percentPrev <= 4) ||
            (50 <= prevItemPrice && prevItemPrice <= 99.99m && -3 <= percentPrev && percentPrev <= 3) ||
            (100 <= prevItemPrice && prevItemPrice <= 500 && -2 <= percentPrev && percentPrev <= 2) ||
            (500 < prevItemPrice && -1 <= percentPrev && percentPrev <= 1)
          )
          {

            // Equal prices match neither branch, and nothing is yielded.
            if (itemPrice < prevItemPrice)
            {
              OnProgress("Будет переоценена предыдущая партия по {0}", itemPrice);
              yield return new Tuple<OptPriceItem, decimal>(prevItem, itemPrice);
            }

            if (itemPrice > prevItemPrice)
            {
              OnProgress("Будет переоценена оприходованная партия по {0}", prevItemPrice);              
              yield return new Tuple<OptPriceItem, decimal>(item, prevItemPrice);
            }
          }
          else
          {
            OnProgress("Не попали в диапазон. Переоценка не производится");
          }
        }
      }
    }
    
    public event EventHandler<OptPriceCalcProgressEventArgs> Progress;

    /// <summary>
    /// Copies the delegate before the null check, so an unsubscribe between the check and the call
    /// cannot leave a null. s is a composite format string filled from args.
    /// </summary>
    private void OnProgress(string s, params object[] args)
    {
      var progress = Progress;

      if (progress != null)
      {
        progress(this, new OptPriceCalcProgressEventArgs(string.Format(s, args)));
      }
    }
  }
}
