/*
 * Compares the sums, and for invoices the number, of the electronic document in the environment
 * with the incoming document stored in the database under the same global id. Check chooses one
 * SQL query per document source, LoadIncomingDocument runs it over a new connection, and
 * GetMessage collects one line per mismatch into a single text. A non-empty text also sets a fixed
 * summary; sources outside the four handled leave both outputs null.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using Dapper;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using System.Collections.Generic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class MatchingDetailsElectronicDocumentAndIncomingDocumentLogic : ISupplierDataCheckLogic
    {
        #region ISupplierDataCheckLogic Members

        /// <inheritdoc />
        public void InitParameters(ISupplierDataCheckParameter parameter)
        {
        }

        /// <inheritdoc />
        public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            var entity = environment as ISupplierDataCheckEnvironmentDocumentDetails;
            if (entity is null)
            {
                return;
            }

            IncomingDocumentProjection incomingDocumentProjection;
            Guid idInvoiceGlobal;

            // Environments that cannot supply the global id throw NotSupportedException; the
            // lookup then proceeds with Guid.Empty instead of failing the whole check.
            try
            {
                idInvoiceGlobal = entity.IdInvoiceGlobal;
            }
            catch (NotSupportedException)
            {
                idInvoiceGlobal = Guid.Empty;
            }

            // Invoice, Movement, InterfirmMovement and InterfirmMovementAcceptanceAct are handled;
            // each query maps its columns by alias onto IncomingDocumentProjection.
            switch (environment.Source)
            {
                case SupplierDataCheckSource.Invoice:
                    // Each query selects TOP 1, so QuerySingleOrDefault sees at most one row and
                    // never throws for duplicates. The invoice query is the only one that also
                    // returns the incoming number and the contract name.
                    incomingDocumentProjection = LoadIncomingDocument(idInvoiceGlobal, new List<string>
                    {
                        @"
                        SELECT top 1
                            i.ID_INVOICE_GLOBAL AS Id,
                            i.INCOMING_NUMBER AS Number,
                            i.SUM_SUPPLIER AS SupplierSumWithVat,
                            i.SVAT_SUPPLIER AS SupplierSumVat,
                            ContractNumber = CR.NAME
                        FROM dbo.INVOICE i
                        LEFT JOIN CONTRACTS CR ON CR.ID_CONTRACTS_GLOBAL = I.ID_CONTRACTS_GLOBAL
                        WHERE i.ID_INVOICE_GLOBAL = @id"
                    });
                    message = GetMessage(entity, incomingDocumentProjection, environment);
                    break;
                case SupplierDataCheckSource.Movement:
                    // For a movement, the VAT amount is derived in SQL as the total with VAT minus
                    // the total without it, for example 118 − 100 = 18.
                    incomingDocumentProjection = LoadIncomingDocument(idInvoiceGlobal, new List<string>
                    {
                        @"
                        SELECT top 1
                            m.ID_MOVEMENT_GLOBAL AS Id,
                            m.TOTAL_SUPPLIER_VAT AS SupplierSumWithVat,
                            m.TOTAL_SUPPLIER_VAT - TOTAL_SUPPLIER AS SupplierSumVat
                        FROM 
                        dbo.MOVEMENT m
                        WHERE m.ID_MOVEMENT_GLOBAL = @id"
                    });
                    message = GetMessage(entity, incomingDocumentProjection, environment);
                    break;
                case SupplierDataCheckSource.InterfirmMovement:
                    // For interfirm movements only a missing row can produce a message, because
                    // GetMessage skips the sum comparison for this source and the number check is
                    // for invoices only.
                    incomingDocumentProjection = LoadIncomingDocument(idInvoiceGlobal, new List<string>
                    {
                        @"
                        SELECT top 1
                            im.ID_INTERFIRM_MOVING_GLOBAL AS Id,
                            im.SUM_SUPPLIER AS SupplierSumWithVat,
                            im.SVAT_SUPPLIER AS SupplierSumVat
                        FROM dbo.INTERFIRM_MOVING im
                        WHERE im.ID_INTERFIRM_MOVING_GLOBAL = @id"
                    });
                    message = GetMessage(entity, incomingDocumentProjection, environment);
                    break;
                case SupplierDataCheckSource.InterfirmMovementAcceptanceAct:
                    incomingDocumentProjection = LoadIncomingDocument(idInvoiceGlobal, new List<string>
                    {
                        @"
                        SELECT top 1
                            imaa.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL AS Id,
                            imaa.SUM_SUPPLIER AS SupplierSumWithVat,
                            imaa.SVAT_SUPPLIER AS SupplierSumVat
                        FROM  dbo.INTERFIRM_MOVING_ACCEPTANCE_ACT imaa
                        WHERE imaa.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL = @id"
                    });
                    message = GetMessage(entity, incomingDocumentProjection, environment);
                    break;
            }

            // Whitespace-only text, such as the empty builder result, counts as no discrepancy.
            if (!string.IsNullOrWhiteSpace(message))
            {
                summaryMessage = "Найдены расхождения в реквизитах ЮЭД и приходного документа";
            }
        }
        #endregion

        /// <summary>
        /// Builds the discrepancy text; each mismatch adds a line through AppendLine, so the result
        /// ends with a newline when anything was found and is empty otherwise.
        /// </summary>
        private static string GetMessage(ISupplierDataCheckEnvironmentDocumentDetails document, IncomingDocumentProjection incomingDocumentProjection, ISupplierDataCheckEnvironment environment)
        {
            StringBuilder builder = new StringBuilder();

            // With no stored document, the only line passes null as the stored value alongside the
            // electronic total with VAT, and no other comparison runs.
            if (incomingDocumentProjection == null)
            {
                builder.AppendLine(
                    SysMessage.GetMessage("DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_SUPPLIER_SUM_WITH_VAT",
                        null,
                        document.SupplierSumWithVat));
                return builder.ToString();
            }

            if (environment.Source != SupplierDataCheckSource.InterfirmMovement)
            {
                if (environment.Source == SupplierDataCheckSource.InterfirmMovementAcceptanceAct)
                {
                    // For acceptance acts, both sides are reduced to the amount without VAT (total
                    // minus VAT) and compared with a tolerance of 0.005. For example, 1180.00 −
                    // 180.00 = 1000.00 against a stored 1000.004 gives a difference of 0.004,
                    // which is inside the band, so no line is added; a difference of 0.006 would
                    // be reported.
                    decimal supplierSumWithVat = document.SupplierSumWithVat - document.SupplierSumVat;
                    decimal supplierSumWithVatFromId = incomingDocumentProjection.SupplierSumWithVat - incomingDocumentProjection.SupplierSumVat;

                    var diffenrece = supplierSumWithVatFromId - supplierSumWithVat;
                    if (diffenrece < -0.005M || diffenrece > 0.005M)
                    {
                        builder.AppendLine(
                            SysMessage.GetMessage("DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_SUPPLIER_SUM_WITHOUT_VAT",
                                supplierSumWithVatFromId,
                                supplierSumWithVat));
                    }
                }
                else
                {
                    // Other sources compare the total with VAT and the VAT amount separately and
                    // exactly, and each mismatch adds its own line.
                    if (document.SupplierSumWithVat != incomingDocumentProjection.SupplierSumWithVat)
                    {
                        builder.AppendLine(
                            SysMessage.GetMessage("DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_SUPPLIER_SUM_WITH_VAT",
                                incomingDocumentProjection.SupplierSumWithVat,
                                document.SupplierSumWithVat));
                    }

                    if (document.SupplierSumVat != incomingDocumentProjection.SupplierSumVat)
                    {
                        builder.AppendLine(
                            SysMessage.GetMessage("DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_SUPPLIER_SUM_WITH_VAT",
                                incomingDocumentProjection.SupplierSumVat,
                                document.SupplierSumVat));
                    }
                }
            }

            
            // The check passes when the stored incoming number is a substring of the electronic
            // document's number: "A-15/2" contains "15".
            if (environment.Source == SupplierDataCheckSource.Invoice && !document.DocumentNumber.Contains(incomingDocumentProjection.Number))
            {
                builder.AppendLine(
                    SysMessage.GetMessage("DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_SUPPLIER_SUM_WITH_VAT",
                        incomingDocumentProjection.Number,
                        document.DocumentNumber));
            }
            return builder.ToString();
        }

        private static IncomingDocumentProjection LoadIncomingDocument(Guid id, List<string> sql)
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                foreach (var item in sql)
                {
                    var result = connection.QuerySingleOrDefault<IncomingDocumentProjection>(item, new { id });
                    if (result != null)
                    {
                        return result;
                    }
                }

                return null;
            }
        }
    }
}
