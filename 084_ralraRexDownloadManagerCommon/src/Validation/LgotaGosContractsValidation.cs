/*
 * Checks an imported batch of government contracts against reference data, records one merged
 * result per contract, then removes rejected contracts and unknown contractors from the batch in
 * place. ValidateObject drives it: it looks up unknown products and contractors first, validates
 * each contract's goods, its contractor and its lot winner, then adds empty-contractor checks.
 * Results accumulate in Result and are never cleared, so a second call adds to the first call's
 * entries.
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
    class LgotaGosContractsValidation
    {
        /// <summary>
        /// Supplies the lookups that map product identifiers and contractor codes to known records;
        /// each ValidateObject call queries it once for products and at most once for contractors.
        /// </summary>
        private readonly IImportValidationDataManager _importValidationDataManager = new ImportValidationDataManager();
        private readonly bool _checkContractors;

        public LgotaGosContractsValidation()
        {
            Message = string.Empty;
            Result = new List<ResultProcessing>();
            // Contractor checks run unless the system option is true; when they are off,
            // GetInvalidContractors returns null and both the per-contract contractor checks and
            // DeleteInvalidContractor are skipped.
            _checkContractors = !Utils.GetBool(SysOption.GetValue("LGOTA_IMPORT_DOCUMENTS_WITHOUT_CONTRACTOR"));
        }

        public List<ResultProcessing> Result { get; private set; }
        public string Message { get; private set; }

        /// <summary>
        /// If any result ends up as ERR, or as WARN carrying the problem-goods marker, the batch
        /// timestamps are reset to the values taken before saving.
        /// </summary>
        public void ValidateObject(ref ContractBody3 gosContracts, ContractTimestamps tsBeforeSave)
        {
            List<InvalidGoodsProjection> invalidGoods = GetInvalidGoods(gosContracts);

            List<InvalidContractorProjection> invalidContractors = GetInvalidContractors(gosContracts);

            foreach (Contract3 gos in gosContracts.Contracts)
            {
                #region validate Goods
                // When either collection is null, no goods result is recorded for this contract.
                if (gos.ContractItems != null && gosContracts.Products != null)
                {
                    ResultProcessing goodValidation;
                    // If even one item has a null IdProduct, the goods validator is not called and
                    // an OK result is recorded instead.
                    if (!gos.ContractItems.All(item => item.IdProduct != null))
                    {
                        goodValidation = new ResultProcessing { Code = "OK", Id = gos.IdContract };
                    }
                    else
                    {
                        DocumentGoodsValidator validateGoods = new DocumentGoodsValidator();
                        // Passes the IdUnify of every product that some item of this contract
                        // references, so the validator compares only this contract's goods with
                        // the batch-wide invalid list.
                        goodValidation = validateGoods.ValidateGoodsItems(invalidGoods, gosContracts.Products.Where(product => gos.ContractItems.Any(item => item.IdProduct.Equals(product.IdProduct))).Select(product => product.IdUnify).ToList(), gos.IdContract);
                    }

                    AddResult(goodValidation);
                } 
                #endregion

                #region validate contractors

                if (invalidContractors != null && gosContracts.Contractors != null)
                {
                    // Both the contractor and the lot winner are matched by id and checked by
                    // Code, so a contract can receive two contractor results, which AddResult
                    // merges.
                    Contractor3 contractor = gosContracts.Contractors.FirstOrDefault(c => c.IdContractor != null && c.IdContractor.Equals(gos.IdContractor));
                    Contractor3 winnerContractor = gosContracts.Contractors.FirstOrDefault(c => c.IdContractor != null && c.IdContractor.Equals(gos.IdContractorLotWinner));
                    if (contractor != null)
                    {
                        DocumentContractorsValidator validateCont = new DocumentContractorsValidator();
                        AddResult(validateCont.ValidateContractors(gos.IdContract, invalidContractors, contractor.Code));
                    }

                    if (winnerContractor != null)
                    {
                        DocumentContractorsValidator validateCont = new DocumentContractorsValidator();
                        AddResult(validateCont.ValidateContractors(gos.IdContract, invalidContractors, winnerContractor.Code));
                    }
                } 
                #endregion
            }

            DocumentContractsValidator validateContract = new DocumentContractsValidator();
            List<ResultProcessing> resultValidateEmptyContractor = validateContract.ValidateEmptyContractor(gosContracts);
            foreach (var result in resultValidateEmptyContractor)
                AddResult(result);

            // SetMessageError must run before DeleteInvalidContract, because it reads the names of
            // the rejected contracts from gosContracts.Contracts.
            SetMessageError(gosContracts);
            DeleteInvalidContract(ref gosContracts);
            DeleteInvalidContractor(ref gosContracts, invalidContractors);

            if (tsBeforeSave != null && Result != null)
            {
                // Uses the same rule as DeleteInvalidContract, so the timestamps are reset exactly
                // when at least one contract was dropped.
                var anyContractHasResult = Result.Any(x => x.Code == "ERR" || (x.Code == "WARN" && x.Note.Contains("Проблемные товары:")));
                if (anyContractHasResult)
                {
                    // A null TsContract becomes 0.
                    gosContracts.TsContract = tsBeforeSave.TsContract.HasValue ? tsBeforeSave.TsContract.Value : 0;
                    gosContracts.TsContractor = tsBeforeSave.TsContractor;
                    gosContracts.TsContractType = tsBeforeSave.TsContractType;
                    gosContracts.TsProduct = tsBeforeSave.TsProduct;
                    gosContracts.TsProgram = tsBeforeSave.TsProgram;
                    gosContracts.TsProgramType = tsBeforeSave.TsProgramType;
                    gosContracts.TsService = tsBeforeSave.TsService;
                }
            }
        }

        private void DeleteInvalidContract(ref ContractBody3 gosContracts)
        {
            // Works on a list copy and writes a new array back, since the removal happens while
            // Result is being enumerated.
            List<Contract3> gosCont = gosContracts.Contracts.ToList();
            foreach (var resultProcessing in Result)
            {
                if (resultProcessing.Code == "ERR" ||
                    (resultProcessing.Code == "WARN" && resultProcessing.Note.Contains("Проблемные товары:")))
                    gosCont.RemoveAll(contract => contract.IdContract.Equals(resultProcessing.Id));
            }
            gosContracts.Contracts = gosCont.ToArray();
        }

        /// <summary>
        /// Removes every contractor whose Code equals an unknown code, including duplicates, even
        /// if no contract refers to it.
        /// </summary>
        private void DeleteInvalidContractor(ref ContractBody3 gosContracts, List<InvalidContractorProjection> invalidContractors)
        {
            if (invalidContractors != null)
            {
                List<Contractor3> gosContractors = gosContracts.Contractors.ToList();
                foreach (var invalidContractor in invalidContractors)
                    gosContractors.RemoveAll(contractor => contractor.Code != null && contractor.Code.Equals(invalidContractor.Mcod));
                gosContracts.Contractors = gosContractors.ToArray();
            }
        }

        private List<InvalidContractorProjection> GetInvalidContractors(ContractBody3 gosContracts)
        {
            if (!_checkContractors || gosContracts.Contractors == null)
                return null;

            // Only non-empty codes are sent to the lookup; contractors without a code are never
            // reported invalid.
            List<string> mcods = gosContracts.Contractors.Where(contractor => !string.IsNullOrEmpty(contractor.Code)).Select(contractor => contractor.Code).ToList();

            Dictionary<Guid, string> dictionaryContractorsWithMcod = _importValidationDataManager.GetContractorByMcod(mcods);

            // A contractor is invalid when its code is missing from the returned dictionary's
            // values, e.g. codes A and B with only A returned gives one projection for B.
            return gosContracts.Contractors.Where(
                contractor =>
                !string.IsNullOrEmpty(contractor.Code) &&
                !dictionaryContractorsWithMcod.Any(item => item.Value.Equals(contractor.Code)))
                .Select(contractor => new InvalidContractorProjection(contractor.Code, contractor.Name)).ToList();
        }

        private List<InvalidGoodsProjection> GetInvalidGoods(ContractBody3 gosContracts)
        {
            // Null here is why goods validation is skipped for every contract when Products is
            // null.
            if (gosContracts.Products == null) return null;

            // Guid.Parse throws FormatException on a malformed IdUnify, which aborts the whole
            // validation.
            List<EsToGoods> goodses = gosContracts.Products.Select(product => new EsToGoods(Guid.Parse(product.IdUnify), product.Code)).ToList();

            Dictionary<EsToGoods, long> dictionaryEsToGoods = _importValidationDataManager.GetIdGoodsByEs(goodses);

            List<InvalidGoodsProjection> invalidGoods = new List<InvalidGoodsProjection>();
            // A product is invalid when no returned key has an IdEs equal to its IdUnify; if all
            // match, the list is empty rather than null.
            invalidGoods.AddRange(gosContracts.Products.Where(item => dictionaryEsToGoods.All(goods => goods.Key.IdEs != Guid.Parse(item.IdUnify)))
                                                        .Select(item => new InvalidGoodsProjection(item.Code, item.Name, item.IdUnify)));
            return invalidGoods;
        }

        private void SetMessageError(ContractBody3 gosContracts)
        {
            // Each contract with an ERR or WARN result adds its name and that result's note, e.g.
            // two failing contracts give two blocks under one header.
            string invalidContractNames = gosContracts.Contracts.Where(gosContract => Result.Any(item => item.Id.Equals(gosContract.IdContract) && (item.Code == "ERR" || item.Code == "WARN")))
                                                                .Aggregate(string.Empty, (current, gosContract) => current + string.Format("\nГК {0}\n {1}", gosContract.Name, Result.First(item => item.Id.Equals(gosContract.IdContract)).Note));

            // If no contract failed, Message keeps its earlier value.
            if (!string.IsNullOrEmpty(invalidContractNames))
                Message = string.Format("{0}:\n {1}", "Не удалось сопоставить все данные", invalidContractNames);
        }

        /// <summary>
        /// Keeps a single entry per contract id and merges later results into it.
        /// </summary>
        private void AddResult(ResultProcessing result)
        {
            ResultProcessing existingResult = Result.FirstOrDefault(item => item.Id.Equals(result.Id));

            if (existingResult == null)
            {
                Result.Add(result);
                return;
            }

            // The severity only goes up: OK takes any new code and WARN becomes ERR, so existing
            // WARN plus new OK stays WARN, and ERR never changes.
            if (existingResult.Code == "OK" || (existingResult.Code == "WARN" && result.Code == "ERR"))
                existingResult.Code = result.Code;

            // Notes are always appended, so the merged note keeps the text of every check.
            existingResult.Note += result.Note;
        }
    }
}
