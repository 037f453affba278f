/*
 * Legal-entity receiver of an unregistered shipment, identified by inn and kpp strings.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Получатель - юридическое лицо
    /// </summary>
    [Serializable]
    public class move_unregistered_order_ul
    {
        public string inn { get; set; }

        public string kpp { get; set; }
    }
}
