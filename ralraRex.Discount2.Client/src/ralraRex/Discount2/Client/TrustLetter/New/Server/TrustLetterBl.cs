/*
 * Reads the trust letter tied to a cheque from TRUST_LETTER through Dapper. It uses the server
 * database unless a different connection string is passed to the constructor.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;

namespace ralraRex.Discount2.Client.TrustLetter.New.Server
{
    /// <summary>
    /// Доверительные письма в БД сервера (таблица TRUST_LETTER).
    /// </summary>
    public class TrustLetterBl
    {
        private readonly string _connectionString;

        /// <summary>
        /// The parameterless form takes MultiServerBL.ServerConnectionString as it stands when the
        /// constructor runs.
        /// </summary>
        public TrustLetterBl()
            : this(MultiServerBL.ServerConnectionString)
        {
        }

        public TrustLetterBl(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Письмо, по которому оплачен чек idChequeGlobal. Нет такого: null, а при
        /// throwIfNotFound - исключение.
        /// </summary>
        public BusinessObjects.TrustLetter Load(Guid idChequeGlobal, bool throwIfNotFound)
        {
            BusinessObjects.TrustLetter trustLetter;
            using (var connection = new SqlConnection(_connectionString))
            {
                // Dapper matches result columns to properties by name, which is why the two credit
                // columns are aliased. The query has no ORDER BY, so if a cheque has several
                // letters FirstOrDefault takes whichever row comes first, and it gives null when
                // there is none.
                trustLetter = connection.Query<BusinessObjects.TrustLetter>(
                    "SELECT ID_TRUST_LETTER_GLOBAL, ID_CHEQUE_GLOBAL, PERCENT_PAY_CREDIT AS PercentPayCredit, SUM_PAY_CREDIT AS SumPayCredit " +
                    "FROM TRUST_LETTER WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal",
                    new { idChequeGlobal }).FirstOrDefault();
            }
            // A missing letter gives null to callers that pass false, and throws only when
            // throwIfNotFound is true.
            if (trustLetter == null && throwIfNotFound)
            {
                throw new Exception("Доверительное письмо по чеку не найдено");
            }
            return trustLetter;
        }
    }
}
