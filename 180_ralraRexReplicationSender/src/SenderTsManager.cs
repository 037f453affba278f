/*
 * Holds the replication timestamps for one send pass. The constructor records the mode and
 * immediately reads the current database timestamp plus six last-sent values from appSettings,
 * then logs them. Senders use these values as their starting points and, after sending, call the
 * Save methods with CurrentTS, which write back into the executable's config file. Both reading
 * and saving depend on the replication type, which is kept in a static property, so the most
 * recently constructed instance decides it for all.
 */
using System;
using System.Configuration;
using ralraRex.Replication.Domain.DAL;
using NLog;

namespace ralraRex.Replication.Sender
{
    public class SenderTsManager
    {
        /// <summary>
        /// When true, a Sender2 run still reads the stored watermarks, except LastTSMarketing.
        /// </summary>
        private bool mFullOnlyMarketing { get; set; }
        public long CurrentTS { get; set; }
        public long LastTS { get; set; }
        public long LastTSMarketing { get; set; }
        public long LastTSDictionaryShort { get; set; }
        public long LastTSDictionaryFull { get; set; }
        public long LastTSDocumentShort { get; set; }
        public long LastTSDocumentFull { get; set; }
        /// <summary>
        /// This is static and set by every constructor, so it is shared by all instances and
        /// reflects the most recent one.
        /// </summary>
        public static EReplicationRmType mReplicationRmType { get; private set; }

        public SenderTsManager(bool aFullOnlyMarketing, EReplicationRmType aReplicationRmType)
        {
            mFullOnlyMarketing = aFullOnlyMarketing;
            mReplicationRmType = aReplicationRmType;

            LoadTS();
        }

        private void LoadTS()
        {
            // Taken once, before any sending, so every Save in this pass stores the same value.
            CurrentTS = GetCurrentDBTS();

            // Example: Sender2 with FullOnlyMarketing false reads 0 for all six, so its short
            // modes resend everything.
            LastTS = GetLastTS(mFullOnlyMarketing);
            LastTSMarketing = GetLastTSMarketing();

            LastTSDictionaryShort = GetLastTSDictionaryShort(mFullOnlyMarketing);
            LastTSDictionaryFull = GetLastTSDictionaryFull(mFullOnlyMarketing);

            LastTSDocumentShort = GetLastTSDocumentShort(mFullOnlyMarketing);
            LastTSDocumentFull = GetLastTSDocumentFull(mFullOnlyMarketing);

            PrintParamsToLog();
        }

        private void PrintParamsToLog()
        {
            Logger Log = LogManager.GetCurrentClassLogger();

            Log.Info("TS: Current DB TS = {0}", CurrentTS);
            Log.Info("TS: Last sent TS = {0}", LastTS);
            Log.Info("TS: Last sent Marketing TS = {0}", LastTSMarketing);
            Log.Info("TS: Last sent DictionaryShort TS = {0}", LastTSDictionaryShort);
            Log.Info("TS: Last sent DictionaryFull TS = {0}", LastTSDictionaryFull);
            Log.Info("TS: Last sent DocumentShort TS = {0}", LastTSDocumentShort);
            Log.Info("TS: Last sent DocumentFull TS = {0}", LastTSDocumentFull);
        }

        protected long GetCurrentDBTS()
        {
            return DbAccessor.CurrentDBTS;
        }

        protected long GetLastTS(bool aFullOnlyMarketing = false)
        {
            // Sender2 gets 0, meaning a send from the start, unless FullOnlyMarketing is set. A
            // missing key also yields 0 because Convert.ToInt64 of a null string is 0, while
            // non-numeric text throws.
            return (mReplicationRmType != EReplicationRmType.Sender2 || aFullOnlyMarketing) ? 
                Convert.ToInt64(ConfigurationManager.AppSettings["LastTS"]) : 0;
        }

        protected long GetLastTSMarketing()
        {
            // Unlike the other getters, this ignores FullOnlyMarketing, so Sender2 always starts
            // marketing at 0.
            return (mReplicationRmType != EReplicationRmType.Sender2) ?
                Convert.ToInt64(ConfigurationManager.AppSettings["LastTSMarketing"]) : 0;
        }

        protected long GetLastTSDictionaryShort(bool aFullOnlyMarketing = false)
        {
            return (mReplicationRmType != EReplicationRmType.Sender2 || aFullOnlyMarketing) ?
                Convert.ToInt64(ConfigurationManager.AppSettings["LastTSDictionaryShort"]) : 0;
        }

        protected long GetLastTSDictionaryFull(bool aFullOnlyMarketing = false)
        {
            return (mReplicationRmType != EReplicationRmType.Sender2 || aFullOnlyMarketing) ?
                Convert.ToInt64(ConfigurationManager.AppSettings["LastTSDictionaryFull"]) : 0;
        }

        protected long GetLastTSDocumentShort(bool aFullOnlyMarketing = false)
        {
            return (mReplicationRmType != EReplicationRmType.Sender2 || aFullOnlyMarketing) ?
                Convert.ToInt64(ConfigurationManager.AppSettings["LastTSDocumentShort"]) : 0;
        }

        protected long GetLastTSDocumentFull(bool aFullOnlyMarketing = false)
        {
            return (mReplicationRmType != EReplicationRmType.Sender2 || aFullOnlyMarketing) ?
                Convert.ToInt64(ConfigurationManager.AppSettings["LastTSDocumentFull"]) : 0;
        }

        /// <summary>
        /// Opens the executable's own config file, updates the key or adds it when absent, and
        /// saves the file to disk.
        /// </summary>
        protected static void SaveTSValue(string key, long tsValue)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            string tsString = Convert.ToString(tsValue); 

            if (config.AppSettings.Settings[key] != null)
            {
                config.AppSettings.Settings[key].Value = tsString;
            }
            else
            {
                config.AppSettings.Settings.Add(key, tsString);
            }
            config.Save();
        }

        public void SaveLastTS(long tsValue)
        {
            // Only the Sender type persists its value. Sender2 and any other type leave the stored
            // value unchanged, so their next run reads the same watermark again.
            if (mReplicationRmType == EReplicationRmType.Sender)
                SaveTSValue("LastTS", tsValue);
        }

        public void SaveLastTSMarketing(long tsValue)
        {
            if (mReplicationRmType == EReplicationRmType.Sender)
                SaveTSValue("LastTSMarketing", tsValue);
        }

        public void SaveLastTSDictionaryShort(long tsValue)
        {
            if (mReplicationRmType == EReplicationRmType.Sender)
                SaveTSValue("LastTSDictionaryShort", tsValue);
        }

        public void SaveLastTSDictionaryFull(long tsValue)
        {
            if (mReplicationRmType == EReplicationRmType.Sender)
                SaveTSValue("LastTSDictionaryFull", tsValue);
        }

        public void SaveLastTSDocumentShort(long tsValue)
        {
            if (mReplicationRmType == EReplicationRmType.Sender)
                SaveTSValue("LastTSDocumentShort", tsValue);
        }

        public void SaveLastTSDocumentFull(long tsValue)
        {
            if (mReplicationRmType == EReplicationRmType.Sender)
                SaveTSValue("LastTSDocumentFull", tsValue);
        }
    }
}
