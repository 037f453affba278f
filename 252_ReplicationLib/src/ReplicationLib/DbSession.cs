/*
 * Turns a parsed FileSession into values shaped for the database: a session number, direction and
 * model as strings, plus contractor and config Guids resolved through ReplicationConfigManager by
 * global code. The constructor stores the file session and converts it at once, so every property
 * is filled on construction. IsOK ends true only when the source session was OK and every lookup
 * succeeded. Any exception is swallowed, leaving IsOK false, and properties assigned before the
 * failure keep their values.
 */
using System;
using ralraRex.Replication;

namespace ReplicationLib
{
    public class DbSession
    {
        public Boolean IsOK { get; set; }

        public Boolean IsResponce { get; set; }

        public String SESSION_NUMBER { get; set; }

        public String DIRECTION { get; set; }

        public String REPLICATION_MODEL { get; set; }

        public Guid ID_CONTRACTOR_FROM_GLOBAL { get; set; }

        public Guid ID_CONTRACTOR_TO_GLOBAL { get; set; }

        public Guid ID_REPLICATION_CONFIG_TO { get; set; }

        public Guid RESPONCE_FROM_ID_CONTRACTOR_GLOBAL { get; set; }

        /// <summary>
        /// Same as calling the constructor, which performs the conversion.
        /// </summary>
        public static DbSession Create(FileSession aFileSession)
        {
            return new DbSession(aFileSession);
        }

        private FileSession mFileSession;

        public DbSession(FileSession aFileSession)
        {
            // Starts as not converted, so a caller sees false until ConvertFrom finishes every
            // step.
            this.IsOK = false;

            mFileSession = aFileSession;

            ConvertFrom();
        }

        private DbSession ConvertFrom()
        {
            try
            {
                this.IsOK = false;

                if (!mFileSession.IsOK)
                {
                    return this;
                }

                EReplicationModel repModel; // DCT, Оперативный обмен
                EReplicationSessionDirection dir;
                String glCode, glCodeTo, glCodeFrom;

                // The DCT model is the only one promoted to DCT_FOR_ALL, and only when the
                // center's global code is the sending side.
                Boolean isDct = (mFileSession.Model == EReplicationModel.DCT);

                // In a response the roles swap: the file's addressee (GlobalCodeTo) becomes this
                // session's own side, and the file's sender becomes both the target and the
                // response source.
                if (mFileSession.IsResponce)
                {
                    bool isForAll = ReplicationConfigManager.Center.GLOBAL_CODE.Equals(mFileSession.GlobalCodeTo, StringComparison.OrdinalIgnoreCase);

                    repModel = (isForAll && isDct) ? EReplicationModel.DCT_FOR_ALL : mFileSession.Model;

                    dir = ReplicationConfigManager.Me.GLOBAL_CODE.Equals(mFileSession.GlobalCodeTo, StringComparison.OrdinalIgnoreCase) ? EReplicationSessionDirection.FromMe : EReplicationSessionDirection.ToMe;
                    // Example: a DCT response addressed to the center gives DCT_FOR_ALL, so
                    // glCodeTo is null and the target Guids below become Guid.Empty.
                    glCodeTo = isForAll && repModel == EReplicationModel.DCT_FOR_ALL ? null : mFileSession.GlobalCodeFrom;
                    glCode = mFileSession.GlobalCodeTo;

                    glCodeFrom = mFileSession.GlobalCodeFrom;
                }
                else
                {
                    bool isForAll = ReplicationConfigManager.Center.GLOBAL_CODE.Equals(mFileSession.GlobalCodeFrom, StringComparison.OrdinalIgnoreCase);

                    repModel = (isForAll && isDct) ? EReplicationModel.DCT_FOR_ALL : mFileSession.Model;

                    dir = ReplicationConfigManager.Me.GLOBAL_CODE.Equals(mFileSession.GlobalCodeFrom, StringComparison.OrdinalIgnoreCase) ? EReplicationSessionDirection.FromMe : EReplicationSessionDirection.ToMe;
                    glCodeTo = isForAll && repModel == EReplicationModel.DCT_FOR_ALL ? null : mFileSession.GlobalCodeTo;
                    glCode = mFileSession.GlobalCodeFrom;

                    // Requests carry no response source, so RESPONCE_FROM_ID_CONTRACTOR_GLOBAL
                    // ends as Guid.Empty.
                    glCodeFrom = null;
                }

                IsResponce = mFileSession.IsResponce;
                SESSION_NUMBER = mFileSession.SessionNumber.ToString();
                DIRECTION = dir.ToSqlValue();
                REPLICATION_MODEL = repModel.ToString();

                // If the lookup throws or yields no config, the exception is caught below and IsOK
                // stays false.
                ID_CONTRACTOR_FROM_GLOBAL = (ReplicationConfigManager.GetRcByGlobalCode(glCode)).ID_CONTRACTOR_GLOBAL;

                // A null or empty target (a broadcast to all, or a missing code) is stored as
                // Guid.Empty in both target columns.
                if (String.IsNullOrEmpty(glCodeTo))
                {
                    ID_CONTRACTOR_TO_GLOBAL = Guid.Empty;
                    ID_REPLICATION_CONFIG_TO = Guid.Empty;
                }
                else
                {
                    ReplicationConfig rc = ReplicationConfigManager.GetRcByGlobalCode(glCodeTo);
                    ID_CONTRACTOR_TO_GLOBAL = rc.ID_CONTRACTOR_GLOBAL;
                    ID_REPLICATION_CONFIG_TO = rc.ID_REPLICATION_CONFIG;
                }

                RESPONCE_FROM_ID_CONTRACTOR_GLOBAL = String.IsNullOrEmpty(glCodeFrom) ? Guid.Empty :
                    ReplicationConfigManager.GetRcByGlobalCode(glCodeFrom).ID_CONTRACTOR_GLOBAL;

                // Reached only after all lookups succeed.
                this.IsOK = true;
            }
            catch
            {
            }
            return this;
        }
    }
}
