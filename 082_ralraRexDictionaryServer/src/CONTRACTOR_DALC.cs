/*
 * Reads, saves and deletes contractor records through stored procedures, and fills each loaded
 * contractor's code list. List and GetContractorsWithStore turn a data reader into objects with
 * LoadUniversal. Load runs a text EXEC through the shared DataService_BL field and can also fill
 * Users from a second result table. All three pass their results to GetContractorCodes, which
 * sends every contractor ID in one XML batch to CONTRACTOR_CODE_BL and hands each returned code to
 * the matching contractor by ID_CONTRACTOR. Connections taken from DbProvider are closed in
 * finally blocks, so a failing procedure still releases them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ralraRex.Common;
using ralraRex.MetaData.Extensions;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class CONTRACTOR_DALC : DALCBase
    {
        /// <summary>
        /// One DataService_BL instance per DALC. Only Load uses it, to run a text command and get a
        /// DataSet back.
        /// </summary>
        private MetaData.Server.DataService_BL bl = new MetaData.Server.DataService_BL();

        public CONTRACTOR_DALC()
            : base(typeof(CONTRACTOR), "CONTRACTOR", "MV_CONTRACTOR_MASTER")
        {
            mapper = new LowerMapper();
        }

        public System.Collections.IList List(string mnemocods)
        {
            SqlCommand cmd = ((SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_LIST"));
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                // The whole mnemocods string goes through Utils.GetString and is bound as one
                // VarChar value. The procedure gets the full list in a single parameter.
                DalcUtils.AddParameterIn(cmd, "@mnemocods", SqlDbType.VarChar, ralraRex.Interfaces.Utils.GetString(mnemocods));

                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataReader reader = cmd.ExecuteReader();

                // The reader is turned into objects while the connection is still open. Codes are
                // then attached, so every returned contractor has a non-null CONTRACTOR_CODES
                // list, which is empty when it has no codes.
                System.Collections.IList contractors = base.LoadUniversal(reader);
                GetContractorCodes(contractors);
                return contractors;
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        public Dictionary.BusinessObjects.CONTRACTOR Load(long itemId)
        {
            // itemId is a long, so it is written into the EXEC text as digits only. The DataSet is
            // disposed when the using block ends, after the rows have been copied into objects.
            using (var ds = bl.Execute(string.Format("EXEC DBO.USP_CONTRACTOR_LOAD {0}", itemId)))
            {
                if (ds.Tables.Count > 0)
                {
                    // Only the first row of the first table is used. An empty first table leaves
                    // result null, and null is returned.
                    var result =
                        ds.Tables[0].DataTableToList<Dictionary.BusinessObjects.CONTRACTOR>().FirstOrDefault();
                    if (result != null)
                    {
                        GetContractorCodes(new List<Dictionary.BusinessObjects.CONTRACTOR> { result });

                        // A second result table, when the procedure returns one, is read into
                        // generic DataRowItem rows and appended to result.Users.
                        if (ds.Tables.Count > 1)
                        {
                            result.Users.AddRange(new MetaData.Server.SqlLoaderEx<MetaData.Client.DataRowItem>().GetList(ds.Tables[1]));
                        }
                    }

                    return result;
                }

                // A DataSet with no tables at all gives null, the same as a table with no rows.
                return null;
            }
        }

        public void Delete(long itemId, bool deleting)
        {
            SqlCommand cmd = ((SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_DEL"));
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@itemId", SqlDbType.BigInt, itemId);
                // The deleting flag is bound as a Bit and passed to USP_CONTRACTOR_DEL unchanged.
                // The procedure decides what true and false mean.
                DalcUtils.AddParameterIn(cmd, "@deleting", SqlDbType.Bit, deleting);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        public long Save(int userId, Dictionary.BusinessObjects.CONTRACTOR item)
        {
            // The item is wrapped as <xml><row>…</row></xml>, with its fields written by
            // item.ToXml, and the whole document is sent as one NText parameter.
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlNode nd = DalcUtils.AddNode(xmlDoc, xmlDoc, "xml");
            System.Xml.XmlNode nd1 = DalcUtils.AddNode(xmlDoc, nd, "row");
            item.ToXml(xmlDoc, nd1);

            SqlCommand cmd = ((SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_SAVE"));
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                // @ITEMID is an input/output parameter. It is sent with item.ID_CONTRACTOR and
                // read back after the call, so callers get the ID the procedure wrote, not the one
                // they passed in.
                DalcUtils.AddParameterIO(cmd, "@ITEMID", SqlDbType.BigInt, 8, item.ID_CONTRACTOR);
                DalcUtils.AddParameterIn(cmd, "@USERID", SqlDbType.BigInt, userId);
                DalcUtils.AddParameterIn(cmd, "@XMLDATA", SqlDbType.NText, xmlDoc.InnerXml);
                // BONUSES is bound as its own Xml parameter, outside the row document built above.
                DalcUtils.AddParameterIn(cmd, "@XMLBONUSES", SqlDbType.Xml, item.BONUSES);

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

        public BusinessObjects.CONTRACTOR GetSelfContractor1()
        {
            long id = 0;
            // ExecuteScalar returns only the first column of the first row. If several branches
            // have IS_SELF = 1, only the first one returned is used.
            string sqlString = "SELECT ID_CONTRACTOR FROM ENTERPRISE_BRANCH WHERE IS_SELF = 1";
            SqlCommand cmd = ((SqlCommand)DbProvider.GetCommand(sqlString));
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                object scalarResult = cmd.ExecuteScalar();
                // The ID may come back boxed as int or as long, depending on the column type, and
                // both are accepted. A null result (no row), DBNull or any other type leaves id at
                // 0.
                if (scalarResult is int)
                {
                    id = (int)scalarResult;
                }
                if (scalarResult is long)
                {
                    id = (long)scalarResult;
                }
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }

            // id 0 covers a missing row, a null column and a stored value of 0. All of these throw
            // before Load runs. Load itself may still return null if its procedure finds no row.
            if (id == 0)
            {
                throw new Exception("Не указана наша организация в настройках внутреннего обмена");
            }

            return Load(id);
        }

        public System.Collections.IList GetContractorsWithStore()
        {
            // No parameters are bound. Apart from that, the reader and code loading work the same
            // as in List.
            SqlCommand cmd = ((SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_LIST_WITH_STORE"));
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataReader reader = cmd.ExecuteReader();

                System.Collections.IList contractors = base.LoadUniversal(reader);
                GetContractorCodes(contractors);
                return contractors;
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        /// <summary>
        /// Метод для загрузки кодов переданных контрагентов
        /// </summary>
        /// <param name="pContractorList">Список контрагентов</param>
        public void GetContractorCodes(System.Collections.IList pContractorList)
        {
            // Builds one <XML> root with a ROW child per contractor, each holding an ID_CONTRACTOR
            // node. A single GetListByContractorsID call then covers the whole list. For example,
            // contractors 5 and 9 give two ROW elements.
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlNode contractorsElement = xmlDoc.CreateElement("XML");
            xmlDoc.AppendChild(contractorsElement);
            foreach (var contractor in pContractorList)
            {
                // Items that are not CONTRACTOR are skipped both here and in the matching loop
                // below, so they are left untouched.
                var currentContractor = contractor as CONTRACTOR;
                if (currentContractor != null)
                {
                    if (currentContractor.CONTRACTOR_CODES == null)
                    {
                        currentContractor.CONTRACTOR_CODES = new List<CONTRACTOR_CODE>();
                    }
                    // Clearing first means a repeated call replaces the codes instead of appending
                    // to them. Every contractor ends up with a list, even when no codes come back.
                    currentContractor.CONTRACTOR_CODES.Clear();
                    var currentContractorElement = xmlDoc.CreateElement("ROW");
                    DalcUtils.AddNode(xmlDoc, currentContractorElement, "ID_CONTRACTOR", currentContractor.ID_CONTRACTOR);
                    contractorsElement.AppendChild(currentContractorElement);
                }
            }
            
            // The lookup still runs for an empty list. In that case it receives the bare XML root.
            CONTRACTOR_CODE_BL contractorCodeBl = (CONTRACTOR_CODE_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_CODE_BL));
            IList<CONTRACTOR_CODE> contractorCodes = contractorCodeBl.GetListByContractorsID(xmlDoc.InnerXml);
            if (contractorCodes != null && contractorCodes.Count > 0)
            {
                // Each code goes to the first contractor in the list with the same ID. If one
                // contractor appears twice, only its first instance gets codes and the second
                // keeps a cleared list. The cost is codes × contractors: 3 codes and 100
                // contractors take up to 300 comparisons.
                foreach (var contractorCode in contractorCodes)
                {
                    foreach (var contractor in pContractorList)
                    {
                        CONTRACTOR currentContractor = contractor as CONTRACTOR;
                        if (currentContractor != null && currentContractor.ID_CONTRACTOR == contractorCode.ID_CONTRACTOR)
                        {
                            currentContractor.CONTRACTOR_CODES.Add(contractorCode);
                            break;
                        }
                    }
                }
            }
        }
    }
}
