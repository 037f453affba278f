/*
 * Checks an array of contracts before import and removes those that fail. Goods whose unified id
 * maps to no goods are gathered, and so are contractor codes matching no contractor, unless the
 * system option lets documents through without contractors. Per-contract validator results are
 * merged into a single entry per contract id, a message is built for contracts that end in ERR,
 * and those contracts are dropped from the array passed by ref. Result and Message hold meaningful
 * values only after ValidateObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Interfaces;
using ralraRex.Contracts.Server;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common.Validation
{
    internal class LgotaContractsValidation
    {
        private readonly IImportValidationDataManager _importValidationDataManager = new ImportValidationDataManager();
        private readonly bool _checkContractors;

        public LgotaContractsValidation()
        {
            Message = string.Empty;
            Result = new List<ResultProcessing>();
            // When the option is true, contractor checks are off: GetInvalidContractors returns
            // null and the contractor validator is skipped.
            _checkContractors = !Utils.GetBool(SysOption.GetValue("LGOTA_IMPORT_DOCUMENTS_WITHOUT_CONTRACTOR"));
        }

        public List<ResultProcessing> Result { get; private set; }
        public string Message { get; private set; }

        public void ValidateObject(ref Contract[] contracts)
        {
            var invalidGoods = GetInvalidGoods(contracts);
            var invalidContractors = GetInvalidContractors(contracts);

            foreach (var contract in contracts)
            {
                if (contract.ContractGoods != null)
                {
                    AddResult(new DocumentGoodsValidator().ValidateGoodsItems(invalidGoods, contract.ContractGoods.Select(item => item.Goods.CEs).ToList(),
                    contract.IdContractsGlobal));
                }

                // Null only when checks are off; an empty list still runs the validator.
                if (invalidContractors != null)
                {
                    AddResult(new DocumentContractorsValidator().ValidateContractors(contract.IdContractsGlobal, invalidContractors, contract.Contractor.CODE));
                }
            }

            SetErrorMessage(contracts);

            // Removal comes after SetErrorMessage because the message needs the names of the
            // contracts being removed.
            DeleteInvalidContract(ref contracts);
        }

        private void DeleteInvalidContract(ref Contract[] contracts)
        {
            var newContracts = contracts.ToList();

            foreach (var resultProcessing in Result)
            {
                if (resultProcessing.Code == "ERR")
                {
                    // Every contract whose id equals an ERR entry's id is removed.
                    newContracts.RemoveAll(contract => contract.IdContractsGlobal.Equals(resultProcessing.Id));
                }
            }
            contracts = newContracts.ToArray();
        }

        private List<InvalidContractorProjection> GetInvalidContractors(Contract[] contracts)
        {
            if (!_checkContractors)
                return null;

            // Contracts with an empty or null code are neither looked up nor reported as invalid.
            var mcods = contracts.Where(contract => !string.IsNullOrEmpty(contract.Contractor.CODE)).Select(contract => contract.Contractor.CODE).ToList();
            var dictionaryContractorsWithMcod = _importValidationDataManager.GetContractorByMcod(mcods);

            // A code is invalid when it is not among the returned dictionary's values; for codes
            // "A" and "B" with only "A" found, just "B" is reported.
            return contracts
                .Where(contract => !string.IsNullOrEmpty(contract.Contractor.CODE) 
                    && !dictionaryContractorsWithMcod.Any(item => item.Value.Equals(contract.Contractor.CODE)))
                .Select(contract => new InvalidContractorProjection(contract.Contractor.CODE, contract.Contractor.CONTRACT_NAME))
                .ToList();
        }

        private List<InvalidGoodsProjection> GetInvalidGoods(Contract[] contracts)
        {
            var goodsWithCeAndCode = new List<EsToGoods>();
            foreach (var contract in contracts)
            {
                if (contract.ContractGoods != null)
                {
                    // Guid.Parse throws FormatException if any CEs is not a GUID.
                    goodsWithCeAndCode.AddRange(contract.ContractGoods.Select(item => new EsToGoods(Guid.Parse(item.Goods.CEs), item.Goods.Code)));
                }
            }

            var dictionaryEsToGoods = _importValidationDataManager.GetIdGoodsByEs(goodsWithCeAndCode);

            var invalidGoods = new List<InvalidGoodsProjection>();
            foreach (var contract in contracts)
            {
                if (contract.ContractGoods != null)
                {
                    // An item is invalid when no lookup key has its IdEs; the same goods in two
                    // contracts is reported twice.
                    invalidGoods.AddRange(contract.ContractGoods.Where(item => dictionaryEsToGoods.All(goods => goods.Key.IdEs != Guid.Parse(item.Goods.CEs)))
                        .Select(item => new InvalidGoodsProjection(item.Goods.Code, item.Goods.GoodsName, item.Goods.CEs)));
                }
            }

            return invalidGoods;
        }

        private void SetErrorMessage(IEnumerable<Contract> contracts)
        {
            // First is enough because AddResult keeps a single merged entry per id.
            var errorMessage = contracts.Where(contract => Result.Any(item => item.Id.Equals(contract.IdContractsGlobal) && item.Code.Equals("ERR")))
                .Aggregate(string.Empty, (current, contract) => current + string.Format("\nДоговор: {0}\n {1}", contract.Name,
                    Result.First(item => item.Id.Equals(contract.IdContractsGlobal)).Note));
            if (!string.IsNullOrEmpty(errorMessage))
            {
                // With no failed contract, Message stays the empty string set in the constructor.
                Message = string.Format("{0} : \n{1}", "Не удалось сопоставить данные", errorMessage);
            }
        }

        private void AddResult(ResultProcessing result)
        {
            var resultWithSameId = Result.FirstOrDefault(item => item.Id.Equals(result.Id));

            if (resultWithSameId == null)
            {
                Result.Add(result);
            }
            else
            {
                // ERR sticks: existing OK plus incoming ERR gives ERR, existing ERR plus incoming
                // OK stays ERR, and an existing OK takes any incoming code.
                if (resultWithSameId.Code == "OK" || result.Code == "ERR")
                {
                    resultWithSameId.Code = result.Code;
                }

                // Notes are appended with no separator, whatever the code outcome.
                resultWithSameId.Note += result.Note;
            }
        }
    }
}
