/*
 * Supplies the OLE DB forms of the DbProvider factory members: connections built from the stored
 * connection string, commands tied to the connection that GetConnection returns and optionally to
 * a transaction, and parameters typed by looking up a .NET type's short name.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ralraRex.Common
{
	public class OleDbProvider : DbProvider
	{
		protected override DbProviderType ProviderType => DbProviderType.OleDbProvider;

		private OleDbProvider() : base() { }

		public OleDbProvider(string connectionString) : base(connectionString) { }

		public override bool SupportSchema
		{
			get { return false; }
		}

		static OleDbProvider instance = null;
		/// <summary>
		/// Created on first read with the private parameterless constructor, so no connection
		/// string is passed to it; every later read returns that same object.
		/// </summary>
		public static OleDbProvider Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new OleDbProvider();
				}
				return instance;
			}
		}

		public override IDbConnection CreateConnection()
		{
			return new OleDbConnection(ConnectionString);
		}
		
		protected internal override IDbCommand CreateCommand(string commandText)
		{
			return new OleDbCommand(commandText, (OleDbConnection)GetConnection());
		}
		
		protected internal override IDbCommand CreateCommand(string commandText, IDbTransaction transaction)
		{
			// A transaction from another provider fails the cast with InvalidCastException.
			return new OleDbCommand(commandText, (OleDbConnection)GetConnection(), (OleDbTransaction)transaction);
		}
		
		protected internal override IDbCommand CreateCommandWithoutConnection(string commandText)
		{
			return new OleDbCommand(commandText);
		}
		
		public override IDbDataParameter CreateParameter(string name, Type type)
		{
			return new OleDbParameter(name, DalcUtils.GetOleDbType(type.Name));
		}
		
		public override Enum GetDbType(Type type)
		{
			return DalcUtils.GetOleDbType(type.Name);
		}
		
		public override string ParameterDeclaration(string name)
		{
			// The name is ignored, so placeholders bind by position and parameters must be added
			// in the order they appear in the command text.
			return "?";
		}

		public override DbProviderType DbProviderType => DbProviderType.OleDbProvider;

		public override bool AllowIndexedParams => false;
	}
}
