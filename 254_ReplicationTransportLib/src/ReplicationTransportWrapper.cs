/*
 * Runs import, export or delete for the replication transport, each guarded by a machine-wide
 * named mutex. Each operation first checks its flag in ReplicationManagerArg. It then tries to
 * create a mutex named from the configured connection string and the lock kind, and calls the
 * manager only when this call created it. It closes the handle in finally. Each lock kind has its
 * own name, so import and export for one database may run at once, but a second import is skipped
 * while the first holds its mutex. The handle lives in one static field shared by all instances.
 */
using System;
using System.Text;
using System.Threading;
using System.Configuration;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Linq;

using ralraRex.Replication;
using ReplicationLib;
using ralraRex.MetaData.Core;

namespace ReplicationTransportLib
{
    public class ReplicationTransportWrapper
    {
        private readonly ReplTransportProvider mRtp;
        private readonly ReplTransportManager mRtm;

        private readonly ReplicationManagerArg mRmArg;


        /// <summary>
        /// Here mRmArg is a fresh ReplicationManagerArg, so whether Import, Export and Delete do
        /// anything rests on that type's default flag values.
        /// </summary>
        public ReplicationTransportWrapper(string aGlobalCodes = null)
        {
            ReplicationUtils.WriteLog("Инициализации программы - начало");

            ReplTransportProviderArg c = new ReplTransportProviderArg(aGlobalCodes);

            mRtp = new ReplTransportProvider(c);
            mRtm = new ReplTransportManager(mRtp);
            

            mRmArg = new ReplicationManagerArg();

            ReplicationUtils.WriteLog("Инициализации программы - конец");
        }

        /// <summary>
        /// Takes the global codes from aRmArg, which must not be null, and keeps it for the run
        /// flags.
        /// </summary>
        public ReplicationTransportWrapper(ReplicationManagerArg aRmArg)
        {
            ReplicationUtils.WriteLog("Инициализации программы - начало");

            ReplTransportProviderArg c = new ReplTransportProviderArg(aRmArg.GlobalCodes);

            mRmArg = aRmArg;
            mRtp = new ReplTransportProvider(c);
            mRtm = new ReplTransportManager(mRtp);

            ReplicationUtils.WriteLog("Инициализации программы - конец");
        }

        public void Import()
        {
            if (mRmArg.IsNeedRunImport)
            {
                ReplicationUtils.WriteLog("Import() - начало");

                try
                {
                    // The manager runs only if TryLock created the mutex; otherwise the step is
                    // skipped with only a log line. ReleaseLock in finally runs in both cases and
                    // closes whatever handle TryLock stored.
                    if (TryLock(EReplicationTransportLock.ByImport))
                        mRtm.Import();
                }
                finally
                {
                    ReleaseLock();
                }
                    
                ReplicationUtils.WriteLog("Import() - конец");
            }
        }

        public void Export()
        {
            if (mRmArg.IsNeedRunExport)
            {
                ReplicationUtils.WriteLog("Export() - начало");

                try
                {
                    if (TryLock(EReplicationTransportLock.ByExport))
                        mRtm.Export();
                }
                finally
                {
                    ReleaseLock();
                }
                
                ReplicationUtils.WriteLog("Export() - конец");
            }
        }

        public void Delete()
        {
            if (mRmArg.IsNeedRunDelete)
            {
                ReplicationUtils.WriteLog("Delete() - начало");

                try
                {
                    if (TryLock(EReplicationTransportLock.ByDelete))
                        mRtm.Delete();
                }
                finally
                {
                    ReleaseLock();
                }
                ReplicationUtils.WriteLog("Delete() - конец");
            }
        }

        #region Работа с блокировками

        /// <summary>
        /// Builds the mutex name. The ConnectionString setting is upper-cased and parsed, and its
        /// data source and initial catalog are joined as
        /// "ReplicationApp_&lt;server&gt;_&lt;catalog&gt;". That text is MD5-hashed as UTF-8 into
        /// 32 lowercase hex characters. The result is "Global\" plus the hex plus the upper-cased
        /// lock kind: for ByImport, "Global\&lt;32 hex&gt;BYIMPORT". The Global\ prefix makes the
        /// name visible across sessions on the machine.
        /// </summary>
        private static string GetMutextName(EReplicationTransportLock aRTLock)
        {
            ReplicationUtils.WriteLog("GetMutextName(EReplicationTransportLock.{0}) - начало", Enum.GetName(typeof(EReplicationTransportLock), aRTLock));

            string connectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"].ToUpper();
            SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder(connectionString);
            string MyAppGUID = string.Concat("ReplicationApp", "_", scsb.DataSource, "_", scsb.InitialCatalog);

            string lockTypeName = Enum.GetName(typeof(EReplicationTransportLock), aRTLock);

            string result = string.Empty;
            using (MD5 md5 = new MD5CryptoServiceProvider())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(MyAppGUID.ToUpper()));
                StringBuilder buildMyAppGUID = hash
                    .Aggregate(new StringBuilder()
                             , (s, bi) => s.Append(string.Format("{0:x2}", bi))
                    );
                result = string.Concat("Global\\", buildMyAppGUID, lockTypeName.ToUpper());
            }
            
            ReplicationUtils.WriteLog("GetMutextName() = {0} - конец", result);
            return result;
        }

        /// <summary>
        /// Shared by every instance and every lock kind, so it holds only the handle from the most
        /// recent TryLock.
        /// </summary>
        private static volatile Mutex globalMutexLock;

        private static bool TryLock(EReplicationTransportLock aRTLock)
        {
            ReplicationUtils.WriteLog("TryLock() - начало");

            bool result = false;
            // This call runs outside the try, so a missing setting or unparsable connection string
            // escapes TryLock. The caller's finally still runs ReleaseLock.
            string MyAppGUID = GetMutextName(aRTLock);

            try
            {
                // With initiallyOwned true, result is true only when this call created the mutex
                // and so owns it. If another process already created it, a handle is still stored
                // but is not owned. Exceptions such as access denied are logged and treated as
                // busy.
                globalMutexLock = new Mutex(true, MyAppGUID, out result);
            }
            catch (Exception ex)
            {
                result = false;
                ReplicationUtils.WriteLog(ex.ToString());
            }

            if (result)
                ReplicationUtils.WriteLog("\n Mutext: {0}\n Захвачен - приложение продолжает выполнение.", MyAppGUID);
            else
                ReplicationUtils.WriteLog("\n Mutext: {0}\n Занят - прекращение работы выполнения задания.", MyAppGUID);

            ReplicationUtils.WriteLog("TryLock()={0} - конец", result);
            return result;
        }

        /// <summary>
        /// Closes the stored handle and clears the field, so a later TryLock starts from null. It
        /// runs after every attempt, whether or not the mutex was owned.
        /// </summary>
        private static void ReleaseLock()
        {
            ReplicationUtils.WriteLog("ReleaseLock() - начало");

            
            if (globalMutexLock != null)
                globalMutexLock.Dispose();
            
            globalMutexLock = null;
            
            ReplicationUtils.WriteLog("ReleaseLock() - конец");
        }

        #endregion
    }
}
