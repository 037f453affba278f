/*
 * Prices price-list items on top of CachedPricingCalculator by mapping the base's abstract
 * identifiers onto PRICE_LIST_ITEM and PRICE_LIST. It can also evaluate a user formula. The
 * formula is checked token by token against a whitelist, embedded as the body of Calculate in
 * generated C# source and compiled in memory once, in the constructor. The generated class gets
 * one nullable double property for each FormulaCalculationContext attribute name.
 * TryCalculateByFormula fills a context from the current item and its list, copies the values the
 * formula mentions onto a fresh instance, and calls Calculate through reflection.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.Pricing.Compilation;
using Microsoft.CSharp;

namespace ralraRex.PriceList.PriceList.Client
{
    public class PriceListCalculator : CachedPricingCalculator
    {
        private readonly string _formula;
        private readonly Assembly _assembly;

        public PriceListCalculator(long modelId, string formula, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels)
        {
            _formula = formula;
            // Compiling here means a rejected or uncompilable formula throws from the constructor.
            // A blank formula leaves _assembly null.
            _assembly = GenerateFormulaCalculator();
        }

        protected override long IdSupplier
        {
            // These overrides cast PricingItem to PRICE_LIST_ITEM and throw InvalidCastException
            // if it holds any other type.
            get { return ((PRICE_LIST_ITEM) PricingItem).ID_SUPPLIER; }
        }

        protected override Guid IdGosContractGoods
        {
            get { return ((PRICE_LIST_ITEM) PricingItem).ID_GOS_CONTRACT_GOODS; }
        }

        protected override long IdGoods
        {
            get { return ((PRICE_LIST_ITEM) PricingItem).ID_GOODS; }
        }

        protected override long IdStore
        {
            get { return ((PRICE_LIST) environment).ID_STORE; }
        }

        protected override bool Important
        {
            get { return ((PRICE_LIST_ITEM) PricingItem).IMPORTANT; }
        }

        public decimal RoundPrice(decimal price)
        {
            // The result comes from RoundRetailPrice, so price affects the outcome only through
            // what validateProc does with it and the entry found under ЦРсНДС.
            entries.validateProc(price, entries.Find("ЦРсНДС"));
            return RoundRetailPrice();
        }

        public Dictionary<string, string> Map
        {
            // Returns the inherited map instance itself, so callers share it and see or make
            // changes to it.
            get { return map; }
        }

        private Assembly GenerateFormulaCalculator()
        {
            if (string.IsNullOrWhiteSpace(_formula))
                return null;
            // Validation must come first, because the formula text is pasted verbatim into
            // compiled source.
            ValidateFormula(_formula);
            // With the current context this emits properties ЦенаПартии and МинЦенаКонкурентов of
            // type double?. A formula "ЦенаПартии * 1.2" becomes "return ЦенаПартии * 1.2;", which
            // stays null when ЦенаПартии is null.
            var code = new StringBuilder(@"
using System;

namespace PriceListItemFormulaCalculation
{
    public class FormulaCalculator
    {
" + string.Join("\r\n", FormulaCalculationContext.GetMembers(null).Select(s => string.Format("        public double? {0} {{get;set;}}", s))) + @"

        public double? Calculate()
        {
            return " + _formula + @";
        }
  }
    }
");

            var provider = new CSharpCodeProvider();
            // Only System.dll is referenced, so the generated code can use only types from that
            // assembly.
            var parameters = new CompilerParameters(new[] { "System.dll" })
            {
                IncludeDebugInformation = true,
                GenerateInMemory = true
            };
            CompilerResults results = provider.CompileAssemblyFromSource(parameters, new[] { code.ToString() });
            // All compiler diagnostics, warnings included, are joined into one exception message.
            if (results.Errors.HasErrors)
            {
                var errors = new CompilerError[results.Errors.Count];
                results.Errors.CopyTo(errors, 0);
                throw new Exception(string.Join("\r\n", errors.Select(e => e.ToString())));
            }
            return results.CompiledAssembly;
        }

        private static void ValidateFormula(string formula)
        {
            // The allowed words are the context member names, public static Math member names, a
            // few keywords and the MidpointRounding values.
            var allowed = new HashSet<string>(FormulaCalculationContext.GetMembers(null));
            allowed.UnionWith(typeof(Math).GetMembers(BindingFlags.Public | BindingFlags.Static).Select(m => m.Name));
            allowed.UnionWith(new[] { "Math", "null", "double", "MidpointRounding" });
            allowed.UnionWith(Enum.GetNames(typeof(MidpointRounding)));
            int i = 0;
            while (i < formula.Length)
            {
                char c = formula[i];
                // Each identifier-like run must appear in the whitelist. "Math.Round(ЦенаПартии,
                // 2)" passes as Math, Round and ЦенаПартии, with the dot, comma, parentheses and 2
                // handled by the other branches.
                if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < formula.Length && (char.IsLetterOrDigit(formula[i]) || formula[i] == '_'))
                        i++;
                    var word = formula.Substring(start, i - start);
                    if (!allowed.Contains(word))
                        throw new Exception("Formula contains unsupported element: " + word);
                }
                else if (char.IsDigit(c))
                {
                    // A number takes in digits, dots and type-suffix or exponent letters, so
                    // "1.5e3" or "2m" pass as one token.
                    while (i < formula.Length && (char.IsDigit(formula[i]) || formula[i] == '.' || "eEdDfFmM".IndexOf(formula[i]) >= 0))
                        i++;
                }
                else if (char.IsWhiteSpace(c) || "+-*/%()<>=!?:&|,.".IndexOf(c) >= 0)
                {
                    i++;
                }
                else
                {
                    // Any other character, such as quotes, braces, brackets or semicolons, rejects
                    // the whole formula.
                    throw new Exception("Formula contains unsupported character: " + c);
                }
            }
        }

        public bool TryCalculateByFormula(out double price)
        {
            price = 0;
            // No formula was compiled, so the caller must price the item some other way.
            if (_assembly == null)
                return false;
            var priceListItem = ((PRICE_LIST_ITEM) PricingItem);
            var priceList = ((PRICE_LIST) Environment);

            var formulaCalculationContext = new FormulaCalculationContext
            {
                LotPrice = (double?) priceListItem.LOT_PRICE_SAL,
                MinSupplierPrice = priceList.GetMinSupplierPrice(priceListItem.ID_GOODS)
            };

            // A new instance per call keeps property values from one item out of the next
            // calculation.
            var calculator = _assembly.CreateInstance("PriceListItemFormulaCalculation.FormulaCalculator");
            foreach (var info in formulaCalculationContext.GetMembersWithValues())
            {
                // A plain substring test: members whose names do not occur in the text stay null
                // on the instance.
                if (!_formula.Contains(info.Key))
                    continue;
                calculator.GetType().InvokeMember(info.Key, BindingFlags.SetProperty, null, calculator, new object[] { info.Value });
            }

            try
            {
                // Exceptions from evaluation are swallowed and reported as false with price 0.
                var result = (double?) calculator.GetType().InvokeMember("Calculate", BindingFlags.InvokeMethod, null, calculator, null);
                if (result.HasValue)
                    price = result.Value;
                // A null result, for instance from a null input, also gives false.
                return result.HasValue;
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Attaches the name under which a context property appears in formulas and in the generated
    /// class.
    /// </summary>
    class FormulaCalculationContextAttibute : Attribute
    {
        readonly string _name;

        public string Name
        {
            get { return _name; }
        }

        public FormulaCalculationContextAttibute(string name)
        {
            _name = name;
        }
    }

    public class FormulaCalculationContext
    {
        [FormulaCalculationContextAttibute("ЦенаПартии")]
        public double? LotPrice { get; set; }

        [FormulaCalculationContextAttibute("МинЦенаКонкурентов")]
        public double? MinSupplierPrice { get; set; }

        /// <summary>
        /// Yields the names lazily. A null predicate means every attributed property is included.
        /// </summary>
        public static IEnumerable<string> GetMembers(Predicate<PropertyInfo> predicate)
        {
            foreach (var propertyInfo in typeof(FormulaCalculationContext).GetProperties())
            {
                var attr = (FormulaCalculationContextAttibute)Attribute.GetCustomAttribute(propertyInfo, typeof(FormulaCalculationContextAttibute));
                if(attr == null || predicate != null && !predicate(propertyInfo))
                    continue;
                yield return attr.Name;
            }            
        }

        public Dictionary<string, double?> GetMembersWithValues()
        {
            var result = new Dictionary<string, double?>();
            foreach (var propertyInfo in typeof(FormulaCalculationContext).GetProperties())
            {
                var attr = (FormulaCalculationContextAttibute)Attribute.GetCustomAttribute(propertyInfo, typeof(FormulaCalculationContextAttibute));
                if (attr == null)
                    continue;
                // Add throws if two properties share an attribute name.
                result.Add(attr.Name, (double?) propertyInfo.GetValue(this, null));
            }
            return result;
        }
    }
}
