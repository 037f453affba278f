/*
 * Reads and changes replication sessions in the database. Filtered lists go through a SqlLoader
 * bound to the REPLICATION_SESSION table, calls to stored procedures go through the data service
 * or through ADO.NET adapters with typed parameters, and each result table is mapped to
 * REPLICATION_SESSION objects. Response info is loaded separately with Dapper over
 * ReplicationConnection.Connection.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;


using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ReplicationLib.Client;
using ralraRex.CommonEx;
using Dapper;
using System.Linq;

namespace ralraRex.Replication
{
  public class REPLICATION_SESSION_BL : ServerComponent
	{
		/// <summary>
		/// Field initializers run before the constructor body, so dataService is already set when
		/// the loader is built from it.
		/// </summary>
		IDataService dataService = new DataService_BL();
		SqlLoader<REPLICATION_SESSION> loader;

		public REPLICATION_SESSION_BL()
		{
			loader = new SqlLoader<REPLICATION_SESSION>("REPLICATION_SESSION", this.dataService);
		}

		public List<REPLICATION_SESSION> List()
		{
			return loader.GetList();
		}

    public List<REPLICATION_SESSION> ListExportNew()
    {
      // The text is a condition for the loader and carries its own ORDER BY, so each recipient
      // contractor's new export sessions come out together in session-number order; only active,
      // non-self configurations count.
      string cond = 
        @"DIRECTION = 'EXP' AND SESSION_STATE = 'NEW' 
    AND ID_CONTRACTOR_TO_GLOBAL IN 
        (SELECT ID_CONTRACTOR_GLOBAL FROM REPLICATION_CONFIG WHERE IS_ACTIVE = 1 AND IS_SELF = 0)
ORDER BY ID_CONTRACTOR_TO_GLOBAL, SESSION_NUMBER";
      return loader.GetList(cond);
    }
    /// <summary>
    /// Таймаут ожидания ответа
    /// </summary>
    /// <returns></returns>
    public List<REPLICATION_SESSION> ListExportResponceTimeoutExpired()
    {
      // DATEDIFF with HH counts hour boundaries crossed, so a session created at 10:59 and checked
      // at 12:01 counts as 2 hours; it qualifies when that exceeds the timeout returned by the
      // database function.
      string cond =
        @"DIRECTION = 'EXP' AND SESSION_STATE = 'SENT_OK' 
    AND DATEDIFF(HH, CREATED_DATE, GETDATE()) >  DBO.REPL_TIMEOUT_SESSION_RESPONSE() 
    AND ID_CONTRACTOR_TO_GLOBAL IN 
        (SELECT ID_CONTRACTOR_GLOBAL FROM REPLICATION_CONFIG WHERE IS_ACTIVE = 1 AND IS_SELF = 0)
ORDER BY ID_CONTRACTOR_TO_GLOBAL, SESSION_NUMBER
";
      return loader.GetList(cond);
    }


    public List<REPLICATION_SESSION> ListExportNew(EReplicationModel replModel, Guid config)
		{
      // The enum is formatted by its name, and the procedure's first result table is mapped with a
      // separate SqlLoaderEx.
      string cond =
        String.Format("EXEC REPL_SESSION_EXPORT_LIST '{0}', '{1}'", replModel, config.ToString());
			DataSet ds = dataService.Execute(cond);
			SqlLoaderEx<REPLICATION_SESSION> loader = new SqlLoaderEx<REPLICATION_SESSION>();
			return loader.GetList(ds.Tables[0]);
		}

    public List<REPLICATION_SESSION> ReExport(string model, Guid from, Guid to)
    {
      DataSet ds = new DataSet();
      using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
      {
        using (SqlDataAdapter myCommand = new SqlDataAdapter("REPL_SESSIONS_REEXPORT", connection))
        {
          myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
          // An empty model or a Guid.Empty filter is sent as NULL rather than as a value.
          myCommand.SelectCommand.Parameters.Add(new SqlParameter("@REPLICATION_MODEL", SqlDbType.VarChar, 40)).Value = String.IsNullOrEmpty(model) ? DBNull.Value: (object)model;
          myCommand.SelectCommand.Parameters.Add(new SqlParameter("@FROM", SqlDbType.UniqueIdentifier)).Value = from == Guid.Empty ? DBNull.Value : (object)from;
          myCommand.SelectCommand.Parameters.Add(new SqlParameter("@TO", SqlDbType.UniqueIdentifier)).Value = to == Guid.Empty ? DBNull.Value : (object)to;
          // Fill opens the closed connection itself and closes it again after reading.
          myCommand.Fill(ds);
        }
      }
      // Only the first result set of the procedure is mapped.
      return loader.GetList(ds.Tables[0]);
    }


    public List<REPLICATION_SESSION> ListByState(string aModel, Guid aReplConfigFrom, Guid aReplConfigTo, string aState)
    {
      DataSet ds = new DataSet();
      using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
      {
        using (SqlDataAdapter myCommand = new SqlDataAdapter("REPL_SESSION_LIST_BYSTATE", connection))
        {
          myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
          myCommand.SelectCommand.Parameters.Add(new SqlParameter("@REPLICATION_MODEL", SqlDbType.VarChar, 40)).Value = String.IsNullOrEmpty(aModel) ? DBNull.Value : (object)aModel;
          myCommand.SelectCommand.Parameters.Add(new SqlParameter("@FROM", SqlDbType.UniqueIdentifier)).Value = aReplConfigFrom == Guid.Empty ? DBNull.Value : (object)aReplConfigFrom;
          myCommand.SelectCommand.Parameters.Add(new SqlParameter("@TO", SqlDbType.UniqueIdentifier)).Value = aReplConfigTo == Guid.Empty ? DBNull.Value : (object)aReplConfigTo;
          // Same NULL mapping as ReExport, extended to the state code.
          myCommand.SelectCommand.Parameters.Add(new SqlParameter("@STATE", SqlDbType.VarChar, 40)).Value = String.IsNullOrEmpty(aState) ? DBNull.Value : (object)aState;  

          myCommand.Fill(ds);
        }
      }
      return loader.GetList(ds.Tables[0]);
    }


		public void Delete(Guid sessionId)
		{
			string sql =
				String.Format("EXEC REPL_SESSION_DELETE '{0}'", sessionId);
			dataService.Execute(sql);
		}

		public REPLICATION_SESSION Load(Guid sessionId)
		{
			string cond =
				String.Format("EXEC REPL_SESSION_LOAD '{0}'", sessionId);
			DataSet ds = dataService.Execute(cond);
			SqlLoaderEx<REPLICATION_SESSION> loader = new SqlLoaderEx<REPLICATION_SESSION>();
			// Maps the first table of the procedure's result to a single session.
			return loader.LoadItem(ds.Tables[0]);
		}


    public List<string> CloseByTimeout()
    {
      List<string> rez = new List<string>();
      string sql =
        String.Format("EXEC REPL_SESSION_CLOSE_BY_TIMEOUT");
      DataSet ds = dataService.Execute(sql);
      // A procedure that returns no result set yields an empty list instead of failing on
      // Tables[0].
      if (ds.Tables.Count == 0)
        return rez;
      foreach (DataRow row in ds.Tables[0].Rows)
      {
        // Collects SESSION_FILE_NAME from each returned row.
        rez.Add(ralraRex.MetaData.Core.Utils.GetString(row, "SESSION_FILE_NAME"));
      }
      return rez;
    }

    public void SetSessionStateNew(Guid sessionId)
    {
      string sql =
        String.Format("EXEC REPL_SESSION_STATE_NEW '{0}'", sessionId);
      dataService.Execute(sql);
    }


    public static REPLICATION_SESSION_RESPONCE_INFO ReplicationSessionResponceInfoLoad(Guid sessionId)
    {
      // QueryFirstOrDefault returns null when the procedure gives no rows; the anonymous object's
      // SESSION_ID property is passed as the @SESSION_ID parameter.
      REPLICATION_SESSION_RESPONCE_INFO rez =
        ReplicationConnection.Connection.QueryFirstOrDefault<REPLICATION_SESSION_RESPONCE_INFO>(
           "USP_REPLICATION_SESSION_RESPONCE_INFO_LOAD",
            new
            {
              SESSION_ID = sessionId
            },
            null,
            null,
            CommandType.StoredProcedure
        );
      return rez;
    }
  }

}
