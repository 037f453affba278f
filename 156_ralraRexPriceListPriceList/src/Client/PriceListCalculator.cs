/*
 * Turns a user-written price formula into compiled code and evaluates it for one price list item.
 * The constructor checks the formula's words and characters against a fixed set. It then wraps the
 * formula in generated C# source with one nullable double property per context name and compiles
 * it in memory once. TryCalculateByFormula later fills those properties from the current item and
 * price list and runs Calculate. The overrides feed the base pricing calculator from the same item
 * and price list.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using Microsoft.CSharp;

namespace ralraRex.PriceList.PriceList.Client
{
    public class PriceListCalculator : CachedPricingCalculator
    {
        private readonly string _formula;
        /// <summary>
        /// Null when the formula is blank, so TryCalculateByFormula returns false without
        /// evaluating anything.
        /// </summary>
        private readonly Assembly _assembly;

        public PriceListCalculator(long modelId, string formula, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels)
        {
            _formula = formula;
            // Must follow the _formula assignment, since generation reads that field; a rejected
            // or uncompilable formula makes the constructor throw.
            _assembly = GenerateFormulaCalculator();
        }

        /// <summary>
        /// These overrides cast PricingItem to PRICE_LIST_ITEM and environment to PRICE_LIST;
        /// objects of other types throw InvalidCastException.
        /// </summary>
        protected override long IdSupplier
        {
            get { return ((BusinessObjects.PRICE_LIST_ITEM)PricingItem).ID_SUPPLIER; }
        }

        protected override Guid IdGosContractGoods
        {
            get { return ((BusinessObjects.PRICE_LIST_ITEM)PricingItem).ID_GOS_CONTRACT_GOODS; }
        }

        protected override long IdGoods
        {
            get { return ((BusinessObjects.PRICE_LIST_ITEM)PricingItem).ID_GOODS; }
        }

        protected override long IdStore
        {
            get { return ((BusinessObjects.PRICE_LIST)environment).ID_STORE; }
        }

        protected override bool Important
        {
            get { return ((BusinessObjects.PRICE_LIST_ITEM)PricingItem).IMPORTANT; }
        }

        public decimal RoundPrice(decimal price)
        {
            // Passes the price and the entry named ЦРсНДС to entries.validateProc, then returns
            // RoundRetailPrice from whatever state that call leaves.
            PricingEntry memberByName = entries.Find("ЦРсНДС");
            entries.validateProc(price, memberByName);
            return RoundRetailPrice();
        }

        public Dictionary<string, string> Map { get { return map; } }

        private Assembly GenerateFormulaCalculator()
        {
            if (string.IsNullOrWhiteSpace(_formula)) return null;
            ValidateFormula(_formula);

            // Each context name becomes a double? property, and the formula is pasted in as the
            // body of Calculate: ЦенаПартии * 1.2 becomes return ЦенаПартии * 1.2; lifted
            // operators then yield null if any property it uses is null.
            var code = new StringBuilder(@"
using System;

namespace PriceListItemFormulaCalculation
{
    public class FormulaCalculator
    {
" + string.Join("\r\n", FormulaCalculationContext.GetMembers(null)
                                     .Select(s => string.Format("        public double? {0} {{get;set;}}", s))) +
                            @"

        public double? Calculate()
        {
            return " + _formula + @";
        }
  }
    }
");
            var compiler = new CSharpCodeProvider();
            var parameters = new CompilerParameters(new[] { "System.dll" });
            parameters.IncludeDebugInformation = true;
            parameters.GenerateInMemory = true;
            // Compiles in memory, referencing only System.dll.
            CompilerResults results = compiler.CompileAssemblyFromSource(parameters, new[] { code.ToString() });

            // Every compiler message, warnings included, is joined into one exception message.
            if (results.Errors.HasErrors)
            {
                var checkerErrors = new CompilerError[results.Errors.Count];
                results.Errors.CopyTo(checkerErrors, 0);
                throw new Exception(string.Join("\r\n", checkerErrors.Select(e => e.ToString())));
            }

            return results.CompiledAssembly;
        }

        private static void ValidateFormula(string formula)
        {
            // Words allowed in a formula are the context names, public static Math member names, a
            // few keywords and the MidpointRounding values.
            var allowed = new HashSet<string>(FormulaCalculationContext.GetMembers(null));
            allowed.UnionWith(typeof(Math).GetMembers(BindingFlags.Public | BindingFlags.Static).Select(m => m.Name));
            allowed.UnionWith(new[] { "Math", "null", "double", "MidpointRounding" });
            allowed.UnionWith(Enum.GetNames(typeof(MidpointRounding)));
            // Scans left to right: identifiers must be in the allowed set, number literals are
            // skipped, operators and whitespace pass, and anything else throws.
            int i = 0;
            while (i < formula.Length)
            {
                char c = formula[i];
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
                    // Consumes digits, dots and suffix letters, so 1.5e3 or 2m is read as one
                    // literal; in 1e+3 the sign is read as an operator.
                    while (i < formula.Length && (char.IsDigit(formula[i]) || formula[i] == '.' || "eEdDfFmM".IndexOf(formula[i]) >= 0))
                        i++;
                }
                else if (char.IsWhiteSpace(c) || "+-*/%()<>=!?:&|,.".IndexOf(c) >= 0)
                {
                    i++;
                }
                else
                {
                    throw new Exception("Formula contains unsupported character: " + c);
                }
            }
        }

        public bool TryCalculateByFormula(out double price)
        {
            price = 0;
            if (_assembly == null) return false;

            var priceListItem = (BusinessObjects.PRICE_LIST_ITEM)PricingItem;
            var priceList = (BusinessObjects.PRICE_LIST)Environment;

            var context = new FormulaCalculationContext
            {
                LotPrice = (double)priceListItem.LOT_PRICE_SAL,
                MinSupplierPrice = priceList.GetMinSupplierPrice(priceListItem.ID_GOODS)
            };

            var calculator = _assembly.CreateInstance("PriceListItemFormulaCalculation.FormulaCalculator");

            foreach (var member in context.GetMembersWithValues())
            {
                // Only names that appear in the formula text are set; the other properties stay
                // null.
                if (_formula.Contains(member.Key))
                    calculator.GetType().InvokeMember(member.Key, BindingFlags.SetProperty, null, calculator, new object[] { member.Value });
            }

            // A null result or any exception from Calculate returns false, with price left at 0.
            try
            {
                var result = (double?)calculator.GetType().InvokeMember("Calculate", BindingFlags.InvokeMethod, null, calculator, null);
                if (result != null)
                    price = result.Value;

                return result != null;
            }
            catch
            {
                return false;
            }

        }
    }
}
