/*
 * Turns parsed electronic supplier invoices into saved incoming invoices with priced lines. The
 * batch Import resets CustomGoodsConcur once, then runs the single-file Import for each file. The
 * single-file Import fills the invoice header, picks a pricing model and binds invoice lines to
 * goods through a delegate. It runs the optional register-price and VAT checks, builds the lines
 * in FillInvoiceItems and saves everything in ImportDigitalInvoice. Progress text builds up in
 * _waitingText across files, and the tax list and register-price cache stay alive for the life of
 * the instance.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    using ralraRex.Common.DigitalInvoice.Interfaces;
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Base;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Series;
    using ralraRex.CommonEx.Series.New;
    using ralraRex.CommonEx.Series.New.BusinessObject;
    using ralraRex.CommonEx.Series.New.Client;
    using ralraRex.CommonEx.Series.New.Server;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;
    using ralraRex.Contracts.Client.GosContract.Client;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;
    using ralraRex.Invoice.BusinessObjects;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
    using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;
    using ralraRex.Invoice.Server;
    using ralraRex.Kiz.Extensions;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using ralraRex.Pricing.Compilation;
    using ralraRex.SupplierDataCheck;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    using BLProvider = ralraRex.Common.BLProvider;

    /// <summary>
    /// Progress reporting goes through the _WaitingTextChanged and _OnImport* members that this
    /// class calls. One instance can import many files, and its settings are fixed when it is
    /// constructed.
    /// </summary>
    public class DigitalInvoiceImporter : BaseLoaderClass
    {
        /// <summary>
        /// Optional callback run after an invoice is saved. _ActionAfterImport skips it when it is
        /// null.
        /// </summary>
        private readonly ActionAfterImportDelegate _actionAfterImportDelegate;
        private readonly bool _alternateConcursion;
        private readonly string _alternateConcursionFlags;
        private readonly bool _autoFillingBillFromDoc;
        /// <summary>
        /// Binds every line of the electronic invoice to goods. Import treats a true return as
        /// success and a false return as a failed bind.
        /// </summary>
        private readonly BindGoodsDelegate _bindGoodsDelegate;
        /// <summary>
        /// One cache for the whole instance, so register prices that were read for one file are
        /// reused for the next.
        /// </summary>
        private readonly RegisterPriceCache _cache;
        /// <summary>
        /// Called only when the supplier VAT rate is not among the active tax rates and the
        /// supplier uses VAT. Its return value becomes the result of CheckSupplierVat.
        /// </summary>
        private readonly CorrectSupplierVatDelegate _correctSupplierVatDelegate;
        private readonly InvoiceImportStatus_BL2 _iis_bl = new InvoiceImportStatus_BL2();
        /// <summary>
        /// Evaluated once when the instance is created. It chooses which code GetSupplierCode
        /// stores as the line's supplier code.
        /// </summary>
        private readonly bool _isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.FormatRrInvoice);
        private readonly long _idStoreRecipient;
        private readonly TAX_TYPE_BL _taxTypeBl = (TAX_TYPE_BL)BLProvider.Instance.GetBL(typeof(TAX_TYPE_BL));
        private readonly bool _trustSupplierGoodsInfo;
        private readonly bool _watchRequest;
        /// <summary>
        /// Each file and each step appends to this text or replaces it, and every change is pushed
        /// to _WaitingTextChanged. Texts from earlier files stay in front of later ones.
        /// </summary>
        private string _waitingText = string.Empty;
        /// <summary>
        /// Maps a recipient contractor id to a store id. It stays empty unless the second
        /// constructor supplies a map, and GetStoreId checks it first.
        /// </summary>
        private IDictionary<long, long> _storeDictionary = new Dictionary<long, long>();
        // Specially added to check VAT Rates and Registry Price more carefuly
        private readonly bool checkVatRate;
        private readonly bool checkRegisterPrice;
        private readonly bool checkRecipientCode;
        /// <summary>
        /// Filled on first use through the Taxes property. CheckSupplierVat reads it after it has
        /// touched Taxes.
        /// </summary>
        private ArrayList _taxes;
        private INVOICE_BL invoiceBl = new INVOICE_BL();
        private RegCertController regCertController = new RegCertController();
        private SERIES_BL seriesBl = new SERIES_BL();
        private CONTRACTOR_BL contractorBl = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
        private GosContractController gosContractController = new GosContractController();

        /// <summary>
        /// Receives the invoice after ImportInvoice has saved it.
        /// </summary>
        public delegate void ActionAfterImportDelegate(INVOICE invoice);

        /// <summary>
        /// links returns one entry per bound line, with the matched goods, their code, name and VAT
        /// rate, and the trust flag. Import also reuses these links for the VAT comparison.
        /// </summary>
        public delegate bool BindGoodsDelegate(IDigitalInvoice invoice, CONTRACTOR supplier, long idStore, bool trustSupplierInfo,
            IDigitalInvoiceImportSecurity security, string alternateConcursionFlags, out List<DigitalInvoiceItemGoodsLink> links);

        /// <summary>
        /// Gets the invoice line and the active tax list. A true return lets the line go on to
        /// pricing.
        /// </summary>
        public delegate bool CorrectSupplierVatDelegate(INVOICE_ITEM item, ArrayList taxTypes);

        /// <summary>
        /// All settings are copied into read-only fields. The "fill bill from document" switch is
        /// read once here, so a change made later is not seen by this instance.
        /// </summary>
        public DigitalInvoiceImporter(long idStoreRecipient, bool trustSupplierGoodsInfo, bool alternateConcursion,
            string alternateConcursionFlags, bool watchRequest, BindGoodsDelegate bindGoodsDelegate,
            CorrectSupplierVatDelegate correctSupplierVatDelegate, ActionAfterImportDelegate actionAfterImportDelegate,
            bool checkVatRate, bool checkRegisterPrice, bool checkRecipientCode)
        {
            this.checkRegisterPrice = checkRegisterPrice;
            this.checkVatRate = checkVatRate;
            this.checkRecipientCode = checkRecipientCode;
            _idStoreRecipient = idStoreRecipient;
            _trustSupplierGoodsInfo = trustSupplierGoodsInfo;
            _alternateConcursion = alternateConcursion;
            _alternateConcursionFlags = alternateConcursionFlags;
            _watchRequest = watchRequest;
            _correctSupplierVatDelegate = correctSupplierVatDelegate;
            _actionAfterImportDelegate = actionAfterImportDelegate;
            _bindGoodsDelegate = bindGoodsDelegate;
            _cache = new RegisterPriceCache();
            // When this is true, Import copies the electronic document's date and number into the
            // incoming bill fields.
            _autoFillingBillFromDoc = invoiceBl.FillBill();
        }

        /// <summary>
        /// Same as the first constructor, but the store map given here replaces the empty default.
        /// The map is assigned after the chained constructor has run.
        /// </summary>
        public DigitalInvoiceImporter(long idStoreRecipient, bool trustSupplierGoodsInfo, bool alternateConcursion,
            string alternateConcursionFlags, bool watchRequest, BindGoodsDelegate bindGoodsDelegate,
            CorrectSupplierVatDelegate correctSupplierVatDelegate, ActionAfterImportDelegate actionAfterImportDelegate,
            IDictionary<long, long> storeDictionary,
            bool checkVatRate, bool checkRegisterPrice, bool checkRecipientCode)
            : this(idStoreRecipient, trustSupplierGoodsInfo, alternateConcursion, alternateConcursionFlags, watchRequest,
                bindGoodsDelegate, correctSupplierVatDelegate, actionAfterImportDelegate, checkVatRate, checkRegisterPrice, checkRecipientCode)
        {
            // Entries in this map take priority over both the fixed store and the database lookup
            // in GetStoreId.
            _storeDictionary = storeDictionary;
        }

        /// <summary>
        /// Lazy load of the tax types whose DATE_DELETED is null. The query runs on first access
        /// and is never run again for this instance.
        /// </summary>
        private ArrayList Taxes
        {
            get { return _taxes ?? (_taxes = _taxTypeBl.List("DATE_DELETED IS NULL")); }
        }

        /// <summary>
        /// Store is chosen in three steps. With map {5→12}, contractor 5 gets store 12. Contractor
        /// 7 with no fixed store (0) is looked up through INVOICE_BL. Contractor 7 with fixed store
        /// 3 gets 3.
        /// </summary>
        private long GetStoreId(long contractorId)
        {
            //загрузка раздельника по подразделениям
            if (_storeDictionary.ContainsKey(contractorId))
                return _storeDictionary[contractorId];

            // backward compatibility:
            if (_idStoreRecipient == 0)
                return invoiceBl.GetStoreRecipientForDigitalInvoice(contractorId);

            return _idStoreRecipient;
        }

        /// <summary>
        /// A nonzero IdRecipient replaces the file's recipient only for the store lookup. Outcomes
        /// are written to invoiceFile.Status, so NotFoundGoods, Imported or Error reach the caller
        /// without an exception.
        /// </summary>
        public void Import(DigitalInvoiceFile invoiceFile, long IdRecipient = 0)
        {
            try
            {
                // Rereads the file before the import so the data is current.
                invoiceFile.ReloadWithoutCache();
                IInvoiceMethods iInvoiceMethods = invoiceFile.DigitalInvoice as IInvoiceMethods;

                // Invoices whose parsed document does not implement IInvoiceMethods are skipped
                // with no status change.
                if (iInvoiceMethods == null)
                    return;

                INVOICE invoice = iInvoiceMethods.GetInvoice();
                invoice.ID_CONTRACTOR_SUPPLIER = invoiceFile.IdSupplier;
                // MCod and MCodEx store ids override this value in that order. When both are
                // positive, IdStoreByMCodEx wins.
                invoice.ID_STORE = GetStoreId(IdRecipient == 0 ? invoiceFile.IdRecipient : IdRecipient);

                if (invoiceFile.IdStoreByMCod > 0)
                    invoice.ID_STORE = invoiceFile.IdStoreByMCod;
                if (invoiceFile.IdStoreByMCodEx > 0)
                    invoice.ID_STORE = invoiceFile.IdStoreByMCodEx;

                if (invoice.ID_CONTRACTS_GLOBAL == Guid.Empty)
                    invoice.ID_CONTRACTS_GLOBAL = invoiceFile.IdContract;

                // With a fixed recipient store, the contractor is the owner of the chosen store.
                // Otherwise it is the file's recipient, even when IdRecipient was passed.
                invoice.ID_CONTRACTOR = _idStoreRecipient != 0 ? GetContractorByStore(invoice.ID_STORE) : invoiceFile.IdRecipient;

                invoice.ID_GOS_CONTRACT = invoiceFile.GovContractGuid;
                invoice.WATCH_REQUEST = _watchRequest;

                // Copies the bill date and number only when the setting read in the constructor
                // allows it.
                if (_autoFillingBillFromDoc)
                {
                    invoice.INCOMING_BILL_DATE = invoiceFile.DigitalInvoice.Date;
                    invoice.INCOMING_BILL_NUMBER = invoiceFile.DigitalInvoice.DocumentNumber;
                }

                invoice.KIZ_CODE = invoiceFile.KizCode;
                invoice.KIZ_CODE_SUP = invoiceFile.KizCodeSup;
                invoice.KIZ_ACCEPTION_TYPE = invoiceFile.KizAcceptionType;

                var supplier = (CONTRACTOR)contractorBl.Load(invoice.ID_CONTRACTOR_SUPPLIER);
                // The supplier's own pricing model comes first, and the store's model is the
                // fallback. LoadModel returns null for id 0, which leads to the exception below.
                PricingModel model = LoadModel(supplier.ID_PRICING_PRICING_MODEL) ?? LoadModelByStore(invoice.ID_STORE);

                if (model == null)
                    throw new Exception("Не найдена модель ценообразования для склада");

                // A payment date is derived only when none is set, an incoming date exists and the
                // supplier has deferred days. For example, 30 deferred days give the incoming date
                // plus 30 days.
                if (invoice.DATE_PAYMENT == DateTime.MinValue
                        && invoice.INCOMING_DATE > DateTime.MinValue
                        && supplier.DAYS_OF_DEFERRED_PAYMENT > 0)
                    invoice.DATE_PAYMENT = invoice.INCOMING_DATE.AddDays(supplier.DAYS_OF_DEFERRED_PAYMENT);

                List<DigitalInvoiceItemGoodsLink> vatRateAndPriceListMismatch;
                // The file's reader can provide goods-matching rules. If it does not and alternate
                // concursion is on, a GoodsConcursion is used instead. Otherwise null is passed.
                var goodsAlternativecConcurs = invoiceFile.Reader as IDigitalInvoiceImportSecurity;
                if (goodsAlternativecConcurs == null && _alternateConcursion)
                    goodsAlternativecConcurs = new GoodsConcursion();
                // result is true when binding failed. Later checks may also set it to true, and at
                // the end a true value stops the import.
                var result =
                    !_bindGoodsDelegate(invoiceFile.DigitalInvoice, supplier, invoice.ID_STORE, _trustSupplierGoodsInfo,
                        goodsAlternativecConcurs, _alternateConcursionFlags, out vatRateAndPriceListMismatch);

                // A failed bind stops the import here unless register-price checking is on or a
                // VAT check applies to this supplier. In those cases the import goes on so all
                // problems can be reported together.
                if (result && !this.checkRegisterPrice)
                    if (!(supplier.USE_VAT && this.checkVatRate))
                    {
                        UpdateFileStatus(invoiceFile, InvoiceImportStatus.EStatus.NotFoundGoods);
                        return;
                    }

                // A null list from binding is treated as empty, and links with a null ConcuredGoods
                // are left out. When the checks keep the import going after a failed bind, both
                // can happen.
                if (vatRateAndPriceListMismatch == null)
                    vatRateAndPriceListMismatch = new List<DigitalInvoiceItemGoodsLink>();
                // Turns each bound link into the lighter DigitalInvoiceItem2GoodsLink, keeping the
                // line, goods id, trust flag and goods code. FillInvoiceItems and InvoiceCheck use
                // this list.
                var concursion =
                    (from digitalInvoiceItemGoodsLink in vatRateAndPriceListMismatch
                     where digitalInvoiceItemGoodsLink.ConcuredGoods != null
                     let d_i_2_gl = new DigitalInvoiceItem2GoodsLink(digitalInvoiceItemGoodsLink.InvoiceItem, digitalInvoiceItemGoodsLink.ConcuredGoods.ID_GOODS, digitalInvoiceItemGoodsLink.TrustSupplierGoodsInfo, digitalInvoiceItemGoodsLink.ConcuredGoodsCode)
                     select d_i_2_gl).ToList();

                // Appends to the text, so messages from earlier files stay visible.
                _waitingText = string.Format("{0}\r\n{1}", _waitingText, string.Format("Подготовка к созданию приходной накладной из накладной [{0}] ...", invoiceFile.DigitalInvoice.DocumentNumber));
                _WaitingTextChanged(_waitingText);

                // Resets the pricing trace before any line is priced. FillInvoiceItems adds one
                // trace entry per priced line.
                PricingCalculationTrace.Init();

                // gc is the invoice-level government contract. When it is null, FillInvoiceItems
                // looks up a contract for each line by its GK code.
                GOS_CONTRACT gc = gosContractController.Load(invoice.ID_GOS_CONTRACT);

                var invoiceItems = new List<INVOICE_ITEM>(invoiceFile.DigitalInvoice.Items.Count);

                List<GOODS> goodsListsRegistryPrice = FillInvoiceItems(invoiceFile.DigitalInvoice, concursion, invoice, model, supplier, gc,
                    invoiceItems);

                // The list returned by FillInvoiceItems holds goods flagged in its importance and
                // register-price check. Any entry is listed in the progress text and blocks the
                // import.
                if (this.checkRegisterPrice)
                    if (goodsListsRegistryPrice.Any())
                    {
                        var otherString = new StringBuilder(this._waitingText);
                        otherString.AppendLine(string.Empty);
                        otherString.AppendLine("Не найдены реестровые цены для товара:");
                        string joinedGoods = string.Join(Environment.NewLine, goodsListsRegistryPrice.Select(s => String.Format("Код [{0}] - {1}", s.CODE, s.NAME)));
                        otherString.AppendLine(joinedGoods);
                        this._waitingText = otherString.ToString();
                        this._WaitingTextChanged(_waitingText);
                        result = true;
                    }

                // Compares the supplier VAT with the goods' rate from the links, and a missing
                // goods rate counts as 0. For example, supplier VAT 10 against no rate is reported
                // as 10 vs 0 and blocks the import.
                if (supplier.USE_VAT && this.checkVatRate)
                {
                    var mismatchedVatRetesLinq = from a in vatRateAndPriceListMismatch
                                                 where a.ConcuredGoods != null &&
                                                       a.InvoiceItem.SupplierVat !=
                                                       (a.ConcuredGoodsVatRate.HasValue
                                                            ? a.ConcuredGoodsVatRate.Value
                                                            : 0)
                                                 select a;

                    var mismatchedVatRates = mismatchedVatRetesLinq.ToList();

                    if (mismatchedVatRates.Any())
                    {
                        var otherString = new StringBuilder(this._waitingText);
                        otherString.AppendLine(string.Empty);
                        otherString.AppendLine(
                            "Ставка НДС поставщика не совпадает со ставкой НДС в справочнике номенклатуры:");
                        foreach (DigitalInvoiceItemGoodsLink mismatchedVatTate in mismatchedVatRates)
                        {
                            otherString.AppendLine(string.Format("Код [{0}] - {1}", mismatchedVatTate.ConcuredGoodsCode,
                                mismatchedVatTate.ConcuredGoodsName));
                            otherString.AppendLine(string.Format(
                                "Ставка НДС поставщика [{0}]. Ставка НДС в справочнике номенклатуры {1}",
                                mismatchedVatTate.InvoiceItem.SupplierVat,
                                mismatchedVatTate.ConcuredGoodsVatRate.HasValue
                                    ? mismatchedVatTate.ConcuredGoodsVatRate.Value
                                    : 0));
                        }

                        this._waitingText = otherString.ToString();
                        this._WaitingTextChanged(_waitingText);
                        result = true;
                    }
                }

                // Any failed bind or check ends the import with NotFoundGoods, which is written
                // through UpdateFileStatus. FillInvoiceItems has already run by now, so its series
                // and certificate saves are not undone.
                if (result)
                {
                    UpdateFileStatus(invoiceFile, InvoiceImportStatus.EStatus.NotFoundGoods);
                    return;
                }

                _waitingText = string.Format("{0}\r\n{1}", _waitingText, string.Format("Создание приходной накладной из накладной [{0}] ...", invoiceFile.DigitalInvoice.DocumentNumber));
                _WaitingTextChanged(_waitingText);

                // Saves the invoice and its lines. The after-import callback runs only once the
                // save has returned.
                ImportDigitalInvoice(invoice, invoiceFile, concursion, supplier, model, invoiceItems);

                _ActionAfterImport(invoice);

                Logger.Info(String.Format("Накладная [{0}] импортирована успешно.", invoiceFile.DigitalInvoice.DocumentNumber));

                // Success is recorded on the file object only, not through _iis_bl, and the file
                // is unchecked so it is not picked again.
                invoiceFile.Status = InvoiceImportStatus.EStatus.Imported;
                invoiceFile.CheckedForImport = false;

            }
            catch (Exception ex)
            {
                // Any exception, including the validation exceptions from FillInvoiceItems, ends
                // here. The message is stored on the file and passed on with the exception.
                invoiceFile.SetErrorInfo(ex.Message);
                invoiceFile.Status = InvoiceImportStatus.EStatus.Error;
                var msg = string.Format("Ошибка при импорте приходной накладной [{0}]: {1}",
                    invoiceFile.DigitalInvoice.DocumentNumber, ex.Message);
                _WaitingTextChanged(msg, ex, invoiceFile);
            }
        }

        /// <summary>
        /// Progress steps count from 1 by file. Each file is imported with IdRecipient 0, so the
        /// file's own recipient picks the store.
        /// </summary>
        public void Import(List<DigitalInvoiceFile> filesToImport)
        {
            int i = 0;

            _OnImportInited();
            _OnImportStarted(filesToImport.Count);

            // Reset once per batch, before any file is bound, so every file in the batch shares
            // the state built up after the reset.
            CustomGoodsConcur.Reset();
            foreach (var item in filesToImport)
            {
                i++;
                _OnImportStepStarted(i);
                // Errors do not stop the batch, because the single-file Import catches them and
                // records them on the file.
                Import(item, 0);
            }

            _OnImportEnded();
        }

        /// <summary>
        /// Reads the owning contractor of a store with a scalar query. The scalar is converted
        /// through Utils.GetLong.
        /// </summary>
        private long GetContractorByStore(long idStore)
        {
            var command = CustomDataService.ExecText(@"
select 
    s.id_contractor 
from store s 
where s.id_store = @id_store
",
                                                     CustomDataService.CreateNullableSqlParameter("@id_store",
                                                                                                  SqlDbType.BigInt,
                                                                                                  idStore));
            using (command)
            {
                object scalar = command.AsScalar();
                return Utils.GetLong(scalar);
            }
        }

        /// <summary>
        /// Reads the store's pricing model id and loads it through LoadModel. An id of 0 gives
        /// null.
        /// </summary>
        private PricingModel LoadModelByStore(long idStore)
        {
            var command = CustomDataService.ExecText(@"
select 
    s.id_pricing_pricing_model 
from store s 
where s.id_store = @id_store
",
                                                     CustomDataService.CreateNullableSqlParameter("@id_store",
                                                                                                  SqlDbType.BigInt,
                                                                                                  idStore));
            using (command)
            {
                object scalar = command.AsScalar();
                return LoadModel(Utils.GetLong(scalar));
            }
        }

        /// <summary>
        /// Returns null for id 0 without querying. Otherwise it loads id and name and returns the
        /// first row, or null when there are no rows.
        /// </summary>
        private PricingModel LoadModel(long id)
        {
            if (id == 0)
                return null;

            var sqlDbCommand = CustomDataService.ExecText(@"
select
  id = id_pricing_pricing_model,
  name = name
from pricing_pricing_model
where id_pricing_pricing_model = @id
",
                                                     CustomDataService.CreateNullableSqlParameter("@id",
                                                                                                  SqlDbType.BigInt,
                                                                                                  id));
            using (sqlDbCommand)
            {
                var loader = sqlDbCommand.AsCustomDataServiceReader<GenericCollectionDataLoader<PricingModel>>();
                var models = loader.Collection;
                return models.Count == 0 ? null : models[0];
            }
        }

        /// <summary>
        /// Writes the status to the import status table and to the file object. When the file was
        /// not parsed, an empty number and a null date are stored.
        /// </summary>
        private void UpdateFileStatus(DigitalInvoiceFile dif, InvoiceImportStatus.EStatus eStatus)
        {
            if (dif.DigitalInvoice != null)
                _iis_bl.SetFileStatus(dif.FileName, dif.DigitalInvoice.DocumentNumber,
                    dif.DigitalInvoice.Date, eStatus);
            else
                _iis_bl.SetFileStatus(dif.FileName, string.Empty, null, eStatus);

            dif.Status = eStatus;
        }

        //--  ImportDigitalInvoice  ------------------------------
        private void ImportDigitalInvoice(INVOICE invoice, DigitalInvoiceFile digitalInvoiceFile,
            List<DigitalInvoiceItem2GoodsLink> concursion,
            CONTRACTOR supplier, PricingModel model, List<INVOICE_ITEM> invoiceItems)
        {
            // The prefix is captured once, so the second message replaces the first on the same
            // prefix instead of adding to it.
            string pref = _waitingText + '\r' + '\n';
            _waitingText = pref + string.Format("Идет проверка сумм по накладной [{0}] ...", digitalInvoiceFile.DigitalInvoice.DocumentNumber);
            _WaitingTextChanged(_waitingText);

            _waitingText = pref + string.Format("Cохранение накладной [{0}] ...", digitalInvoiceFile.DigitalInvoice.DocumentNumber);
            _WaitingTextChanged(_waitingText);

            // The invoice, its lines and the document's number and date are passed to INVOICE_BL
            // in one call. An unparsed document gets an empty number and a null date.
            if (digitalInvoiceFile.DigitalInvoice != null)
                invoiceBl.ImportInvoice(invoice, invoiceItems, digitalInvoiceFile.FileName,
                    digitalInvoiceFile.DigitalInvoice.DocumentNumber,
                    digitalInvoiceFile.DigitalInvoice.Date);
            else
                invoiceBl.ImportInvoice(invoice, invoiceItems, digitalInvoiceFile.FileName, string.Empty, null);

            // InvoiceCheck runs on the goods links only when the GOODS_CODE_LOG_INVOICE option
            // exists and reads as true.
            string setting = SysOption.GetValue("GOODS_CODE_LOG_INVOICE");

            if (setting != null && Utils.GetBool(setting))
                new InvoiceCheck().Run(concursion, supplier.ID_CONTRACTOR);
        }

        /// <summary>
        /// Calls the optional callback, skipping it when none was given.
        /// </summary>
        private void _ActionAfterImport(INVOICE invoice)
        {
            if (_actionAfterImportDelegate != null)
                _actionAfterImportDelegate(invoice);
        }

        /// <summary>
        /// Builds one priced INVOICE_ITEM per bound line into invoiceItems and sets the invoice
        /// totals. It throws on rule violations. It returns the goods whose importance flag or
        /// register price failed the check, and that list is filled only when checkRegisterPrice is
        /// on.
        /// </summary>
        private List<GOODS> FillInvoiceItems(IDigitalInvoice digitalInvoice, List<DigitalInvoiceItem2GoodsLink> concursion,
            INVOICE invoice, PricingModel model, CONTRACTOR supplier, GOS_CONTRACT gc, List<INVOICE_ITEM> invoiceItems)
        {
            invoice.ID_PRICING_PRICING_MODEL = model.Id;
            // The invoice's model drives the main calculator. Any linked model gets its own
            // calculator, initialised on the same invoice, through the factory passed to
            // LinkedPricingModels.
            var calc =
                new InvoiceItemCalculator(invoice.ID_PRICING_PRICING_MODEL, new LinkedPricingModels(invoice.ID_PRICING_PRICING_MODEL,
                    id =>
                    {
                        var linkedCalc = new InvoiceItemCalculator(id, null);
                        linkedCalc.Init(invoice);
                        return linkedCalc;
                    }));
            calc.Init(invoice);

            int itemsIndex = 0;

            // Restarts the progress events with the line count of this invoice. Inside a batch,
            // these events nest within the file-level steps.
            _OnImportInited();
            _OnImportStarted(digitalInvoice.Items.Count);

            // When this option is false, lines that already carry a retail price only get that
            // price recalculated instead of a full pricing run.
            bool useRetailPriceExists = Utils.GetBool(SysOption.GetValue("APPLY_PRICING_MODEL_RETAIL_PRICE_EXISTS"));
            var goodsListGosContractNotFound = new List<string>();
            // Здесь будут храниться товары, для которых обнаружены расхождения в флаге важности между поданными и в справочнике
            var goodsListImportantFlagMismatch = new List<GOODS>();


            if (digitalInvoice.Items.Any())
            {
                var regPrices = new Dictionary<long, List<RegisterPrice>>();
                var goodsIdsPairs = new Dictionary<long, Guid>();

                var incomingDate = RegisterPriceCache.Coalesce(invoice.INCOMING_DATE,
                    invoice.INCOMING_BILL_DATE,
                    invoice.DOCUMENT_DATE);

                // GK codes must be all filled or all empty. Codes "A", "" and "B" on three lines
                // throw, while three empty codes pass.
                bool subWithoutGKCodeExist = digitalInvoice.Items.Any(item => !string.IsNullOrWhiteSpace(item.GKCode)) &&
                                            digitalInvoice.Items.Any(item => string.IsNullOrWhiteSpace(item.GKCode));

                if (subWithoutGKCodeExist)
                    throw new Exception("В накладной существуют товары с незаполненным госконтрактом. " +
                    "Если существует ГК, то ГК должен быть задан для всех товаров накладной.");

                // Each line goes through these steps in order: find link, load goods, register
                // price, importance check, contract, series, certificate, line build, pricing,
                // extras.
                foreach (var digitalInvoiceItem in digitalInvoice.Items)
                {
                    itemsIndex++;
                    _OnImportStepStarted(itemsIndex);

                    var important = digitalInvoiceItem as IInvoiceItemMethods;

                    if (important == null)
                        throw new Exception("У переменной digitalInvoiceItem не пронаследован интерфейс IInvoiceItemMethods!");

                    // The static InvoiceItem is set before Find runs with FindLink, so this
                    // assignment has to come before the search.
                    DigitalInvoiceItem2GoodsLinkUtils.InvoiceItem = digitalInvoiceItem;

                    DigitalInvoiceItem2GoodsLink link = concursion.Find(DigitalInvoiceItem2GoodsLinkUtils.FindLink);

                    if (link == null)
                    {
                        // Items left unbound by a failed bind are skipped; the import stops later.
                        if (concursion.Count < digitalInvoice.Items.Count)
                            continue;
                        throw new Exception("Не найдена строка ПН в коллекции связок с товарами");
                    }

                    // The goods are loaded fresh by the stored procedure for each line, using the
                    // invoice date. The returned object is changed below and then saved.
                    GOODS goods = GetGoods(link.IdGoods, invoice);

                    // May set goods.REGISTER_PRICE and may add a supplier price to regPrices.
                    // Those prices are saved after the loop.
                    bool registerPriceNotFound = TryToFindRegisterPrice(digitalInvoiceItem, link, incomingDate, goods, regPrices, goodsIdsPairs);

                    if (this.checkRegisterPrice)
                    {
                        bool incItemFlag = digitalInvoiceItem.Important.HasValue ? digitalInvoiceItem.Important.Value : false;
                        bool goodsFlag = Convert.ToBoolean(goods.IMPORTANT);
                        // Goods are listed when the supplier and reference importance flags
                        // differ, or when both are true and no register price was found. For
                        // example, true/true with a price found is not listed, and false/true is
                        // listed.
                        if (incItemFlag != goodsFlag || incItemFlag == goodsFlag && incItemFlag != false && registerPriceNotFound != false)
                            goodsListImportantFlagMismatch.Add(goods);
                    }

                    // gc2 is looked up only when there is no invoice-level contract. An empty GK
                    // code passes the lookup and is not reported, while an unknown non-empty code
                    // is collected.
                    GOS_CONTRACT gc2 = null;
                    if (gc == null)
                    {
                        gc2 = gosContractController.LoadByCode(digitalInvoiceItem.GKCode);

                        if (!string.IsNullOrWhiteSpace(digitalInvoiceItem.GKCode) && gc2 == null)
                        {
                            goodsListGosContractNotFound.Add(digitalInvoiceItem.GKCode);
                        }
                    }

                    // A series is saved only when the line has one. Its id then goes into the
                    // line.
                    SERIES series = important.GetSeries(link.IdGoods);

                    if (series != null)
                    {
                        bool b;
                        var buSe = !string.IsNullOrEmpty(series.SERIES_NUMBER)
                            ? seriesBl.GetSeriesLoadBySeriesNumber(series.SERIES_NUMBER, series.ID_GOODS, series.BEST_BEFORE, out b)
                            : null;
                        var certificate = series.Certificates.FirstOrDefault();

                        // When a series with the same number, goods and expiry already exists, the
                        // line's first certificate takes the existing certificate's global id if
                        // the number and issuer match. The save then links to that certificate
                        // instead of creating another.
                        if (buSe != null && buSe.Any() && certificate != null)
                        {
                            var se = buSe.First();
                            var certificates = se.Certificates;
                            var cert20 = certificates.Where(y => y.CERT_NUMBER == certificate.CERT_NUMBER && y.ISSUED_BY == certificate.ISSUED_BY)
                                        .FirstOrDefault();
                            if (cert20 != null && cert20.ID_CERTIFICATE_GLOBAL != Guid.Empty)
                                certificate.ID_CERTIFICATE_GLOBAL = cert20.ID_CERTIFICATE_GLOBAL;
                        }

                        // The series is saved under the invoice's global id in edit mode, before
                        // the invoice itself is saved.
                        var sc =
                            new SeriesController(invoice.ID_INVOICE_GLOBAL, SeriesEditMode.Edit);

                        sc.Save(series);
                    }

                    // The registration certificate is saved for every line, and the id it returns
                    // is stored on the line.
                    REG_CERT regCert = important.GetRegCert();
                    Guid regCertId = regCertController.Save(regCert);

                    // RETAIL_VAT takes the VAT the line has right after it is built from the
                    // goods. This happens before FillInvoiceItem copies in the supplier data.
                    var invoiceItem = new INVOICE_ITEM(goods);
                    important.FillGoods(goods);
                    invoiceItem.RETAIL_VAT = invoiceItem.VAT;
                    important.FillInvoiceItem(invoiceItem, series != null ? series.ID_SERIES : 0, regCertId);

                    // Full pricing runs when no retail price is given. For example,
                    // RETAIL_PRICE_VAT 0 always runs it. With 150 and the option off, only the
                    // retail-with-VAT entry is recalculated from 150.
                    bool useRetail = invoiceItem.RETAIL_PRICE_VAT == 0
                                        ? true
                                        : useRetailPriceExists;

                    _waitingText =
                        string.Format("Импортируется товар ({0}/{1}) из накладной [{2}]{3} ...",
                            itemsIndex,
                            digitalInvoice.Items.Count,
                            digitalInvoice.DocumentNumber,
                            useRetail ? string.Format("\r\nИспользуется модель ценообразования '{0}'", model.Name) :
                                        "\r\nРасчет ЦР не производится т.к. задана розничная цена");
                    _WaitingTextChanged(_waitingText);

                    // Only trusted links let the supplier's importance flag overwrite the goods'
                    // flag before the goods are saved.
                    if (link.TrustSupplierGoodsInfo)
                    {
                        if (digitalInvoiceItem.Important.HasValue)
                            goods.IMPORTANT = (digitalInvoiceItem.Important.Value ? (short)1 : (short)0);
                    }

                    // Saves the goods changes made above, such as importance, register price and
                    // FillGoods data. The trust flag is passed along.
                    invoiceBl.ImportUpdateGoodsInformation(new List<ImportGoods>
                                        {
                                            new ImportGoods(goods, link.TrustSupplierGoodsInfo)
                                        });

                    invoiceItem.ID_STORE_PLACE = goods.ID_STORE_PLACE;

                    // A contract found for the line wins over the invoice-level one. The first
                    // matching contract goods variant is used.
                    if (invoiceItem.ID_GOS_CONTRACT_GOODS == Guid.Empty)
                        invoiceItem.ID_GOS_CONTRACT_GOODS = GetGosContractGoods(gc2 != null ? gc2 : gc, invoiceItem);

                    if (useRetail)
                    {
                        // Checked only when full pricing runs. A false result stops the whole
                        // invoice.
                        if (!CheckSupplierVat(invoiceItem, supplier))
                            throw new Exception("Для одной из позиций накладной указана неверная ставка НДС поставщика");

                        // For VAT payers, the line's VAT becomes the supplier rate before pricing,
                        // so retail prices are calculated with it.
                        if (supplier.USE_VAT)
                            invoiceItem.VAT = invoiceItem.SUPPLIER_VAT;

                        if (link.TrustSupplierGoodsInfo)
                        {
                            if (digitalInvoiceItem.Important.HasValue)
                                invoiceItem.IMPORTANT = digitalInvoiceItem.Important.Value;
                        }

                        calc.PricingItem = invoiceItem;
                        PricingCalculationTrace.PrepareEntry(invoiceItem.GOODS_NAME);
                        calc.CalcAllEntries();
                    }
                    else if (invoiceItem.RETAIL_PRICE_VAT > 0)
                    {
                        calc.PricingItem = invoiceItem;
                        PricingCalculationTrace.PrepareEntry(invoiceItem.GOODS_NAME);
                        // Recalculates only the named retail-with-VAT entry from the price given,
                        // so the supplied retail price is kept.
                        calc.CalcEntry(calc.Entries.Find("ЦРсНДС"), invoiceItem.RETAIL_PRICE_VAT, false, true, false);
                    }

                    // Extra fields are set only for generic-format lines. The supplier code comes
                    // from GetSupplierCode.
                    var rwIi = digitalInvoiceItem as GenericDigitalInvoiceItem;
                    if (rwIi != null)
                    {
                        invoiceItem.CODE_SUP = GetSupplierCode(rwIi);
                        invoiceItem.ORDER_NUMBER = rwIi.OrderNumber;
                        if (rwIi.DATE_ENTER_CIRCULATION.HasValue)
                            invoiceItem.DATE_ENTER_CIRCULATION = rwIi.DATE_ENTER_CIRCULATION.Value;
                        invoiceItem.OTHER_QTY = rwIi.OTHER_QTY;
                    }

                    if (digitalInvoiceItem.PRODUCER_RELEASE_DATE.HasValue)
                        invoiceItem.PRODUCER_RELEASE_DATE = digitalInvoiceItem.PRODUCER_RELEASE_DATE.Value;

                    if (digitalInvoiceItem.SupplierMargins != null)
                    {
                        foreach (var item in digitalInvoiceItem.SupplierMargins)
                            invoiceItem.AddSupplierMargin(item.Key, item.Value.Item1, item.Value.Item2, item.Value.Item3);
                    }

                    invoiceItem.COUNTRY = digitalInvoiceItem.Country;
                    invoiceItem.IS_KIZ = digitalInvoiceItem.IsKiz.HasValue ? digitalInvoiceItem.IsKiz.Value : false;
                    invoiceItem.GTIN = digitalInvoiceItem.GTIN;

                    // Null marks are skipped. Each mark becomes a KizItem tied to the invoice and
                    // line global ids.
                    var kizes = digitalInvoiceItem.Kizes;
                    if (kizes != null)
                    {
                        if (kizes.Any(k => k != null))
                        {
                            var barcodes = kizes.Where(k => k != null)
                                .Select(x => new KizItem
                                {
                                    ID_DOCUMENT = invoice.ID_INVOICE_GLOBAL,
                                    ID_DOCUMENT_ITEM = invoiceItem.ID_INVOICE_ITEM_GLOBAL,
                                    BARCODE = x.Barcode,
                                    GTIN = x.Gtin,
                                    GTIN_SGTIN = x.SGtin.SGTIN_IDENTIFIER
                                });
                            invoiceItem.Kiz.AddRange(barcodes);
                        }
                    }

                    // Set after the generic-format value, so the add-in circulation date wins when
                    // both are present.
                    var addins = digitalInvoiceItem as IDigitalInvoiceAddins;
                    if (addins != null)
                    {
                        if (addins.DATE_ENTER_CIRCULATION.HasValue)
                            invoiceItem.DATE_ENTER_CIRCULATION = addins.DATE_ENTER_CIRCULATION.Value;
                    }

                    invoiceItems.Add(invoiceItem);
                }

                // Unknown GK codes are reported once each after every line has been processed.
                // Codes "X", "X" and "Y" give "...: X; Y; ".
                if (goodsListGosContractNotFound.Any())
                {
                    throw new Exception(goodsListGosContractNotFound.Distinct().Aggregate("Ошибка. Некоторые коды ГК не найдены в базе данных: ",
                        (seed, s) => seed + String.Format("{0}; ", s)));
                }

                if (regPrices.Any())
                {

                    // Joins the new supplier prices, keyed by goods id, with the global goods ids.
                    // Every price then becomes one (global id, price) pair.
                    var regPricesToSave = regPrices
                        .Join(goodsIdsPairs, s => s.Key, d => d.Key, (s, d) => new KeyValuePair<Guid, List<RegisterPrice>>(d.Value, s.Value)).ToList();

                    var tpls = new List<Tuple<Guid, decimal>>();

                    foreach (var pair in regPricesToSave)
                    {
                        var regPricesToSaveSubs = pair.Value.Select(s => Tuple.Create(pair.Key, s.Price));

                        tpls.AddRange(regPricesToSaveSubs);
                    }

                    // Saved under the supplier's full name, or its short name when the full name
                    // is blank, with the incoming date.
                    invoiceBl.SaveRegisterPrices(string.IsNullOrWhiteSpace(supplier.FULL_NAME) ? supplier.NAME : supplier.FULL_NAME,
                        incomingDate,
                        tpls);
                }
            }

            _OnImportEnded();

            // Totals cover only the lines that were built. Lines skipped after a failed bind are
            // not counted, and an invoice with no lines gets zero totals.
            decimal sumSupSum = 0;
            decimal sumSupVatSum = 0;

            decimal sumRetSum = 0;
            decimal sumRetSumVat = 0;

            foreach (var invoiceItem in invoiceItems)
            {
                sumSupSum += invoiceItem.SUPPLIER_SUM_VAT;
                sumSupVatSum += invoiceItem.SUPPLIER_VAT_SUM;

                sumRetSum += invoiceItem.RETAIL_SUM_VAT;
                sumRetSumVat += invoiceItem.RETAIL_VAT_SUM;
            }

            invoice.SUM_RETAIL = sumRetSum;
            invoice.SVAT_RETAIL = sumRetSumVat;

            invoice.SUM_SUPPLIER = sumSupSum;
            invoice.SVAT_SUPPLIER = sumSupVatSum;
        return goodsListImportantFlagMismatch;
        }
        
        /// <summary>
        /// Returns true when no register price could be set, and otherwise writes the chosen price
        /// to goods.REGISTER_PRICE. incomingDate takes the same three dates as GetGoods, in a
        /// different order.
        /// </summary>
        private bool TryToFindRegisterPrice(IDigitalInvoiceItem digitalInvoiceItem, DigitalInvoiceItem2GoodsLink link, DateTime incomingDate, GOODS goods,
            Dictionary<long, List<RegisterPrice>> registerPrices, Dictionary<long, Guid> goodsIdsPairs)
        {
            // Supplier prices added earlier for the same goods in this invoice are merged in. A
            // second line of the same goods then matches the price the first line recorded.
            IQueryable<RegisterPrice> registryPrices = _cache.GetActual(incomingDate, link.IdGoods).AsQueryable();
            List<RegisterPrice> additionalRegPrices;
            if (registerPrices.TryGetValue(link.IdGoods, out additionalRegPrices))
                registryPrices = registryPrices.Union(additionalRegPrices);
            bool registerPriceNotFound;
            // With no supplier price (null or 0), the latest price dated on or before incomingDate
            // is used. For example, 100 and a later 110, both before incomingDate, give 110.
            if (digitalInvoiceItem.RegisterPrice == null || digitalInvoiceItem.RegisterPrice == 0)
            {
                var registerPrice0 = registryPrices.Where(w => w.Date <= incomingDate).OrderByDescending(w => w.Date).FirstOrDefault();
                if (registerPrice0 != null)
                {
                    goods.REGISTER_PRICE = registerPrice0.Price;
                    registerPriceNotFound = false;
                }
                else
                {
                    registerPriceNotFound = true;
                }
            }
            else
            {
                // With a supplier price, only a known price equal to it counts as a match.
                var registerPrice0 = registryPrices.Where(w => w.Date <= incomingDate && w.Price == digitalInvoiceItem.RegisterPrice.Value)
                    .FirstOrDefault();

                if (registerPrice0 != null)
                {
                    goods.REGISTER_PRICE = registerPrice0.Price;
                    registerPriceNotFound = false;
                }
                else if (link.TrustSupplierGoodsInfo)
                {
                    // On a trusted link, an unmatched supplier price is accepted and recorded with
                    // incomingDate. goodsIdsPairs gets an entry only together with the first price
                    // for those goods, so the two dictionaries keep the same keys.
                    goods.REGISTER_PRICE = digitalInvoiceItem.RegisterPrice.Value;
                    var rp = new RegisterPrice
                    {
                        Date = incomingDate,
                        DateFrom = incomingDate,
                        Price = goods.REGISTER_PRICE
                    };

                    List<RegisterPrice> registerPricesForGoods;

                    if (registerPrices.TryGetValue(link.IdGoods, out registerPricesForGoods))
                    {
                        registerPricesForGoods.Add(rp);
                    }
                    else
                    {
                        goodsIdsPairs.Add(link.IdGoods, goods.ID_GOODS_GLOBAL);
                        registerPrices.Add(link.IdGoods, new List<RegisterPrice> { rp });
                    }

                    registerPriceNotFound = false;
                }
                else
                {
                    // On an untrusted link, an unmatched supplier price is ignored. The known
                    // price with the latest DateFrom is taken, and Date breaks ties.
                    var registerPrice1 = registryPrices.Where(w => w.Date <= incomingDate).OrderByDescending(o => o.DateFrom)
                        .ThenByDescending(w => w.Date)
                        .FirstOrDefault();

                    if (registerPrice1 != null)
                    {
                        goods.REGISTER_PRICE = registerPrice1.Price;
                        registerPriceNotFound = false;
                    }
                    else
                    {
                        registerPriceNotFound = true;
                    }
                }
            }
            // A false result also covers the case where a trusted supplier price was accepted.
            return registerPriceNotFound;
        }

        /// <summary>
        /// The licence flag chooses between the line's supplier code and its goods code.
        /// </summary>
        private string GetSupplierCode(GenericDigitalInvoiceItem item)
        {
            string supplierCode = _isGardelia
                                      ? item.SupplierCode
                                      : item.GoodsCode;
            return supplierCode;
        }

        /// <summary>
        /// The bill date comes first here when choosing the date that is passed to the stored
        /// procedure.
        /// </summary>
        private GOODS GetGoods(long idGoods, INVOICE invoice)
        {
            DateTime invoiceDate =
                RegisterPriceCache.Coalesce(invoice.INCOMING_BILL_DATE, invoice.INCOMING_DATE, invoice.DOCUMENT_DATE);

            var command =
                CustomDataService.ExecStoredProc("usp_invoice_import_get_goods",
                    CustomDataService.CreateSqlParameter("@id_goods", SqlDbType.BigInt, idGoods),
                    CustomDataService.CreateNullableSqlParameter("@invoice_date", SqlDbType.DateTime, invoiceDate));
            using (command)
            using (var ds = command.AsDataSet())
            {
                // Takes the first row of the first result table.
                return new SqlLoader<GOODS>().GetList(ds.Tables[0])[0];
            }
        }

        /// <summary>
        /// Returns Guid.Empty when there is no contract or no variant, and otherwise the first
        /// variant.
        /// </summary>
        private Guid GetGosContractGoods(GOS_CONTRACT gc, INVOICE_ITEM invoiceItem)
        {
            if (gc == null)
                return Guid.Empty;

            List<GOS_CONTRACT_GOODS> gcg = GosContractBind.GetVariants(gc, invoiceItem);

            if (gcg.Count > 0)
                return gcg[0].ID_GOS_CONTRACT_GOODS;
            return Guid.Empty;
        }

        /// <summary>
        /// A supplier VAT equal to an active tax rate passes, and so does any line from a supplier
        /// that does not use VAT. For example, rate 18 missing from the list for a VAT payer goes
        /// to the correction delegate.
        /// </summary>
        private bool CheckSupplierVat(INVOICE_ITEM item, CONTRACTOR supplier)
        {
            if (Taxes == null || Taxes.Count == 0)
                throw new Exception("Не удалось загрузить ставки НДС");

            TAX_TYPE found = null;
            // Reads the field directly, because the Taxes call above has already filled it.
            foreach (TAX_TYPE tax in _taxes)
                if (tax.TAX_RATE == item.SUPPLIER_VAT)
                {
                    found = tax;
                    break;
                }
            if (found != null || !supplier.USE_VAT)
                return true;

            return _correctSupplierVatDelegate(item, Taxes);
        }
    }
}
