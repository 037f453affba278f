/*
 * Abstract base for database back ends. Subclasses supply connection, command and parameter
 * creation, type mapping and capability flags. The connection, command and transaction helpers
 * here forward to ConnectionManager.GetCurrent(), passing this provider. The parameterless
 * constructor takes its connection string from BLProvider.Current.
 */
using System;
using System.Data;
using ralraRex.Common.Data;

namespace ralraRex.Common
{
	public abstract class DbProvider 
	{
		private string connectionString;

		protected internal string ConnectionString { get { return connectionString; } }
		
		/// <summary>
		/// Reads BLProvider.Current at construction time, so that provider must already be set.
		/// </summary>
		protected DbProvider(): this(BLProvider.Current.ConnectionString) { }

		protected DbProvider(string connectionString)
		{
			this.connectionString = connectionString;
		}

        protected abstract DbProviderType ProviderType { get; }
        public abstract bool SupportSchema { get; }
        public abstract IDbConnection CreateConnection();
        protected internal abstract IDbCommand CreateCommand(string commandText);
        /// <summary>
        /// Builds a command with no connection attached, unlike the overload that also takes a
        /// transaction.
        /// </summary>
        protected internal abstract IDbCommand CreateCommandWithoutConnection(string commandText);
        protected internal abstract IDbCommand CreateCommand(string commandText, IDbTransaction transaction);

        public abstract IDbDataParameter CreateParameter(string name, Type type);

        public abstract Enum GetDbType(Type type);

        public abstract string ParameterDeclaration(string name);

        /// <summary>
        /// Goes through the current ConnectionManager rather than CreateConnection, so the manager
        /// decides which connection is handed back for this provider.
        /// </summary>
        protected IDbConnection GetConnection()
        {
            return ConnectionManager.GetCurrent().GetConnection(this);
        }

        public IDbCommand GetCommand(string commandText)
        {
            return ConnectionManager.GetCurrent().GetCommand(commandText, this);
        }

        public void OpenConnection( IDbConnection dbConnection)
        {
            ConnectionManager.GetCurrent().OpenConnection(dbConnection, this);
        }

        public void CloseConnection(IDbConnection dbConnection)
        {
            ConnectionManager.GetCurrent().CloseConnection(dbConnection, this);
        }

        /// <summary>
        /// Begin, commit and rollback each forward to the current ConnectionManager with this
        /// provider as the argument; a BeginTransaction is followed by CommitTransaction or
        /// RollBackTransaction.
        /// </summary>
        public void BeginTransaction() { ConnectionManager.GetCurrent().BeginTransaction(this); }
        public void CommitTransaction() { ConnectionManager.GetCurrent().Commit(this); }
        public void RollBackTransaction() { ConnectionManager.GetCurrent().Rollback(this); }

        /// <summary>
        /// Public counterpart of the protected ProviderType; subclasses implement both.
        /// </summary>
        public abstract DbProviderType DbProviderType { get; }
        public abstract bool AllowIndexedParams { get; }
    }
}
