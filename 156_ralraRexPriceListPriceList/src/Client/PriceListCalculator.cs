/*
 * Prices a price-list item either through the inherited pricing entries or through a user-supplied
 * formula that the constructor compiles into an in-memory assembly. The identifier overrides cast
 * PricingItem to PRICE_LIST_ITEM and the environment to PRICE_LIST, so both must hold those types.
 * TryCalculateByFormula fills a generated calculator object with values taken from the item and
 * its price list, then invokes its Calculate method.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using ralraRex.Client.Core.Constants;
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
        private readonly Assembly _assembly;

        public PriceListCalculator(long modelId, string formula, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels)
        {
            _formula = formula;
            // Compiling here means a formula that fails validation or compilation throws from the
            // constructor. An empty or whitespace formula leaves the assembly null, which turns
            // off formula pricing.
            _assembly = GenerateFormulaCalculator();
        }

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
            // The given price is passed to validateProc together with the entry named "ЦРсНДС",
            // and the rounded retail price is then returned.
            PricingEntry memberByName = entries.Find("ЦРсНДС");
            entries.validateProc(price, memberByName);
            return RoundRetailPrice();
        }

        public Dictionary<string, string> Map { get { return map; } }

        private Assembly GenerateFormulaCalculator()
        {
            if (string.IsNullOrWhiteSpace(_formula)) return null;
            // Validation uses the same member list that becomes the generated properties below.
            ProductionItemFormulaCalculatator.ValidateFormula(_formula, FormulaCalculationContext.GetMembers(null));

            // Each context member becomes a nullable double property, and the formula text is
            // pasted verbatim as the return expression. For example, "LotPrice * 1.2" produces
            // "return LotPrice * 1.2;". An unset property stays null, and nullable arithmetic with
            // it yields null.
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
            CompilerResults results = compiler.CompileAssemblyFromSource(parameters, new[] { code.ToString() });

            // All compiler messages are joined with line breaks into one exception message.
            if (results.Errors.HasErrors)
            {
                var checkerErrors = new CompilerError[results.Errors.Count];
                results.Errors.CopyTo(checkerErrors, 0);
                throw new Exception(string.Join("\r\n", checkerErrors.Select(e => e.ToString())));
            }

            return results.CompiledAssembly;
        }

        public bool TryCalculateByFormula(out double price)
        {
            price = 0;
            // With no compiled formula the method returns false and price stays 0.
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
                // A member is set only when its name occurs as a substring of the formula text.
                // All other properties keep their null default.
                if (_formula.Contains(member.Key))
                    calculator.GetType().InvokeMember(member.Key, BindingFlags.SetProperty, null, calculator, new object[] { member.Value });
            }

            // A thrown exception or a null result returns false and leaves price at 0.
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
