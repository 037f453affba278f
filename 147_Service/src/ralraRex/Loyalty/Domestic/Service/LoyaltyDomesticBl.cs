/*
 * Business layer that runs SQL Server stored procedures on the connection string inherited from
 * MultiServerBL. Every method opens its own connection, runs one procedure, and disposes
 * everything before it returns. Card queries share the CardOrdinal/ReadCard mapping. Charge and
 * debit send the whole request as a single XML string, while refund and rollback send scalar
 * parameters. All four operations read their results back from output parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Linq;
using ralraRex.CommonEx;

namespace ralraRex.Loyalty.Domestic.Service
{
    class LoyaltyDomesticBl : MultiServerBL
    {
        /// <summary>
        /// Returns null when the procedure yields no row, and only the first row's NAME is used.
        /// AuthValidator relies on the null result to reject credentials.
        /// </summary>
        public User GetUser(string hashcode)
        {
            using (var sqlConnection = new SqlConnection(ServerConnectionString))
            using (var sqlCommand = new SqlCommand("USP_GET_USER_BY_HASHCODE", sqlConnection) { CommandType = CommandType.StoredProcedure })
            {
                sqlCommand.Parameters.AddWithValue("hashcode", hashcode);
                sqlConnection.Open();
                using (var reader = sqlCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        var nameOrdinal = reader.GetOrdinal("NAME");
                        var user = new User(reader.GetString(nameOrdinal));
                        return user;
                    }
                }
            }
            return null;
        }

        public Card GetCard(string barcode)
        {
            using (var sqlConnection = new SqlConnection(ServerConnectionString))
            using (var sqlCommand = new SqlCommand("USP_LD_GET_CARD_INFO_BY_BARCODE", sqlConnection) { CommandType = CommandType.StoredProcedure })
            {
                sqlCommand.Parameters.AddWithValue("barcode", barcode);
                sqlConnection.Open();
                using (var reader = sqlCommand.ExecuteReader())
                {
                    // The ordinals are resolved from the reader's schema before Read. Only the
                    // first row is mapped, and with no row the method falls through to return
                    // null.
                    var co = CardOrdinal.FromReader(reader);
                    if (reader.Read())
                    {
                        return ReadCard(reader, co);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Nullable columns are checked with IsDBNull first. The rest are read directly, so they
        /// must never be NULL, because the typed getters throw on DBNull. CARD_STATUS must be a
        /// tinyint column for GetByte, and its value is cast to the enum without a range check.
        /// </summary>
        private Card ReadCard(SqlDataReader reader, CardOrdinal co)
        {
            return new Card
            {
                FIRST_NAME = reader.IsDBNull(co.FIRST_NAME) ? null : reader.GetString(co.FIRST_NAME),
                LAST_NAME = reader.IsDBNull(co.LAST_NAME) ? null : reader.GetString(co.LAST_NAME),
                PATRONYMIC = reader.IsDBNull(co.PATRONYMIC) ? null : reader.GetString(co.PATRONYMIC),
                ID_LD_CARD_GLOBAL = reader.GetGuid(co.ID_LD_CARD_GLOBAL),
                ID_LD_CLIENT_GLOBAL = reader.GetGuid(co.ID_LD_CLIENT_GLOBAL),
                ID_LD_TARIFF_GLOBAL = reader.GetGuid(co.ID_LD_TARIFF_GLOBAL),
                BARCODE = reader.GetString(co.BARCODE),
                CARD_STATUS = (LoyaltyCardStatus)reader.GetByte(co.CARD_STATUS),
                DATE_START = reader.IsDBNull(co.DATE_START) ? null : (DateTime?)reader.GetDateTime(co.DATE_START),
                DATE_END = reader.IsDBNull(co.DATE_END) ? null : (DateTime?)reader.GetDateTime(co.DATE_END),
                DATE_BLOCKED = reader.IsDBNull(co.DATE_BLOCKED) ? null : (DateTime?)reader.GetDateTime(co.DATE_BLOCKED),
                BALANCE = reader.GetDecimal(co.BALANCE),
                PHONE = reader.IsDBNull(co.PHONE) ? null : reader.GetString(co.PHONE),
                TRANSACTIONS_COUNT_IN_DAY = reader.GetInt32(co.TRANSACTIONS_COUNT_IN_DAY),
                TRANSACTIONS_COUNT_IN_MONTH = reader.GetInt32(co.TRANSACTIONS_COUNT_IN_MONTH)
            };
        }


        /// <summary>
        /// All matching rows are collected into a list. No match gives an empty list, not null.
        /// </summary>
        public IEnumerable<Card> GetCards(ApiCardListRequest request)
        {
            var cards = new List<Card>();
            using (var sqlConnection = new SqlConnection(ServerConnectionString))
            using (var sqlCommand = new SqlCommand("USP_LD_GET_CARD_LIST", sqlConnection) { CommandType = CommandType.StoredProcedure })
            {
                sqlCommand.Parameters.AddWithValue("phone", request.Phone);

                sqlConnection.Open();
                using (var reader = sqlCommand.ExecuteReader())
                {
                    var ordianls = CardOrdinal.FromReader(reader);
                    while (reader.Read())
                    {
                        var card = ReadCard(reader, ordianls);
                        cards.Add(card);
                    }
                }
            }
            return cards;
        }

        public ApiChargeResponce Charge(ApiChargeRequest request)
        {
            // The request is serialized as the root element of a new document and sent unformatted
            // as one string, so the procedure parses it on its side.
            var xd = new XDocument();
            xd.Add(request.ToXElement());

            using (var sqlConnection = new SqlConnection(ServerConnectionString))
            using (var sqlCommand = new SqlCommand("USP_LD_CHARGE", sqlConnection) { CommandType = CommandType.StoredProcedure })
            {
                sqlCommand.Parameters.AddWithValue("request", xd.ToString(SaveOptions.DisableFormatting));

                // The output parameter names and SQL types must match the procedure's declaration.
                // Their values can be read only after ExecuteNonQuery completes.
                var transactionIdParameter = new SqlParameter("transactionId", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                var balanceParameter = new SqlParameter("balance", SqlDbType.Money) { Direction = ParameterDirection.Output };
                var chargedPointsParameter =
                    new SqlParameter("chargedPoints", SqlDbType.Money) { Direction = ParameterDirection.Output };
                sqlCommand.Parameters.AddRange(new SqlParameter[] { transactionIdParameter, balanceParameter, chargedPointsParameter });

                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();

                // A NULL transaction id becomes Guid.Empty. The balance and the charged points are
                // cast directly, so a NULL in either would throw InvalidCastException.
                return new ApiChargeResponce(
                    transactionIdParameter.Value == DBNull.Value ? Guid.Empty : (Guid)transactionIdParameter.Value,
                    (decimal)balanceParameter.Value, (decimal)chargedPointsParameter.Value);
            }
        }

        public ApiDebetResponce Debet(ApiDebetRequest request)
        {
            var xd = new XDocument();
            xd.Add(request.ToXElement());

            using (var sqlConnection = new SqlConnection(ServerConnectionString))
            using (var sqlCommand = new SqlCommand("USP_LD_DEBIT", sqlConnection) { CommandType = CommandType.StoredProcedure })
            {
                sqlCommand.Parameters.AddWithValue("request", xd.ToString(SaveOptions.DisableFormatting));

                var transactionIdParameter = new SqlParameter("transactionId", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                var balanceParameter = new SqlParameter("balance", SqlDbType.Money) { Direction = ParameterDirection.Output };
                var debitPointsParameter =
                    new SqlParameter("debitPoints", SqlDbType.Money) { Direction = ParameterDirection.Output };
                sqlCommand.Parameters.AddRange(new SqlParameter[] { transactionIdParameter, balanceParameter, debitPointsParameter });

                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();

                // The transaction id is cast without a DBNull check. The debited points are made
                // positive, so -150.00 from the procedure is returned as 150.00.
                return new ApiDebetResponce(
                    (Guid)transactionIdParameter.Value,
                    (decimal)balanceParameter.Value, Math.Abs((decimal)debitPointsParameter.Value));
            }
        }

        public ApiRefundResponce Refund(ApiRefundRequest request)
        {
            using (var sqlConnection = new SqlConnection(ServerConnectionString))
            using (var sqlCommand = new SqlCommand("USP_LD_REFUND", sqlConnection) { CommandType = CommandType.StoredProcedure })
            {
                sqlCommand.Parameters.AddWithValue("chequeId", request.ChequeId);
                sqlCommand.Parameters.AddWithValue("baseChequeId", request.BaseChequeId);
                // The refund is identified by the new cheque, the original cheque, and the
                // operation type. The card number in the request is not sent.
                sqlCommand.Parameters.AddWithValue("operationType", request.OperationType);

                var isCanceledParameter = new SqlParameter("isCanceled", SqlDbType.Bit) { Direction = ParameterDirection.Output };
                var transactionIdParameter = new SqlParameter("transactionId", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                var balanceParameter = new SqlParameter("balance", SqlDbType.Money) { Direction = ParameterDirection.Output };
                var transactionSumParameter = new SqlParameter("transactionSum", SqlDbType.Money) { Direction = ParameterDirection.Output };

                sqlCommand.Parameters.AddRange(new SqlParameter[] { isCanceledParameter, transactionIdParameter, balanceParameter, transactionSumParameter });

                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();

                // When the procedure reports isCanceled, the response carries Guid.Empty, zero
                // balance, zero points, and the canceled flag. Otherwise the transaction sum is
                // made positive, so -40.00 becomes 40.00.
                return (bool)isCanceledParameter.Value
                    ? new ApiRefundResponce(request.OperationType, Guid.Empty, 0, 0, true)
                    : new ApiRefundResponce(request.OperationType, (Guid)transactionIdParameter.Value,
                    (decimal)balanceParameter.Value,
                    (decimal)Math.Abs((decimal)transactionSumParameter.Value), false);
            }
        }

        public ApiRollbackResponce Rollback(Guid transactionId)
        {
            using (var sqlConnection = new SqlConnection(ServerConnectionString))
            using (var sqlCommand = new SqlCommand("USP_LD_TRANSACTION_ROLLBACK", sqlConnection) { CommandType = CommandType.StoredProcedure })
            {
                // The transaction to undo is passed by its global id. The procedure returns the id
                // of the transaction it recorded and the resulting card balance.
                sqlCommand.Parameters.AddWithValue("ID_LD_TRANSACTION_GLOBAL", transactionId);

                var transactionIdParameter = new SqlParameter("transactionId", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                var balanceParameter = new SqlParameter("balance", SqlDbType.Money) { Direction = ParameterDirection.Output };
                sqlCommand.Parameters.AddRange(new SqlParameter[] { transactionIdParameter, balanceParameter });

                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();

                // Both output values are cast directly, so the procedure must set them on every
                // successful path.
                return new ApiRollbackResponce((Guid)transactionIdParameter.Value, (decimal)balanceParameter.Value);
            }
        }
    }
}
