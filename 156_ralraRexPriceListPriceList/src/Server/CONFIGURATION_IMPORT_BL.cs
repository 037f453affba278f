/*
 * Stores and retrieves import configurations through stored procedures, opening a new connection
 * from the shared connection string for each call. Save sends the object as one XML document and
 * writes the returned key back onto it. Load fills a DataSet and maps its first row back into an
 * object. The two validation methods return a yes/no answer computed by the database.
 */
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.PriceList.PriceList.BusinessObjects;

namespace ralraRex.PriceList.PriceList.Server
{
    public class CONFIGURATION_IMPORT_BL
    {
        private readonly DataService_BL _bl = new DataService_BL();

         private readonly SqlLoader<CONFIGURATION_IMPORT> _loader =
            new SqlLoader<CONFIGURATION_IMPORT>();

        public bool ValidateSaveConfiguration()
        {
            using (var con = new SqlConnection(_bl.ConnectionString))
            {
                var cmd = new SqlCommandEx("USP_VALIDATE_SAVE_ORDER", con)
                {
                    CommandType = CommandType.StoredProcedure
                };

                con.Open();
                // The scalar must come back as a bit; a null or DBNull result makes this cast
                // throw.
                return (bool) cmd.ExecuteScalar();
            }
        }

         public bool ValidateEditConfiguration(long idConfigurationImport)
        {
            using (var con = new SqlConnection(_bl.ConnectionString))
            {
                var cmd = new SqlCommandEx("USP_VALIDATE_EDIT_CONFIGURATION", con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                cmd.Parameters.Add(new SqlParameter("@ID_CONFIGURATION", SqlDbType.BigInt)).Value = idConfigurationImport;
                con.Open();
                // The procedure's count is read as a number of blocking rows: zero or less means
                // the edit is allowed, and any positive value rejects it.
                return (int) cmd.ExecuteScalar() <= 0;
            }
        }

        public CONFIGURATION_IMPORT Save(CONFIGURATION_IMPORT obj)
        {
            var dom = new XmlDocument();
            // The object writes itself beneath this single root element, so the procedure receives
            // the whole object as one XML string.
            XmlNode root = Utils.AddNode(dom, "XML");
            obj.ToXml(root);
            using (var con = new SqlConnection(_bl.ConnectionString))
            {
                var cmd = new SqlCommandEx("USP_CONFIGURATION_IMPORT_SAVE", con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = dom.InnerXml;
                con.Open();
                // The procedure returns the new or existing key as a bigint, and it is written
                // onto the same instance that is returned.
                obj.ID_CONFIGURATION_IMPORT = (long) cmd.ExecuteScalar();
                return obj;
            }
        }

        public CONFIGURATION_IMPORT Load(long idConfigurationImport, string importKey, EEditMode editMode)
        {
            CONFIGURATION_IMPORT item;
            using (var meta_connection = new SqlConnection(_bl.ConnectionString))
            {
                meta_connection.Open();

                using (var cmd = new SqlCommandEx("USP_CONFIGURATION_IMPORT_LOAD", meta_connection))
                {
                    cmd.AddParameterIn("@ID_CONFIGURATION_IMPORT", SqlDbType.BigInt, idConfigurationImport);
                    cmd.AddParameterIn("@IMPORT_KEY", SqlDbType.VarChar, importKey);
                    cmd.AddParameterIn("@FOR_EDIT", SqlDbType.Bit, true);

                    var da = new SqlDataAdapter(cmd.SqlCommand);
                    // Setting this after the adapter is built still applies, because the adapter
                    // holds this same command object, which is run on Fill.
                    cmd.CommandType = CommandType.StoredProcedure;
                    var ds = new DataSet();
                    da.Fill(ds);
                    // Only the first row of the first result table is used, so an empty result
                    // throws instead of returning null.
                    item = _loader.GetList(ds.Tables[0])[0];
                }
            }
            return item;
        }
    }
}
