/*
 * Data access for contractor groups and their KISG rows. List and LoadKisg call stored procedures
 * through CustomDataService and convert the first result table with DataTableToList. Delete and
 * Save use a DbProvider command whose connection is closed in finally. Save and SaveKisg each send
 * the record as an XML document in one string parameter.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.Common;
using System.Data;
using ralraRex.MetaData.Extensions;
using ralraRex.Dictionary.BusinessObjects;
using System.Xml;

namespace ralraRex.Dictionary.Server
{
    public class CONTRACTOR_GROUP_DALC : DALCBase
    {

        public CONTRACTOR_GROUP_DALC()
            : base(typeof(CONTRACTOR_GROUP), "CONTRACTOR_GROUP", "MV_CONTRACTOR_GROUP")
        {
            mapper = new LowerMapper();
        }


        public List<CONTRACTOR_GROUP> List(string filter)
        {
            // Only the first table of the result is converted to groups. The filter goes through
            // CreateNullableSqlParameter, while LoadKisg uses CreateSqlParameter.
            List<CONTRACTOR_GROUP> lst = MetaData.Server.CustomDataService.ExecStoredProc("USP_CONTRACTOR_GROUP_LIST",
                MetaData.Server.CustomDataService.CreateNullableSqlParameter("@filter", System.Data.SqlDbType.VarChar, filter))
                .AsDataSet().Tables[0].DataTableToList<CONTRACTOR_GROUP>();

            return lst;
        }

        public void Delete(long itemId, bool deleting)
        {
            SqlCommand cmd = ((SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_GROUP_DEL"));
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@itemId", SqlDbType.BigInt, itemId);
                // The Bit flag is passed to USP_CONTRACTOR_GROUP_DEL unchanged.
                DalcUtils.AddParameterIn(cmd, "@deleting", SqlDbType.Bit, deleting);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        public long Save(int userId, CONTRACTOR_GROUP item)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // Element names here are upper-case XML and ROW, while the contractor and country Save
            // methods use lower-case xml and row. XML names are case-sensitive, so each must match
            // what its own procedure reads.
            System.Xml.XmlNode nd = DalcUtils.AddNode(xmlDoc, xmlDoc, "XML");
            System.Xml.XmlNode nd1 = DalcUtils.AddNode(xmlDoc, nd, "ROW");
            item.ToXml(xmlDoc, nd1);

            SqlCommand cmd = ((SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_GROUP_SAVE"));
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                // Input/output parameter. The value read back after the call is what Save returns.
                DalcUtils.AddParameterIO(cmd, "@itemId", SqlDbType.BigInt, 8, item.ID_CONTRACTOR_GROUP);
                DalcUtils.AddParameterIn(cmd, "@userId", SqlDbType.BigInt, userId);
                DalcUtils.AddParameterIn(cmd, "@xmlData", SqlDbType.NText, xmlDoc.InnerXml);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
                long id = (long)cmd.Parameters["@itemId"].Value;
                return id;
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        #region КИЗГ
        public List<CONTRACTOR_GROUP_KISG> LoadKisg(Guid g)
        {
            var dt = MetaData.Server.CustomDataService.ExecStoredProc("DBO.USP_CONTRACTOR_GROUP_KISG_LIST",
                MetaData.Server.CustomDataService.CreateSqlParameter("@id", SqlDbType.UniqueIdentifier, g))
                .AsDataSet().Tables[0];
            var result = dt.DataTableToList<CONTRACTOR_GROUP_KISG>();
            return result;
        }

        public void SaveKisg(CONTRACTOR_GROUP_KISG item)
        {
            // Field nodes go directly under the XML root, with no ROW element, unlike Save.
            XmlNode xmlNode = new XmlDocument();
            XmlNode dataNode = ralraRex.MetaData.Core.Utils.AddNode(xmlNode, "XML");
            // Optional dates are written only when set, so the procedure sees a missing element
            // rather than an empty one. The KISG global ID is likewise left out when it is
            // Guid.Empty. DAYS, KOEFF_VALUE and the group global ID are always written.
            if (item.DATE_DELETED.HasValue)
                ralraRex.MetaData.Core.Utils.AddNode(dataNode, "DATE_DELETED", item.DATE_DELETED.Value);
            if (item.DATE_MODIFIED.HasValue)
                ralraRex.MetaData.Core.Utils.AddNode(dataNode, "DATE_MODIFIED", item.DATE_MODIFIED.Value);
            ralraRex.MetaData.Core.Utils.AddNode(dataNode, "DAYS", item.DAYS);
            ralraRex.MetaData.Core.Utils.AddNode(dataNode, "KOEFF_VALUE", item.KOEFF_VALUE);
            ralraRex.MetaData.Core.Utils.AddNode(dataNode, "ID_CONTRACTOR_GROUP_GLOBAL", item.ID_CONTRACTOR_GROUP_GLOBAL);
            if (item.ID_CONTRACTOR_GROUP_KISG_GLOBAL != Guid.Empty)
                ralraRex.MetaData.Core.Utils.AddNode(dataNode, "ID_CONTRACTOR_GROUP_KISG_GLOBAL", item.ID_CONTRACTOR_GROUP_KISG_GLOBAL);


            // Runs as a non-query and returns nothing, so the caller gets no ID back from the
            // save.
            MetaData.Server.CustomDataService.ExecStoredProc("dbo.CONTRACTOR_GROUP_KISG_SAVE",
                MetaData.Server.CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NVarChar, xmlNode.InnerXml))
                .AsNonQuery();
        }
        #endregion
    }
}
