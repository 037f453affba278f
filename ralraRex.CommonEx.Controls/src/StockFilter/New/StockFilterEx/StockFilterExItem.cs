using System;

namespace ralraRex.CommonEx.StockFilter.New.StockFilterEx
{
    /// <summary>
    /// Условие расширенного фильтра остатков: поле партии, операция сравнения и значение.
    /// </summary>
    [Serializable]
    public class StockFilterExItem
    {
        /// <summary>Поле партии (колонка запроса остатков), например GOODS_NAME.</summary>
        public string FIELD { get; set; }

        /// <summary>Операция: =, &lt;&gt;, &gt;, &lt;, &gt;=, &lt;=, LIKE.</summary>
        public string OPERATOR { get; set; }

        public string VALUE { get; set; }
    }
}
