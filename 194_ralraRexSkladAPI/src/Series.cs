/*
 * Series record with number, best-before date and production date.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class Series
    {
        [DataMember]
        [DataProperty]
        public long IdSeries { get; set; }

        [DataProperty]
        [DataMember]
        public string Number { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so a value is always present.
        /// </summary>
        [DataMember]
        [DataProperty]
        public DateTime BestBefore { get; set; }

        [DataMember]
        [DataProperty]
        public DateTime ProductionDate { get; set; }
    }
}
