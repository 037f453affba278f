/*
 * Keeps one process-wide trace of a pricing run and renders it as text. Init clears it,
 * PrepareEntry appends an entry for the next goods item, and AssignPriceSalSource and
 * AssignPriceSal fill in the most recently added entry. Calls for each item must therefore come in
 * that order. GetTrace writes one line per entry, and every method locks on the same list.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ralraRex.Pricing.Compilation
{
  /// <summary>
  /// Протокол расчета цен: для каждой позиции (PrepareEntry) запоминается источник цены продажи
  /// и рассчитанная цена продажи; GetTrace возвращает протокол текстом.
  /// </summary>
  public static class PricingCalculationTrace
  {
    private class TraceEntry
    {
      public string GoodsName;
      public PricingCalculationPriceSalSource Source;
      public decimal? PriceSal;
    }

    /// <summary>
    /// This list is static, so all calculations in the process share it and their entries land in
    /// one trace.
    /// </summary>
    private static readonly List<TraceEntry> _entries = new List<TraceEntry>();

    /// <summary>
    /// Начинает новый протокол.
    /// </summary>
    public static void Init()
    {
      lock (_entries)
        _entries.Clear();
    }

    /// <summary>
    /// Начинает запись протокола для очередного товара.
    /// </summary>
    public static void PrepareEntry(string goodsName)
    {
      lock (_entries)
        _entries.Add(new TraceEntry { GoodsName = goodsName, Source = PricingCalculationPriceSalSource.Null });
    }

    public static void AssignPriceSalSource(PricingCalculationPriceSalSource source)
    {
      lock (_entries)
      {
        // Before the first PrepareEntry the list is empty, and the value is dropped without an
        // error.
        if (_entries.Count > 0)
          _entries[_entries.Count - 1].Source = source;
      }
    }

    public static void AssignPriceSal(decimal priceSal)
    {
      lock (_entries)
      {
        if (_entries.Count > 0)
          _entries[_entries.Count - 1].PriceSal = priceSal;
      }
    }

    public static string GetTrace()
    {
      StringBuilder sb = new StringBuilder();
      lock (_entries)
      {
        foreach (TraceEntry entry in _entries)
        {
          sb.AppendFormat("{0}: источник цены - {1}; цена продажи - {2}", entry.GoodsName, GetSourceName(entry.Source),
            entry.PriceSal.HasValue ? entry.PriceSal.Value.ToString("n2") : "не рассчитана");
          sb.AppendLine();
        }
      }
      return sb.ToString();
    }

    private static string GetSourceName(PricingCalculationPriceSalSource source)
    {
      switch (source)
      {
        case PricingCalculationPriceSalSource.Default:
          return "основной реестр";
        case PricingCalculationPriceSalSource.AssortmentPlan:
          return "ассортиментный план";
        case PricingCalculationPriceSalSource.DrugStore:
          return "аптека";
        case PricingCalculationPriceSalSource.Network:
          return "сеть";
        case PricingCalculationPriceSalSource.GosContract:
          return "госконтракт";
        default:
          return "не определен";
      }
    }
  }
}
