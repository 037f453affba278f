/*
 * Holds the connection string provider shared by the CRUD and helper parts of the manager, falling
 * back to ConnectionStringProvider.Current when none is given.
 */
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Interfaces;

namespace ralraRex.PList.Data.Managers
{
    public partial class PListDataManager : IPListDataManager
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public PListDataManager(
            IConnectionStringProvider connectionStringProvider = null
        )
        {
            _connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }
    }
}
