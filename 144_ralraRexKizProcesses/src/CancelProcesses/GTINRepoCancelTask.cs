/*
 * Saves a cancel document to SQL Server: OnExecute hands StartExecute to GTINAsync.Wait, which
 * runs normalization, then the header save, then the item saves on a background task over one
 * connection.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;
using Conn = ralraRex.Kiz.AppConfig.ConnectionString;

namespace ralraRex.Kiz.Processes.CancelProcesses
{
    public class GTINRepoCancelTask : GTINTask
    {
        /// <summary>
        /// Each task gets its own new GTINOneTimeLifeTimeManager passed to the base.
        /// </summary>
        public GTINRepoCancelTask(KizDocument document) : base(document, new GTINOneTimeLifeTimeManager())
        {
        }

        protected override void OnExecute()
        {
            GTINAsync.Wait(Kz.Async, StartExecute, false);
        }

        private async Task StartExecute()
        {
            // Сохранение данных
            await Task.Factory.StartNew(() =>
            {
                // One connection serves both saves and is disposed afterwards; the document is
                // normalized before anything is written.
                using (var connection = new SqlConnection(Kz<Conn>.As))
                {
                    ((INormalizable)Document).Normalize();

                    // The header goes in first, wrapped in a one-element array because Save takes
                    // a collection.
                    SqlSave<ICANCEL_DOCUMENT_HEADER>.Save(
                        new ICANCEL_DOCUMENT_HEADER[] { Document }, connection);

                    // Items are written after their header, on the same connection.
                    SqlSave<ICANCEL_DOCUMENT>.Save(Document.Items, connection);
                }
            });
        }
    }
}
