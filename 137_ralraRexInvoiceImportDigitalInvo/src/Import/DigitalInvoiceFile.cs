/*
 * Wraps one file picked for digital invoice import as a bindable row. A file that could not be
 * read holds only an error message and the NoInvoices status. A parsed file holds the invoice,
 * supplier, reader, part and recipient id, and starts as WaitingForImport. Most display properties
 * pass through to the parsed invoice and give null when there is none. Store and contract ids are
 * looked up by SQL the first time they are read and then cached, while errors and warnings build
 * up in string builders; any error text blocks the row from being checked for import.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Invoice.BusinessObjects;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using System.Collections.Generic;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
    public class DigitalInvoiceFile : INotifyPropertyChanged, IDataErrorInfo, ITableEditorItem
    {
        /// <summary>
        /// HasErrors tests this builder's Length, so any appended text, even a bare line break,
        /// counts as an error.
        /// </summary>
        readonly StringBuilder _error = new StringBuilder(string.Empty);
        readonly StringBuilder _warnings = new StringBuilder();
        readonly long _idRecipient;
        private readonly int _part;
        private readonly IDigitalInvoiceReader _reader;
        private bool _checkedForImport;
        private readonly System.IO.FileInfo _fileInfo;
        /// <summary>
        /// Shared by all instances and filled on the first StatusDescription read, mapping each
        /// status value to its display text.
        /// </summary>
        private static Dictionary<InvoiceImportStatus.EStatus, String> _importStatuses;
        /// <summary>
        /// For these three caches, null means the lookup has not run yet; once set, the value is
        /// never reloaded.
        /// </summary>
        private Guid? _idContract;
        private Int64? _idStoreByMCod;
        private Int64? _idStoreByMCodEx;
        private InvoiceImportStatus.EStatus _status;
        private readonly CONTRACTOR _supplier;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Row for a file that yielded no invoice: DigitalInvoice stays null and _supplier stays
        /// null. AppendLine always adds at least a line break, so such a row reports HasErrors and
        /// can never be checked.
        /// </summary>
        public DigitalInvoiceFile(System.IO.FileInfo fileInfo, string error)
        {
            _fileInfo = fileInfo;
            _error.AppendLine(error);
            _status = InvoiceImportStatus.EStatus.NoInvoices;
        }

        public DigitalInvoiceFile(System.IO.FileInfo fileInfo, IDigitalInvoice digitalInvoice, CONTRACTOR supplier, 
            IDigitalInvoiceReader reader, int part, long idRecipient)
        {
            _fileInfo = fileInfo;
            DigitalInvoice = digitalInvoice;
            _status = InvoiceImportStatus.EStatus.WaitingForImport;
            _supplier = supplier;
            _reader = reader;
            _part = part;
            _idRecipient = idRecipient;
        }

        public bool CheckedForImport
        {
            get { return _checkedForImport; }
            set
            {
                // Any accumulated error forces false whatever the caller passes. For example,
                // setting true after AppendErrorInfo("x") leaves false. The notification is raised
                // even when the stored value does not change.
                _checkedForImport = !string.IsNullOrEmpty(_error.ToString()) ? false : value;
                OnPropertyChanged("CheckedForImport");
            }
        }

// ReSharper disable InconsistentNaming
        public string FileName
        {
            get { return _fileInfo.Name; }
        }
// ReSharper restore InconsistentNaming

        public DateTime Date
        {
            // DateTime.MinValue stands in for the date when there is no parsed invoice.
            get { return DigitalInvoice != null ? DigitalInvoice.Date : DateTime.MinValue; }
        }

// ReSharper disable InconsistentNaming
        public InvoiceImportStatus.EStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                // StatusDescription is derived from Status, so bound views need both notifications
                // to refresh.
                OnPropertyChanged("Status");
                OnPropertyChanged("StatusDescription");
            }
        }
// ReSharper restore InconsistentNaming  	 

        public long SupplierId
        {
            get { return _supplier == null ? 0 : _supplier.ID_CONTRACTOR; }
        }

        public string Supplier
        {
            // Prefers the supplier text from the invoice; if that is missing or empty, uses the
            // contractor NAME, and without a contractor returns an empty string.
            get { return DigitalInvoice == null || String.IsNullOrEmpty(DigitalInvoice.Supplier) ? _supplier == null ? string.Empty : _supplier.NAME : DigitalInvoice.Supplier; }
        }

        public bool IS_COMITTENT
        {
            get { return _supplier != null && _supplier.IS_COMITTENT; }
        }

        public string StatusDescription
        {
            get
            {
                if (_importStatuses == null)
                    _importStatuses = GetImportStatuses();
                // The lookup cannot miss, because GetImportStatuses adds every defined enum value.
                return _importStatuses[Status];
            }
        }

        public IDigitalInvoice DigitalInvoice { get; private set; }

// ReSharper disable InconsistentNaming
        public string DocNumber
        {
            get { return DigitalInvoice != null ? DigitalInvoice.DocumentNumber : null; }
        }
// ReSharper restore InconsistentNaming

        public string Recipient
        {
            get { return DigitalInvoice != null ? DigitalInvoice.Recipient : null; }
        }

        public string MCode
        {
            get
            {
                if (DigitalInvoice == null) return null;
                // When MCodeEx is present, this returns a store name from LoadStoreNameEx instead
                // of the raw code, running that query on every read. LoadStore passes this
                // property as @mcod, so in that case it searches mnemocodes by that name.
                if (!string.IsNullOrWhiteSpace(DigitalInvoice.MCodeEx)) return LoadStoreNameEx();
                return DigitalInvoice.MCode;
            }
        }

        public string MCodeEx
        {
            get { return DigitalInvoice != null ? DigitalInvoice.MCodeEx : null; }
        }

// ReSharper disable InconsistentNaming
        public string LotNum
        {
            get { return DigitalInvoice != null ? DigitalInvoice.LotNum : null; }
        }
// ReSharper restore InconsistentNaming

        public string Consignee
        {
            get { return DigitalInvoice != null ? DigitalInvoice.Consignee : null; }
        }

        public string GK
        {
            get { return DigitalInvoice != null ? DigitalInvoice.GK : null; }
        }

        public Guid GovContractGuid
        {
            // Not cached, so each read runs a database query.
            get { return GetGovContractByCode(GK); }
        }

        public string Error { get { return _error.ToString(); } }
        public string Warnings { get { return _warnings.ToString(); } }
        // ReSharper restore InconsistentNaming
        public bool HasErrors { get { return _error.Length > 0; } }
        public bool HasWarnings { get { return _warnings.Length > 0; } }
        /// <summary>
        /// The first read runs the lookup and stores the result, so later changes to the invoice or
        /// to ReloadWithoutCache do not refresh it.
        /// </summary>
        public long IdStoreByMCod { get { return _idStoreByMCod ?? (_idStoreByMCod = LoadStore()).Value; } }
        public long IdStoreByMCodEx { get { return _idStoreByMCodEx ?? (_idStoreByMCodEx = LoadStoreEx()).Value; } }
        public Guid IdContract { get { return _idContract ?? (_idContract = LoadContract()).Value; } }
        public long IdSupplier { get { return _supplier == null ? 0 : _supplier.ID_CONTRACTOR; } }
        public IDigitalInvoiceReader Reader { get { return _reader; } }
        public int Part { get { return _part; } }

// ReSharper disable InconsistentNaming
        public string this[string columnName]
        {
            // Per-column validation never reports anything; row-level problems are exposed only
            // through Error.
            get { return string.Empty; }
        }
// ReSharper restore InconsistentNaming

        public long IdRecipient
        {
            get { return _idRecipient; }
        }

        public string KizCode
        {
// ReSharper disable InconsistentNaming
            get { return DigitalInvoice != null ? DigitalInvoice.KizCode : null; }
// ReSharper restore InconsistentNaming
        }

        public string KizCodeSup
        {
// ReSharper disable InconsistentNaming
            get { return DigitalInvoice != null ? DigitalInvoice.KizCodeSup : null; }
// ReSharper restore InconsistentNaming
        }

        public short? KizAcceptionType
        {
// ReSharper disable InconsistentNaming
            get { return DigitalInvoice != null ? DigitalInvoice.KizAcceptionType : (short?)null; }
// ReSharper restore InconsistentNaming
        }

        /// <summary>
        /// Re-reads the file only when the current invoice is a CacheDigitalInvoice and a reader is
        /// present, then keeps the invoice whose DocumentNumber matches the current one. If none
        /// matches, DigitalInvoice becomes null. The cached store and contract ids are not reset.
        /// </summary>
        public void ReloadWithoutCache()
        {
            if (DigitalInvoice is CacheDigitalInvoice && Reader != null)
            {
                var invoices = _reader.Read(_fileInfo.FullName, new ParentContextData(_idRecipient, _supplier.ID_CONTRACTOR));
                if (invoices != null)
                    DigitalInvoice = invoices.FirstOrDefault(i => i.DocumentNumber.Equals(DocNumber));
            }
        }

        private Dictionary<InvoiceImportStatus.EStatus, String> GetImportStatuses()
        {
            Dictionary<InvoiceImportStatus.EStatus, String> result = new Dictionary<InvoiceImportStatus.EStatus, String>();
            // Distinct drops enum names that share a value, since Dictionary.Add throws on a
            // duplicate key.
            foreach (InvoiceImportStatus.EStatus status in Enum.GetValues(typeof(InvoiceImportStatus.EStatus)).Cast<InvoiceImportStatus.EStatus>().Distinct())
            {
                result.Add(status, new InvoiceImportStatus.Description(status).ToString());
            }
            return result;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }


        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying to a local means an unsubscribe between the null check and the call cannot
            // cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, args);
        }

        private Int64 LoadStore()
        {
            // Returns store ids only when exactly one non-deleted store has this mnemocode; with
            // none or with two active stores, the subquery matches nothing and no row comes back.
            // The outer query does not filter deleted rows.
            object result = CustomDataService.ExecText(@"
        select 
            id_store
        from store s
        where exists (select null
                      from store t
                      where t.date_deleted is null 
                      and t.mnemocode=@mcod
                      group by t.mnemocode
                      having count(*)=1
                      and t.mnemocode = s.mnemocode)
        ", CustomDataService.CreateNullableSqlParameter("@mcod", System.Data.SqlDbType.VarChar, MCode)).AsScalar();

            return Utils.GetLong(result);
        }

        private Int64 LoadStoreEx()
        {
            // Finds the store mapped to MCodeEx through the store-code table for this recipient
            // and supplier pair, using only store codes that are not deleted. With no supplier,
            // IdSupplier is 0.
            object result = CustomDataService.ExecText(@"SELECT S.ID_STORE FROM dbo.STORE_CODE SC 
          INNER JOIN STORE_CODE_CONTRACTOR SCC ON SCC.ID_STORE_CODE_CONTRACTOR_GLOBAL = SC.ID_STORE_CODE_CONTRACTOR_GLOBAL
          INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR_GLOBAL = SCC.ID_CONTRACTOR_GLOBAL
          INNER JOIN CONTRACTOR CC ON CC.ID_CONTRACTOR_GLOBAL = SCC.ID_CONTRACTOR_PROVIDER_GLOBAL
		  INNER JOIN STORE S ON S.ID_STORE_GLOBAL = SC.ID_STORE_GLOBAL
          WHERE C.ID_CONTRACTOR=@IdRecipient AND CC.ID_CONTRACTOR = @IdSupplier AND SC.CODE = @Code AND SC.DATE_DELETED IS NULL",
                                                       CustomDataService.CreateNullableSqlParameter("@IdRecipient", System.Data.SqlDbType.BigInt, IdRecipient),
                                                       CustomDataService.CreateNullableSqlParameter("@IdSupplier", System.Data.SqlDbType.BigInt, IdSupplier),
                                                       CustomDataService.CreateNullableSqlParameter("@Code", System.Data.SqlDbType.VarChar, MCodeEx)).AsScalar();
            return Utils.GetLong(result);
        }
        private string LoadStoreNameEx()
        {
            // Uses the same joins and filters as LoadStoreEx but returns the store's NAME, which
            // the MCode property shows.
            object result = CustomDataService.ExecText(@"SELECT S.NAME FROM dbo.STORE_CODE SC 
          INNER JOIN STORE_CODE_CONTRACTOR SCC ON SCC.ID_STORE_CODE_CONTRACTOR_GLOBAL = SC.ID_STORE_CODE_CONTRACTOR_GLOBAL
          INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR_GLOBAL = SCC.ID_CONTRACTOR_GLOBAL
          INNER JOIN CONTRACTOR CC ON CC.ID_CONTRACTOR_GLOBAL = SCC.ID_CONTRACTOR_PROVIDER_GLOBAL
		  INNER JOIN STORE S ON S.ID_STORE_GLOBAL = SC.ID_STORE_GLOBAL
          WHERE C.ID_CONTRACTOR=@IdRecipient AND CC.ID_CONTRACTOR = @IdSupplier AND SC.CODE = @Code AND SC.DATE_DELETED IS NULL",
                                                       CustomDataService.CreateNullableSqlParameter("@IdRecipient", System.Data.SqlDbType.BigInt, IdRecipient),
                                                       CustomDataService.CreateNullableSqlParameter("@IdSupplier", System.Data.SqlDbType.BigInt, IdSupplier),
                                                       CustomDataService.CreateNullableSqlParameter("@Code", System.Data.SqlDbType.VarChar, MCodeEx)).AsScalar();
            return Utils.GetString(result);
        }

        private Guid LoadContract()
        {
            // Finds a PURCHASE contract for the supplier and LotNum that is valid today, only when
            // exactly one non-deleted contract for that lot qualifies. The floor(convert(money,
            // ...)) expression strips the time of day, so a contract ending today still matches
            // @dt.
            object result = CustomDataService.ExecText(@"
        select 
            c.ID_CONTRACTS_GLOBAL
        from contracts c
        where exists (select null
                      from contracts t
                      where t.DATE_DELETED is null
                      and t.TYPE = 'PURCHASE'
                      and t.ID_CONTRACTOR = @id_contractor
                      and t.LOT_NUM = @lot_num
                      and (t.START_DATE is null or convert(datetime, floor(convert(money, t.START_DATE))) <= @dt)
                      and (t.END_DATE is null or convert(datetime, floor(convert(money, t.END_DATE))) >= @dt)
                      group by t.LOT_NUM
                      having count(*)=1
                      and t.LOT_NUM = c.LOT_NUM)
        ", CustomDataService.CreateNullableSqlParameter("@id_contractor", System.Data.SqlDbType.BigInt, IdSupplier),
                                           CustomDataService.CreateNullableSqlParameter("@lot_num", System.Data.SqlDbType.VarChar, LotNum),
                                           CustomDataService.CreateNullableSqlParameter("@dt", System.Data.SqlDbType.DateTime, DateTime.Now.Date)).AsScalar();

            return Utils.GetGuid(result);
        }

        /// <summary>
        /// Null or empty messages are ignored; other messages are appended on their own line, which
        /// also blocks CheckedForImport.
        /// </summary>
        public void AppendErrorInfo(string message)
        {
            if (!string.IsNullOrEmpty(message))
                _error.AppendLine(message);
        }

        public void AppendWarningInfo(string message)
        {
            if (!string.IsNullOrEmpty(message))
                _warnings.AppendLine(message);
        }

        /// <summary>
        /// Once errors are cleared, CheckedForImport can be set true again, but the current checked
        /// value is not changed and no notification is raised here.
        /// </summary>
        public void ClearErrors()
        {
            _error.Clear();
        }

        public void ClearWarnings()
        {
            _warnings.Clear();
        }

// ReSharper disable InconsistentNaming
        private Guid GetGovContractByCode(string code)
        {
            // An empty code returns Guid.Empty without querying.
            if (String.IsNullOrEmpty(code))
                return Guid.Empty;
            // Groups by the id itself, so each non-deleted contract with this code forms its own
            // single-row group.
            object result = CustomDataService.ExecText(@"
        SELECT 
            gc.ID_GOS_CONTRACT
        FROM GOS_CONTRACT gc
        WHERE gc.CODE = @code AND gc.DATE_DELETED IS NULL
        GROUP BY gc.ID_GOS_CONTRACT
        HAVING count(*)=1
        ", CustomDataService.CreateNullableSqlParameter("@code", System.Data.SqlDbType.VarChar, code)).AsScalar();

            return Utils.GetGuid(result);
        }
// ReSharper restore InconsistentNaming

        public void SetErrorInfo(string message)
        {
            // Replaces every earlier error with this one message; unlike AppendErrorInfo, an empty
            // message still leaves a line break and so still counts as an error.
            _error.Clear();
            _error.AppendLine(message);
        }
    }
}
