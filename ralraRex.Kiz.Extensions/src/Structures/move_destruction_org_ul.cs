/*
 * Legal-entity identity of the destroying organization, holding inn and kpp strings.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Юридическое лицо
    /// </summary>
    [Serializable]
    public class move_destruction_org_ul
    {
        public string inn { get; set; }

        public string kpp { get; set; }
    }
}
