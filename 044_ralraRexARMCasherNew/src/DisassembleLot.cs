using ralraRex.MetaData.Server;
using System;
namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Лот которй нужно разобрать
    /// </summary>
    public class DisassembleLot
    {

        /// <summary>
        /// Ид глобальный
        /// </summary>
        [XmlProperty("ID_LOT_GLOBAL")]
        public Guid ID_LOT_GLOBAL { get; set; }

        /// <summary>
        /// Ид глобальный партии, которую разобрать
        /// </summary>
        [XmlProperty("ID_LOT_GLOBAL_DISASSEMBLED")]
        public Guid ID_LOT_GLOBAL_DISASSEMBLED { get; set; }


        /// <summary>
        /// Знаменатель
        /// </summary>
        [XmlProperty("DENOMINATOR")]
        public int DENOMINATOR { get; set; }

        /// <summary>
        ///Доступный остаток 
        /// </summary>
        [XmlProperty("QTY")]
        public decimal QTY { get; set; }
    }
}
