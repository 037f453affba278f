/*
 * A collection field that holds an ordered array of child fields plus a collection format spec.
 * Serialize writes each child under its own numbered COLLECTION_FIELDn node inside
 * COLLECTION/COLLECTION_FIELDS, then adds the spec to COLLECTION. Deserialize walks Fields in the
 * same order and reads each child from the node with the same number. Stored data is therefore
 * matched to fields purely by position.
 */
using System;
using System.Xml;

using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public class RawFieldCollection<T, C> : RawField<T>
        where T : IField, new()
        where C : ICollectionField, new()
    {
        public RawField<T>[] Fields;
        public C CollectionFormatSpec;

        public RawFieldCollection(string name, string description, params RawField<T>[] fields) : base(name, description)
        {
            Fields = fields;
            // Same rule as in the block: a reference-type C gets a new instance, and a value-type
            // C keeps its zero default.
            CollectionFormatSpec = (C)(default(C) == null ? Activator.CreateInstance<C>() : default(C));
        }

        public override XmlNode Serialize(XmlNode root)
        {
            XmlNode xn_this = base.Serialize(root);
            XmlNode xn_collection = Utils.AddNode(xn_this, "COLLECTION", "");
            XmlNode xn_collection_fields = Utils.AddNode(xn_collection, "COLLECTION_FIELDS", "");

            // Numbering starts at 1, so the third field in Fields is written under
            // COLLECTION_FIELD3. Inserting or reordering fields shifts which stored node each
            // field is paired with.
            int unique = 0;
            foreach (RawField<T> field in Fields)
            {
                unique++;
                XmlNode xn_field = Utils.AddNode(xn_collection_fields, "COLLECTION_FIELD" + unique.ToString(), "");
                field.Serialize(xn_field);
            }
            CollectionFormatSpec.Serialize(xn_collection);

            return xn_collection;
        }

        public override XmlNode Deserialize(XmlNode node)
        {
            XmlNode xn_this = base.Deserialize(node);
            XmlNode xn_collection = xn_this.SelectSingleNode("COLLECTION");
            XmlNode xn_collecion_fields = xn_collection.SelectSingleNode("COLLECTION_FIELDS");

            int unique = 0;
            foreach (RawField<T> field in Fields)
            {
                unique++;
                XmlNode xn_field = xn_collecion_fields.SelectSingleNode("COLLECTION_FIELD" + unique.ToString());
                // A missing numbered node is skipped, so that field keeps whatever state it
                // already had.
                if (xn_field != null)
                {
                    field.Deserialize(xn_field);
                }
            }

            CollectionFormatSpec.Deserialize(xn_collection);

            return xn_collection;
        }
    }
}
