/*
 * Turns a list of pricing formulas into a compiled assembly and returns its bytes. A C# source
 * template defines CalculationSequence over PricingEntries, along with rounding, truncation, max
 * and min helpers. One PricingEntry is built per formula. Prepare and validateProc2Gen then emit
 * code for each entry through the static PricingCodeGenerator buffer, and the class and namespace
 * are closed. The full source is written to a trace file before CSharpCodeProvider compiles it
 * against system libraries and this library.
 */
using System;
using System.IO;
using System.Text;
using System.CodeDom.Compiler;
using ralraRex.Pricing.BusinessObjects;
using Utils = ralraRex.MetaData.Core.Utils;
using System.Collections.Generic;
namespace ralraRex.Pricing.Compilation
{
  public class PricingSchemaCompiler
  {
    
    /// <summary>
    /// Failures while building or generating code, and compiler errors, surface as plain Exceptions
    /// with localized messages; on success the bytes are read from the compiled file.
    /// </summary>
    public static byte[] Compile(List<PRICING_PRICE_CALC_ENTRY_FORMULA> formulas)
    {
      // Окр and Усечь round or truncate through SqlDecimal and then fix precision 28 and scale to
      // places before converting back. Макс and Мин return 0 for a null or empty array. For
      // example, Макс(3, 7, 5) starts at 3, moves to 7 and keeps it.
      StringBuilder sb = new StringBuilder(
        @"
using System;
using ralraRex.Pricing.Compilation;
using System.Data;
using System.Data.SqlTypes;
namespace ralraRex.Pricing.Calculation
{
  public class CalculationSequence
  {
    PricingEntries _entries = null;
    public PricingEntries Entries
    {
      get{ return _entries;}
    }

    public CalculationSequence(PricingEntries entries)
    {
      _entries = entries;
    }

    public decimal Окр(decimal value, int places)
    {
      SqlDecimal dec = new SqlDecimal(value);
      SqlDecimal rounded = SqlDecimal.Round(dec, places);
      //http://support.microsoft.com/kb/932288
      SqlDecimal converted = SqlDecimal.ConvertToPrecScale(rounded, 28, places);
      decimal result = converted.Value;
      return result;
    }
    
    public decimal Макс(params decimal[] values)
    {
       if (values==null) return 0;
       decimal result = 0;
       for (int i=0;i<values.Length;i++)
       {
         if (i==0) 
           result = values[i];
         else if (result<values[i])
           result = values[i];
       }
       return result;
    }

    public decimal Мин(params decimal[] values)
    {
       if (values==null) return 0;
       decimal result = 0;
       for (int i=0;i<values.Length;i++)
       {
         if (i==0) 
           result = values[i];
         else if (result>values[i])
           result = values[i];
       }
       return result;
    }

    public decimal Усечь(decimal value, int places)
    {
      SqlDecimal dec = new SqlDecimal(value);
      SqlDecimal rounded = SqlDecimal.Truncate(dec, places);
      //http://support.microsoft.com/kb/932288
      SqlDecimal converted = SqlDecimal.ConvertToPrecScale(rounded, 28, places);
      decimal result = converted.Value;
      return result;
    }
");

      try
      {
        var entries = new PricingEntries();
        foreach (PRICING_PRICE_CALC_ENTRY_FORMULA pricingEntry in formulas)
        {
            PricingEntry entry = new PricingEntry(pricingEntry.NAME
                                               , pricingEntry.FORMULA
                                               , pricingEntry.BACKREF
                                               , pricingEntry.BACKREFFORMULA
                                               , 0
                                               , pricingEntry.DESCRIPTION);
            entries.entries.Add(entry.Name, entry);
        }
     
        // Runs once every formula is registered and before any code is generated from the entries.
        entries.Prepare();

        foreach (var entry in entries.entries)
        {
          // The generator's text buffer is static, so it is cleared before each entry; the
          // appended text then holds only that entry's generated code.
          PricingCodeGenerator.Clear();
          entries.validateProc2Gen(0, entry.Value); 
          // Сначала  находим все необходимые зависимости для расчета
          sb.Append(PricingCodeGenerator.s);
        }
        // Closes the class and namespace opened by the template.
        sb.Append("}}");

	// Overwrites the trace file in the application directory, using code page 1251 so the Cyrillic
	// helper names stay readable. Because this runs inside the try, an I/O failure is reported as
	// a scheme-compilation error.
	using (StreamWriter sw =new StreamWriter(Utils.AppDir("Calculation.trace"), false, System.Text.Encoding.GetEncoding(1251)))
	{
	  sw.Write(sb.ToString());
	  sw.Flush();
	}
      }
      catch (Exception exception)
      {
        // Only the inner exception's message is carried over; the inner exception itself is not
        // attached.
        throw new Exception(string.Format(@"Во время компиляции схемы расчета произошла ошибка:
{0}
Возможно некоторые формулы вызывают циклическую зависимость.
Это нормальная ситуация при начальной настройке схемы расчета.
Однако ошибка может быть вызвана некорректной формулой.", exception.Message));
      }

      CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
      // System.Data.dll supplies SqlDecimal for the template's helpers, and the library loaded
      // from the application directory supplies PricingEntries to the generated code.
      System.CodeDom.Compiler.CompilerParameters cp = new 
        System.CodeDom.Compiler.CompilerParameters(new[] {"System.dll", "System.Data.dll", "System.Xml.dll", 
          Utils.AppDir("ralraRex.Pricing.Compilation.dll")});

      cp.IncludeDebugInformation = true;
      // No output path is set and the assembly is not generated in memory, so the compiler writes
      // to a temporary file that PathToAssembly later names.
      CompilerResults results = provider.CompileAssemblyFromSource(cp, new[] {sb.ToString()});
     StringBuilder errors;

      // When any error exists, every item in Errors, warnings included, is listed one per line.
      if(results.Errors.HasErrors)
      {
        errors = new StringBuilder();
        foreach (CompilerError error in results.Errors)
          errors.AppendFormat("{0}\r\n", error.ErrorText);

        throw new Exception(string.Format("Невозможно скомпилировать схему расчета цен:\r\n{0}", errors));
      }

      byte[] result = File.ReadAllBytes(results.PathToAssembly);

      return result;
    }
  }
}
