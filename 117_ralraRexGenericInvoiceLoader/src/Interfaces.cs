/*
 * Defines the XML serialize/deserialize contract that field, block and collection format specs
 * each implement, writing to and reading from a given XmlNode.
 */
using System.Xml;

namespace ralraRex.GenericInvoiceLoader
{
    public enum TextBlockSize { Internal, Maximum, One }

    public interface IField
    {
        void Serialize(XmlNode node);
        void Deserialize(XmlNode node);
    }

    public interface ICollectionField
    {
        void Serialize(XmlNode node);
        void Deserialize(XmlNode node);
    }

    public interface IBlockField
    {
        void Serialize(XmlNode node);
        void Deserialize(XmlNode node);
    }
}
