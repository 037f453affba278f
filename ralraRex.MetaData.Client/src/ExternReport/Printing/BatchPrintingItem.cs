using System;

namespace ralraRex.MetaData.ExternReport.Printing
{
    /// <summary>
    /// Печатная форма в пакетной печати: печатать ли и сколько экземпляров.
    /// </summary>
    [Serializable]
    public class BatchPrintingItem
    {
        /// <summary>Тип отчёта (печатной формы).</summary>
        public string TypeName { get; set; }

        public string Name { get; set; }

        public bool Print { get; set; }

        /// <summary>Число экземпляров.</summary>
        public int Qty { get; set; } = 1;

        /// <summary>Параметры формы из пакета печати (DEFAULT_PARAMS, XML ReportDefaultParams).</summary>
        public string DefaultParams { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? TypeName : Name;
        }
    }
}
