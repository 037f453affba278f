/*
 * Reports every contract in a ContractBody3 that has a null IdContractor as an ERR
 * ResultProcessing, with IdContract as its Id; a null body or a null contract list produces an
 * empty list.
 */
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.DownloadManager.Common.Validation
{
    public class DocumentContractsValidator
    {
        public List<ResultProcessing> ValidateEmptyContractor(ContractBody3 gosContracts)
        {
            var resultProcessings = new List<ResultProcessing>();
            if (gosContracts != null && gosContracts.Contracts != null)
            {
                // Only null counts as a missing contractor; an empty string passes.
                var contracts = gosContracts.Contracts.Where(c => c.IdContractor == null);
                if (contracts.Any())
                {
                    foreach (Contract3 gosDocument in contracts)
                    {
                        var result = new ResultProcessing
                        {
                            Code = "ERR",
                            Note = string.Format("Пустой контрагент"),
                            Id = gosDocument.IdContract,
                        };
                        resultProcessings.Add(result);
                    }

                    // Returns the same list as the final return, so both paths give the caller a
                    // non-null list.
                    return resultProcessings;
                }
            }

            return resultProcessings;
        }
    }
}
