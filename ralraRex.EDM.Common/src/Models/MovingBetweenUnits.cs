/*
 * Document for transfers between units; it adds only GoodsSent, a nullable flag.
 */
using ralraRex.EDM.Common.Interfaces;

namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Перемещение между подразделениями
    /// </summary>
    public class MovingBetweenUnits : DocumentBase, IMovingBetweenUnits
    {
        public bool? GoodsSent { get; set; }
    }
}
