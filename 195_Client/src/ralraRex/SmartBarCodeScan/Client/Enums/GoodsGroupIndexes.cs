using System.ComponentModel;

namespace ralraRex.SmartBarCodeScan.Client.Enums
{
    /// <summary>
    /// Display groups for received goods; the Description attribute holds the Russian caption, and
    /// numbering starts at 1, so zero is not a defined group.
    /// </summary>
    public enum GoodsGroupIndexes
    {
        /// <summary>
        /// Товар принят
        /// </summary>
        [Description("Товар принят")]
        Full = 1,
        /// <summary>
        /// Маркированный товар
        /// </summary>
        [Description("Маркированный товар")]
        KizNotFull = 2,
        /// <summary>
        /// Товар обычный
        /// </summary>
        [Description("Товар обычный")]
        KizzlessWithDiff = 3
    }
}
