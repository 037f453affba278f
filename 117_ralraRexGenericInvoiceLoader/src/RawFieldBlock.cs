/*
 * A block field that owns one collection and one block format spec. It writes both under a BLOCK
 * child of the node the base class returns, and reads them back from that same child, so Serialize
 * and Deserialize must stay symmetric.
 */
using System;
using System.Xml;

using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public class RawFieldBlock<T, B, C> : RawField<T>
        where T : IField, new()
        where B : IBlockField, new()
        where C : ICollectionField, new()
    {
        public RawFieldCollection<T, C> Collection;
        public B BlockFormatSpec;

        public RawFieldBlock(string name, string description, RawFieldCollection<T, C> collection) : base(name, description)
        {
            Collection = collection;
            // For a reference-type B, default(B) is null, so a new instance is created. For a
            // value-type B, the zero-initialised default is kept.
            BlockFormatSpec = (B)(default(B) == null ? Activator.CreateInstance<B>() : default(B));
        }

        public override XmlNode Serialize(XmlNode root)
        {
            XmlNode xn_this = base.Serialize(root);

            XmlNode xn_block = Utils.AddNode(xn_this, "BLOCK", "");

            Collection.Serialize(xn_block);
            BlockFormatSpec.Serialize(xn_block);

            // Returns the BLOCK node, not the node from base.Serialize.
            return xn_block;
        }

        public override XmlNode Deserialize(XmlNode node)
        {
            XmlNode xn_this = base.Deserialize(node);
            XmlNode xn_block = xn_this.SelectSingleNode("BLOCK");

            Collection.Deserialize(xn_block);
            BlockFormatSpec.Deserialize(xn_block);

            return xn_block;
        }
    }
}
