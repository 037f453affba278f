/*
 * Resets the KIZ document linked to a processed invoice by running one SQL batch through Dapper.
 * It is called after a KIZ is removed and the invoice is saved.
 */
using System;
using System.Collections.Generic;
using Dapper;
using System.Data.SqlClient;
using ralraRex.Invoice.BusinessObjects;
using System.Linq;
namespace ralraRex.Invoice.Client.Actions.Kiz
{
    internal class KizDocStatusChanger
    {
        private string connectionString;

        /// <summary>
        /// The batch reads the first KIZ_DOC row for the document. If one exists, it runs
        /// USP_KIZ_DOCUMENT_INVOICE with 'In' and clears IS_READY. Otherwise it calls
        /// USP_KIZ_DOCUMENT.
        /// </summary>
        private const string query = @"

declare @IS_READY bit, @ID_KIZ_DOC_GLOBAL uniqueidentifier
SELECT TOP 1 @IS_READY = IS_READY, @ID_KIZ_DOC_GLOBAL = ID_KIZ_DOC_GLOBAL 
FROM KIZ_DOC KD(NOLOCK)
WHERE KD.ID_DOCUMENT = @ID_DOCUMENT

IF @IS_READY is not null
BEGIN
    EXEC [USP_KIZ_DOCUMENT_INVOICE] @ID_KIZ_DOC_GLOBAL, @ID_DOCUMENT, 'In'
	if @IS_READY <> 0
		UPDATE KIZ_DOC
		SET IS_READY = 0
		WHERE ID_DOCUMENT = @ID_DOCUMENT
END ELSE
BEGIN
	exec [dbo].[USP_KIZ_DOCUMENT] @ID_DOCUMENT, 'In'
END
";

        public KizDocStatusChanger(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void TryToChangeKizDocStateIfNeeded(INVOICE invoice)
        {
            // Only invoices whose DOCUMENT_STATE is "proc", compared case-insensitively, are
            // touched.
            if (!invoice.DOCUMENT_STATE.Equals("proc", StringComparison.InvariantCultureIgnoreCase))
                return;
            // The batch runs only when at least one KIZ on any item is not ready.
            if (invoice.Items.SelectMany(s => s.Kiz.Where(w => !w.IS_READY)).Any())
            {
                var dict = new Dictionary<string, object>
                {
                    {"@ID_DOCUMENT", invoice.ID_INVOICE_GLOBAL}
                };
                var parametets = new DynamicParameters(dict);
                // Each call opens its own connection, which the using block disposes.
                using (var db = new SqlConnection(connectionString))
                {
                    db.Execute(query, parametets);
                }
            }
        }
    }
}
