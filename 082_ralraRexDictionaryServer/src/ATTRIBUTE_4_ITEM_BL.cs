/*
 * Implements the IATTRIBUTE_BL operations for the item-attribute variant by calling
 * USP_ATTRIBUTE_4_ITEM_* stored procedures through CustomDataService. Objects and id lists are
 * serialized to XML with ObjectXmlSerializer and sent as NText or Xml parameters. Results come
 * back through data loaders, and Load uses AttributeLoader from the Attribute namespace to
 * assemble an attribute and its permissions. The method set mirrors ATTRIBUTE_BL and differs only
 * in procedure names.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server.Attribute;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    public class ATTRIBUTE_4_ITEM_BL : IATTRIBUTE_BL
    {
        public ATTRIBUTE Load(System.Guid id, bool isCopy)
        {
            object _id = null;
            // An empty Guid is sent as a null parameter value rather than as the empty Guid
            // itself.
            if (id != System.Guid.Empty)
                _id = id;       

            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_4_ITEM_LOAD",
                CustomDataService.CreateSqlParameter("@ID_ATTRIBUTE", System.Data.SqlDbType.UniqueIdentifier, _id),
                CustomDataService.CreateSqlParameter("@IS_COPY", System.Data.SqlDbType.Bit, isCopy)))
            {
                // The loader fills Item from the first row of the first result set and attaches
                // permissions from a second set when one is present; Item is null if no row came
                // back.
                var loader = cmd.AsCustomDataServiceReader<AttributeLoader>();
                return loader.Item;
            }
        }

        public void Save(ATTRIBUTE obj)
        {
            // When Items is null the enum parameter gets a null value instead of an XML fragment;
            // otherwise each entry is wrapped in an ITEM element.
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_4_ITEM_SAVE",
                CustomDataService.CreateSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(obj).InnerXml),
                CustomDataService.CreateSqlParameter("@ENUM_VALUES", System.Data.SqlDbType.NText, obj.Items == null ? null : ObjectXmlSerializer.ToXml(obj.Items, "ITEM").InnerXml)))
                cmd.AsNonQuery();
        }

        public void Delete(DataRowItem dataRowItem)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_4_ITEM_DELETE",
                CustomDataService.CreateSqlParameter("@ID_ATTRIBUTE", System.Data.SqlDbType.UniqueIdentifier, dataRowItem.Guid)))
                cmd.AsNonQuery();
        }

        public void Restore(DataRowItem dataRowItem)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_4_ITEM_RESTORE",
                CustomDataService.CreateSqlParameter("@ID_ATTRIBUTE", System.Data.SqlDbType.UniqueIdentifier, dataRowItem.Guid)))
                cmd.AsNonQuery();
        }

        public List<ATTRIBUTE> ValuesEdit(List<System.Guid> list, string mnemocode)
        {
            // The user GUID comes from the security context, not from a caller argument, and the
            // plugin code parameter is sized to 100 characters.
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_4_ITEM_VALUES_EDIT",
                CustomDataService.CreateSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(list, "ID_OBJECT").InnerXml),
                CustomDataService.CreateSqlParameter("@PLUGIN", System.Data.SqlDbType.VarChar, 100, mnemocode),
                CustomDataService.CreateSqlParameter("@ID_USER", System.Data.SqlDbType.UniqueIdentifier, ralraRex.MetaData.Client.SecurityContextEx.USER_GUID)))
                return cmd.AsCustomDataServiceReader<GenericCollectionDataLoader<ATTRIBUTE>>().Collection;
        }

        public void ValuesSave(List<ATTRIBUTE> attributes, List<System.Guid> objects)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_ATTRIBUTE_4_ITEM_VALUES_SAVE",
                CustomDataService.CreateSqlParameter("@ATTRIBUTE_DATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(attributes, "ITEM").InnerXml),
                CustomDataService.CreateSqlParameter("@OBJECT_DATA", System.Data.SqlDbType.NText, ObjectXmlSerializer.ToXml(objects, "ITEM").InnerXml)))
                cmd.AsNonQuery();
        }

        public bool HasDuplicates(ATTRIBUTE attribute)
        {
            object result = CustomDataService.ExecStoredProc("usp_attibute_4_ITEM_get_duplicates",
                CustomDataService.CreateSqlParameter("@xmldata", System.Data.SqlDbType.Xml, ObjectXmlSerializer.ToXml(attribute).InnerXml)).
                AsScalar();
            // Any non-null scalar counts as a duplicate; the value itself is not examined.
            return result != null;
        }
    }
}
