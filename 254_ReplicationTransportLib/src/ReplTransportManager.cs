/*
 * Runs the queue transfer steps for one transport provider and turns failures into replication
 * messages. Import and Export both delegate to a ReplQueueHelper created once in the constructor
 * from the provider. On any exception they record a Fatal replication message and write the log,
 * and they log their end in a finally block. Delete only writes start and end log lines.
 */
using ralraRex.Enterprise;
using ralraRex.Replication;
using ReplicationLib;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace ReplicationTransportLib
{
    public class ReplTransportManager
    {
        private readonly ReplQueueHelper mQW;

        public ReplTransportManager(ReplTransportProvider aRTP)
        {
            mQW = new ReplQueueHelper(aRTP);
        }

        public void Import()
        {
            try
            {
                mQW.SessionsGetFromQueue();
            }
            catch (Exception ex)
            {
                // An empty queue surfaces as an exception whose message contains this text. It is
                // still logged, but no replication message is created for it.
                if (!ex.Message.Contains("Невозможно прочитать, т.к. очередь пуста"))
                {
                    // If creating the message fails, CreateReplicationMessage throws. The log line
                    // below is then skipped, and that new exception leaves Import after the
                    // finally block runs.
                    CreateReplicationMessage(ex, null);
                }

                ReplicationUtils.WriteLog(ex.ToString());
            }
            finally
            {
                ReplicationUtils.WriteLog("ReplTransportManager.Import() - конец");
            }
        }

        public void Export()
        {
            ReplicationUtils.WriteLog("ReplTransportManager.Export() - начало");

            try
            {
                mQW.SessionsPutIntoQueue();
            }
            catch (Exception ex)
            {
                // As in Import, a failure here throws past the log line below, though the finally
                // block still runs.
                CreateReplicationMessage(ex, null);

                ReplicationUtils.WriteLog(ex.ToString());
            }
            finally
            {
                ReplicationUtils.WriteLog("ReplTransportManager.Export() - конец");
            }
        }

        public void Delete()
        {
            ReplicationUtils.WriteLog("ReplTransportManager.Delete() - начало");
            ReplicationUtils.WriteLog("ReplTransportManager.Delete() - конец");
        }


        #region UTILITES

        /// <summary>
        /// Builds a Fatal message with empty group, object and parent ids. When a session file with
        /// FileSessionInfo is given, the session number follows " A" in the title: session 15 gives
        /// " A15 - &lt;message&gt;". With null, as both callers pass, the title is " A -
        /// &lt;message&gt;". Throws if EMessageManager reports failure.
        /// </summary>
        private void CreateReplicationMessage(Exception ex, ReplSessionFile aSessionFile = null)
        {
            ReplicationUtils.WriteLog("CreateReplicationMessage() - начало");

            EMessageItem message = new EMessageItem();
            message.Type = EMessageType.Fatal;
            message.MDGroupID = Guid.Empty;
            message.MDObjectID = Guid.Empty;

            string sessionNumber = string.Empty;
            if (aSessionFile != null && aSessionFile.FileSessionInfo != null)
                sessionNumber = aSessionFile.FileSessionInfo.SessionNumber.ToString();

            message.Title = string.Format(" A{0} - {1}", sessionNumber, ex.Message);
            message.Description = string.Format("{0}", ex.ToString());
            message.ParentID = Guid.Empty;

            bool isOK = EMessageManager.CreateReplicationMessage(message);
            if (!isOK)
                throw new Exception(" CreateReplicationMessage - Не удалось создать сообщение");

            ReplicationUtils.WriteLog("CreateReplicationMessage() - конец");
        }

        #endregion

    }
}
