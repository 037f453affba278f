/*
 * Does the database work for the units-of-measure entity that UNIT_BL uses. List, Load, Delete and
 * Save each call their own stored procedure over a new connection from the configured connection
 * string, which closes when the using block ends. The inherited LoadUniversal turns rows into UNIT
 * objects. Save passes the item as XML with its ID as an in-out parameter and returns the ID the
 * procedure leaves there.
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

    public class UNIT_DALC : DALCBase
    {
        /// <summary>
        /// Both base names are UNIT here, and the mapper is replaced with a LowerMapper before any
        /// method runs.
        /// </summary>
        public UNIT_DALC()
            : base(typeof(UNIT), "UNIT", "UNIT")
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

                SqlCommand sqlCommand = new SqlCommand("USP_UNIT_LIST", sqlConnection);

                // UNIT_BL passes filters such as ID_UNIT = 42 or MNEMOCODE = 'X' through
                // unchanged, so this text must be something USP_UNIT_LIST can apply.
                DalcUtils.AddParameterIn(sqlCommand, "@filter", SqlDbType.VarChar, Utils.GetString(filter));

                sqlCommand.CommandType = CommandType.StoredProcedure;

                SqlDataReader reader = sqlCommand.ExecuteReader();

                // LoadUniversal reads the reader while the connection is still open; disposing the
                // connection afterwards closes both.
                return LoadUniversal(reader);
            }
        }

        /// <summary>
        /// Загрузка сущности "Единица измерения" ("Ед. изм.") по её ключу
        /// </summary>
        /// <param name="itemId">ID единицы измерения</param>
        /// <returns>Сущность "Единица измерения" ("Ед. изм.")</returns>
        public UNIT Load(long itemId)
        {
            using (
                 SqlConnection sqlConnection =
                           new SqlConnection(ConfigSystem.Configuration.ConnectionString)
                )
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_UNIT_LOAD", sqlConnection);

                DalcUtils.AddParameterIn(sqlCommand, "@itemId", SqlDbType.BigInt, itemId);

                sqlCommand.CommandType = CommandType.StoredProcedure;

                SqlDataReader reader = sqlCommand.ExecuteReader();
                IList result = LoadUniversal(reader);
                // Returns the first mapped row, or null when the key matches nothing.
                if (result.Count > 0)
                {
                    return result[0] as UNIT;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Удаление сущности "Единица измерения" ("Ед. изм.") 
        /// и всех её подсущностей в БД
        /// </summary>
        /// <param name="itemId">ID единицы измерения</param>
        /// <param name="deleting">Флаг удаления</param>
        public void Delete(long itemId, bool deleting)
        {
            using (
             SqlConnection sqlConnection =
                       new SqlConnection(ConfigSystem.Configuration.ConnectionString)
            )
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_UNIT_DEL", sqlConnection);

                DalcUtils.AddParameterIn(sqlCommand, "@itemId", SqlDbType.BigInt, itemId);
                // The flag travels as a Bit next to the key, and USP_UNIT_DEL decides what it
                // selects.
                DalcUtils.AddParameterIn(sqlCommand, "@deleting", SqlDbType.Bit, deleting);

                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Сохранение сущности "Единица измерения" ("Ед. изм.")
        /// </summary>
        /// <param name="item">Сущность "Единица измерения" ("Ед. изм.")</param>
        /// <returns>ID сущности "Единица измерения" ("Ед. изм.")</returns>
        public long Save(int userId, UNIT item)
        {
            XmlDocument xmlDocument = new XmlDocument();

            // Wraps the item in an xml root with a single row element, which item.ToXml fills.
            XmlNode xmlRoot = DalcUtils.AddNode(xmlDocument, xmlDocument, "xml", null);
            XmlNode xmlRow = DalcUtils.AddNode(xmlDocument, xmlRoot, "row", null);

            item.ToXml(xmlDocument, xmlRow);

            using (
             SqlConnection sqlConnection =
                       new SqlConnection(ConfigSystem.Configuration.ConnectionString)
           )
            {
                sqlConnection.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_UNIT_SAVE", sqlConnection);

                // The item's current ID is passed in. The procedure may overwrite it, and that
                // value is read back after execution.
                SqlParameter itemPrm = DalcUtils.AddParameterIO(sqlCommand, "@itemId", SqlDbType.BigInt,
                                                                      8, item.ID_UNIT);

                // UNIT_BL.Save always supplies 0 here; the value is sent as BigInt although the
                // parameter is an int.
                DalcUtils.AddParameterIn(sqlCommand, "@userId", SqlDbType.BigInt, userId);
                DalcUtils.AddParameterIn(sqlCommand, "@xmlData", SqlDbType.NText, xmlDocument.InnerXml);

                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.ExecuteNonQuery();

                // A DBNull or non-bigint value left by the procedure makes this unboxing cast
                // throw.
                long result = (long)sqlCommand.Parameters["@itemId"].Value;

                return result;
            }

        }
    }
}
