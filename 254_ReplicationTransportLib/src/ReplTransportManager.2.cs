/*
 * Runs a transport provider's import, export and delete operations, each between a database trace
 * record marked BEGIN and one marked END. Any exception thrown during an operation is caught and
 * written as an error record, so it never reaches the caller. The sequence number returned by the
 * BEGIN trace is passed to the END or error record of the same call. Building the manager also
 * clears old entries from the provider's second transport log, before any operation can run.
 */
using ReplicationLib;
using System;

namespace ReplicationTransportLib
{
    public class ReplTransportManager
    {
        private readonly ReplTransportProvider mReplTransportProvider;
        public ReplTransportManager(ReplTransportProvider aReplRransportProvider)
        {
            ReplLog.Trace("ReplTransportManager.ReplTransportManager()");
            mReplTransportProvider = aReplRransportProvider;
            // Cleanup any entries in log 2 based on the current time.
            mReplTransportProvider.ReplicationTransportLog2ClearOld();
        }

        public void Import()
        {
            // Stays 0 if the BEGIN trace itself throws, so the error record is then written with
            // sequence 0.
            long traceSeq = 0;
            try
            {
                // The BEGIN record fills the first time argument and the END record the second.
                traceSeq = ReplLog.ToDb.TransportTrace(0, DateTime.Now, null, null,
                    "ReplTransportManager.Import", "INFO", "BEGIN", null);

                // If the provider throws, the END record is skipped and only the error record
                // below is written.
                mReplTransportProvider.Import();

                ReplLog.ToDb.TransportTrace(traceSeq, null, DateTime.Now, null,
                    "ReplTransportManager.Import", "INFO", "END", null);
            }
            catch (Exception ex)
            {
                // The exception is logged with its full text and then swallowed, so Import returns
                // normally even on failure.
                ReplLog.ToDb.TransportError(traceSeq, null, DateTime.Now, null,
                    "ReplTransportManager.Import", "ERROR", "CATCH", ex.ToString());
            }
        }

        public void Export()
        {
            long traceSeq = 0;
            try
            {
                traceSeq = ReplLog.ToDb.TransportTrace(0, DateTime.Now, null, null,
                    "ReplTransportManager.Export", "INFO", "BEGIN", null);

                mReplTransportProvider.Export();

                ReplLog.ToDb.TransportTrace(traceSeq, null, DateTime.Now, null,
                    "ReplTransportManager.Export", "INFO", "END", null);
            }
            catch (Exception ex)
            {
                ReplLog.ToDb.TransportError(traceSeq, null, DateTime.Now, null,
                    "ReplTransportManager.Export", "ERROR", "CATCH", ex.ToString());
            }
        }

        public void Delete()
        {
            long traceSeq = 0;
            try
            {
                traceSeq = ReplLog.ToDb.TransportTrace(0, DateTime.Now, null, null,
                    "ReplTransportManager.Delete", "INFO", "BEGIN", null);

                mReplTransportProvider.Delete();

                ReplLog.ToDb.TransportTrace(traceSeq, null, DateTime.Now, null,
                    "ReplTransportManager.Delete", "INFO", "END", null);
            }
            catch (Exception ex)
            {
                ReplLog.ToDb.TransportError(traceSeq, null, DateTime.Now, null,
                    "ReplTransportManager.Delete", "ERROR", "CATCH", ex.ToString());
            }
        }
    }
}
