using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос информации о КИЗ
    /// </summary>
    [Serializable]
    public class query_kiz_info
    {
        public string subject_id { get; set; }

        public string sgtin { get; set; }

        public string sscc_down { get; set; }
    }
}
