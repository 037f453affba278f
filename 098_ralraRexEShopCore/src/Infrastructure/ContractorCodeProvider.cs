/*
 * Maps contractor ids to replication codes and back, using pairs read once from REPLICATION_CONFIG
 * when the object is constructed. The list is never reloaded, so database changes made later are
 * not seen by this instance. Both lookups scan the in-memory list. Each throws
 * InvalidOperationException when nothing matches. Because SingleOrDefault is used, each also
 * throws when more than one pair matches.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using Tuple = System.Tuple;

namespace ralraRex.EShop.Core.Infrastructure
{
    public class ContractorCodeProvider : IContractorCodeProvider
    {
        private readonly List<Tuple<Guid, string>> _list;

        public ContractorCodeProvider(IConnectionStringProvider connectionStringProvider)
        {
            if (connectionStringProvider == null) throw new ArgumentNullException("connectionStringProvider");
            using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                // The column aliases Item1 and Item2 let Dapper fill each tuple: Item1 holds the
                // contractor id and Item2 holds the code.
                _list = connection.Query<Tuple<Guid, string>>(
                    "select ID_CONTRACTOR_GLOBAL as Item1, GLOBAL_CODE as Item2 from dbo.REPLICATION_CONFIG").ToList();
            }
        }

        public Guid GetId(string replicationCode)
        {
            if (replicationCode == null) throw new ArgumentNullException("replicationCode");
            // Codes are compared case-insensitively with the invariant culture, so "abc" and "ABC"
            // find the same contractor.
            var tuple = _list.SingleOrDefault(t => string.Equals(t.Item2, replicationCode,
                StringComparison.InvariantCultureIgnoreCase));
            if (tuple == null)
                throw new InvalidOperationException(
                    String.Format(
                        "Не найден контрагент для кода репликации '{0}'. Необходимо внести контрагента в настройки репликации и присвоить ему код '{0}'.",
                        replicationCode));
            return tuple.Item1;
        }

        public string GetCode(Guid id)
        {
            var tuple = _list.SingleOrDefault(t => t.Item1 == id);
            if (tuple == null)
                throw new InvalidOperationException(
                    string.Format(
                        "Не найден контрагент '{0}'. Необходимо внести контрагента в настройки репликации и присвоить ему код.", id));
            return tuple.Item2;
        }
    }
}
