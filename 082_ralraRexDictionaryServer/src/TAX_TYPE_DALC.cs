/*
 * Does the database work for the tax-type entity: listing by filter, loading by key, deleting,
 * saving and searching by rate and period, each through its own stored procedure. Every method
 * opens a new connection from the configured connection string and closes it when its using block
 * ends. Read methods pass the data reader to the inherited LoadUniversal, and single-item methods
 * take the first entry or return null. Save turns the item into an XML document and gets the
 * stored ID back through an in-out parameter.
 */
namespace ralraRex.Dictionary.Server
{
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Xml;
    using ralraRex.Common;
    using ralraRex.Interfaces;
    using ralraRex.Dictionary.BusinessObjects;

    public class TAX_TYPE_DALC : DALCBase
    {
        /// <summary>
        /// Passes the entity type and the names TAX_TYPE and MV_TAX_TYPE to the base class, then
        /// replaces the inherited mapper with a LowerMapper before any method can run.
        /// </summary>
        public TAX_TYPE_DALC()
            : base(typeof(TAX_TYPE), "TAX_TYPE", "MV_TAX_TYPE")
        {
            mapper = new LowerMapper();
        }

        public IList List(string filter)
        {


            using (
             SqlConnection sqlConnection =
                       new SqlConnection(ConfigSystem.Configuration.ConnectionString)
            )
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_TAX_TYPE_LIST", sqlConnection);

                // The filter goes to the procedure as one VarChar value after Utils.GetString;
                // USP_TAX_TYPE_LIST decides what that text may contain.
                DalcUtils.AddParameterIn(sqlCommand, "@filter", SqlDbType.VarChar, Utils.GetString(filter));

                sqlCommand.CommandType = CommandType.StoredProcedure;

                // The reader is not closed on its own; disposing the connection at the end of the
                // using block closes it after LoadUniversal has read the rows.
                SqlDataReader reader = sqlCommand.ExecuteReader();

                return LoadUniversal(reader);
            }
        }

        /// <summary>
        /// Загрузка сущности "Вид налога" по её ключу
        /// </summary>
        /// <param name="itemId">ID вида налога</param>
        /// <returns>Сущность "Вид налога"</returns>
        public TAX_TYPE Load(long itemId)
        {
            using (
                 SqlConnection sqlConnection =
                           new SqlConnection(ConfigSystem.Configuration.ConnectionString)
                )
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_TAX_TYPE_LOAD", sqlConnection);

                DalcUtils.AddParameterIn(sqlCommand, "@itemId", SqlDbType.BigInt, itemId);

                sqlCommand.CommandType = CommandType.StoredProcedure;

                SqlDataReader reader = sqlCommand.ExecuteReader();
                IList result = LoadUniversal(reader);
                if (result.Count > 0)
                {
                    return result[0] as TAX_TYPE;
                }
                else
                {
                    return null;
                }
            }
        }




        public void Delete(long itemId, bool deleting)
        {
            using (
             SqlConnection sqlConnection =
                       new SqlConnection(ConfigSystem.Configuration.ConnectionString)
            )
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_TAX_TYPE_DEL", sqlConnection);

                DalcUtils.AddParameterIn(sqlCommand, "@itemId", SqlDbType.BigInt, itemId);
                // The deleting flag is sent as a Bit next to the key, and USP_TAX_TYPE_DEL decides
                // what it means.
                DalcUtils.AddParameterIn(sqlCommand, "@deleting", SqlDbType.Bit, deleting);

                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.ExecuteNonQuery();


            }
        }



        public long Save(int userId, TAX_TYPE item)
        {
            XmlDocument xmlDocument = new XmlDocument();

            // Builds a document with an xml root and one row element, which the item then fills
            // with its own fields.
            XmlNode xmlRoot = DalcUtils.AddNode(xmlDocument, xmlDocument, "xml", null);
            XmlNode xmlRow = DalcUtils.AddNode(xmlDocument, xmlRoot, "row", null);

            item.ToXml(xmlDocument, xmlRow);


            using (
             SqlConnection sqlConnection =
                       new SqlConnection(ConfigSystem.Configuration.ConnectionString)
           )
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_TAX_TYPE_SAVE", sqlConnection);


                // The item's current ID is sent in, and after execution the procedure's value for
                // the same parameter is read back.
                SqlParameter itemPrm = DalcUtils.AddParameterIO(sqlCommand, "@itemId", SqlDbType.BigInt,
                                                                      8, item.ID_TAX_TYPE);

                DalcUtils.AddParameterIn(sqlCommand, "@userId", SqlDbType.BigInt, userId);
                DalcUtils.AddParameterIn(sqlCommand, "@xmlData", SqlDbType.NText, xmlDocument.InnerXml);

                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.ExecuteNonQuery();

                // The value is unboxed straight to long, so a DBNull or non-bigint value left by
                // the procedure throws here.
                long result = (long)sqlCommand.Parameters["@itemId"].Value;

                return result;

            }
        }

        /// <summary>
        /// Поиск вида налога по ставке и периоду.
        /// </summary>
        public TAX_TYPE FindTaxTypeWithRate(decimal rate, decimal period)
        {
            using (
                 SqlConnection sqlConnection =
                           new SqlConnection(ConfigSystem.Configuration.ConnectionString)
                )
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_TAX_TYPE_FIND", sqlConnection);

                DalcUtils.AddParameterIn(sqlCommand, "@rate", SqlDbType.Money, rate);
                DalcUtils.AddParameterIn(sqlCommand, "@period", SqlDbType.Money, period);

                sqlCommand.CommandType = CommandType.StoredProcedure;

                SqlDataReader reader = sqlCommand.ExecuteReader();
                IList result = LoadUniversal(reader);
                // When several rows match, only the first is returned; when none match, null is
                // returned.
                if (result.Count > 0)
                {
                    return result[0] as TAX_TYPE;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
