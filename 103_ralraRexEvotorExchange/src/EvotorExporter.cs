/*
 * Sends products and stock quantities from each store's linked warehouse to the Evotor cloud, and
 * can clear a store's products there. Each per-store method reads the store, takes the database
 * timestamp, converts rows on a pool task, then uploads them in batches of maxElementCount. Only
 * after every batch succeeds does it save that timestamp as the store's watermark. The all-store
 * overloads start one per-store task each and merge them into a single task. Product uploads are
 * serialized across stores by one shared lock; quantity uploads are not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Evotor.Api.Interfaces;
using ralraRex.Evotor.Api.Models;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Exchange
{
    public class EvotorExporter : IEvotorExporter
    {
        private readonly IEvotorApi evotorApi;
        private readonly IProductDataManager productDataManager;
        private readonly IStoreDataManager storeDataManager;
        private readonly IEvotorEnvironment evotorEnvironment;
        /// <summary>
        /// Shared by every store handled by this instance, so only one product upload loop runs at
        /// a time; the delete step runs outside it.
        /// </summary>
        private readonly object @lock = new object();

        public EvotorExporter(
            IEvotorApi evotorApi,
            IProductDataManager productDataManager,
            IStoreDataManager storeDataManager,
            IEvotorEnvironment evotorEnvironment)
        {
            if (evotorApi == null)
            {
                throw new ArgumentNullException(nameof(evotorApi));
            }
            if (productDataManager == null)
            {
                throw new ArgumentNullException(nameof(productDataManager));
            }
            if (storeDataManager == null)
            {
                throw new ArgumentNullException(nameof(storeDataManager));
            }
            if (evotorEnvironment == null)
            {
                throw new ArgumentNullException(nameof(evotorEnvironment));
            }
            this.evotorApi = evotorApi;
            this.productDataManager = productDataManager;
            this.storeDataManager = storeDataManager;
            this.evotorEnvironment = evotorEnvironment;
        }

        #region Static methods

        /// <summary>
        /// "упак" is checked before "шт", so "упак (10 шт)" gives "упак"; a blank or unrecognised
        /// unit gives an empty string.
        /// </summary>
        private static string CreateMeasureName(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "";
            }
            var lower = value.ToLowerInvariant();
            if (lower.Contains("упак"))
            {
                return "упак";
            }
            if (lower.Contains("шт"))
            {
                return "шт";
            }
            return "";
        }

        /// <summary>
        /// Compares the decimal rate exactly: 10 gives VAT_10, while 0 or a rate matching no check,
        /// such as 12.5, gives NO_VAT.
        /// </summary>
        private static string CreateTax(decimal value)
        {
            if (value == 0)
            {
                return "NO_VAT";
            }
            if (value == 10)
            {
                return "VAT_10";
            }
            if (value == 18)
            {
                return "VAT_18";
            }
            if (value == 20)
            {
                return "VAT_18";
            }
            return "NO_VAT";
        }

        private static string CreateType(bool isKiz)
        {
            if (isKiz)
            {
                return "MEDICINE_MARKED";
            }
            return "NORMAL";
        }

        /// <summary>
        /// GUIDs are sent lowercase, a product without a parent gets a null ParentUuid, and every
        /// product is marked sellable. Code keeps only its last 10 characters: "000000012345678"
        /// (15 chars) becomes "0012345678", and shorter codes pass unchanged.
        /// </summary>
        private static EvotorProduct CreateEvotorProduct(Product product)
        {
            return new EvotorProduct
            {
                Uuid = product.Id.ToString().ToLowerInvariant(),
                Name = product.Name,
                Group = product.IsGroup,
                ParentUuid = product.ParentId.HasValue ? product.ParentId.Value.ToString().ToLowerInvariant() : null,
                Type = CreateType(product.IsKiz),
                Quantity = product.Quantity,
                MeasureName = CreateMeasureName(product.MeasureName),
                Tax = CreateTax(product.TaxRate),
                Price = product.Price,
                AllowToSell = true,
                CostPrice = product.CostPrice,
                Description = product.Description,
                ArticleNumber = product.ArticleNumber,
                Code = product.Code.Substring(product.Code.Length >= 10 ? product.Code.Length - 10 : 0),
                BarCodes = product.Barcodes
            };
        }

        /// <summary>
        /// Waits for every store's task whether it failed or not, then throws all faults together.
        /// Each entry is that task's own AggregateException, and canceled tasks add nothing. With
        /// no faults, it still throws if cancellation was requested.
        /// </summary>
        private static Task ContinueWhenAll(IEnumerable<Task> exportTasks, CancellationToken cancellationToken)
        {
            // ToArray runs the lazy Select, and that is what starts the per-store calls. A
            // synchronous throw for one store (such as a missing warehouse link) comes out here,
            // and later stores are never started.
            return Task.Factory.ContinueWhenAll(exportTasks.ToArray(), tasks =>
            {
                var exceptions = tasks.Where(t => t.IsFaulted).Select(t => t.Exception).ToList();
                if (exceptions.Count > 0)
                {
                    throw new AggregateException(exceptions);
                }
                cancellationToken.ThrowIfCancellationRequested();
            }, cancellationToken);
        }

        /// <summary>
        /// Returns true for HTTP 200. Any other status throws with the code and response text,
        /// which faults the calling task before the watermark is saved.
        /// </summary>
        private static bool ResponseIsValid<THeader>(EvotorResponse<THeader> response)
            where THeader : EvotorBaseHeader
        {
            if (response.HttpCode != 200)
            {
                throw new InvalidOperationException(string.Format("Response code: {0}, response description: {1}", response.HttpCode, response.Response));
            }
            return true;
        }

        #endregion

        #region Implementation of IEvotorExporter

        public Task ProductExportAsync(bool isOnlyСhange, bool isOnlyNotZero, int maxElementCount, CancellationToken cancellationToken)
        {
            var stores = storeDataManager.GetAll();
            var exportTasks = stores.Select(store => ProductExportAsync(store.Id, isOnlyСhange, isOnlyNotZero, maxElementCount, cancellationToken));
            return ContinueWhenAll(exportTasks, cancellationToken);
        }

        public Task ProductExportAsync(Guid storeId, bool isOnlyСhange, bool isOnlyNotZero, int maxElementCount, CancellationToken cancellationToken)
        {
            var store = storeDataManager.GetById(storeId);
            // Raised synchronously, not through the returned task, so the all-store overload fails
            // while building its task list.
            if (store.F3TailStoreId == null)
            {
                throw new InvalidOperationException(string.Format("Не задано соответствие со складом F3TAIL. ID_EVOTOR_STORE = {0}", storeId));
            }
            // Zero means a full export, used when change-only is off or the store was never
            // exported. With change-only on and a stored 5000, 5000 is passed to the product read
            // and the cloud delete is skipped.
            var lastExportTimestamp = isOnlyСhange && store.LastExportTimestamp != null ? store.LastExportTimestamp.Value : 0;
            // Taken before the product query starts; this value, not one read after the upload,
            // becomes the new watermark.
            var lastDatabaseTimestamp = evotorEnvironment.GetLastDatabaseTimestamp();

            // If the token is already cancelled, this task is canceled, so the NotOnCanceled
            // continuation is canceled too: nothing is sent and no watermark is saved.
            var parseTask = Task.Factory.StartNew(() =>
            {
                var products = productDataManager.GetAll(store.F3TailStoreId.Value, lastExportTimestamp, isOnlyNotZero);
                var evotorProducts = new List<EvotorProduct>();
                products.ForEach(product => evotorProducts.Add(CreateEvotorProduct(product)));
                return evotorProducts;
            }, cancellationToken);

            return parseTask.ContinueWith(t =>
            {
                // A failure in reading or mapping is rethrown here, wrapped, so the returned task
                // faults.
                var evotorProducts = t.Result;

                // A full export first removes all the store's products in the cloud, so the upload
                // below replaces the whole catalogue; a failed delete throws before any upload.
                if (lastExportTimestamp == 0)
                {
                    var deleteTask = evotorApi.DeleteProductsAsync(store.ExternalId, null, cancellationToken);
                    // Blocks this pool thread until the call ends; a cancellation throws out of
                    // the continuation before anything is uploaded.
                    deleteTask.Wait(cancellationToken);
                    if (!ResponseIsValid(deleteTask.Result))
                    {
                        return;
                    }
                }

                // Held across all batches of one store, so product uploads for different stores
                // run one after another even when started together.
                lock (@lock)
                {
                    // With 2500 products and a batch size of 1000, this sends 1000, 1000 and 500;
                    // an empty list sends nothing.
                    for (var i = 0; i < evotorProducts.Count; i += maxElementCount)
                    {
                        var exportTask = evotorApi.SetProductsAsync(store.ExternalId, evotorProducts.Skip(i).Take(maxElementCount).ToList(), cancellationToken);
                        exportTask.Wait(cancellationToken);
                        // A failing batch throws and leaves earlier batches uploaded but the
                        // watermark unchanged, so the next change-only run reads from the old
                        // watermark again.
                        ResponseIsValid(exportTask.Result);
                    }
                }

                storeDataManager.UpdateLastExportTimestamp(store.Id, lastDatabaseTimestamp);
            }, TaskContinuationOptions.NotOnCanceled);
        }

        public Task ProductDeleteAsync(CancellationToken cancellationToken)
        {
            var stores = storeDataManager.GetAll();
            // Lazy like the product overload: per-store deletes start only when ContinueWhenAll
            // enumerates this.
            var exportTasks = stores.Select(store => ProductDeleteAsync(store.Id, cancellationToken));
            return ContinueWhenAll(exportTasks, cancellationToken);
        }

        public Task ProductDeleteAsync(Guid storeId, CancellationToken cancellationToken)
        {
            var store = storeDataManager.GetById(storeId);
            // Needs no warehouse link, unlike the exports; a fault in this call makes t.Result
            // below rethrow.
            var exportTask = evotorApi.DeleteProductsAsync(store.ExternalId, null, cancellationToken);
            return exportTask.ContinueWith(t =>
            {
                if (!ResponseIsValid(t.Result))
                {
                    return;
                }
                // With the watermark at 0, the next product export takes the full path (delete,
                // then upload all), even with change-only on.
                storeDataManager.UpdateLastExportTimestamp(store.Id, 0);
            }, TaskContinuationOptions.NotOnCanceled);
        }

        public Task QuantityExportAsync(bool isOnlyСhange, int maxElementCount, CancellationToken cancellationToken)
        {
            var stores = storeDataManager.GetAll();
            var exportTasks = stores.Select(store => QuantityExportAsync(store.Id, isOnlyСhange, maxElementCount, cancellationToken));
            return ContinueWhenAll(exportTasks, cancellationToken);
        }

        public Task QuantityExportAsync(Guid storeId, bool isOnlyСhange, int maxElementCount, CancellationToken cancellationToken)
        {
            var store = storeDataManager.GetById(storeId);
            if (store.F3TailStoreId == null)
            {
                throw new InvalidOperationException(string.Format("Не задано соответствие со складом F3TAIL. ID_EVOTOR_STORE = {0}", storeId));
            }
            long lastExportTimestamp;
            // Quantities are sent only on top of an earlier export. When change-only is off or the
            // store was never exported, a full product export with both filters off runs instead.
            if (!isOnlyСhange || store.LastExportTimestamp == null)
            {
                return ProductExportAsync(store.Id, false, false, maxElementCount, cancellationToken);
            }
            lastExportTimestamp = store.LastExportTimestamp.Value;
            var lastDatabaseTimestamp = evotorEnvironment.GetLastDatabaseTimestamp();

            var parseTask = Task.Factory.StartNew(() =>
            {
                var quntites = productDataManager.GetAllQuantities(store.F3TailStoreId.Value, lastExportTimestamp);
                // Guid.ToString gives lowercase hex, matching the lowercase Uuid sent for
                // products.
                var evotorQuntites = quntites.Select(quantity => new KeyValuePair<string, decimal>(quantity.Key.ToString(), quantity.Value)).ToList();
                return evotorQuntites;
            }, cancellationToken);

            return parseTask.ContinueWith(t =>
            {
                var evotorQuntites = t.Result;
                // Same batching as products but without the shared lock, so quantity uploads for
                // different stores can overlap.
                for (var i = 0; i < evotorQuntites.Count; i += maxElementCount)
                {
                    var exportTask = evotorApi.SetQuantitiesAsync(store.ExternalId, evotorQuntites.Skip(i).Take(maxElementCount).ToList(), cancellationToken);
                    exportTask.Wait(cancellationToken);
                    ResponseIsValid(exportTask.Result);
                }
                // Reached only if every batch returned 200.
                storeDataManager.UpdateLastExportTimestamp(store.Id, lastDatabaseTimestamp);
            }, TaskContinuationOptions.NotOnCanceled);
        }

        #endregion
    }
}
