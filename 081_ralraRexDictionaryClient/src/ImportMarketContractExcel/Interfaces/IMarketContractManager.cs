/*
 * Contract for market contract data: it looks up a contract by code, a contractor by pharmacy code
 * or name, and goods keyed by code for a list of codes. Import takes the contract code and name,
 * XML strings for goods, pharmacies, plan and plan sales, the planned period as strings, and the
 * organizer.
 */
using System.Collections.Generic;
using ralraRex.Dictionary.Client.ImportMarketContractExcel.Models;

namespace ralraRex.Dictionary.Client.ImportMarketContractExcel.Interfaces
{
    public interface IMarketContractManager
    {
        XmlContractData GetMarketContractByCode(string marketContractCode);
        Models.Contractor GetContractorByCodeOrName(string pharmacyCode, string pharmacyName);
        Dictionary<string,Good> GetGoodsByCodeList(List<string> codeList);

        void Import(string marketContractCode,
            string marketContractName,
            string xmlGoodsData,
            string xmlPharmacyData,
            string xmlPlanData,
            string xmlPlanSaleData,
            string plannedDateFrom,
            string plannedDateTo,
            string organizerType,
            long idOrganizer);
    }
}
