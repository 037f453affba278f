/*
 * A concrete sale request that holds the cheque, an optional self-employed contractor, the lot
 * takes, the recipe info and the pharmacist. The shared request members come from
 * ERecipeBaseRequest.
 */
using System.Collections.Generic;
using ralraRex.SyvoVex.Interfaces.Entities;
using C = ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Requests
{
    public class ERecipeSaleRequest :
        ERecipeBaseRequest, C.IERecipeSaleRequest
    {
        public ERecipeCheque Cheque { get; set; }
        public ERecipeContractorSelf ContractorSelf { get; set; }
        /// <summary>
        /// The sequence is stored as given: nothing here copies it or checks it for null.
        /// </summary>
        public IEnumerable<ERecipeLotTake> LotTakes { get; set; }
        public RetailRecipeUpsertSaleInfo RetailRecipeInfo { get; set; }
        public PharmacistInfo PharmacistInfo { get; set; }
    }
}
