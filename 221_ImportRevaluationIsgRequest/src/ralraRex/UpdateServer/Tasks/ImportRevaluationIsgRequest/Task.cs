/*
 * Imports revaluation requests from every CSV file listed at the configured URL. Each file is
 * downloaded into a temporary local directory, and its rows are parsed into a SQL temp table.
 * Then, inside one transaction, the file's name, time and MD5 hash are saved and a stored
 * procedure is run. Execute drives the per-file loop and decides which failures count as errors.
 * Process owns the data service and the transaction for one file, and calls ImportFileData,
 * SaveFileMeta and SaveRequest in that order. A file whose metadata save raises one of two
 * specific SQL error numbers is treated as already imported and skipped without counting as an
 * error.
 */
using System;
using System.Diagnostics;
using ralraRex.Hosts;
using System.IO;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Data;
using System.Text;
using System.Globalization;

namespace ralraRex.UpdateServer.Tasks.ImportRevaluationIsgRequest
{
    class Task : ITask
    {
        private readonly IJobContext _context;
        private readonly TaskSettings _taskSettings;
        private readonly NumberFormatInfo _codeFormat;
        private readonly NumberFormatInfo _moneyFormat;
        private readonly DateTimeFormatInfo _dateFormat;

        /// <summary>
        /// The three format providers are built once here and reused for every parsed row of every
        /// file.
        /// </summary>
        public Task(IJobContext context, TaskSettings taskSettings)
        {
            _context = context;
            _taskSettings = taskSettings;

            // Used for the row id column: with no group separator, "12345" converts to 12345.
            _codeFormat = new NumberFormatInfo( );
            _codeFormat.NumberDecimalDigits = 0;
            _codeFormat.NumberDecimalSeparator = ",";
            _codeFormat.NumberGroupSeparator = "";
            _codeFormat.NumberGroupSizes = new int[ 0 ];

            // Used for the amount column with a comma as decimal separator, so "12,5" becomes
            // 12.5; NumberDecimalDigits only affects formatting, not parsing.
            _moneyFormat = new NumberFormatInfo( );
            _moneyFormat.NumberDecimalDigits = 14;
            _moneyFormat.NumberDecimalSeparator = ",";
            _moneyFormat.NumberGroupSeparator = "";
            _moneyFormat.NumberGroupSizes = new int[ 0 ];

            // Dates are parsed with this provider, whose dash and colon separators fit values
            // written as year-month-day hour:minute:second.
            _dateFormat = new DateTimeFormatInfo( );
            _dateFormat.DateSeparator = "-";
            _dateFormat.TimeSeparator = ":";
            _dateFormat.FullDateTimePattern = "yyyy-MM-dd HH:mm:ss";
        }

        /// <summary>
        /// Nothing is held between calls: each Process call opens and disposes its own data
        /// service.
        /// </summary>
        public void Dispose( )
        {

        }

        public void Execute( )
        {
            var downloadManager = _context.ClientCollection.DownloadManager;
            if ( downloadManager == null )
                throw new Exception( "Не найден менеджер загрузок" );

            // The session directory is removed in the finally block, even when a file fails with
            // an exception that is not caught below.
            var localDir = DirUtils.CreateLocalSessionDir( );
            try
            {
                var files = downloadManager.ListContents( _taskSettings.Url, "*.csv" );
                // A counted error does not stop the loop, so one bad file does not block the files
                // after it.
                int fileErrorsGlobalCount = 0;
                foreach ( var file in files )
                {
                    var fileName = Path.GetFileName( file );
                    var localFile = Download( downloadManager, _taskSettings.Url, fileName, localDir );
                    try
                    {
                        // Only the three exception types below are handled. Any other one, such as
                        // an OverflowException from a too-large number, leaves the loop and ends
                        // the run.
                        Process( localFile );
                    }
                    catch ( FormatException )
                    {
                        OnProgress( new TaskProgressEventArgs( "Ошибка в формате данных" ) );
                        fileErrorsGlobalCount++;
                    }
                    catch ( FileAlreadyImportedException )
                    {
                        // Уже импортировано
                    }
                    catch ( RequestSaveException ex )
                    {
                        // The inner message is the underlying stored-procedure error, because
                        // SaveRequest always passes it as the inner exception.
                        OnProgress( new TaskProgressEventArgs( "Ошибка при сохранении заявки: {0}", ex.InnerException.Message ) );
                        fileErrorsGlobalCount++;
                    }
                }

                // The run is reported as failed only after every file has been tried, so good
                // files stay imported.
                if ( fileErrorsGlobalCount > 0 )
                    throw new Exception( "Не все файлы были импортированы" );
            }
            finally
            {
                DirUtils.RemoveDir( localDir );
            }
        }

