/*
 * Saves a marking document to SQL Server over one connection: the document is normalized first,
 * then its header is written, then its item rows.
 */
using System.Data.SqlClient;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    /// <summary>
    /// Задача по сохранению в репозиторий, в рамках домена "Маркировка".
    /// </summary>
    public class GTINRepoSaveTask : GTINTask
    {
        public GTINRepoSaveTask(Extensions.Markings.KizDocument document) :
            base(document, new GTINOneTimeLifeTimeManager())
        {
        }

        protected override void OnExecute()
        {
            using (var connection = 
                        new SqlConnection(Kz<AppConfig.ConnectionString>.As))
            {
                ((INormalizable)Document).Normalize();

                // The document itself is passed as the header, wrapped in a one-element array
                // because the save takes a sequence.
                SqlSave<IACCEPT_DOCUMENT_HEADER>.Save(new IACCEPT_DOCUMENT_HEADER[] { Document }, connection);
                SqlSave<IACCEPT_DOCUMENT>.Save(Document.Items, connection);
            }
        }
    }
}
