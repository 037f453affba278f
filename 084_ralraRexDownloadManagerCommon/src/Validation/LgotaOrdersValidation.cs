/*
 * Checks imported orders' goods and contractor against reference data and records an OK or ERR
 * entry per order global id in Result. It then builds Message from the failures and replaces the
 * caller's array with only the orders that passed. ValidateObject first collects invalid goods and
 * invalid contractors across the whole batch, with one lookup each. It then passes each order,
 * together with those shared lists, to the goods and contractor validators, and AddResult merges
 * their results per order. Contractor checks are skipped when the
 * LGOTA_IMPORT_DOCUMENTS_WITHOUT_CONTRACTOR option reads true.
 */
namespace ralraRex.DownloadManager.Common.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ralraRex.CommonEx;
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.Contracts.Interfaces;
    using ralraRex.Contracts.Server;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using LgotaContractServiceReference;

    internal class LgotaOrdersValidation
    {
        private readonly IImportValidationDataManager _importValidationDataManager = new ImportValidationDataManager((IConnectionStringProvider)null);
        private readonly bool _checkContractors;

        public LgotaOrdersValidation()
        {
            Message = string.Empty;
            Result = new List<ResultProcessing>();
            _checkContractors = !Utils.GetBool(SysOption.GetValue("LGOTA_IMPORT_DOCUMENTS_WITHOUT_CONTRACTOR"));
        }

        public List<ResultProcessing> Result { get; private set; }

        /// <summary>
        /// Starts empty and is replaced only if some order fails.
        /// </summary>
        public string Message { get; private set; }

        public void ValidateObject(ref Order[] orders)
        {
            // Both lists cover the whole batch and are built once, before the per-order loop.
            var invalidGoods = GetInvalidGoods(orders);
            var invalidContractors = GetInvalidContractors(orders);

            foreach (var order in orders)
            {
                if (order.OrderItems != null)
                {
                    // Orders with null OrderItems get no goods check. Otherwise the validator
                    // receives the shared invalid list plus this order's CEs values.
                    AddResult(new DocumentGoodsValidator().ValidateGoodsItems(invalidGoods, order.OrderItems.Select(item => item.Goods.CEs).ToList(), order.IdOrderGlobal));
                }
                
                // The list is null only when contractor checks are off. An empty list still runs
                // the validator for each order.
                if (invalidContractors != null)
                {
                    AddResult(new DocumentContractorsValidator().ValidateContractors(order.IdOrderGlobal, invalidContractors, order.Contractor.CODE));
                }
            }

            SetErrorMessage(orders);
            // Must follow SetErrorMessage, which reads DocNum from orders that this step removes.
            DeleteInvalidOrder(ref orders);
        }

        private void DeleteInvalidOrder(ref Order[] orders)
        {
            var validOrders = orders.ToList();
            foreach (var resultProcessing in Result)
            {
                if (resultProcessing.Code == "ERR")
                {
                    validOrders.RemoveAll(order => order.IdOrderGlobal.Equals(resultProcessing.Id));
                }
            }

            // Points the caller's variable at a new array, while the original array is left as it
            // was.
            orders = validOrders.ToArray();
        }

        private List<InvalidContractorProjection> GetInvalidContractors(Order[] orders)
        {
            if (!_checkContractors)
            {
                return null;
            }

            // Orders with a null or empty Contractor.CODE are excluded here and in the filter
            // below, so they are never reported as invalid contractors.
            var listContractorMcod = orders.Where(order => !string.IsNullOrEmpty(order.Contractor.CODE)).Select(order => order.Contractor.CODE)
                .ToList();

            var dictionaryContractorsWithMcod = _importValidationDataManager.GetContractorByMcod(listContractorMcod);

            // A code counts as known when it equals any dictionary value. Example: codes "A" and
            // "B" with only "A" returned yields one projection for "B". An unknown code used by
            // two orders yields two projections.
            return orders.Where(order => !string.IsNullOrEmpty(order.Contractor.CODE) && !dictionaryContractorsWithMcod.Any(item => item.Value.Equals(order.Contractor.CODE)))
                .Select(order => new InvalidContractorProjection(order.Contractor.CODE, order.Contractor.CONTRACT_NAME)).ToList();
        }

        private List<InvalidGoodsProjection> GetInvalidGoods(Order[] orders)
        {
            var listEsToGoods = new List<EsToGoods>();
            foreach (var order in orders)
            {
                if (order.OrderItems != null)
                {
                    // Guid.Parse throws on any CEs value that is not a valid GUID, which stops the
                    // whole validation.
                    listEsToGoods.AddRange(order.OrderItems.Select(item => new EsToGoods(Guid.Parse(item.Goods.CEs), item.Goods.Code)));    
                }
            }

            var dictionaryEsToGoods = _importValidationDataManager.GetIdGoodsByEs(listEsToGoods);
            var invalidGoods = new List<InvalidGoodsProjection>();
            foreach (var order in orders)
            {
                if (order.OrderItems != null)
                {
                    // An item is invalid when its parsed CEs matches no returned key's IdEs. The
                    // goods code plays no part in this match.
                    invalidGoods.AddRange(order.OrderItems.Where(item => dictionaryEsToGoods.All(goods => goods.Key.IdEs != Guid.Parse(item.Goods.CEs)))
                        .Select(item => new InvalidGoodsProjection(item.Goods.Code, item.Goods.GoodsName, item.Goods.CEs)));
                }
            }

            return invalidGoods;
        }

        private void SetErrorMessage(IEnumerable<Order> orders)
        {
            // Each failed order adds its DocNum and its merged note. First returns that order's
            // single entry because AddResult keeps one per id.
            var resultNote = orders.Where(order => Result.Any(item => item.Id.Equals(order.IdOrderGlobal) && item.Code.Equals("ERR")))
                    .Aggregate(string.Empty, (current, order) => current + $"\nЗаявка №{order.DocNum}\n {Result.First(item => item.Id.Equals(order.IdOrderGlobal)).Note}");

            if (!string.IsNullOrEmpty(resultNote))
            {
                Message = $"{"Не удалось сопоставить данные"} : \n{resultNote}";
            }
        }

        private void AddResult(ResultProcessing result)
        {
            var existResult = Result.FirstOrDefault(item => item.Id.Equals(result.Id));
            if (existResult == null)
            {
                Result.Add(result);
            }
            else
            {
                // An ERR result overwrites any existing code, while OK only replaces OK, so ERR
                // always wins. Example: goods OK then contractor ERR leaves ERR with both notes
                // concatenated.
                if (existResult.Code == "OK" || result.Code == "ERR")
                {
                    existResult.Code = result.Code;
                }

                existResult.Note += result.Note;
            }
        }
    }
}
