/*
 * Holds one record of six byte priorities, plus an identifier and a program string, in a plain
 * serializable shape. PriorityModelValueChanger reads it, clamps and edits the values, and builds
 * a fresh copy through GetDataForSerialization.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Client.Core.Constants
{
    [Serializable]
    public class PriorityModel
    {
        /// <summary>
        /// Setters store any byte unchecked; the 1 to 6 range is applied only by
        /// PriorityModelValueChanger.
        /// </summary>
        private byte _bestBefore;
        private byte _dateOfAcceptance;
        private byte _dateOfGovContract;
        private byte _idContractor;
        private byte _cureformAccordance;
        private byte _divisionRatio;

        public Guid Id { get; set; }

        /// <summary>
        /// Excluded from XML serialization, so this value does not survive an XML round trip and
        /// comes back null.
        /// </summary>
        [XmlIgnore]
        public string Programm { get; set; }

        public byte BestBefore
        {
            get { return _bestBefore; }
            set { _bestBefore = value; }
        }

        public byte DateOfAcceptance
        {
            get { return _dateOfAcceptance; }
            set { _dateOfAcceptance = value; }
        }

        public byte DateOfGovContract
        {
            get { return _dateOfGovContract; }
            set { _dateOfGovContract = value; }
        }

        public byte IdSupplier
        {
            get { return _idContractor; }
            set { _idContractor = value; }
        }

        public byte CureFormAccordance
        {
            get { return _cureformAccordance; }
            set { _cureformAccordance = value; }
        }

        public byte Denominator
        {
            get { return _divisionRatio; }
            set { _divisionRatio = value; }
        }
    }
}
