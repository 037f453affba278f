/*
 * Plain claim-type record. Its ToXml builds the document sent to the save procedure, with all five
 * properties nested under XML/CLAIM_TYPE.
 */
using System;
using System.Data.SqlTypes;
using System.Xml.Linq;

namespace ralraRex.ClaimType.BusinessObjects
{
    public class CLAIM_TYPE
    {
        public Guid ID_CLAIM_TYPE_GLOBAL { get; set; }

        public string MNEMOCODE { get; set; }

        public string RECLAMATION { get; set; }

        public string REASON { get; set; }

        public DateTime DATE_DELETED { get; set; }

        public string ToXml()
        {
            // An unset DATE_DELETED (DateTime.MinValue) is written as SqlDateTime.MinValue, the
            // smallest value SQL Server's datetime accepts. Null string properties produce empty
            // elements.
            var xml = new XDocument
                      (
                          new XElement( "XML", new XElement( "CLAIM_TYPE",
                              new XElement( "ID_CLAIM_TYPE_GLOBAL", ID_CLAIM_TYPE_GLOBAL ),
                              new XElement( "MNEMOCODE", MNEMOCODE ),
                              new XElement( "RECLAMATION", RECLAMATION ),
                              new XElement( "REASON", REASON ),
                              new XElement( "DATE_DELETED", DATE_DELETED == DateTime.MinValue ? (DateTime)SqlDateTime.MinValue : DATE_DELETED ) ) )
                      );

            return xml.ToString();
        }
    }
}
