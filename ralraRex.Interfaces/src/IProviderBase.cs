using System.Data;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Creates the data access objects of one database kind.
	/// </summary>
	public interface IProviderBase
	{
		string ProviderName { get; }

		IDbConnection CreateConnection(string aConnectionString);

		IDbDataAdapter CreateDataAdapter();

		IDbCommand CreateCommand();

		IDataParameter CreateParameter();

		IDataParameter CreateParameter(string aParamName, DbType aDbType, int aParamSize, object aParamValue);

		void DisposeDataObject(object aDataObject);

		int AdapterUpdate(IDbDataAdapter anAdapter, DataSet aDataSet);
	}
}
