using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Сведения о SGTIN
    /// </summary>
    [Serializable]
    public class kiz_info_sgtin
    {
        public info_sgtin info_sgtin { get; set; }
    }
}
