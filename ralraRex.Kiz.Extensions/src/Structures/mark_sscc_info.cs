using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о коробе
    /// </summary>
    [Serializable]
    public class mark_sscc_info
    {
        public string sscc { get; set; }

        public string status { get; set; }
    }
}
