/*
 * Carries a short fiscal-storage status reply under struct tag 200009. It holds the shift number,
 * the last cheque number, and two flags bound by the names ShiftState and ShiftOvertime rather
 * than numeric tags, all as int.
 */
using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    [XmlExraData("200009", DataType.Struct)]
    [Serializable]
    public class FNShortStatusResponseData : ArmData
    {
        [XmlExraData("1038", DataType.Uint)]
        public int ShiftNumber { get; set; }

        [XmlExraData("1042", DataType.Uint)]
        public int LastChequeNumber { get; set; }
        [XmlExraData("ShiftState", DataType.Uint)]
        public int ShiftState { get; set; }

        /// <summary>
        /// 0 - максимальная продолжительность смены не превышена
        /// 1— максимальная продолжительность смены превышена
        /// </summary>
        [XmlExraData("ShiftOvertime", DataType.Uint)]
        public int ShiftOvertime { get; set; }
    }
}
