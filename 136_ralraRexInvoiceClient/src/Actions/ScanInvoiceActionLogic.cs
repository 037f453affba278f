/*
 * Loads the selected invoices, lets the user edit their items in a scanning dialog, and saves the
 * invoices the dialog returned items for. Do locks each requested guid through Blocker and skips
 * guids it cannot lock. It then loads only the locked invoices through GetDataSourceForScanForm
 * and shows the dialog modally. Result items are joined back to the loaded INVOICE_ITEM objects by
 * global item id, and differing quantity, date and series fields are copied onto them. The
 * affected invoices are saved with one shared log context, and the saved copies are returned.
 * Locks taken here are released in finally whatever happens.
 */
namespace ralraRex.Invoice.Client.Actions {
    using AutoMapper;
    using ralraRex.Invoice.BusinessObjects;
    using ralraRex.Invoice.Client;
    using ralraRex.Invoice.Server;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.SmartBarCodeScan.Client;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    public class ScanInvoiceActionLogic {

        public ScanInvoiceActionLogic(string connectionString) {
            // A null or blank connection string falls back to the parameterless INVOICE_BL
            // constructor.
            if (string.IsNullOrWhiteSpace(connectionString)) {
                this.invoiceBl = new INVOICE_BL();
            } else {
                this.invoiceBl = new INVOICE_BL(connectionString);
            }

            // Ignored members are not filled by the mapping: Kiz is assigned by hand after
            // mapping, and the rest keep their defaults. A BEST_BEFORE of DateTime.MinValue maps
            // to stub, so it arrives as null.
            var config = new MapperConfiguration(cfg =>
             {
                 cfg.CreateMap<INVOICE_ITEM, DocumentItem>()
                     .ForMember(dest => dest.ID_ITEM_GLOBAL, opt => opt.MapFrom(src => src.ID_INVOICE_ITEM_GLOBAL))
                     .ForMember(dest => dest.KIZ_QUANTITY, opt => opt.Ignore())
                     .ForMember(dest => dest.Kiz, opt => opt.Ignore())
                     .ForMember(dest => dest.BestBefore, opt => opt.Ignore())
                     .ForMember(dest => dest.Gtins, opt => opt.Ignore())
                     .ForMember(dest => dest.Barcodes, opt => opt.Ignore())
                     .ForMember(dest => dest.GTIN_VISUAL, opt => opt.Ignore())
                     .ForMember(dest => dest.INTERNAL_BARCODE_VISUAL, opt => opt.Ignore())
                     .ForMember(dest => dest.BEST_BEFORE, opt => opt.MapFrom(src => src.BEST_BEFORE == DateTime.MinValue ? stub : src.BEST_BEFORE));
             });
            this.mapper = config.CreateMapper();
        }

        private readonly INVOICE_BL invoiceBl;
        /// <summary>
        /// Never assigned, so it always supplies null to the BEST_BEFORE mapping.
        /// </summary>
        private DateTime? stub = null;

        private Blocker blocker = new Blocker();
        private IMapper mapper;

        public List<INVOICE> Do(List<Guid> rowGuids, IGridController gridController) {
            var lockedRows = new List<Guid>();
            // Rows another user already holds are skipped rather than failing; only rows locked
            // here are loaded, may be saved, and are released in finally.
            foreach (var rowGuid in rowGuids) {
                var locked = this.blocker.TryLock(rowGuid);
                if (locked) {
                    lockedRows.Add(rowGuid);
                }
            }

            var modifiedInvoices = new List<INVOICE>();
            try {
                var data = GetDataSourceForScanForm(lockedRows);

                var joinInfo = data.Item1;
                var invoices = data.Item2;
                var items = data.Item3;

                // Empty when the locked invoices have no items, including when no row could be
                // locked.
                if (joinInfo.Any()) {
                    using (var scanForm = new RibbonFormKizSmartScan()) {
                        // Sorted mnemocodes shown to the user, for example "A-1, B-7".
                        var docsList = string.Join(", ", invoices.Select(s => s.MNEMOCODE).OrderBy(o => o));
                        scanForm.Assign(joinInfo, docsList, gridController);

                        var parentWindow = Application.OpenForms[0];
                        if (scanForm.ShowDialog(parentWindow) == DialogResult.OK) {
                            var resultItems = scanForm.GetResult();

                            if (resultItems.Any()) {
                                // Matches ID_INVOICE_ITEM_GLOBAL to ID_ITEM_GLOBAL, so result
                                // items with no loaded counterpart drop out. The Where keeps only
                                // pairs with at least one differing field, and the query runs
                                // lazily when ForAll enumerates it.
                                var newData = items.Join(resultItems, x => x.ID_INVOICE_ITEM_GLOBAL, z => z.ID_ITEM_GLOBAL, (x, z) => new {
                                    Genuine = x,
                                    Modified = z
                                })
                                    .Where(w => w.Genuine.OTHER_QTY != w.Modified.OTHER_QTY || w.Genuine.BEST_BEFORE != w.Modified.BestBefore || w.Genuine.IdSeries != w.Modified.IdSeries || w.Genuine.DateProduction != w.Modified.DateProduction);

                                // Writes onto the items gathered from invoice.Items in
                                // GetDataSourceForScanForm, which is how the edits reach the
                                // invoices saved below.
                                newData.AsParallel().ForAll(fa => {
                                    if (fa.Genuine.OTHER_QTY != fa.Modified.OTHER_QTY) {
                                        fa.Genuine.OTHER_QTY = fa.Modified.OTHER_QTY;
                                    }

                                    if (fa.Genuine.BEST_BEFORE != fa.Modified.BestBefore) {
                                        fa.Genuine.BEST_BEFORE = fa.Modified.BestBefore;
                                    }

                                    if (fa.Genuine.DateProduction != fa.Modified.DateProduction) {
                                        fa.Genuine.DATE_PRODUCTION = fa.Modified.DateProduction;
                                    }

                                    // The series id and its global id are copied together so they
                                    // stay consistent.
                                    if (fa.Genuine.IdSeries != fa.Modified.IdSeries) {
                                        fa.Genuine.IdSeries = fa.Modified.IdSeries;
                                        fa.Genuine.IdSeriesGlobal = fa.Modified.IdSeriesGlobal;
                                    }
                                });

                                // Taken from every result item, not only the changed ones, so an
                                // invoice is saved whenever the dialog returned any of its items.
                                var modifiedInvoiceIds = resultItems
                                    .AsParallel()
                                    .Select(s => s.ID_DOCUMENT_GLOBAL).Distinct().ToList();

                                var xmlContext = ActionLogger.GetXmlContext("INVOICE", SecurityContextEx.USER_GUID);

                                var modifiedInvoicesToSave = invoices.Where(w => modifiedInvoiceIds.Contains(w.ID_INVOICE_GLOBAL)).ToList();
                                foreach (var modifiedInvoice in modifiedInvoicesToSave) {
                                    try {
                                        // The object returned by Save is what callers get back. A
                                        // failing save stops the remaining saves and propagates,
                                        // with locks still released.
                                        var res = this.invoiceBl.Save(modifiedInvoice, xmlContext);
                                        modifiedInvoices.Add(res);
                                    } catch (Exception e) {
                                        throw e;
                                    }
                                }
                            }
                        }
                    }
                } else {
                    MessageBox.Show("Сканирование возможно, только когда есть позиции в накладной!");
                }

                // Empty when the dialog is cancelled, returns nothing, or there were no items.
                return modifiedInvoices;
            } catch (Exception e) {
                throw e;
            } finally {
                // Releases only the guids this call locked, so rows held elsewhere are left alone.
                foreach (var rowGuid in lockedRows) {
                    this.blocker.Unlock(rowGuid);
                }
            }
        }

        /// <summary>
        /// Returns the dialog rows, the loaded invoices and a flat list of their INVOICE_ITEM
        /// objects. The rows and items are built in the same per-invoice order.
        /// </summary>
        public Tuple<List<DocumentItem>, List<INVOICE>, List<INVOICE_ITEM>> GetDataSourceForScanForm(List<Guid> rowGuids) {
            var joinData = new List<DocumentItem>();
            var invoices = this.invoiceBl.LoadMany(rowGuids, true);
            var allInvoiceItems = new List<INVOICE_ITEM>();

            foreach (var invoice in invoices) {
                invoice.RefreshGtins();

                foreach (var invoiceItem in invoice.Items) {
                    allInvoiceItems.Add(invoiceItem);

                    var item = this.mapper.Map<DocumentItem>(invoiceItem);
                    // A direct cast throws InvalidCastException unless Kiz is null or a
                    // List<KizItem>.
                    item.Kiz = (List<KizItem>)invoiceItem.Kiz;
                    // Each row carries its invoice's global id, which Do later uses to pick the
                    // invoices to save.
                    item.ID_DOCUMENT_GLOBAL = invoice.ID_INVOICE_GLOBAL;
                    item.ID_TABLE = 2;
                    item.INCOMING_NUMBER = invoice.INCOMING_NUMBER;
                    item.DOC_NUMBER = invoice.MNEMOCODE;

                    joinData.Add(item);
                }
            }

            return Tuple.Create(joinData, invoices, allInvoiceItems);
        }
    }
}
