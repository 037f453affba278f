using ralraRex.MetaData.Server;
using System;
namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Часть упаковки для резервирования
    /// </summary>
    public class ReserveLot
    {
        /// <summary>
        /// Ид глобальный партии
        /// </summary>
        [XmlProperty("ID_LOT_GLOBAL")]
        public Guid ID_LOT_GLOBAL { get; set; }

        /// <summary>
        ///Доступное количество для продажи
        /// </summary>
        [XmlProperty("QTY")]
        public decimal QTY{ get; set; }

    }
}
