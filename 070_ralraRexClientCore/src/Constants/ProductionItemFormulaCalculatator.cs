/*
 * Compiles each formula string into an in-memory C# class and evaluates it against a
 * ProductionItemFormulaCalculationContext. The generated class has one double? property per
 * context member. TryCalculate gets the assembly through GetCalculator, which keeps one per
 * distinct formula text. GenerateFormulaAssembly runs ValidateFormula before compiling. Context
 * values are copied into the instance's properties by reflection and then Calculate is invoked.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;
namespace ralraRex.Client.Core.Constants
{
    public class ProductionItemFormulaCalculatator
    {
        /// <summary>
        /// Keyed by the exact formula text, so formulas that differ only in spacing are compiled
        /// separately, and entries are never removed.
        /// </summary>
        private static readonly Dictionary<string, Assembly> AssemblyCache = new Dictionary<string, Assembly>();
        private static Assembly GetCalculator(string formula)
        {
            // A null or blank formula yields null, which TryCalculate reports as no price.
            if (string.IsNullOrWhiteSpace(formula))
                return null;
            if (!AssemblyCache.ContainsKey(formula))
            {
                AssemblyCache[formula] = GenerateFormulaAssembly(formula);
            }
            return AssemblyCache[formula];
        }
        private static Assembly GenerateFormulaAssembly(string formula)
        {
            // The three extra names let a formula read its double? properties, for example with
            // GetValueOrDefault(0).
            ValidateFormula(formula, ProductionItemFormulaCalculationContext.GetMembers(null).Concat(new[] { "Value", "HasValue", "GetValueOrDefault" }));
            var sourceCode = new StringBuilder($@"
using System;

namespace ProductionItemFormulaCalculation
{{
    public class FormulaCalculator
    {{
{string.Join("\r\n", ProductionItemFormulaCalculationContext.GetMembers(null).Select(s => $@"        public double? {s} {{get;set;}}"))}

        public double? Calculate()
        {{
            return {formula};
        }}
  }}
    }}
");
            var provider = new CSharpCodeProvider();
            // Only System.dll is referenced, so the formula can reach little beyond Math.
            var compilerParameters = new CompilerParameters(new[] { "System.dll" }) { IncludeDebugInformation = true, GenerateInMemory = true };
            var result = provider.CompileAssemblyFromSource(compilerParameters, sourceCode.ToString());
            if (result.Errors.HasErrors)
            {
                var t = new CompilerError[result.Errors.Count];
                result.Errors.CopyTo(t, 0);
                // Every compiler message is joined into one exception. No cache entry is stored,
                // so a failing formula is compiled again on each call.
                throw new Exception(string.Join("\r\n", t.Select(e => e.ToString())));
            }
            return result.CompiledAssembly;
        }
        // A formula is compiled as code, so it may hold only the given context members, Math, numbers and operators.
        public static void ValidateFormula(string formula, IEnumerable<string> contextMembers)
        {
            var allowed = new HashSet<string>(contextMembers);
            allowed.UnionWith(typeof(Math).GetMembers(BindingFlags.Public | BindingFlags.Static).Select(m => m.Name));
            allowed.UnionWith(new[] { "Math", "null", "double", "MidpointRounding" });
            allowed.UnionWith(Enum.GetNames(typeof(MidpointRounding)));
            // Scans the formula as identifier, number, operator and whitespace tokens. For
            // "Math.Round(A * 1.5, 2)", Math and Round must be allowed, A must be a context
            // member, and 1.5 and 2 are skipped as numbers.
            var i = 0;
            while (i < formula.Length)
            {
                var c = formula[i];
                if (char.IsLetter(c) || c == '_')
                {
                    var start = i;
                    while (i < formula.Length && (char.IsLetterOrDigit(formula[i]) || formula[i] == '_'))
                        i++;
                    var word = formula.Substring(start, i - start);
                    if (!allowed.Contains(word))
                        throw new Exception("Формула содержит недопустимый элемент: " + word);
                }
                else if (char.IsDigit(c))
                {
                    // Consumes digits, dots and suffix letters as one literal, so "1e5" and "2.5m"
                    // pass.
                    while (i < formula.Length && (char.IsDigit(formula[i]) || formula[i] == '.' || "eEdDfFmM".IndexOf(formula[i]) >= 0))
                        i++;
                }
                else if (char.IsWhiteSpace(c) || "+-*/%()<>=!?:&|,.".IndexOf(c) >= 0)
                {
                    i++;
                }
                else
                {
                    throw new Exception("Формула содержит недопустимый символ: " + c);
                }
            }
        }
        public static bool TryCalculate(ProductionItemFormulaCalculationContext context, string formula, out double price)
        {
            price = 0;
            var calculator = GetCalculator(formula);
            if (calculator == null)
            {
                return false;
            }
            var formulaObj = calculator.CreateInstance("ProductionItemFormulaCalculation.FormulaCalculator");
            var formulaType = formulaObj.GetType();
            foreach (var member in context.GetMembersWithValues())
            {
                // Uses a plain substring test, so a member is also set when its name only occurs
                // inside a longer word.
                if (formula.Contains(member.Key))
                {
                    formulaType.InvokeMember(member.Key, BindingFlags.SetProperty, null, formulaObj, new object[] { member.Value });
                }
            }
            // Only the evaluation is guarded here; validation and compile exceptions from
            // GetCalculator reach the caller.
            try
            {
                var val = (double?)formulaType.InvokeMember("Calculate", BindingFlags.InvokeMethod, null, formulaObj, null);
                // Rejects null, NaN and infinite results. If A is null, A * 2 is null, and 1.0 / 0
                // gives infinity; both return false with price 0.
                if (val.HasValue && !double.IsNaN(val.Value) && !double.IsInfinity(val.Value))
                {
                    price = val.Value;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
