using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Selroro
{
    class CatalogItem
    {
        public string Id { get; set; }
        public string IdInCatalog { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Invoice in the Selroro format; builds the INVOICE header and resolves supplier and
    /// government contract links from the database.
    /// </summary>
    public class SelroroInvoice : IDigitalInvoice, IInvoiceMethods
    {
        public string ContractName { get; internal set; }
        public string ContractCode { get; internal set; }

        /// <summary>
        ///  Номер входящего счета
        /// </summary>
        public string IncomingBillNumber { get; internal set; }

        /// <summary>
        ///  Дата входящего счета
        /// </summary>
        public DateTime IncomingBillDate { get; internal set; }

        /// <summary>
        /// Тип идентификации мед. изделий (не мед. изд. указывается автоматически)
        /// </summary>
        public short? KizAcceptionType { get; private set; }

        /// <summary>
        /// Код идентификации мед. изделий (штрихкод или код РЦ)
        /// </summary>
        public string KizCode { get; private set; }

        /// <summary>
        /// (Опционально) Код поставщика используемый при идентификации мед. изделий (если для идентификации используется код РЦ). Если проставлен код поставщика, то это значит, что не РЦ, а поставщик присвоил код идентификации мед. изделию.
        /// </summary>
        public string KizCodeSup { get; private set; }

        /// <summary>
        /// Takes the first contract whose supplier code matches, with no defined order if several
        /// match.
        /// </summary>
        private Guid FindContract()
        {
            object s = CustomDataService.ExecText(@"
        select top 1 ID_CONTRACTS_GLOBAL
        from dbo.CONTRACTS
        where CODE_SUPPLIER = @codeSupplier
                ",
                CustomDataService.CreateNullableSqlParameter("@codeSupplier", System.Data.SqlDbType.VarChar, ContractCode)).AsScalar();

            return Utils.GetGuid(s);
        }

        private Guid FindGovContract()
        {
            // With no GK code there is no query and no government contract link.
            if (string.IsNullOrEmpty(GK))
            {
                return Guid.Empty;
            }

            object s = CustomDataService.ExecText(@"
        SELECT TOP 1 ID_GOS_CONTRACT
        FROM dbo.GOS_CONTRACT
        WHERE CODE = @CODE 
        ",
                CustomDataService.CreateNullableSqlParameter("@CODE", System.Data.SqlDbType.VarChar, GK)).AsScalar();

            return Utils.GetGuid(s);
        }

        /// <summary>
        /// Each call runs both contract lookups against the database again.
        /// </summary>
        public INVOICE GetInvoice()
        {
            return new INVOICE()
            {
                INCOMING_NUMBER = DocumentNumber,
                INCOMING_DATE = Date,
                ID_CONTRACTS_GLOBAL = this.FindContract(),
                INCOMING_BILL_DATE = IncomingBillDate,
                INCOMING_BILL_NUMBER = IncomingBillNumber,
                ID_GOS_CONTRACT = FindGovContract()
            };
        }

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
        /// Строки документа
        /// </summary>
        public List<IDigitalInvoiceItem> Items { get; internal set; }

        public string MCode { get; internal set; }

        public string MCodeEx { get; internal set; }

        public string LotNum { get; internal set; }

        public string GK { get; internal set; }

        public string Consignee { get; internal set; }
    }
}
