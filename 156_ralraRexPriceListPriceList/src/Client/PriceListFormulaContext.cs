/*
 * Defines the names a price formula may use and supplies their values. Each property marked with
 * FormulaCalculationContextAttibute contributes its attribute name. That name serves both as the
 * identifier accepted in formulas and as a generated property name. GetMembersWithValues pairs
 * each name with the property's current value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ralraRex.PriceList.PriceList.Client
{
    class FormulaCalculationContextAttibute : Attribute
    {
        private readonly string _name;

        public string Name { get { return _name; } }

        public FormulaCalculationContextAttibute(string name)
        {
            _name = name;
        }
    }

    public class FormulaCalculationContext
    {
        /// <summary>
        /// Formulas refer to these attribute names, not to the property names.
        /// </summary>
        [FormulaCalculationContextAttibute("ЦенаПартии")]
        public double? LotPrice { get; set; }
        [FormulaCalculationContextAttibute("МинЦенаКонкурентов")]
        public double? MinSupplierPrice { get; set; }

        /// <summary>
        /// A null predicate returns the name of every marked property; unmarked properties are
        /// never returned.
        /// </summary>
        public static IEnumerable<string> GetMembers(Predicate<PropertyInfo> predicate)
        {
            foreach (var p in typeof(FormulaCalculationContext).GetProperties())
            {
                var attr = (FormulaCalculationContextAttibute)Attribute.GetCustomAttribute(p, typeof(FormulaCalculationContextAttibute));
                if (attr != null && (predicate == null || predicate(p)))
                {
                    yield return attr.Name;
                }
            }
        }

        public Dictionary<string, double?> GetMembersWithValues()
        {
           var r = new Dictionary<string, double?>();

           foreach (var p in typeof(FormulaCalculationContext).GetProperties())
           {
               var attr = (FormulaCalculationContextAttibute)Attribute.GetCustomAttribute(p, typeof(FormulaCalculationContextAttibute));
               if (attr != null)
               {
                   // Two properties with the same attribute name would make Add throw
                   // ArgumentException.
                   r.Add(attr.Name, (double?)p.GetValue(this, null));
               }
           }
            return r;
        }
    }
}
