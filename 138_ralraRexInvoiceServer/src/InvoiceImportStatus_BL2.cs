/*
 * Records an import status for an invoice file by calling one stored procedure with five
 * parameters. Inputs that are missing or out of range are sent as database NULL, not as default
 * values. The shorter overload forwards an invoice id of 0, which the longer one turns into NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Server
{
    public class InvoiceImportStatus_BL2
    {
        /// <summary>
        /// Supplies only the connection string; the parameterless constructor builds it with no
        /// arguments, the other with an explicit string.
        /// </summary>
        private readonly DataService_BL _bl;

        public InvoiceImportStatus_BL2()
        {
            _bl = new DataService_BL();
        }

        public InvoiceImportStatus_BL2(string connectionString)
        {
            _bl = new DataService_BL(connectionString);
        }

        public void SetFileStatus(string fileName, string docNumb, DateTime? dateImport, InvoiceImportStatus.EStatus status)
        {
            SetFileStatus(fileName, docNumb, dateImport, status, 0);
        }

        public void SetFileStatus(string fileName, string docNumb, DateTime? dateImport, InvoiceImportStatus.EStatus status, long idInvoice)
        {
            using (var cn = new SqlConnection(_bl.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVOICE_IMPORT_UPDATE_STATUS", cn))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                object fileNameValue = DBNull.Value;
                // Null and empty names both become NULL, so an empty string never reaches the
                // procedure.
                if (!string.IsNullOrEmpty(fileName))
                {
                    fileNameValue = fileName;
                }
                cmd.Parameters.Add(new SqlParameter("@file_name", SqlDbType.VarChar)).Value = fileNameValue;

                object docNumbValue = DBNull.Value;
                if (!string.IsNullOrEmpty(docNumb))
                {
                    docNumbValue = docNumb;
                }
                cmd.Parameters.Add(new SqlParameter("@doc_numb", SqlDbType.VarChar)).Value = docNumbValue;

                object docDateValue = DBNull.Value;
                if (dateImport.HasValue)
                {
                    // Both bounds are strict, so a value below SQL Server's datetime range
                    // (DateTime.MinValue, for example) is sent as NULL rather than failing the
                    // conversion; so is a value exactly on either bound.
                    if (SqlDateTime.MinValue.Value < dateImport.Value && dateImport.Value < SqlDateTime.MaxValue.Value)
                    {
                        docDateValue = dateImport.Value;
                    }
                }
                cmd.Parameters.Add(new SqlParameter("@doc_date", SqlDbType.DateTime)).Value = docDateValue;

                cmd.Parameters.Add(new SqlParameter("@status", SqlDbType.Int)).Value = (int)status;

                object invoiceIdValue = DBNull.Value;
                // Zero and negative ids both become NULL, which is how the shorter overload's 0
                // means no invoice.
                if (idInvoice > 0)
                {
                    invoiceIdValue = idInvoice;
                }
                cmd.Parameters.Add(new SqlParameter("@id_invoice", SqlDbType.BigInt)).Value = invoiceIdValue;

                // The connection opens only after every parameter is set, and the using blocks
                // dispose both command and connection even if the call throws.
                cn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
