/*
 * Status response payload with device identifiers, firmware and paper width, plus nested FNStatus
 * and OFDStatus groups. Because the nested classes are neither value types nor strings,
 * AttributeSerializer walks them recursively, naming each group by the property's attribute rather
 * than by a class attribute, which they do not have. Date fields are exposed through string
 * companions in a fixed "yyyy-MM-dd HH:mm:ss" format and parsed by
 * ArmUtils.ParseDateTimeInvariant. The DataType passed to each attribute only becomes the node's
 * type tag; the CLR property type decides how the text is converted on reading.
 */
using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    [Serializable]
    [XmlExraData("200000", DataType.Struct)]
    public class ArmGetStatusResponseData : ArmData
    {
        [XmlExraData("1013", DataType.String)]
        public string KKTFactoryNumber { get; set; }
        /// <summary>
        /// When FNStatus is null the serializer adds a null child, which Deserialize later skips.
        /// </summary>
        [XmlExraData("FNStatus", DataType.Struct)]
        public FNStatus FNStatus { get; set; }
        [XmlExraData("KKTFWVersion", DataType.String)]
        public string KKTFWVersion { get; set; }
        [XmlExraData("NetworkInterface", DataType.String)]
        public string NetworkInterface { get; set; }
        [XmlExraData("OFDStatus", DataType.Struct)]
        public OFDStatus OFDStatus { get; set; }
        /// <summary>
        /// Read back by Convert.ChangeType from the node text into int.
        /// </summary>
        [XmlExraData("PaperWidth", DataType.Uint)]
        public int PaperWidth { get; set; }
        #region Аргументы команды для посто-обработки серверной частью
        /// <summary>
        /// These fields have no XmlExraDataAttribute, so AttributeSerializer never writes or reads
        /// them.
        /// </summary>
        [XmlIgnore]
        public int LastCommand { get; set; }
        [XmlIgnore]
        public int LastCommandStatus { get; set; }
        [XmlIgnore]
        public long LastCommandExecTime { get; set; }
        #endregion
    }
    public class FNStatus
    {
        [XmlExraData("1041", DataType.String)]
        public string FNFactoryNumber { get; set; }
        [XmlExraData("1050", DataType.Uint)]
        public int FNExhausted { get; set; }
        [XmlExraData("1051", DataType.Uint)]
        public int FNNeedReplacement { get; set; }
        [XmlExraData("1052", DataType.Uint)]
        public int FNOwerflow { get; set; }
        [XmlExraData("1053", DataType.Uint)]
        public int OFDWaitngTimeElapsed { get; set; }
        [XmlExraData("CurrentDocData", DataType.Uint)]
        public int CurrentDocData { get; set; }
        [XmlExraData("CurrentDocType", DataType.Uint)]
        public int CurrentDocType { get; set; }
        /// <summary>
        /// Only the string companion below is serialized; its setter updates this value.
        /// </summary>
        [XmlIgnore]
        public DateTime ExpirationDate { get; set; }
        [XmlExraData("ExpirationDate", DataType.DateTime)]
        public string ExpirationDateString
        {
            get { return ExpirationDate.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { ExpirationDate = ArmUtils.ParseDateTimeInvariant(value); }
        }
        [XmlExraData("FWVersion", DataType.String)]
        public string FWVersion { get; set; }
        [XmlExraData("LifePhase", DataType.Uint)]
        public int LifePhase { get; set; }
        [XmlExraData("ShiftState", DataType.Uint)]
        public int ShiftState { get; set; }
        [XmlIgnore]
        public DateTime LastDocDateTime { get; set; }
        [XmlExraData("lastDocDateTime", DataType.DateTime)]
        public string LastDocDateTimeString
        {
            get { return LastDocDateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { LastDocDateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
        [XmlExraData("lastDocNumber", DataType.Uint)]
        public int LastDocNumber { get; set; }
    }
    public class OFDStatus
    {
        [XmlExraData("1097", DataType.Uint)]
        public int QueueLength { get; set; }
        [XmlIgnore]
        public DateTime FirstQueueDocDateTime { get; set; }
        [XmlExraData("1098", DataType.DateTime)]
        public string FirstQueueDocDateTimeString
        {
            get { return FirstQueueDocDateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { FirstQueueDocDateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
        /// <summary>
        /// Tagged Uint but declared as string, so the text is stored unchanged on reading.
        /// </summary>
        [XmlExraData("1116", DataType.Uint)]
        public string FirstQueueDocNumber { get; set; }
    }
}
