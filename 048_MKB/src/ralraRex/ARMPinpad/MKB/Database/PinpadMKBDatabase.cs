using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.MetaData.Server;
using ralraRex.ARMUtils;

namespace ralraRex.ARMPinpad.MKB.Database
{
    /// <summary>
    /// Reads go through a stored procedure on the server connection, while writes and deletes go
    /// through RunSqlCommand against the PINPAD_MKB table.
    /// </summary>
    public class PinpadMKBDatabase
    {
        /// <summary>
        /// —амый новый записанный случай в —ѕ,
        /// у которого есть чек. Ќужно дл€ метода UNDO в пинпаде, а точнее    
        /// дл€ Abort и Undo пинпада, чтобы передавать авторизационный код в пинпад.
        /// ѕо другому определить номер чека нельз€.
        /// </summary>
        public PinpadMKBResponse Load(Guid chequeId)
        {
            const string sql = @"USP_GET_ACQUIRING_TRAN_INFO";
            using (var conn = new SqlConnection(MultiServerBL.ServerConnectionString))
            using (var command = new SqlCommand(sql, conn) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("ID_CHEQUE_GLOBAL", chequeId);
                conn.Open();
                using (SqlDataReader rdr = command.ExecuteReader())
                {
                    var dt = new DataTable();
                    dt.Load(rdr);
                    var dataList = new SqlLoaderEx<PinpadMKBResponse>().GetList(dt);
                    // An empty result means no acquiring transaction was found for this receipt;
                    // the caller gets an exception, never null.
                    if (dataList.Count < 1) /// если не нашла ни 1-ой записи, то видимо нет транзакции по чеку (во всех ARM-ах)
                    {
                        throw new Exception(PinpadSysMessageUtils.GetMessageMkbTransactionForChequeNotFound(chequeId.ToString()));
                    }
                    // When several rows come back, only the first is returned, so the order
                    // produced by the stored procedure decides which transaction is used.
                    return dataList.First();
                }
            }
        }

        /// <summary>
        /// —охран€ем в локальную —ѕ информацию о транзакции
        /// </summary>
        /// <param name="item"></param>
        public void Save(PinpadMKBResponse item)
        {
            string sql =
                "INSERT INTO [PINPAD_MKB] ([AuthorizationCode], [ReferenceNumber], [ChequeId], [PANHash]) values (@AuthorizationCode, @ReferenceNumber, @ChequeId, @PANHash)";
            var sqlCommand = new SqlCommand(sql);
            sqlCommand.CommandType = CommandType.Text;
            // Null codes and the PAN hash are written as empty strings, so the row is always
            // inserted with non-null text values.
            sqlCommand.Parameters.AddWithValue("@AuthorizationCode", item.AuthorizationCode ?? string.Empty);
            sqlCommand.Parameters.AddWithValue("@ReferenceNumber", item.ReferenceNumber ?? string.Empty);
            // The receipt id is stored as text; Delete matches on the upper-case form, so both
            // must use the same text format for the row to be found.
            sqlCommand.Parameters.AddWithValue("@ChequeId", item.ChequeId.ToString());
            sqlCommand.Parameters.AddWithValue("@PANHash", item.PANHash ?? string.Empty);
            MultiServerBL.RunSqlCommand(ref sqlCommand);
        }

        public void Delete(Guid? chequeId)
        {
            // Without a receipt there is nothing to match, so the call does nothing rather than
            // deleting by a null key.
            if (!chequeId.HasValue)
                return;

            string sql =
                "DELETE FROM [PINPAD_MKB] where [ChequeId] = @ChequeId";
            var sqlCommand = new SqlCommand(sql);
            sqlCommand.CommandType = CommandType.Text;
            // Upper-casing keeps the comparison in line with how the receipt id text is stored.
            sqlCommand.Parameters.AddWithValue("@ChequeId", chequeId.ToString().ToUpper());
            MultiServerBL.RunSqlCommand(ref sqlCommand);
        }

        private readonly SqlLoader<PinpadMKBResponse> _loader = new SqlLoader<PinpadMKBResponse>();
    }

    /// <summary>
    /// ќтветное сообщение от сервера: 
    /// </summary>
    public class PinpadMKBResponse
    {
        private Guid _chequeId;
        /// <summary>
        /// —сылка на чек
        /// </summary>
        public Guid ChequeId
        {
            get { return _chequeId; }
            set { _chequeId = value; }
        }

        private string _authorizationCode;
        /// <summary>
        /// јвторизационный код (выдаетс€ сервером после отработки транзакции пинпадом)
        /// </summary>
        public string AuthorizationCode
        {
            get { return _authorizationCode; }
            set { _authorizationCode = value; }
        }

        private string _referenceNumber;
        /// <summary>
        /// RRN - номер транзакции на стороне сервера
        /// </summary>
        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { _referenceNumber = value; }
        }

        private string _panHash;
        public string PANHash
        {
            get { return _panHash; }
            set { _panHash = value; }
        }

        /// <summary>
        /// ѕризнак того, что транзакци€ проводилась в текущей сессии
        /// </summary>
        public bool IsCurrentSession { get; set; }
    }
}
