/*
 * Resolves each operational offer's contractor from its Mcod code and writes the found global id
 * onto the offer. It records one OK or ERR entry per offer Id in Result, builds Message from the
 * failures and strips the failed offers from the result object. ValidateObject drives the order:
 * one contractor lookup for the whole batch, then the per-offer match, then SetMessageError, then
 * DeleteInvalidOffers. Both of the last two steps read Result, so every offer must be recorded
 * before they run.
 */
namespace ralraRex.DownloadManager.Common.Lgota.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.Contracts.Interfaces;
    using ralraRex.Contracts.Server;
    using ralraRex.DownloadManager.Common.Validation;
    using ralraRex.MetaData.Server;
    using LgotaContractServiceReference;

    internal class LgotaOperationalRequestValidation
    {
        private readonly IImportValidationDataManager _importValidationDataManager;
        private readonly DocumentContractorsValidator _contractorValidator;

        public LgotaOperationalRequestValidation()
        {
            _importValidationDataManager = new ImportValidationDataManager((IConnectionStringProvider)null);
            _contractorValidator = new DocumentContractorsValidator();
            Result = new List<ResultProcessing>();
        }

        /// <summary>
        /// Holds one entry per distinct offer Id, because AddResult merges repeated Ids into the
        /// existing entry.
        /// </summary>
        public List<ResultProcessing> Result { get; private set; }

        /// <summary>
        /// Stays null when no offer fails, since the constructor never sets it.
        /// </summary>
        public string Message { get; private set; }

        public void ValidateObject(OperationalOfferAgreementResult result, long tsBeforeSave)
        {
            // Offers with a null or empty Mcod are left out of the lookup. The returned dictionary
            // is keyed by contractor Guid with the Mcod as its value.
            var dictionaryContractorsWithMcod = GetContractorsForOffers(result);
            GetActualContracts();

            foreach (var offer in result.OperationalOfferAgreements)
            {
                var contractorHelpClass = _contractorValidator.GetContractorsGuidIfExists(dictionaryContractorsWithMcod, offer.ContractorMcod);
                if (contractorHelpClass.IsGuidExists)
                {
                    // The id is written onto the offer object itself, so offers that survive
                    // deletion carry it back to the caller.
                    offer.IdContractor = contractorHelpClass.GlobalId.ToString();
                    AddResult(new ResultProcessing { Code = "OK", Id = offer.Id, Note = string.Empty });
                }
                else
                {
                    AddResult(new ResultProcessing
                    {
                        Code = "ERR",
                        Note = $"Оперативная заявка с Id {offer.Id} : Не удалось обнаружить Контрагента по MCode {offer.ContractorMcod}",
                        Id = offer.Id
                    });
                }
            }

            SetMessageError(result);
            // Must come after SetMessageError, which reads the Number of failed offers that this
            // step removes.
            DeleteInvalidOffers(ref result);

            if (Result != null)
            {
                var isAnyInvalidProccessing = Result.Any(x => x.Code == "ERR");
                if (isAnyInvalidProccessing)
                {
                    // When any offer failed, the result's TS is set back to the value passed in,
                    // instead of the value the result already held.
                    result.TS = tsBeforeSave;
                }
            }
        }

        private Dictionary<Guid, string> GetContractorsForOffers(OperationalOfferAgreementResult result)
        {
            var contractorsList = result.OperationalOfferAgreements.Where(x => !string.IsNullOrEmpty(x.ContractorMcod)).Select(contractor => contractor.ContractorMcod).ToList();

            return _importValidationDataManager.GetContractorByMcod(contractorsList);
        }

        private List<CONTRACTS> GetActualContracts()
        {
            var contractBl = new CONTRACTS_BL();

            var contracts = new List<CONTRACTS>();
            contracts.AddRange(contractBl.GetActualContracts("SUPPLY"));
            contracts.AddRange(contractBl.GetActualContracts("PURCHASE"));
            return contracts;
        }

        private void SetMessageError(OperationalOfferAgreementResult result)
        {
            // Example: if only offer A with Number 5 failed, this yields "\n Оперативная Заявка №
            // 5\n " followed by A's merged note. First finds the single merged entry for that Id.
            var resultNote = result.OperationalOfferAgreements.Where(x => Result.Any(item => item.Id.Equals(x.Id) && item.Code.Equals("ERR")))
                .Aggregate(string.Empty, (current, offer)=> current+ $"\n Оперативная Заявка № {offer.Number}\n {Result.First(item => item.Id.Equals(offer.Id)).Note}");

            if (!string.IsNullOrEmpty(resultNote))
            {
                Message = $"{"Не удалось сопоставить все данные"}:\n {resultNote}";
            }
        }

        private void DeleteInvalidOffers(ref OperationalOfferAgreementResult result)
        {
            var validOffers = result.OperationalOfferAgreements.ToList();

            foreach (var resultProcessing in Result)
            {
                if (resultProcessing.Code == "ERR")
                {
                    // Removes every offer sharing a failed Id. Duplicates merge into one entry, so
                    // an offer that matched is still dropped if another offer with its Id failed.
                    validOffers.RemoveAll(offer => offer.Id.Equals(resultProcessing.Id));
                }
            }

            result.OperationalOfferAgreements = validOffers.ToArray();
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
                // Only an OK code is overwritten, so once an Id is ERR it stays ERR. Example: OK
                // then ERR gives ERR with both notes joined.
                if (existResult.Code == "OK")
                {
                    existResult.Code = result.Code;
                }

                existResult.Note += result.Note;
            }
        }
    }
}
