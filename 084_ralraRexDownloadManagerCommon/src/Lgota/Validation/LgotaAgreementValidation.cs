/*
 * Checks an AgreementResult before it is stored: it resolves each agreement's contractor code to a
 * contractor id, asks the database which agreement items reference goods it cannot find, and
 * records the outcome per agreement id in Result. AddResult keeps one entry per id and lets an ERR
 * outcome override OK, so an agreement ends as ERR once any check fails. After the checks,
 * SetMessageError builds Message from the failed agreements, DeleteInvalidAgreements removes them
 * from the response, and if any error exists the response's TS is reset to the value passed in.
 * The response is changed in place, and Result and Message are not reset between calls on one
 * instance.
 */
using Dapper;
using ralraRex.Contracts.Server;
using ralraRex.DownloadManager.Common.Lgota.Validation;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.DownloadManager.Common.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.Contracts.Interfaces;

namespace ralraRex.DownloadManager.Common.Lgota.Validation
{
    internal class LgotaAgreementValidation
    {
        private readonly IImportValidationDataManager _importValidationDataManager;
        private readonly DocumentContractorsValidator _contractorValidator;

        public LgotaAgreementValidation()
        {
            _importValidationDataManager = new ImportValidationDataManager(connectionStringProvider: null);
            _contractorValidator = new DocumentContractorsValidator();
            // Result starts empty and is never replaced, so the later null check always passes.
            Result = new List<ResultProcessing>();
        }

        /// <summary>
        /// Результат последней валидации
        /// </summary>
        public List<ResultProcessing> Result { get; private set; }

        public string Message { get; private set; }

        public void ValidateObject(AgreementResult responce, long tsBeforeSave)
        {
            // данные для валидации. Кэшируем заранее.
            // контрагенты для договоров
            var contractors = GetContractorsForOffers(responce);

            // начало валидации по полям
            // контрагенты договоров
            foreach (Agreement agreements in responce.Agreements)
            {
                // Returns Guid.Empty when the code is null, empty or absent from the dictionary,
                // and IsGuidExists is then false.
                var getingGuidResult = _contractorValidator.GetContractorsGuidIfExists(
                    contractors, agreements.ContractorMcod);
                if (getingGuidResult.IsGuidExists)
                {
                    // The resolved id is written into the agreement itself, so the response
                    // carries it when it is stored.
                    agreements.IdContractor = getingGuidResult.GlobalId.ToString();
                    AddResult(new ResultProcessing()
                    {
                        Code = "OK",
                        Id = agreements.Id,
                        Note = string.Empty
                    });
                    // Skips the ERR entry below, so each agreement gets exactly one contractor
                    // outcome.
                    continue;

                } 
                AddResult(new ResultProcessing()
                {
                    Code = "ERR",
                    Note = string.Format("Договор с Id {0} : Не удалось обнаружить Контрагента по MCode {1}", agreements.Id, agreements.ContractorMcod),
                    Id = agreements.Id,
                });

            }

            // проверка загрузки ассортимента
            var agreementWithMissingGoods = GetAgreementsWithMissingGoods(responce);
            // Missing goods entries use the agreement Guid's ToString() form as Id, and they merge
            // with the contractor entry only when agreements.Id uses that same lowercase
            // hyphenated text, because matching is by string equality.
            foreach (var agreementWithMissingGood in agreementWithMissingGoods)
            {
                var imp = new ResultProcessing()
                {
                    Code = "ERR",
                    Note = string.Format(
                        "Договор МО {0} в строке документа {1} содержит коды товаров, которые невозможно обнаружить в базе",
                        agreementWithMissingGood.IdAgreementGlobal, agreementWithMissingGood.IdAgreementItemGlobal),
                    Id = agreementWithMissingGood.IdAgreementGlobal.ToString()
                };
                AddResult(imp);
            }

            // Must run before DeleteInvalidAgreements, because it reads the agreement numbers from
            // the agreements that are about to be removed.
            SetMessageError(responce);
            DeleteInvalidAgreements(ref responce);

            if (Result != null)
            {
                var hasError = Result.Any(x => x.Code == "ERR");
                if (hasError)
                {
                    // On any error, the response keeps the timestamp read before the request
                    // instead of the one returned by the service.
                    responce.TS = tsBeforeSave;
                }
            }
        }

        private Dictionary<Guid, string> GetContractorsForOffers(AgreementResult result)
        {
            // Agreements with no contractor code are left out of the lookup; duplicate codes are
            // kept as they are.
            var mcodListContractors = result.Agreements
                                     .Where(x => !string.IsNullOrEmpty(x.ContractorMcod))
                                     .Select(contractor => contractor.ContractorMcod)
                                     .ToList();

            return _importValidationDataManager.GetContractorByMcod(mcodListContractors);
        }

        private void SetMessageError(AgreementResult result)
        {
            // For a failed agreement with Number 12 and note N, this appends "\n Договор МО № 12\n
            // N"; First finds the single merged entry that AddResult keeps for each id.
            var errors = result.Agreements.Where(x => Result.Any(item => item.Id.Equals(x.Id) && item.Code.Equals("ERR"))).Aggregate(string.Empty,
                (current, agreement) => current + string.Format("\n Договор МО № {0}\n {1}", agreement.Number, Result.First(item => item.Id.Equals(agreement.Id)).Note));

            if (!string.IsNullOrEmpty(errors))
            {
                // Message is assigned only when errors exist, so a clean run leaves the value from
                // a previous call.
                Message = string.Format("{0}:\n {1}", "Не удалось сопоставить все данные", errors);
            }
        }

        private void DeleteInvalidAgreements(ref AgreementResult result)
        {
            var list = result.Agreements.ToList();
            foreach (var resultProcessing in Result)
            {
                if (resultProcessing.Code == "ERR")
                {
                    // Every agreement whose Id equals an ERR entry's Id is dropped; ERR entries
                    // with no matching agreement remove nothing.
                    list.RemoveAll(offer => offer.Id.Equals(resultProcessing.Id));
                }
            }
            result.Agreements = list.ToArray();
        }

        private void AddResult(ResultProcessing result)
        {
            var findResult = Result.FirstOrDefault(item => item.Id.Equals(result.Id));
            if (findResult == null)
            {
                Result.Add(result);
            }
            else
            {
                // ERR is never downgraded: an OK entry followed by ERR becomes ERR, while ERR
                // followed by OK stays ERR.
                if (findResult.Code == "OK")
                {
                    findResult.Code = result.Code;
                }

                // Notes are joined without a separator; for the OK entries, whose Note is empty,
                // this adds nothing.
                findResult.Note += result.Note;
            }
        }

        private List<AgreementWithMissingGoods> GetAgreementsWithMissingGoods(AgreementResult response)
        {
            var result = new List<AgreementWithMissingGoods>();
            // The database decides which goods are missing by reading the whole serialized
            // response.
            string xmlParameter = ToXml(response);

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();
                result.AddRange(connection.Query<AgreementWithMissingGoods>(
                    "dbo.USP_GET_AGREEMENTS_WITH_MISSING_GOODS",
                    new {ResultXml = xmlParameter},
                    commandType: CommandType.StoredProcedure));

                return result;
            }
        }

        private string ToXml(AgreementResult response)
        {
            return response.SerializeAsStoredProcParameter();
        }
    }

    /// <summary>
    /// One row per agreement item whose goods codes were not found, carrying both the agreement id
    /// and the item id.
    /// </summary>
    internal class AgreementWithMissingGoods
    {
        public Guid IdAgreementGlobal { get; set; }
        public Guid IdAgreementItemGlobal { get; set; }
    }
}
