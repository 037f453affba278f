/*
 * Data contract for one marking that carries its BARCODE, GTIN_SGTIN, GTIN and SGTIN strings, each
 * marked both as a DataMember and as a DataProperty.
 */
using System.Runtime.Serialization;

namespace ralraRex.SkladAPI
{
    [DataContract]
    public class Kiz
    {
        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public string BARCODE { get; set; }

        [ralraRex.MetaData.Server.DataProperty]
        [DataMember]
        public string GTIN_SGTIN { get; set; }

        [DataMember]
        [ralraRex.MetaData.Server.DataProperty]
        public string GTIN { get; set; }

        [DataMember]
        [ralraRex.MetaData.Server.DataProperty]
        public string SGTIN { get; set; }
    } // Kiz
} // SkladAPI
