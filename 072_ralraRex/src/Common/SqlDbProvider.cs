/*
 * Supplies the SQL Server forms of the DbProvider factory members, following the same pattern as
 * the OLE DB provider but with SqlClient types, schema support reported as true, and named
 * @-prefixed placeholders that allow indexed parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.Common
{
	public class SqlDbProvider : DbProvider
	{
		protected override DbProviderType ProviderType => DbProviderType.SqlDbProvider;
		
		private SqlDbProvider() : base()
		{
		}

		public SqlDbProvider(string connectionString) : base(connectionString)
		{
		}
		
		public override bool SupportSchema
		{
			get { return true; }
		}

		static SqlDbProvider instance = null;
		/// <summary>
		/// Built on first read with the private constructor, so no connection string is passed to
		/// it; later reads return the same object.
		/// </summary>
		public static SqlDbProvider Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SqlDbProvider();
				}
				return instance;
			}
		}

		public override IDbConnection CreateConnection()
		{
			return new SqlConnection(ConnectionString);
		}
		
		protected internal override IDbCommand CreateCommand(string commandText)
		{
			return new SqlCommand(commandText, (SqlConnection)GetConnection());
		}
		
		protected internal override IDbCommand CreateCommand(string commandText, IDbTransaction transaction)
		{
			// Both the connection from GetConnection and the transaction must be SqlClient
			// objects, or the casts throw InvalidCastException.
			return new SqlCommand(commandText, (SqlConnection)GetConnection(), (SqlTransaction)transaction);
		}
		
		protected internal override IDbCommand CreateCommandWithoutConnection(string commandText)
		{
			return new SqlCommand(commandText);
		}
		
		public override IDbDataParameter CreateParameter(string name, Type type)
		{
			// Only Type.Name is used, so typeof(int) is looked up as "Int32" and the namespace is
			// dropped.
			return new SqlParameter(name, DalcUtils.GetSqlDbType(type.Name));
		}
		
		public override Enum GetDbType(Type type)
		{
			return DalcUtils.GetSqlDbType(type.Name);
		}
		
		public override string ParameterDeclaration(string name)
		{
			// For the name "Id" this yields "@Id", so SqlClient binds values by name rather than
			// by position.
			return "@" + name;
		}

		public override DbProviderType DbProviderType => DbProviderType.SqlDbProvider;

		public override bool AllowIndexedParams => true;
	}
}
