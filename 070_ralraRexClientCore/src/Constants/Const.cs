namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Коды системных флагов порядка подбора партий.
    /// </summary>
    internal static class Const
    {
        /// <summary>Сортировка партий по сроку годности.</summary>
        public const string C_SYS_FLAG_DATESORT = "DATESORT";

        /// <summary>Сортировка партий по дате поступления (2) или дате контракта (1).</summary>
        public const string C_SYS_FLAG_DATESORT_COME = "DATESORT_COME";

        /// <summary>Сортировка партий по поставщику.</summary>
        public const string C_SYS_FLAG_KARTSORT_COME = "KARTSORT_COME";
    }
}
