/*
 * Holds the named pricing entries of one model and recalculates them, either by invoking a
 * generated Calculate method or by letting the entries evaluate themselves.
 */
using System.Collections.Generic;
using NLog;

namespace ralraRex.Pricing.Compilation
{
  public class PricingEntries
  {
    static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public object CalculationAssembly;

    public Dictionary<string, PricingEntry> entries = new Dictionary<string, PricingEntry>();

    /// <summary>
    /// With CalculationAssembly set, stores the value and invokes Calculate{obj.Name}, as emitted
    /// by PricingCodeGenerator.Finish, via reflection. A missing method makes GetMethod return
    /// null, and Invoke then throws. Otherwise every Calculated flag is cleared before setValue
    /// runs.
    /// </summary>
    public void validateProc(decimal val, PricingEntry obj)
    {
      Logger.Trace("Пересчет");
      PricingCodeGenerator.useGen = false;
      if (CalculationAssembly != null)
      {
        obj.Value = val;
        CalculationAssembly.GetType().GetMethod(string.Format("Calculate{0}", obj.Name)).Invoke(CalculationAssembly, null);
      }
      else
      { 
        foreach (var entry in entries)
        {
          entry.Value.Calculated = false;
        }
        obj.setValue(val);
      }
      // Indexes entries directly, so this throws KeyNotFoundException if either name is absent.
      Logger.Trace("ПРНац={0}", entries["ПРНац"].Value);
      Logger.Trace("ЦРсНДС={0}", entries["ЦРсНДС"].Value);
      Logger.Trace("Конец пересчета");
    }
    
    /// <summary>
    /// Runs setValue in generator mode between Start and Finish, so whatever the generator collects
    /// becomes Calculate{obj.Name}.
    /// </summary>
    public void validateProc2Gen(decimal val, PricingEntry obj)
    {    
      PricingCodeGenerator.useGen = true;
      PricingCodeGenerator.Start(obj.Name);
      foreach (var entry in entries)
      {
        entry.Value.Calculated = false;
      }

      obj.entries = this;
      obj.setValue(val);
      PricingCodeGenerator.Finish();
    }

    /// <summary>
    /// Returns null for an unknown name.
    /// </summary>
    public PricingEntry Find(string name)
    {
      if (entries.ContainsKey(name))
      {
        return entries[name];
      }
      return null;
    }

    public void Prepare()
    {
      foreach (var entry in entries)
      {
        entry.Value.NormalizeFromula();
        entry.Value.ResolveReferences(entries);
        entry.Value.ResolveReferencedBy(entries);
        entry.Value.NormalizeBackFormula();
        entry.Value.ResolveBackRefReferences(entries);
        entry.Value.ResolveBackRefReferencedBy(entries);
      }
    }

    internal void Reset()
    {
      foreach (var entry in entries)
      {
        entry.Value.Value = 0;
      }
    }
  }
}
