/*
 * Runs a full data exchange as one sequence of receive, create and send, each through its own grid
 * action with the same model. ReplicationExchange does the work. ReplicationExchange2 is a module
 * entry point without a grid, and the Doc, Dict and Rest actions call it with the DOC, DCT or REST
 * model and no row. Between steps the RDwh application lock is checked, and an
 * AbortReplicationException ends the sequence early. The grid is refreshed and the wait cursor
 * reset in the finally block.
 */
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ReplicationLib;

namespace ReplicationUI
{
    public class ReplicationExchange2 : IPluginModule
    {
        #region IPluginModule Members

        public void Execute()
        {
            // Nothing runs unless HasReplicationInfo returns true; with a null grid the steps skip
            // all refreshes and cursor changes.
            if (ReplicationLib.UtilsEx.HasReplicationInfo())
            {
                ReplicationExchange replEx = new ReplicationExchange();
                replEx.Execute(null, null);
            }
        }

        #endregion
    }

    public class ReplicationExchange : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Execute(gridController, row, EReplicationModel.None);
        }

        public void Execute(IGridController gridController, DataRow row,  EReplicationModel replModel)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ReplicationConnection.InvalidateCash();

                // An abort thrown here, before any step, is caught by the outer handler and its
                // message shown.
                ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock(); ;
                try
                {
                    // Each step takes and releases its own lock; the check after each one stops
                    // the sequence before the next step starts.
                    ReceiveSessions operation = new ReceiveSessions();
                    operation.Execute(gridController, row, replModel);
                    ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();

                    CreateSession operation1 = new CreateSession();
                    operation1.Execute(gridController, row, replModel);
                    ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();

                    SendSessionAll operation2 = new SendSessionAll();
                    operation2.Execute(gridController, row, replModel);
                    ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
                    // Aborts inside this inner block are swallowed without a message, so this
                    // completion message appears only when all three steps and all checks pass.
                    ReplLog.ShowInfo("Обмен данными завершен!", 60000);
                }
                catch (AbortReplicationException)
                {

                }
            }
            catch (AbortReplicationException ex)
            {
                ReplLog.ShowInfo(ex.Message, 60000);
            }
            finally
            {
                if (gridController != null)
                    gridController.RefreshData();
                Cursor.Current = Cursors.Default;
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion

    }

    public class ReplicationExchangeDoc : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            if (!ReplicationLib.UtilsEx.HasReplicationInfo())
                return;

            ReplicationExchange ex = new ReplicationExchange();
            // The row is passed as null, so the steps receive no selection.
            ex.Execute(gridController, null, EReplicationModel.DOC);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion
    }

    public class ReplicationExchangeDict : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // This variant is gated by ReplicationModelDictIsActiveInfo rather than
            // HasReplicationInfo.
            if (!ReplicationLib.UtilsEx.ReplicationModelDictIsActiveInfo())
                return;

            ReplicationExchange ex = new ReplicationExchange();
            ex.Execute(gridController, null, EReplicationModel.DCT);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion
    }

    public class ReplicationExchangeRest : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            if (!ReplicationLib.UtilsEx.HasReplicationInfo())
                return;

            ReplicationExchange ex = new ReplicationExchange();
            ex.Execute(gridController, null, EReplicationModel.REST);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication();
        }

        #endregion
    }
}
