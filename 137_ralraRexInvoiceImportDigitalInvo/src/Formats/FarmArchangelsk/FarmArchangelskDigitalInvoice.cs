/*
 * Holds the header data read from a FarmArchangelsk digital invoice and turns it into an INVOICE
 * business object. GetInvoice copies numbers and dates across and resolves two references through
 * database lookups: the supplier contract by ContractCode and the government contract by GK. Most
 * setters are internal, so the values are filled in by code in this assembly. FarmArchangelskCert
 * is a separate, plain holder for a certificate's number, issuing body and validity dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.FarmArchangelsk
{
    public class FarmArchangelskInvoice : IDigitalInvoice, IInvoiceMethods
    {
        public string ContractName { get; internal set; }
        public string ContractCode { get; internal set; }

        /// <summary>
        /// The bill number and date are copied unchanged into INCOMING_BILL_NUMBER and
        /// INCOMING_BILL_DATE by GetInvoice.
        /// </summary>
        public string IncomingBillNumber { get; internal set; }
        public DateTime IncomingBillDate { get; internal set; }
        public short? KizAcceptionType { get; private set; }
        public string KizCode { get; private set; }
        public string KizCodeSup { get; private set; }

        /// <summary> Поиск подходящего договора по ГЛН.</summary>
        private Guid FindContract()
        {
            // Searches CONTRACTS by CODE_SUPPLIER using ContractCode, even though the summary
            // above mentions GLN, and takes the first row. It has no guard for an empty code.
            object obj = CustomDataService.ExecText(@"
        select top 1 ID_CONTRACTS_GLOBAL
        from dbo.CONTRACTS
        where CODE_SUPPLIER = @codeSupplier
                ",
                CustomDataService.CreateNullableSqlParameter("@codeSupplier", SqlDbType.VarChar, ContractCode)).AsScalar();
            return Utils.GetGuid(obj);
        }

        /// <summary> Поиск подходящего Государственного контракта по коду (ГК)</summary>
        private Guid FindGovContract()
        {
            // An empty GK means there is no government contract, returned as Guid.Empty without
            // running a query.
            if (string.IsNullOrEmpty(GK))
            {
                return Guid.Empty;
            }

            object obj = CustomDataService.ExecText(@"
        SELECT TOP 1 ID_GOS_CONTRACT
        FROM dbo.GOS_CONTRACT
        WHERE CODE = @CODE 
        ",
                CustomDataService.CreateNullableSqlParameter("@CODE", SqlDbType.VarChar, GK)).AsScalar();
            return Utils.GetGuid(obj);
        }

        public INVOICE GetInvoice()
        {
            // Each call runs the contract lookup, and the government-contract lookup as well when
            // GK is set, so the result reflects the database at the moment of the call.
            return new INVOICE
            {
                INCOMING_NUMBER = DocumentNumber,
                INCOMING_DATE = Date,
                ID_CONTRACTS_GLOBAL = FindContract(),
                INCOMING_BILL_DATE = IncomingBillDate,
                INCOMING_BILL_NUMBER = IncomingBillNumber,
                ID_GOS_CONTRACT = FindGovContract()
            };
        }

        #region Реализация IInvoiceData

        public string DocumentNumber { get; internal set; }

        public DateTime Date { get; internal set; }

        public decimal Sum { get; internal set; }

        public decimal SumByItems { get; internal set; }

        public string SupplierCode { get; internal set; }

        public string Supplier { get; internal set; }

        public string RecipientCode { get; internal set; }

        public string Recipient { get; internal set; }

        public string PayerCode { get; internal set; }

        public string Payer { get; internal set; }

        /// <summary>
        /// The item list uses the interface type and stays null until a reader assigns it.
        /// </summary>
        public List<IDigitalInvoiceItem> Items { get; internal set; }

        public string MCode { get; internal set; }

        public string MCodeEx { get; internal set; }

        public string LotNum { get; internal set; }

        public string GK { get; internal set; }

        public string Consignee { get; internal set; }


        #endregion
    }

    /// <summary>
    /// Mutable certificate record holding number, issuing body, and start and end dates, each
    /// exposed through an upper-case property over a private field.
    /// </summary>
    public class FarmArchangelskCert
    {
        /// <summary>
        /// Для sql
        /// </summary>
        private string cert_number;
        private string cert_organ;
        private DateTime cert_date;
        private DateTime cert_end_date;

        public string CERT_NUMBER
        {
            get { return cert_number; }
            set { cert_number = value; }
        }

        public string CERT_ORGAN
        {
            get { return cert_organ; }
            set { cert_organ = value; }
        }

        public DateTime CERT_DATE
        {
            get { return cert_date; }
            set { cert_date = value; }
        }

        public DateTime CERT_END_DATE
        {
            get { return cert_end_date; }
            set { cert_end_date = value; }
        }
    }
}
