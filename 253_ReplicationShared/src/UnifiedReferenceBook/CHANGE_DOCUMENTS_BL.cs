/*
 * Runs document-change stored procedures according to the server's replication role, which is
 * queried once from a database function and cached. On an exchange database (Margin),
 * ChangeDocuments runs USP_ES_DOCUMENTS_CHANGE, timed and logged through OperationPause. On the
 * central server, ChangeDocumentsEnd runs USP_ES_DOCUMENTS_CHANGE_END for one session, then
 * USP_ES_GOODS_COLLAPSE_CLEAR on the same connection and command. For any other role, both methods
 * return without touching the database. Callers reach it through a lazily created shared instance.
 */
namespace ReplicationShared.UnifiedReferenceBook
{
    using System;
    using System.Data.SqlClient;
    using System.Data;
    using System.Xml;

    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;

    /// <summary>
    /// None also covers an empty, unexpected or failed role query.
    /// </summary>
    public enum ETypeReplication
    {
        /// <summary>
        /// Репликация завершена
        /// </summary>
        None = 0,
        /// <summary>
        /// Репликация на центральном сервере
        /// </summary>
        Center = 1,
        /// <summary>
        /// Репликация на обменной базе
        /// </summary>
        Margin = 2
    }

    public class CHANGE_DOCUMENTS_BL
    {
        private const int PACKET_SIZE = 1000;

        private DataService_BL _dataService;
        /// <summary>
        /// Null until TypeReplication is first read; the role is then cached for the life of the
        /// instance, so later changes in the database are not seen.
        /// </summary>
        private ETypeReplication? _typeReplication;

        private DataService_BL DataService
        {
            get
            {
                // Created on first use and reused for every query and connection string.
                return _dataService ?? ( _dataService = new DataService_BL() );
            }
        }

        private static CHANGE_DOCUMENTS_BL _changeDocumentsBl;
        public static CHANGE_DOCUMENTS_BL Instance
        {
            // Created on first access and shared by every caller, together with its cached role.
            get { return _changeDocumentsBl ?? ( _changeDocumentsBl = new CHANGE_DOCUMENTS_BL() ); }
        }

        public ETypeReplication TypeReplication
        {
            get
            {
                if ( !_typeReplication.HasValue )
                {
                    // The function's result is cast to INT: 1 maps to Center, 0 maps to Margin,
                    // and anything else maps to None.
                    const String xql = @"SELECT CAST(DBO.REPL_ES_GOODS_COLLAPSE_IS_CENTER() AS INT) AS [IS_CENTER]";
                    DataSet ds = DataService.Execute( xql ) as DataSet;
                    // Assigned before checking the result, so a null or empty result still caches
                    // None and the query is not repeated.
                    _typeReplication = ETypeReplication.None;
                    if ( ( ds != null ) && ( ds.Tables.Count > 0 ) && ( ds.Tables[0].Rows.Count > 0 ) )
                    {
                        try
                        {
                            // Example: if the function returns 0, the role becomes Margin and
                            // ChangeDocuments proceeds; a conversion error yields None.
                            switch ((Utils.GetInt(ds.Tables[0].Rows[0][0])))
                            {
                                case 0:
                                    _typeReplication = ETypeReplication.Margin;
                                    break;
                                case 1:
                                    _typeReplication = ETypeReplication.Center;
                                    break;
                                default:
                                    _typeReplication = ETypeReplication.None;
                                    break;
                            }
                        }
                        catch
                        {
                            _typeReplication = ETypeReplication.None;
                        }
                    }
                }

                return _typeReplication.Value;
            }
        }

        public void ChangeDocuments()
        {
            // Only an exchange database runs the change procedure.
            if ( TypeReplication != ETypeReplication.Margin ) return;
            using ( SqlConnection connection = new SqlConnection( DataService.ConnectionString ) )
            {
                using ( SqlCommandEx cmd = new SqlCommandEx( String.Empty, connection ) )
                {
                    cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
                    cmd.SqlCommand.CommandText = "USP_ES_DOCUMENTS_CHANGE";
                    // 60*60*24*30 = 2,592,000 seconds, or thirty days, which leaves the
                    // long-running procedure practically without a timeout.
                    cmd.SqlCommand.CommandTimeout = 60*60*24*30;

                    connection.Open();
                    ChangeDocumentsExecuteSQL( cmd );
                }
            }
        }

        private static void ChangeDocumentsExecuteSQL( SqlCommandEx cmd )
        {
            // Timing starts immediately before execution, so the logged duration covers only the
            // procedure; it is logged as operation 9 with no session.
            OperationPause.StartOperation();
            cmd.SqlCommand.ExecuteNonQuery();
            OperationPause.Pause( 9, Guid.Empty, "USP_ES_DOCUMENTS_CHANGE" );
        }

        private static XmlNode CreateXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            return ( Utils.AddNode( doc, "XML" ) );
        }

        public void ChangeDocumentsEnd( Guid sessionId )
        {
            // Only the central server finishes the change for a session.
            if ( TypeReplication != ETypeReplication.Center ) return;
            using ( SqlConnection connection = new SqlConnection( DataService.ConnectionString ) )
            {
                using ( SqlCommandEx cmd = new SqlCommandEx( String.Empty, connection ) )
                {
                    // The same command object is reused below without clearing its parameters, so
                    // this session parameter is still attached when the clear procedure runs.
                    cmd.AddParameterIn( "@ID_REPLICATION_SESSION", SqlDbType.UniqueIdentifier, sessionId );
                    cmd.SqlCommand.CommandText = "USP_ES_DOCUMENTS_CHANGE_END";
                    cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
                    cmd.SqlCommand.CommandTimeout = 60*60*24*30;

                    connection.Open();
                    cmd.SqlCommand.ExecuteNonQuery();

                    // Runs only if the END procedure completed; an exception from it skips the
                    // clear.
                    cmd.SqlCommand.CommandText = "USP_ES_GOODS_COLLAPSE_CLEAR";
                    cmd.SqlCommand.ExecuteNonQuery();
                }
            }
        }
    }
}
