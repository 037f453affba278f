/*
 * Contract for a collection of exchange parameter items that creates, adds and locates items,
 * writes all of them to XML and reports its session type.
 */
using System.Xml;

namespace ReplicationShared.Exchangers.DbRevision
{
    public interface ICrcExchangeParamCollection : System.Collections.ICollection
    {
        // created xml with all items
        XmlDocument ToXml();
        CrcExchangeSessionType TypeName { get; }

        ICrcExchangeParamItem NewItem();
        void AddItem( ICrcExchangeParamItem item );
        int IndexOf( ICrcExchangeParamItem item );
    }
}
