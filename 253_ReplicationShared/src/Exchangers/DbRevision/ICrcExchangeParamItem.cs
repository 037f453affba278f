/*
 * An item that writes itself under an XML node and reads itself back from one.
 */
using System.Xml;

namespace ReplicationShared.Exchangers.DbRevision
{
    public interface ICrcExchangeParamItem
    {
        void ToXml( XmlNode root );
        void FromXml( XmlNode node );
    }
}
