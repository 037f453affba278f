using System.Data;

namespace ralraRex.Common
{
	/// <summary>
	/// Ordered from ALL to OFF by value. Inserting a member shifts the values of every later
	/// member.
	/// </summary>
	public enum MessageLevel {ALL,DEBUG,INFO,WARN,ERROR,FATAL,OFF}
	/// <summary>
	/// The explicit values are part of the contract: Logger.Ask casts them to MessageBoxButtons.
	/// Quit (MessageBoxButtons.OK) offers no choice: the process is wound up.
	/// </summary>
	public enum ConfirmButtons { Quit = 0, YesNoCancel = 3, YesNo = 4 }
	public enum ConfirmLevel {Yes, No, Cancel}
	public delegate object ConvertDelegate(object value);
	public interface IConnectionManager
	{
		IDbConnection GetConnection(DbProvider dbProvider);
		IDbCommand GetCommand(string commandText, DbProvider dbProvider);
		void OpenConnection(IDbConnection dbConnection);
		void CloseConnection(IDbConnection dbConnection);
	}

	public interface ITransactionManager
	{
		void BeginTransaction();
		void Commit();
		void Rollback();
	}

	public enum DbProviderType {SqlDbProvider, OleDbProvider}

	/// <summary>
	/// The values come from position, 0 to 5. Reordering members changes stored or cast numbers.
	/// ViewOnly: the data access only reads; inserts, updates and deletes are skipped.
	/// </summary>
	public enum UpdateMode 
	{ 
		None,
		UpdateOnly,
		InsertOnNotExist,
		InsertOnly,
		UseAltUniqueKey,
		ViewOnly,

		// Синонимы: только обновление, только вставка.
		Update = UpdateOnly,
		Insert = InsertOnly
	}
}

namespace ralraRex.Common.Data
{
	public interface IDataMapper
	{
		object LoadObject(IDataRecord _reader, int readerOffset);
		ClassValuedDictionary<string, BindingInfo> BindedFields { get; }
		int ReaderFieldCount { get; }
		string[] BindedFieldNames { get; }
		object GetObjectFieldByName(object obj, string fieldName);
		void SetObjectFieldByName(object obj, string fieldName, object value);
		object GetObjectFieldValue(object obj, BindingInfo bindingInfo);
		object GetObjectFieldValue(object obj, BindingInfo bindingInfo, bool convert);
		void SetObjectFieldValue(object obj, BindingInfo bindingInfo, object value);
	}

	public delegate object LoaderDelegate(IDataRecord reader, int readerOffset);
}
