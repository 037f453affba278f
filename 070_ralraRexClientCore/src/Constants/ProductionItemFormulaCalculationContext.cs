/*
 * Maps formula variable names, taken from the attribute on each property, to this context's
 * nullable values. GetMembers supplies the names that become properties of the generated
 * calculator class. GetMembersWithValues supplies the same names with this instance's values for
 * TryCalculate to copy in, so both must yield identical names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace ralraRex.Client.Core.Constants
{
    public class ProductionItemFormulaCalculationContext
    {
        [ProductionItemFormulaCalculationContext("СуммаГотовогоЛС")]
        public double? Sum { get; set; }
        [ProductionItemFormulaCalculationContext("Наценка")]
        public double? AdpriceSal { get; set; }
        [ProductionItemFormulaCalculationContext("Себестоимость")]
        public double? Cost { get; set; }
        [ProductionItemFormulaCalculationContext("Тариф")]
        public double? TariffItem { get; set; }
        [ProductionItemFormulaCalculationContext("НДС")]
        public double? VatSal { get; set; }
        /// <summary>
        /// A null predicate keeps every attributed property, and properties without the attribute
        /// are always skipped. Names come out in the order reflection reports the properties.
        /// </summary>
        internal static IEnumerable<string> GetMembers(System.Predicate<PropertyInfo> predicate)
        {
            foreach (var prop in typeof(ProductionItemFormulaCalculationContext).GetProperties())
            {
                var myAttribute = (ProductionItemFormulaCalculationContextAttribute)Attribute.GetCustomAttribute(prop, typeof(ProductionItemFormulaCalculationContextAttribute));
                if (myAttribute != null && (predicate == null || predicate(prop)))
                {
                    yield return myAttribute.Name;
                }
            }
        }
        internal Dictionary<string, double?> GetMembersWithValues()
        {
            var result = new Dictionary<string, double?>();
            foreach (var prop in typeof(ProductionItemFormulaCalculationContext).GetProperties())
            {
                var myAttribute = (ProductionItemFormulaCalculationContextAttribute)Attribute.GetCustomAttribute(prop, typeof(ProductionItemFormulaCalculationContextAttribute));
                if (myAttribute != null)
                {
                    // Add throws if two properties carry the same name, so attribute names must be
                    // unique. The same names also become property names in the generated class.
                    result.Add(myAttribute.Name, (double?)prop.GetValue(this, null));
                }
            }
            return result;
        }
    }
}