        private string Download(DownloadManagerUpdateHostClientWrapper2 downloadManager, string from, string fileName, string to)
        {
            OnProgress( new TaskProgressEventArgs( "Загрузка файла {0}", fileName ) );
            // Returns the local path of the downloaded copy, which Process then reads.
            return downloadManager.Download( from, fileName, to );
        }

        private void Process(string file)
        {
            var fileName = Path.GetFileName( file );

            OnProgress( new TaskProgressEventArgs( "Обработка файла {0}", fileName ) );

            // The file is read once, so the hash and the imported rows come from the same bytes.
            var bytesFile = File.ReadAllBytes( file );
            var hashFile = GetHash( bytesFile );

            using ( var customDataService = new CustomDataService( ) )
            {
                customDataService.OpenConnection( );
                try
                {
                    // Rows are staged before the transaction begins. Only the metadata save and
                    // the stored-procedure call are inside it.
                    ImportFileData( bytesFile );

                    customDataService.BeginTransaction();
                    // Metadata is saved before the request. A duplicate file therefore throws
                    // before SaveRequest runs, and the catch below rolls back.
                    SaveFileMeta( fileName, DateTime.Now, hashFile );
                    SaveRequest( );
                    customDataService.Commit( );
                }
                catch
                {
                    // A failing rollback is ignored so that it cannot replace the original
                    // exception.
                    try
                    {
                        customDataService.Rollback( );
                    }
                    catch
                    {}
                    // A bare throw keeps the original exception type, which Execute uses to decide
                    // how to report the file.
                    throw;
                }
            }
        }

        private void SaveRequest()
        {
            const string storedProc = @"USP_REVALUATION_ISG_REQUEST_IMPORT_TAB";
            try
            {
                // Takes no parameters, so it works only on the rows ImportFileData staged in
                // #isg_request.
                CustomDataService.ExecStoredProc( storedProc ).AsNonQuery( );
            }
            catch ( Exception ex )
            {
                // Wrapping any failure in this type lets Execute count it as a file error instead
                // of ending the run.
                throw new RequestSaveException( "Ошибка при сохранении заявки", ex );
            }
        }

        /// <summary>
        /// Caught and ignored in Execute, so a repeated file is skipped without a message.
        /// </summary>
        class FileAlreadyImportedException : Exception
        {}

        class RequestSaveException : Exception
        {
            public RequestSaveException(string message, Exception innerException)
                : base( message, innerException )
            {}
        }

        private void SaveFileMeta(string fileName, DateTime date, string hash)
        {
            // Only SqlExceptions numbered 2627 or 2601 become FileAlreadyImportedException; every
            // other error propagates unchanged.
            try
            {
                const string storedProc = @"USP_REVALUATION_ISG_REQUEST_SAVE_FILE_META";
                var parameters = new SqlParameter[]
                    {
                        CustomDataService.CreateSqlParameter( "@file", SqlDbType.VarChar, fileName ),
                        CustomDataService.CreateSqlParameter( "@date", SqlDbType.DateTime, date ),
                        CustomDataService.CreateSqlParameter( "@hash", SqlDbType.VarChar, hash ),
                    };

                CustomDataService.ExecStoredProc( storedProc, parameters ).AsNonQuery( );
            }
            catch ( SqlException ex ) when ( ex.Number == 2627 || ex.Number == 2601 )
            {
                throw new FileAlreadyImportedException( );
            }
        }

