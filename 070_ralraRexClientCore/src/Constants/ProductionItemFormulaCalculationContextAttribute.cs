/*
 * Gives a context property the variable name formulas use for it. The name is inserted verbatim
 * into generated C# source, so it must be a valid identifier.
 */
using System;
namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Контекст для автоматического расчета цен в элементах изделия из формулы
    /// </summary>
    public class ProductionItemFormulaCalculationContextAttribute : Attribute
    {
        private readonly string _name;
        public string Name { get { return _name; } }
        public ProductionItemFormulaCalculationContextAttribute(string name)
        {
            _name = name;
        }
    }
}
