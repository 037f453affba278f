using System.Collections.Generic;

using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Информация о доступности для резервирования
    /// </summary>
    public class LgotaRecipeAvailable
    {

        /// <summary>
        /// Резервируемые лоты
        /// </summary>
        [XmlProperty("RESERVE")]
        public List<ReserveLot> Reserve { get { return _reserve; } }

        /// <summary>
        /// Лоты, из которых нужно разбирать упаковку
        /// </summary>
        [XmlProperty("DISASSEMBLE")]
        public List<DisassembleLot> Disassemble { get { return _disassemble; } }

        /// <summary>
        /// Запрошенно лекарства
        /// </summary>
        public decimal Qty { get; set; }

        /// <summary>
        /// Доступное кол-во
        /// </summary>
        public decimal Available { get; set; }

        /// <summary>
        /// Скидка, которую определили на основании резервирования данный лоты
        /// </summary>
        public byte Credit{ get; set; }

        /// <summary>
        /// ФИО
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Адрес регистрации
        /// </summary>
        public string Contact { get; set; }


        /// <summary>
        /// The lists are created once and exposed without setters, so callers and deserialisation
        /// fill them in place.
        /// </summary>
        readonly List<DisassembleLot> _disassemble = new List<DisassembleLot>();
        readonly List<ReserveLot> _reserve = new List<ReserveLot>();

    }
}
