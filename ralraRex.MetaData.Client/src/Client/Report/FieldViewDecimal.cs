using System;

namespace ralraRex.MetaData.Client.Report
{
    /// <summary>Числовое поле отчёта: выравнивается вправо, может иметь итог.</summary>
    public class FieldViewDecimal : FieldView
    {
        public enum AggTypeEnum
        {
            None,
            Sum,
            Min,
            Max,
            Avg,
            Count
        }

        public FieldViewDecimal()
        {
        }

        public FieldViewDecimal(string fieldName)
            : base(fieldName)
        {
        }

        /// <summary>Итог колонки в последней строке отчёта.</summary>
        public AggTypeEnum Aggregate { get; set; }

        public override string GetStyle()
        {
            return "align=right";
        }
    }
}
