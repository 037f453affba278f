/*
 * Implements the IATTRIBUTE_BL operations for general attributes over the USP_ATTRIBUTE_* stored
 * procedures. It also defines AttributeLoader, the reader that both this class and
 * ATTRIBUTE_4_ITEM_BL use in Load. Writes serialize the attribute, its enum items or id lists to
 * XML, while Delete and Restore send only the row's Guid. Load's procedure returns the attribute
 * in a first result set and optionally its permissions in a second, and AttributeLoader merges the
 * two into one object.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server.Attribute;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    public class ATTRIBUTE_BL : IATTRIBUTE_BL
    {
        public ATTRIBUTE Load(System.Guid id, bool isCopy)
        {
            object _id = null;
            // Guid.Empty is replaced by null so the procedure receives no id; isCopy is passed
            // separately as a bit.
            if (id != System.Guid.Empty)
                _id = id;       

            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_LOAD", 
                CustomDataService.CreateSqlParameter("@ID_ATTRIBUTE", System.Data.SqlDbType.UniqueIdentifier, _id),
                CustomDataService.CreateSqlParameter("@IS_COPY", System.Data.SqlDbType.Bit, isCopy)))
            {
                var loader = cmd.AsCustomDataServiceReader<AttributeLoader>();
                return loader.Item;
            }
        }

        public void Save(ATTRIBUTE obj)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_SAVE", 
                CustomDataService.CreateSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(obj).InnerXml),
                CustomDataService.CreateSqlParameter("@ENUM_VALUES", System.Data.SqlDbType.NText, obj.Items == null ? null : ObjectXmlSerializer.ToXml(obj.Items, "ITEM").InnerXml)))
                cmd.AsNonQuery();
        }

        public void Delete(DataRowItem dataRowItem)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_DELETE",
                CustomDataService.CreateSqlParameter("@ID_ATTRIBUTE", System.Data.SqlDbType.UniqueIdentifier, dataRowItem.Guid)))
                cmd.AsNonQuery();
        }

        public void Restore(DataRowItem dataRowItem)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_RESTORE",
                CustomDataService.CreateSqlParameter("@ID_ATTRIBUTE", System.Data.SqlDbType.UniqueIdentifier, dataRowItem.Guid)))
                cmd.AsNonQuery();
        }

        public List<ATTRIBUTE> ValuesEdit(List<System.Guid> list, string mnemocode)
        {
            // Ids are wrapped in ID_OBJECT elements, and the returned collection holds one
            // ATTRIBUTE per row the procedure yields.
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_VALUES_EDIT",
                CustomDataService.CreateSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(list, "ID_OBJECT").InnerXml),
                CustomDataService.CreateSqlParameter("@PLUGIN", System.Data.SqlDbType.VarChar, 100, mnemocode),
                CustomDataService.CreateSqlParameter("@ID_USER", System.Data.SqlDbType.UniqueIdentifier, ralraRex.MetaData.Client.SecurityContextEx.USER_GUID)))
                return cmd.AsCustomDataServiceReader<GenericCollectionDataLoader<ATTRIBUTE>>().Collection;
        }

        public void ValuesSave(List<ATTRIBUTE> attributes, List<System.Guid> objects)
        {
            // Attributes and object ids are serialized separately, both with ITEM elements, so the
            // procedure receives two XML fragments.
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_VALUES_SAVE",
                CustomDataService.CreateSqlParameter("@ATTRIBUTE_DATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(attributes, "ITEM").InnerXml),
                CustomDataService.CreateSqlParameter("@OBJECT_DATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(objects, "ITEM").InnerXml)))
                cmd.AsNonQuery();
        }

        public bool HasDuplicates(ATTRIBUTE attribute)
        {
            object result = CustomDataService.ExecStoredProc("usp_attibute_get_duplicates",
                CustomDataService.CreateSqlParameter("@xmldata", System.Data.SqlDbType.Xml, ObjectXmlSerializer.ToXml(attribute).InnerXml)).
                AsScalar();
            return result != null;
        }
    }

    namespace Attribute
    {
        /// <summary>
        /// Reads a two-part result: a single attribute, then a list of its permissions, using the
        /// generic loader's Create to map the row.
        /// </summary>
        internal class AttributeLoader : GenericCollectionDataLoader<ATTRIBUTE>
        {
            private ATTRIBUTE _item;
            /// <summary>
            /// A separate loader is needed for the permission rows, because they map to
            /// AttributePermision rather than ATTRIBUTE.
            /// </summary>
            private readonly GenericCollectionDataLoader<AttributePermision> _detailLoader = new GenericCollectionDataLoader<AttributePermision>();

            public ATTRIBUTE Item
            {
                // Null until InternalRead has seen a row.
                get { return _item; }
            }

            protected override void InternalRead(SqlDataReader reader)
            {
                // The loop reads at most one row; any further rows in the first set are skipped
                // when NextResult advances.
                while (reader.Read())
                {
                    _item = Create();
                    break;
                }

                // Without a second result set the item is returned with no permissions added.
                if (!reader.NextResult()) return;
                _detailLoader.Read(this, new SqlDataReaderEventArgs(reader));
                // Permissions are appended to the item built from the first set, so that set must
                // yield a row whenever a second set follows.
                _item.Permisions.AddRange(_detailLoader.Collection);
            }
        }
    }
}
