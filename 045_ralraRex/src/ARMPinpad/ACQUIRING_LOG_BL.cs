/*
 * Persists and reloads ACQUIRING_LOG records through two stored procedures on the client
 * connection inherited from MultiServerBL. Save serializes the record into an XML document, sends
 * it as one text parameter and writes the returned key back into the same object, so callers read
 * ID_ACQUIRING after the call. Load looks a record up by its global cheque id and maps nullable
 * columns to defaults that ToXml in turn treats as missing. Each method opens and disposes its own
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Text;

using ralraRex.MetaData.Core;
using ralraRex.CommonEx;

namespace ralraRex.ARMPinpad
{
    public class ACQUIRING_LOG_BL: MultiServerBL
    {
        public void Save(ACQUIRING_LOG log)
        {
            // The root node is named XML and holds one ACQUIRING_LOG node that ToXml fills with
            // one child per field.
            var xd = new XmlDocument();

            var root = xd.AddNode("XML");

            var node = root.AddNode("ACQUIRING_LOG");

            log.ToXml(node);

            using (SqlConnection conn = new SqlConnection(ClientConnectionString))
            {
                conn.Open();

                using (SqlCommand cmdXml = new SqlCommand("USP_ACQUIRING_LOG_SAVE", conn))
                {
                    cmdXml.CommandType = CommandType.StoredProcedure;
                    // The whole record travels as one NText parameter rather than one parameter
                    // per column, so adding a field means changing ToXml and the procedure
                    // together.
                    cmdXml.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xd.InnerXml;

                    // The scalar returned by the procedure is converted by Utils.GetLong and
                    // overwrites ID_ACQUIRING on the passed object, which is how a newly saved
                    // record gets its key.
                    log.ID_ACQUIRING = Utils.GetLong(cmdXml.ExecuteScalar());
                }
            }
        }

        public ACQUIRING_LOG Load(Guid idChequeGlobal)
        {
            const string PROCEDURE_NAME = "USP_ACQUIRING_LOG_LOAD";

            using (SqlConnection conn = new SqlConnection(ClientConnectionString))
            using (SqlCommand comm = new SqlCommand(PROCEDURE_NAME, conn) { CommandType = CommandType.StoredProcedure })
            {
                conn.Open();

                comm.Parameters.AddWithValue("ID_CHEQUE_GLOBAL", idChequeGlobal);

                using (SqlDataReader reader = comm.ExecuteReader())
                {
                    // Only the first returned row is read; with no rows the method falls through
                    // to return null, so callers must check for null.
                    if (reader.Read())
                    {
                        const string ID_ACQUIRING = "ID_ACQUIRING";
                        const string STATE = "STATE";
                        const string QUERY_DATE = "QUERY_DATE";
                        const string TTYPE = "TTYPE";
                        const string AMOUNT = "AMOUNT";
                        const string CHEQUE_SUM = "CHEQUE_SUM";
                        const string KKM_SERIAL_NUMBER = "KKM_SERIAL_NUMBER";
                        const string KKM_CHEQUE_NUMBER = "KKM_CHEQUE_NUMBER";
                        const string REPLY_DATE = "REPLY_DATE";
                        const string RCODE = "RCODE";
                        const string AMESSAGE = "AMESSAGE";
                        const string CTYPE = "CTYPE";
                        const string AUTHCODE = "AUTHCODE";
                        const string CARDID = "CARDID";
                        const string CHEQUE_EXISTS = "CHEQUE_EXISTS";
                        const string USER_LOGIN = "USER_LOGIN";
                        const string ACQ_TYPE = "ACQ_TYPE";
                        const string ID_CHEQUE_GLOBAL = "ID_CHEQUE_GLOBAL";

                        // Ordinals are looked up once by name, so the procedure's column order may
                        // change, but a renamed or missing column makes GetOrdinal throw
                        // IndexOutOfRangeException.
                        int indexIdAcquiring = reader.GetOrdinal(ID_ACQUIRING);
                        int indexState = reader.GetOrdinal(STATE);
                        int indexQueryDate = reader.GetOrdinal(QUERY_DATE);
                        int indexTtype = reader.GetOrdinal(TTYPE);
                        int indexAmount = reader.GetOrdinal(AMOUNT);
                        int indexChequeSum = reader.GetOrdinal(CHEQUE_SUM);
                        int indexKkmSerialNumber = reader.GetOrdinal(KKM_SERIAL_NUMBER);
                        int indexKkmChequeNumber = reader.GetOrdinal(KKM_CHEQUE_NUMBER);
                        int indexReplyDate = reader.GetOrdinal(REPLY_DATE);
                        int indexRcode = reader.GetOrdinal(RCODE);
                        int indexAmessage = reader.GetOrdinal(AMESSAGE);
                        int indexCtype = reader.GetOrdinal(CTYPE);
                        int indexAuthcode = reader.GetOrdinal(AUTHCODE);
                        int indexCardid = reader.GetOrdinal(CARDID);
                        int indexChequeExists = reader.GetOrdinal(CHEQUE_EXISTS);
                        int indexUserLogin = reader.GetOrdinal(USER_LOGIN);
                        int indexAcquiringType = reader.GetOrdinal(ACQ_TYPE);
                        int indexChequeIdGlobal = reader.GetOrdinal(ID_CHEQUE_GLOBAL);

                        // ACQ_TYPE is read before anything else because the constructor needs it
                        // and the property has no setter.
                        var type = (PinpadType)reader.GetInt32(indexAcquiringType);

                        var log = new ACQUIRING_LOG(type);

                        log.ID_ACQUIRING = reader.GetInt64(indexIdAcquiring);
                        log.STATE = reader.GetInt32(indexState);
                        log.QUERY_DATE = reader.GetDateTime(indexQueryDate);
                        log.TTYPE = reader.GetInt32(indexTtype);
                        // Nullable money and number columns become 0 and a NULL REPLY_DATE becomes
                        // DateTime.MinValue; ToXml then omits the zero amounts on a later save.
                        log.AMOUNT = reader.IsDBNull(indexAmount) ? (decimal)0.0 : reader.GetDecimal(indexAmount);
                        log.CHEQUE_SUM = reader.IsDBNull(indexChequeSum) ? (decimal)0.0 : reader.GetDecimal(indexChequeSum);
                        // Columns read without an IsDBNull check, such as KKM_SERIAL_NUMBER,
                        // USER_LOGIN and CHEQUE_EXISTS, must not be NULL, since the typed getters
                        // throw on NULL.
                        log.KKM_SERIAL_NUMBER = reader.GetString(indexKkmSerialNumber);
                        log.KKM_CHEQUE_NUMBER = reader.IsDBNull(indexKkmChequeNumber) ? 0 : reader.GetInt32(indexKkmChequeNumber);
                        log.REPLY_DATE = reader.IsDBNull(indexReplyDate) ? DateTime.MinValue : reader.GetDateTime(indexReplyDate);
                        log.RCODE = reader.IsDBNull(indexRcode) ? null : reader.GetString(indexRcode);
                        log.AMESSAGE = reader.IsDBNull(indexAmessage) ? null : reader.GetString(indexAmessage);
                        log.CTYPE = reader.IsDBNull(indexCtype) ? null : reader.GetString(indexCtype);
                        log.AUTHCODE = reader.IsDBNull(indexAuthcode) ? null : reader.GetString(indexAuthcode);
                        log.CARDID = reader.IsDBNull(indexCardid) ? null : reader.GetString(indexCardid);
                        log.CHEQUE_EXISTS = reader.GetBoolean(indexChequeExists);
                        log.USER_LOGIN = reader.GetString(indexUserLogin);
                        log.ID_CHEQUE_GLOBAL = reader.GetGuid(indexChequeIdGlobal);

                        return log;
                    }
                }
            }

            return null;
        }
    }
}
