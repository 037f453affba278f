/*
 * Serializable part with a single inn string.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Физическое лицо
    /// </summary>
    [Serializable]
    public class destruction_org_fl
    {
        public string inn { get; set; }
    }
}
