/*
 * Compiles a pricing schema in which only the retail price entry has a formula. It loads the
 * resulting assembly over a set of named entries and runs one calculation method. The values set
 * on the entries beforehand feed the formula, and the result is read back through Find.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using Xunit;

namespace ralraRex.Pricing.Tests
{
    public class PricingSchemaCompilerTests
    {
        // Every entry the generated calculation method reads and writes back.
        private static readonly string[] EntryNames =
        {
            "КВ", "ЦИ", "ЦРеестр", "ПРНацОпт", "СтНДСОпт", "ПРНац", "СтНДСРозн", "ЦПбезНДС", "НДСОптЕд",
            "ЦПсНДС", "СПбезНДС", "НДСОпт", "СПсНДС", "НацЕдРозн", "ЦР", "ЦРсНДС", "НДСРозн", "СР",
            "СРсНДС", "ПРНацМакс", "ЦРсНДСМакс", "ФактПрНац", "З"
        };

        [Fact]
        public void CompiledSchemaCalculatesRetailPriceFromSupplierPriceAndMarkup()
        {
            // Every entry the generated code touches needs a formula record, even an empty one.
            // Only ЦР is then given real text.
            var formulas = EntryNames.Select(n => new PRICING_PRICE_CALC_ENTRY_FORMULA { NAME = n, FORMULA = "" }).ToList();
            formulas.Single(f => f.NAME == "ЦР").FORMULA = "Окр(ЦПбезНДС * (1 + ПРНац / 100), 2)";

            byte[] assembly = PricingSchemaCompiler.Compile(formulas);

            var entries = new PricingEntries();
            // The dictionary is filled directly with one zero-valued entry per name, so Find can
            // locate each of them.
            foreach (var name in EntryNames)
                entries.entries.Add(name, new PricingEntry(name, "", "", "", 0, ""));
            entries.Find("ЦПбезНДС").Value = 100m;
            entries.Find("ПРНац").Value = 25m;
            object sequence = new PricingCalculator.PriceCalculationSequenceLoader().Load(assembly, entries);
            // Invoking the ЦПбезНДС step is enough for ЦР to be recalculated: 100 * (1 + 25 / 100)
            // = 125, already exact at 2 places.
            sequence.GetType().GetMethod("CalculateЦПбезНДС").Invoke(sequence, null);

            Assert.Equal(125m, entries.Find("ЦР").Value);
        }
    }
}
