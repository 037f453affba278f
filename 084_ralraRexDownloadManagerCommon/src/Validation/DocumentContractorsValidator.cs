/*
 * Provides two contractor checks for import validation: ValidateContractors turns a lookup in a
 * list of invalid contractors into an OK or ERR ResultProcessing, and GetContractorsGuidIfExists
 * finds the id whose code equals a given one, reporting absence as Guid.Empty.
 */
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.DownloadManager.Common.Validation
{
    internal class GetingGuidResult
    {
        public Guid GlobalId { get; set; }
        public bool IsGuidExists
        {
            get
            {
                // Guid.Empty stands for "not found", so a real contractor id is never expected to
                // be the empty Guid.
                return GlobalId != Guid.Empty;
            }
        }
    }

    internal class DocumentContractorsValidator
    {
        public ResultProcessing ValidateContractors(string idDocument, List<InvalidContractorProjection> invalidContractors, string mcodContractor)
        {
            // Matching is exact and case-sensitive, and only the first invalid contractor with
            // that code is reported.
            var invalidContractor = invalidContractors.FirstOrDefault(invalid => invalid.Mcod.Equals(mcodContractor));
            if (invalidContractor == null)
            {
                return new ResultProcessing() { Code = "OK", Id = idDocument, Note = String.Empty };
            }
            return new ResultProcessing()
            {
                Code = "ERR",
                Note = String.Format("Не найден контрагент {0} по МКОД {1}", invalidContractor.Name, invalidContractor.Mcod),
                Id = idDocument,
            };
        }

        public GetingGuidResult GetContractorsGuidIfExists(Dictionary<Guid, string> contractors, string mcod)
        {
            if (!String.IsNullOrEmpty(mcod))
            {
                // Scans the dictionary values one by one; when nothing matches, FirstOrDefault
                // returns a default pair whose key is Guid.Empty, which falls through to the empty
                // result.
                var guid = contractors.FirstOrDefault(x => x.Value == mcod);
                if (guid.Key != System.Guid.Empty)
                {
                    return new GetingGuidResult() { GlobalId = guid.Key };
                }
            }
            return new GetingGuidResult() { GlobalId = System.Guid.Empty };
        }
    }
}
