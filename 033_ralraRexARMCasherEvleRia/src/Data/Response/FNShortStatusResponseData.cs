using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    /// <summary>
    /// Tag 200009 holds the short storage status. ShiftState and ShiftOvertime are stored as the
    /// raw codes listed on each property, and any other value is kept as received.
    /// </summary>
    [Serializable]
    [XmlExraData( "200009", DataType.Struct )]
    public class FNShortStatusResponseData : ArmData
    {
        /// <summary>
        /// Номер смены
        /// </summary>
        [XmlExraData( "1038", DataType.Uint )]
        public int ShiftNumber { get; set; }

        /// <summary>
        /// Номер документа за смену
        /// </summary>
        [XmlExraData( "1042", DataType.Uint )]
        public int LastChequeNumber { get; set; }

        /// <summary>
        /// 0 - Смена закрыта
        /// 1 - Смена открыта
        /// 2 - Смена истекла
        /// </summary>
        [XmlExraData( "ShiftState", DataType.Uint )]
        public int ShiftState { get; set; }

        /// <summary>
        /// Смена истекла
        /// 0 - Смена не просрочена
        /// 1 - 24 часа смены истекло
        /// 2 - 2 суток смены истекло
        /// </summary>
        [XmlExraData( "ShiftOvertime", DataType.Uint )]
        public int ShiftOvertime { get; set; }
    }
}