        private void ImportFileData(byte[] bytesFile)
        {
            // Staging table filled by the loop below and read by the stored procedure in
            // SaveRequest.
            CustomDataService.ExecText( @"
                CREATE TABLE #isg_request (
                    str_id bigint null,
                    apcode varchar(16) null,
                    series varchar(2048) null,
                    best_before datetime null,
                    isg money null,
                    id_lot_global uniqueidentifier null)" ).AsNonQuery( );

            const string sqlCommand = @"
                    INSERT INTO #isg_request( str_id, apcode, series, best_before, isg, id_lot_global )
                        VALUES( @STR_ID, @APCODE, @SERIES, @BEST_BEFORE, @ISG, @ID_LOT_GLOBAL ) ";
            SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter( "@STR_ID", SqlDbType.BigInt ),
                    new SqlParameter( "@APCODE", SqlDbType.VarChar, 100 ),
                    new SqlParameter( "@SERIES", SqlDbType.VarChar, 2048 ),
                    new SqlParameter( "@BEST_BEFORE", SqlDbType.DateTime ),
                    new SqlParameter( "@ISG", SqlDbType.Money ),
                    new SqlParameter( "@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier ),
                };
            // The insert is prepared once, and only its parameter values change per row.
            var command = CustomDataService.CreateCommandText( sqlCommand, parameters );
            CustomDataService.Prepare( command );

            //
            // Всегда пытаемся считать файл в Windows-1251
            //
            using ( var reader = new StreamReader( new MemoryStream( bytesFile ), Encoding.GetEncoding( 1251 ) ) )
            {
                int lineCounter = 0;
                string line;
                while ( ( line = reader.ReadLine( ) ) != null )
                {
                    lineCounter++;

                    // The first line is always skipped as a header, even when it is blank or holds
                    // data.
                    if ( lineCounter == 1 ) // Заголовок
                        continue;

                    if ( line.Trim( ).Length == 0 )
                        continue;

                    // Expected row: id;apcode;series;best_before;isg. Any other field count
                    // rejects the whole file.
                    var fields = line.Split( ';' );
                    if ( fields.Length != 5 )
                        throw new FormatException( );

                    // Bad text here throws FormatException, which Execute counts as a file error.
                    var strId = Convert.ToInt64( fields[ 0 ], _codeFormat );
                    var isg = Convert.ToDecimal( fields[ 4 ], _moneyFormat );

                    string apcode = fields[ 1 ];
                    string series;
                    DateTime bestBefore;
                    Guid lotId = Guid.Empty;

                    // When the second field parses as a Guid, it is stored as the lot id, and
                    // series and date are stored as null without being parsed. Otherwise the date
                    // field must parse.
                    if ( Guid.TryParse( apcode, out lotId ) )
                    {
                        // Each branch sets all four of these parameters, so no value from the
                        // previous row carries over.
                        command.Parameters[ "@APCODE" ].Value = DBNull.Value;
                        command.Parameters[ "@SERIES" ].Value = DBNull.Value;
                        command.Parameters[ "@BEST_BEFORE" ].Value = DBNull.Value;
                        command.Parameters[ "@ID_LOT_GLOBAL" ].Value = lotId;
                    }
                    else
                    {
                        series = fields[ 2 ];
                        bestBefore = Convert.ToDateTime( fields[ 3 ], _dateFormat );

                        command.Parameters[ "@APCODE" ].Value = apcode;
                        command.Parameters[ "@SERIES" ].Value = series;
                        command.Parameters[ "@BEST_BEFORE" ].Value = bestBefore;
                        command.Parameters[ "@ID_LOT_GLOBAL" ].Value = DBNull.Value;
                    }

                    // Id and amount are set the same way in both branches.
                    command.Parameters[ "@STR_ID" ].Value = strId;
                    command.Parameters[ "@ISG" ].Value = isg;

                    CustomDataService.Exec( command ).AsNonQuery();
                }
            }
            
        }

        private string GetHash(byte[] bytes)
        {
            // MD5 gives 16 bytes, which become a 32-character lowercase hex string, for example
            // byte 0x0A as "0a".
            using ( var crypto = new MD5CryptoServiceProvider( ) )
            {
                var hashBytes = crypto.ComputeHash( bytes );
                var builder = new StringBuilder( );
                foreach ( var b in hashBytes )
                    builder.AppendFormat( "{0:x2}", b );

                return builder.ToString( );
            }
        }

        public event Action<TaskProgressEventArgs> Progress;

        private void OnProgress(TaskProgressEventArgs e)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave it null.
            var p = Progress;
            if ( p != null )
                p( e );
        }
    }
}
